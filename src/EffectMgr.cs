/*
 * Holds a static reference to the live EffectMgr component, set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 管理特效
/// </summary>
public class EffectMgr : MonoBehaviour
{
    private static EffectMgr m_Instance;
    public static EffectMgr Instance
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
    }

    public void OnDestroy()
    {
        m_Instance = null;
    }

}
