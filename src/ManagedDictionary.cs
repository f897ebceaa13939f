/*
 * Wraps a Dictionary with a separate key list that keeps the order keys were first added, and
 * whose lookups give default(V) instead of throwing. DicMailReadEnter fixes the types for mail
 * read-enter items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

public class DicMailReadEnter : ManagedDictionary<string, UiEmailReadReterItem>
{
    
}

public class ManagedDictionary<U, V>
{
    protected readonly Dictionary<U, V> Dic;
    protected readonly List<U> _keys;

    public ManagedDictionary(Dictionary<U, V> dic)
    {
        Dic = dic;
        // The passed dictionary itself is wrapped, and the key list starts in its enumeration
        // order.
        _keys = Dic.Keys.ToList();
    }

    public ManagedDictionary()
    {
        Dic = new Dictionary<U, V>();
        _keys = new List<U>();
    }

    public event EventHandler OnDicChanged;

    public List<U> Keys
    {
        get { return _keys; }
    }

    /// <summary>
    /// A missing key still runs the action, with default(V).
    /// </summary>
    public void Invoke(U key, Action<V> action)
    {
        if (action == null) return;
        if (ContainsKey(key))
            action(Dic[key]);
        else
            action(default(V));
    }

    public V this[U u]
    {
        get
        {
            if (ContainsKey(u))
                return Dic[u];
            Log.ETag(GetType().Name, "不包含:{0}", u);
            return default(V);
        }
    }

    public bool ContainsKey(U u)
    {
        return Dic.ContainsKey(u);
    }

    /// <summary>
    /// Adding an existing key replaces the value but keeps the key's position.
    /// </summary>
    public void Add(U key, V value)
    {
        if (!_keys.Contains(key))
            _keys.Add(key);
        Dic[key] = value;
    }

    public void Remove(U key)
    {
        if (ContainsKey(key))
        {
            Dic.Remove(key);
            if (_keys.Contains(key))
                _keys.Remove(key);
        }
    }

    public int Count { get { return Dic.Count; } }

    public void Clear()
    {
        Dic.Clear();
        // Keys returns _keys itself, so this empties the ordered list as well.
        Keys.Clear();
    }
}
