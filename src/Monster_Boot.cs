/*
 * Registers itself as the static Instance on Awake and indexes every direct child GameObject by
 * name in Monsteralatls.
 */
using System.Collections.Generic;
using UnityEngine;

public class Monster_Boot : MonoBehaviour
{
    static Monster_Boot m_Instance;
    public Dictionary<string, GameObject> Monsteralatls = new Dictionary<string, GameObject>();

    public static Monster_Boot Instance
    {
        get
        {
            return m_Instance;
        }
    }
    void Awake()
    {
        m_Instance = this;
        Init();
    }

    private void Init()
    {
        for (int i = 0; i < transform.childCount; i++)
		{
            GameObject go_ = transform.GetChild(i).gameObject;

            if (go_ != null)
            {
                // Dictionary.Add throws if two children share a name, which stops the loop before
                // the remaining children are added.
                Monsteralatls.Add(go_.name, go_);
            }
		}
    }
}
