/*
 * Generic base that gives each MonoBehaviour subclass T one shared instance, found in the scene or
 * created on a new persistent GameObject on first access or in the first Awake.
 */
using UnityEngine;

public class SingletonUnity<T> : MonoBehaviour where T : SingletonUnity<T>
{
    private static T _instance;

    public static T instance
    {
        get
        {
            // 是否已经被初始化
            if (!_instance)
            {
                _instance = GetInstance();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    private static T GetInstance()
    {
        //查找场景中已有的实例
        T[] objs = FindObjectsOfType<T>();
        if (objs.Length == 0)//没有实例
        {
            GameObject singleton = new GameObject(typeof(T).ToString());
            // 添加单件模式
            DontDestroyOnLoad(singleton);
            return singleton.AddComponent<T>();
        }

        // With several instances the first is kept and made persistent; with exactly one, it is
        // returned without DontDestroyOnLoad.
        if (objs.Length > 1)
        {
            DontDestroyOnLoad(objs[0].gameObject);
        }
        return objs[0];
    }

    protected virtual void Awake()
    {
        if (!_instance)
        {
            _instance = GetInstance();
        }
    }
}
