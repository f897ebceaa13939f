/*
 * Indexes every direct child GameObject by name in Spritealatls. The static Instance and the
 * dictionary are set only when Init is called from outside.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sprites_alatls : MonoBehaviour
{
    static Sprites_alatls m_Instance;
    public Dictionary<string, GameObject> Spritealatls = new Dictionary<string, GameObject>();

    public static Sprites_alatls Instance
    {
        get
        {
            return m_Instance;
        }
    }
    public void Init()
    {
        m_Instance = this; 
        Inits();
    }

    void Inits()
    {
        foreach (Transform item in transform)
        {
            var go_ = item.gameObject;
            if (go_ != null)
            {
                // Add throws on a duplicate name, and also on the first child if Init runs a
                // second time.
                Spritealatls.Add(go_.name, go_);
            }
        }
    }
}
