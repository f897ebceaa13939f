/*
 * Implements IFindChild over a root Transform: path lookups go through FindChild from the stored
 * root or from a given parent, and getElement returns the found child's component of type T, or
 * null when no child matches.
 */
using UnityEngine;
using proto.new_message;

public class UIFind : IFindChild
{
    private Transform _root;

    public UIFind(Transform root)
    {
        _root = root;
    }

    public Transform GetChild(string childName)
    {
        return _root.FindChild(childName);
    }

    public Transform GetChild(Transform parent, string childName)
    {
        return parent.FindChild(childName);
    }

    public T getElement<T>(string childName) where T : Component
    {
        Transform child = GetChild(childName);
        if (child)
            return child.GetComponent<T>();
        return null;
    }

    public T getElement<T>(Transform parent, string childName) where T : Component
    {
        Transform child = GetChild(parent, childName);
        if (child)
            return child.GetComponent<T>();
        return null;
    }
}
