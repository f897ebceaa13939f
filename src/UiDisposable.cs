/*
 * Plain IDisposable base for UI helpers. Init registers listeners through AddEventListener and
 * Dispose removes them through RemoveEventListener, so subclasses override both as a pair.
 * GetChild and GetElement log under the assets tag and return null when a node or component is
 * missing.
 */
using System;
using UnityEngine;

public class UiDisposable : IDisposable {
    public UiDisposable() {
    }

    public virtual void Init() {
        AddEventListener();
    }

    protected virtual void AddEventListener() {
    }

    protected virtual void RemoveEventListener() {
    }

    protected Transform GetChild(Transform parent, string childName)
    {
        if (parent == null) {
            Log.ETag("assets", "GetChild parent==null");
            return null;
        }
        var child = parent.Find(childName);
        if (child == null) {
            Log.ETag("assets", "GetChild,找不到:{0}", childName);
        }
        return child;
    }

    protected T GetElement<T>(Transform parent, string childName) where T : Component {
        var child = GetChild(parent, childName);
        if (child == null) {
            Log.ETag("assets", "GetElement 找不到节点{0}", childName);
            return null;
        }
        var ret = child.GetComponent<T>();
        // A node that exists but has no T component is logged here, and null is returned.
        if (ret == null) {
            Log.ETag("assets", "GetElement 找不到{0}类型的节点{1}", typeof (T).Name, childName);
        }
        return ret;
    }

    public virtual void Dispose() {
        RemoveEventListener();
    }
}
