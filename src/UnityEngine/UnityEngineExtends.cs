/*
 * Static helpers for a Unity game that uses NGUI. They cover cloning and parenting GameObjects,
 * searching and destroying hierarchies, NGUI panel and widget depths, label sizing and tweens,
 * vector and colour arithmetic, animation and particle speed, render queues, and string, time and
 * reward-string formatting and parsing. Several overloads check their arguments, hand the work to
 * a core overload and then adjust the result, usually by renaming it. For example, the named
 * AddChild variants call the unnamed ones, and ChangeObjectAnimSpeed goes through
 * ChangeAnimationSpeed to ChangeAnimationClipSpeed. The last method writes a target into game
 * managers and sends navigation events through the event manager.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace UnityEngine
{
/// <summary>
/// The class has no fields, so every method works only on its arguments and on the engine or
/// manager singletons it calls; nothing has to be set up before use.
/// </summary>
public static class UnityEngineExtends
{
    #region MonoBehaviour

    //专用的实例化技巧
    public static T Instantiate<T>(this T original) where T : UnityEngine.Object
    {
        // The as T cast hands the clone back with the caller's own static type, so call sites need
        // no cast.
        return UnityEngine.Object.Instantiate(original) as T;
    }
    //专用的实例化技巧
    public static T Instantiate<T>(this T original, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
    {
        // Same as the overload above, except the clone is placed at the given world position and
        // rotation.
        return UnityEngine.Object.Instantiate(original, position, rotation) as T;
    }

    //专用的实例化技巧
    public static GameObject Clone(string name, GameObject original)
    {
        // The name is assigned after cloning, so it replaces the default name Unity gives a clone.
        GameObject go = UnityEngine.Object.Instantiate(original) as GameObject;
        go.name = name;
        return go;
    }

    public static GameObject Clone(string resourcePath)
    {
        // The prefab is loaded from a Resources path on every call and then cloned; this method
        // keeps no reference to the loaded asset.
        return UnityEngine.Object.Instantiate(Resources.Load(resourcePath, typeof(GameObject))) as GameObject;
    }

	public static GameObject Clone(string name, string resourcePath)
	{
		// Loading and cloning go through the path-only overload, and the name is applied
		// afterwards.
		GameObject go = UnityEngineExtends.Clone(resourcePath);
		go.name = name;
		return go;
	}

    /// 创建一个空的子物体
    public static GameObject AddChild(GameObject parent)
    {
        // A new GameObject starts at the scene root at the world origin, so with a null parent the
        // result is simply a root object.
        GameObject go = new GameObject();

        if (parent != null)
        {
            // Reset runs after parenting, so the zeroed position, identity rotation and unit scale
            // are relative to the parent.
            go.transform.parent = parent.transform;
            Reset(go);
            // The child takes the parent's layer, so cameras that cull by layer treat parent and
            // child alike.
            go.layer = parent.layer;
        }

        return go;
    }

    /// 创建一个空的子物体
    public static GameObject AddChild(string name, GameObject parent)
    {
        // Unlike the unnamed overload, this one refuses a null parent and returns null instead of
        // creating a root object.
        if(parent == null)
        {
            Log.E("[AddChild] parent == null", name);
            return null;
        }

        GameObject go = AddChild(parent);
        go.name = name;
        return go;
    }

    ///创建子贴图
    public static GameObject AddChild(this GameObject parent, GameObject original)
    {
        // The parent is checked before the clone is made, so a bad argument creates nothing.
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", original);
            return null;
        }

        if (original == null)
        {
            Log.E("[AddChild] original == null");
            return null;
        }

        Transform t = parent.transform;
        // The clone is created at the parent's world position and rotation, and setting its parent
        // afterwards keeps that world pose. Its local position therefore ends up at zero and its
        // local rotation at identity.
        GameObject go = UnityEngine.Object.Instantiate(original, t.position, t.rotation) as GameObject;
        if (go != null && parent != null)
        {
            Transform _t = go.transform;
            _t.parent = t;
            // Scale is forced to one regardless of the original's scale, so the child inherits
            // only the parent's scale.
            _t.localScale = Vector3.one;
            go.layer = parent.layer;
            // The clone is activated even when the original prefab was saved inactive.
            go.SetActive(true);
        }
        return go;
    }

    ///创建子贴图
    public static GameObject AddChild(string name, GameObject parent, GameObject original)
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", original);
            return null;
        }

        if (original == null)
        {
            Log.E("[AddChild] original == null");
            return null;
        }

        // The checks above repeat those of the core overload so that the name is never set on a
        // null result.
        GameObject go = AddChild(parent, original);
        go.name = name;
        return go;
    }


    ///创建子贴图
    public static GameObject AddChild(GameObject parent, GameObject original, Transform transform)
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", original);
            return null;
        }

        if (original == null)
        {
            Log.E("[AddChild] original == null");
            return null;
        }

        // The parent is always the parent object, even when a different transform supplies the
        // pose.
        Transform t = parent.transform;
        if (transform == null)
        {
            // A null transform falls back to the parent's, so the clone takes the parent's pose.
            transform = parent.transform;
        }

        // The clone is placed at the pose transform's world position and rotation before it is
        // reparented.
        GameObject go = UnityEngine.Object.Instantiate(original, transform.position, transform.rotation) as GameObject;
        if (go != null && parent != null)
        {
            Transform _t = go.transform;
            _t.parent = t;
            // The scale copied here is the pose transform's local scale, applied as a local scale
            // under the new parent.
            _t.localScale = transform.localScale;
            go.layer = parent.layer;
            // Local rotation is zeroed after parenting, so the rotation passed to Instantiate does
            // not survive; only the position stays in world terms.
            _t.localEulerAngles = Vector3.zero;
        }
        return go;
    }

    ///创建子贴图
    public static GameObject AddChild(string name, GameObject parent, GameObject original, Transform transform)
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", name);
            return null;
        }

        if (original == null)
        {
            Log.E("[AddChild] original == null");
            return null;
        }

        // The name is set only after the core overload has built and parented the clone.
        GameObject go = AddChild(parent, original, transform);
        go.name = name;
        return go;
    }


    ///改变父子关系
    public static GameObject AddChildToParentWithTransform(GameObject parent, GameObject gameobj, Vector3 pos)
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", gameobj);
            return null;
        }

        if (gameobj == null)
        {
            Log.E("[AddChild] original == null");
            return null;
        }

        Transform t = parent.transform;
        if (gameobj != null && parent != null)
        {
            // The existing object is moved, not copied. Its local position is then overwritten, so
            // its previous world position is dropped.
            gameobj.transform.parent = t;
            gameobj.transform.localPosition = pos;
            gameobj.layer = parent.layer;
        }
        return gameobj;
    }

    ///改变父子关系
    public static GameObject AddChildToParentWithTransform(GameObject parent, GameObject gameobj, Transform tras, Vector3 pos)
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", gameobj);
            return null;
        }

        if (gameobj == null)
        {
            Log.E("[AddChild] original == null");
            return null;
        }

        Transform t = parent.transform;
        if (gameobj != null && parent != null)
        {
            gameobj.transform.parent = t;
            // When tras is given, its local position is used as a value under the new parent, even
            // though tras itself may sit under a different parent. pos is used only when tras is
            // null.
            if (tras != null)
            {
                gameobj.transform.localPosition = tras.localPosition;
            }
            else
            {
                gameobj.transform.localPosition = pos;
            }
            gameobj.layer = parent.layer;
        }
        return gameobj;
    }

    /// <summary>
    /// The component is added to a fresh child that has already been reset under the parent and
    /// given the parent's layer.
    /// </summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", parent);
            return null;
        }
        GameObject go = AddChild(parent);
        return go.AddComponent<T>();
    }

    public static T AddChild<T>(string name, GameObject parent) where T : Component
    {
        if (parent == null)
        {
            Log.E("[AddChild] parent == null", name);
            return null;
        }

        // This goes through the named overload, which also rejects a null parent.
        GameObject go = AddChild(name, parent);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Sets position, rotation and scale back to their neutral local values. A null object only
    /// logs a warning.
    /// </summary>
    public static void Reset(GameObject gameObject)
    {
        if (gameObject != null)
        {
            Transform t = gameObject.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        else
        {
            Log.W("gameObject == null");
        }
    }

    /// <summary>
    /// Only local values are copied, so the world pose matches only when both objects sit under
    /// parents with the same world transform.
    /// </summary>
    public static void CopyLocalTransform(GameObject src, GameObject dst)
    {
        Transform srcT = src.transform;
        Transform dstT = dst.transform;

        dstT.localPosition = srcT.localPosition;
        dstT.localRotation = srcT.localRotation;
        dstT.localScale = srcT.localScale;
    }

    public static GameObject Root(this GameObject gameObject)
    {
        // transform.root is the topmost ancestor, or the object itself when it has no parent.
        return gameObject.transform.root.gameObject;
    }

    /// <summary>
    /// Only the direct children and the object itself are switched; grandchildren keep their own
    /// active flags.
    /// </summary>
    public static void SetAllActive(this GameObject obj, bool bValue)
    {
        Transform t = obj.transform;
        // Children are switched before the object itself.
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Transform Tchild = t.GetChild(i);
            SetSafeActive(Tchild, bValue);
        }

        SetSafeActive(obj, bValue);
    }

    /// <summary>
    /// Same as the GameObject overload: direct children first, then the transform's own object.
    /// </summary>
    public static void SetAllActive(this Transform obj, bool bValue)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Transform Tchild = obj.GetChild(i);
            SetSafeActive(Tchild, bValue);
        }

        SetSafeActive(obj, bValue);
    }

    /// <summary>
    /// 隐藏/显示 游戏物体
    /// </summary>
    public static void SetSafeActive(this GameObject gameObject, bool bValue)
    {
        // A null object is ignored silently, unlike Reset, which logs a warning.
        if (gameObject == null)
            return;
        gameObject.SetActive(bValue);
    }

    public static void SetSafeActive_Parent(this GameObject gameObject, bool bValue, Transform parent)
    {
        if (gameObject == null)
            return;
        gameObject.SetActive(bValue);

        // UIUsefulTool.SetGridChild is always called with false after the active flag changes,
        // whichever way it was set.
        UIUsefulTool.SetGridChild(gameObject, parent, false);
    }

    public static void SetSafeActive(this Transform transform, bool bValue)
    {
        if (transform == null)
            return;
        // Activation belongs to the GameObject, so every component on it is shown or hidden
        // together.
        transform.gameObject.SetActive(bValue);
    }


    /// <summary>
    /// 隐藏/显示 组件
    /// </summary>
    public static void SetVisible(this MonoBehaviour component, bool bValue)
    {
        if (component == null)
            return;
        // This switches the whole GameObject the component sits on, not just the component;
        // SetSafeEnable switches only the component.
        component.gameObject.SetActive(bValue);
    }

    /// <summary>
    /// 判断组件是否可见
    /// </summary>
    public static bool IsVisible(this MonoBehaviour component)
    {
        // activeSelf reports the object's own flag, so this can return true while an inactive
        // ancestor still hides the object.
        return !(component == null) && component.gameObject.activeSelf;
    }

    public static void SetSafeEnable(this MonoBehaviour component, bool bValue)
    {
        if (component == null)
            return;
        // Only the component is toggled, and the GameObject's active state is left alone.
        component.enabled = bValue;
    }

    public static void ResourcesUnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
    }

	public static void ReleaseMemory()
	{
		// Unloading of unreferenced assets is requested first, and then a managed garbage
		// collection is forced.
		UnityEngineExtends.ResourcesUnloadUnusedAssets ();
		System.GC.Collect();;
	}

    /// <summary>
    /// 清楚所有子物体[延迟一帧删除]
    /// </summary>
    /// <param name="transform"></param>
    public static void RemoveAllChild(this Transform transform)
    {
        if (transform == null)
            return;
        
		// imax is read once, and Destroy only takes effect later in the frame. Every child
		// therefore keeps its index during the loop, so GetChild(i) visits each one.
		for (int i = 0, imax = transform.childCount ; i < imax  ; ++i)
		{
			Transform child = transform.GetChild(i);
			// Deactivating first hides the child at once, because the deferred Destroy leaves it
			// in the scene until later in the frame.
			child.gameObject.SetActive (false);

			UnityEngine.Object.Destroy (child.gameObject);
		}
    }

	//清楚所有子物体[立即删除]
	public static void RemoveAllChildImmediate(this Transform transform)
	{
		if (transform == null)
			return;

		for (int i = 0, imax = transform.childCount ; i < imax  ; ++i)
		{
			// DestroyImmediate removes the child from the hierarchy straight away and the others
			// shift down, so index 0 is taken each time. The count read before the loop sets how
			// many passes run.
			Transform child = transform.GetChild(0);
			child.gameObject.SetActive (false);

			UnityEngine.Object.DestroyImmediate (child.gameObject);
		}
	}


	/// <summary>
	/// 清楚所有子物体[延迟一帧删除]
	/// </summary>
	/// <param name="transform"></param>
	public static void RemoveAllGridChild(this Transform transform)
	{
		//删除之前先隐藏
		foreach(Transform child in transform) {
			// Enumerating the transform while destroying is possible because Destroy is deferred
			// and the child list does not change during the loop.
			child.gameObject.SetActive (false);
			GameObject.Destroy(child.gameObject);
		}
	}



    /// <summary>
    /// 释放物体，延迟一帧，防止运动状态
    /// </summary>
    /// <param name="obj"></param>
    public static void Destroy(this GameObject obj)
    {
        // Detaching first takes the object out of its parent's child list at once, even though
        // Destroy itself is deferred.
        obj.transform.parent = null;
        UnityEngine.Object.Destroy(obj);
    }

    public static void Destroy(this UnityEngine.Object obj)
    {
        // For a GameObject argument, the GameObject overload above is chosen instead, because it
        // is the more specific extension.
        UnityEngine.Object.Destroy(obj);
    }

    /// <summary>
    /// 释放物体
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="waitTime">等待时间，秒</param>
    public static void Destroy(this UnityEngine.Object obj, float waitTime)
    {
        // Destruction is scheduled waitTime seconds later.
        UnityEngine.Object.Destroy(obj, waitTime);
    }

    public static void DestroyImmediate(this GameObject obj)
    {
        if (null != obj)
        {
            // Detaching comes before destruction so the former parent's child list no longer holds
            // it. A null object is skipped.
            obj.transform.parent = null;
            UnityEngine.Object.DestroyImmediate(obj);
        }
    }

    public static void DestroyImmediate(this GameObject obj, bool allowDestroyingAssets)
    {
        obj.transform.parent = null;
        // allowDestroyingAssets is passed straight to Unity, which needs it set to destroy an
        // asset.
        UnityEngine.Object.DestroyImmediate(obj, allowDestroyingAssets);
    }

    public static void DestroyImmediate(this UnityEngine.Object obj)
    {
        UnityEngine.Object.DestroyImmediate(obj);
    }

    public static void DestroyImmediate(this UnityEngine.Object obj, bool allowDestroyingAssets)
    {
        UnityEngine.Object.DestroyImmediate(obj, allowDestroyingAssets);
    }

    public static GameObject GetChild(string name, Transform transform)
    {
        // Only direct children are checked, and the first name match in child order wins. null
        // means no match.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.name == name)
            {
                return transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    public static T GetChild<T>(string name, Transform transform) where T : Component
    {
        for (int i = 0; i < transform.childCount; i++)
        {       
            if (transform.GetChild(i).gameObject.name == name)
            {
                // The first child with the name decides the result, so if that child lacks T the
                // method returns null without looking at later children of the same name.
                return transform.GetChild(i).GetComponent<T>();
            }
        }

        return null;
    }

    public static GameObject GetChildInDepth(string name, Transform transform)
    {
        // Direct children are checked before any recursion, so a match at a shallower level beats
        // a deeper one under an earlier sibling.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.name == name)
            {
                return transform.GetChild(i).gameObject;
            }
        }

        // Each child's subtree is searched in turn, depth first, and the first hit is returned.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject gameObject = GetChildInDepth(name, transform.GetChild(i).transform);
            if (gameObject != null)
            {
                return gameObject;
            }
        }

        return null;
    }

    public static T GetChildInDepth<T>(string name, Transform transform) where T : Component
    {
        for (int i = 0; i < transform.childCount; i++)
        {       
            if (transform.GetChild(i).gameObject.name == name)
            {
                // A name match ends the search at this level even when it lacks T. At the top
                // level that returns null; inside a recursion the caller just moves on to its next
                // child.
                return transform.GetChild(i).GetComponent<T>(); 
            }
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            T t = GetChildInDepth<T>(name, transform.GetChild(i).transform);
            if (t != null)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// 找到自己和子类的组件
    /// </summary>   
    public static List<T> GetComponentSelfAndChilden<T>(Transform transform) where T : Component
    {
        // Components on the transform itself come first in the list, followed by those on
        // descendants.
        List<T> listT = new List<T>();

        // If the Transform itself holds T, GetComponentsInChildren returns it too, so those
        // components are skipped in the second loop.
        T[] SelfT = transform.GetComponents<T>();

        for (int i = 0; i < SelfT.Length; i++)
        {
            listT.Add(SelfT[i]);
        }

        // This overload of GetComponentsInChildren skips inactive objects, so components under
        // inactive children are not listed.
        T[] ChildenT = transform.GetComponentsInChildren<T>();

        for (int i = 0; i < ChildenT.Length; i++)
        {
            if (ChildenT[i].transform != transform)
                listT.Add(ChildenT[i]);
        }

        return listT;
    }

    /// <summary>
    /// 找到所有子类的组件[不包含自己]
    /// </summary>   
    public static T[] GetComponentSelfAndChildenArray<T>(Transform transform) where T : Component
    {
        List<T> listT = new List<T>();

        if (null != transform)
        {
	        // Each direct child adds at most one component: the first T found depth first in that
	        // child's subtree, checking the child itself first. A null transform gives an empty
	        // array.
	        for (int i = 0, imax = transform.childCount; i < imax; ++i)
	        {
	            Transform tIns = transform.GetChild(i);
	            // GetComponentInChildrenFast also looks at inactive objects, unlike
	            // GetComponentsInChildren in the method above.
	            T tchild = tIns.GetComponentInChildrenFast<T>();
                if (tchild != null)
                {
                    listT.Add(tchild);
                }
	        }            
        }

        return listT.ToArray();
    }

    public static Transform GetTargetInChildens<T>(string targets, Transform transform) where T : Component
    {
        // A null or empty name returns the starting transform unchanged.
        if (string.IsNullOrEmpty(targets))
            return transform;

        // The list includes the transform itself and only active descendants. When nothing
        // matches, the starting transform is returned, so callers cannot tell "not found" from
        // "found self".
        Transform[] Arrtarget = transform.GetComponentsInChildren<Transform>();

        for (int i = 0; i < Arrtarget.Length; i++)
        {
            if (Arrtarget[i].name.Equals(targets))
                return Arrtarget[i];
        }

        return transform;
    }

    public static List<T> GetComponents<T>(Transform transform, string name) where T : MonoBehaviour
    {
        List<T> tList = new List<T>();
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each direct child is passed to the helper, and the helper compares the names of that
            // child's children. Name matches therefore start two levels below the given transform.
            GetComponents<T>(tList, transform.GetChild(i), name);
        }
        return tList;
    }

    static void GetComponents<T>(List<T> tList, Transform transform, string name) where T : MonoBehaviour
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // A name match adds its T only when present, and the recursion continues below every
            // child either way, so nested matches are all collected.
            if (transform.GetChild(i).gameObject.name == name)
            {
                T t = transform.GetChild(i).GetComponent<T>();
                if (t != null)
                {
                    tList.Add(t);
                }
            }
            GetComponents<T>(tList, transform.GetChild(i), name);
        }
    }

    /// <summary>
    /// 寻找父亲身上   的 组件
    /// </summary>
    public static T GetComponentUpwards<T>(this GameObject _go) where T : Component
    {
        // The search starts at the parent, so a T on the object itself is never returned. The
        // nearest ancestor that has T wins.
        for (Transform t = _go.transform.parent; t != null; t = t.parent)
        {
            T t2 = t.GetComponent(typeof(T)) as T;
            if (null != t2)
            {
                return t2;
            }
        }

        return null;
    }

    /// <summary>
    /// 寻找父亲身上   的 组建[泛型]
    /// </summary>
    public static T FindParentComponent<T>(this T component) where T : Component
    {
        // The component's own GameObject is skipped, so this finds the nearest ancestor with
        // another T, never the component itself.
        return component.gameObject.GetComponentUpwards<T>();
    }

    /// <summary>
    /// 在子类中找到 该 组件
    /// </summary>
    public static T GetComponentInChildrenFast<T>(this GameObject go) where T : Component
    {
        // The object itself is checked first, then each child's subtree depth first in child
        // order. Inactive objects are included because GetComponent does not care about active
        // state.
        Component tCom = go.GetComponent(typeof(T)) as Component;

        if (tCom != null)
            return tCom as T;

        Transform t = go.transform;
        if (null != t)
        {
            for (int i = 0, imax = t.childCount; i < imax; ++i)
            {
                Transform childIns = t.GetChild(i);
                T tIns = childIns.gameObject.GetComponentInChildrenFast<T>();
                if (tIns != null)
                {
                    return tIns;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 在子类中找到 该 组件
    /// </summary>
    public static T GetComponentInChildrenFast<T>(this Component component) where T : Component
    {
        // Forwards to the GameObject overload, so the component's own object is searched first.
        return component.gameObject.GetComponentInChildrenFast<T>();
    }

	// true 获取    false 添加
    public static T GetComponent<T>(this GameObject go,bool create) where T : Component
    {
		// With create false this is a plain lookup that may return null. With create true, T is
		// added only when it is missing, so an existing instance is never duplicated.
		T t = go.GetComponent(typeof(T)) as T;
		if (create && t == null)
		{
	        t = go.AddComponent(typeof(T)) as T;
		}
        return t;
    }

    public static T GetComponent<T>(this Component component,bool create) where T : Component
    {
		T t = component.GetComponent(typeof(T)) as T;
		if (create && t == null)
		{
			// The component is added to the component's GameObject, because components are added
			// to GameObjects, not to other components.
			t = component.gameObject.AddComponent(typeof(T)) as T;
		}
        return t;
    }

	/// <summary>
	/// 设置label高度
	/// </summary>
	/// <param name="lab">Lab label组件.</param>
	/// <param name="fontSize">字体高度.</param>
	/// <param name="maxLine">最大行数.</param>
	public static void FitLabelToFontSize(UILabel lab ,int fontSize, int maxLine)
	{
		int tempheight = lab.height;

		// The label starts at one line's height: the font size plus the vertical spacing.
		lab.height = fontSize + lab.spacingY;

		// --maxLine runs only while the text does not fit, so maxLine 3 allows at most two extra
		// lines, three in total. maxLine 1 or less leaves one line.
		while (!IsLabelFits (lab, fontSize) && --maxLine>0)
		{
			// Each added line is one font size plus the spacing scaled by NGUIText.fontScale.
			lab.height += fontSize + Mathf.RoundToInt(lab.spacingY * NGUIText.fontScale);
		}
	}

	public static void FitLabelToFontSize(UILabel lab ,int fontSize, int maxLine,out int labheight)
	{
		int tempheight = lab.height;

		lab.height = fontSize + lab.spacingY;

		while (!IsLabelFits (lab, fontSize) && --maxLine>0)
		{
			lab.height += fontSize + Mathf.RoundToInt(lab.spacingY * NGUIText.fontScale);
		}
		// The final height is also returned through labheight, so callers can lay out other
		// widgets below the label.
		labheight = lab.height;
	}

    public static bool IsLabelFits(UILabel lab,int fontSize)
    {
        // ProcessText refreshes the NGUIText static values that the next line reads, so it must
        // run first.
        lab.ProcessText();

        // The text counts as fitting when NGUIText.finalLineHeight equals the font size plus the
        // scaled spacing, to within 0.01.
        return Mathf.Abs(NGUIText.finalLineHeight-fontSize-NGUIText.fontScale * lab.spacingY) < 0.01f;
    }

	/// <summary>
	/// 适配label长度 根据字体大小和行数
	/// </summary>
	/// <param name="lab"></param>
	/// <param name="fontSize"></param>
	/// <param name="addSize"></param>
	/// <param name="maxTime">增加次数 设置为不超过3倍</param>
	public static void FitLabelWidthByFontSize(UILabel lab, int fontSize, int addSize, int maxTime)
	{
		int temp_width = lab.width;
		// The width grows by addSize plus the scaled horizontal spacing per step, for at most
		// maxTime minus one steps. The same line-height test ends the loop early.
		while (!IsLabelFits (lab, fontSize) && --maxTime>0)
		{
			lab.width += addSize + Mathf.RoundToInt(lab.spacingX * NGUIText.fontScale);
		}
	}

    /// <summary>
    /// 改变panel的深度
    /// </summary>
    /// <param name="go"></param>
    /// <param name="depth"></param>
    public static void ChangeDepthForUIPanel(this GameObject go, ref int depth)
    {
        // Inactive panels are included, so hidden sub-panels are shifted too.
        UIPanel[] panels = go.transform.GetComponentsInChildren<UIPanel>(true);
        int count = 0;
        int len = panels.Length;
        int maxDepth = 0;
        for (; count < len; ++count)
        {
            // A depth of 0 is first raised to 1, and the panel is changed in place. For example,
            // with depth 10, panels at 0 and 3 become 11 and 13, and depth comes back as 13.
            if (panels[count].depth == 0)
                panels[count].depth = 1;
            panels[count].depth += depth;
            maxDepth = maxDepth >= panels[count].depth ? maxDepth : panels[count].depth;
        }

        // depth is only overwritten when some shifted panel ends above 0. With no panels it keeps
        // its value, so the caller can pass it on to the next object.
        if (maxDepth > 0)
            depth = maxDepth;		
    }

    /// <summary>
    /// 计算下一层级的深度【Epanel】
    /// </summary>
    /// <param name="go"></param>
    public static int CalculateNextDepthForUIPanel(this GameObject go)
    {
        // Starting at -1 makes an object with no panels return 0. Depths 2 and 7 return 8.
        int value = -1;//自己本身的层级计算

        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        for (int count = 0, len = panels.Length; count < len; ++count)
        {
            value = Mathf.Max(value, panels[count].depth);
        }

        return value + 1;
    }

    public static int CalculatePreDepthForUIPanel(this GameObject go)
    {
        int value = -1;//自己本身的层级计算

        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        for (int count = 0, len = panels.Length; count < len; ++count)
        {
            // On the first panel the max and then the min both leave that panel's depth. The
            // result is the lowest depth minus one: depths 3 and 5 give 2, and no panels give -2.
            if (count == 0)
                value = Mathf.Max(value, panels[count].depth);//only max first		
            value = Mathf.Min(value, panels[count].depth);
        }

        return value - 1;
    }

    public static int CalculateNextDepthForUIWidget(this GameObject go)
    {
        // Starting at 0 means the result is never below 1. An object with no widgets, or with only
        // negative depths, gives 1.
        int value = 0;

        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int count = 0, len = widgets.Length; count < len; ++count)
        {
            value = Mathf.Max(value, widgets[count].depth);
        }

        return value + 1;
    }

    public static int CalculatePreDepthForUIWidget(this GameObject go)
    {
        // The minimum starts at 0, so depths 4 and 6 give 0 while -2 and 5 give -2. Unlike the
        // panel version, nothing is subtracted.
        int value = 0;

        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int count = 0, len = widgets.Length; count < len; ++count)
        {
            value = Mathf.Min(value, widgets[count].depth);
        }

        return value;
    }

    //计算子节点[以Trans本身的位置占百分之多少]
    public static Vector3 CulculateWidgetPercentPosition(this Transform trans,UIWidget widget,float fvalue,bool isHorizontal = true,bool isInverted = false)
    {
        // Out-of-range fractions are clamped, so -0.5 acts as 0 and 1.5 as 1.
        fvalue = Mathf.Clamp01(fvalue);

        // Points in local coordinates
        Vector3[] v3Corners = widget.localCorners;

        // The border is the distance from the border to the sprite inside, so its coordinates are subtracted and added accordingly to compensate
        Vector4 border = widget.border;
        v3Corners[0].x += border.x;
        v3Corners[1].x += border.x;
        v3Corners[2].x -= border.z;
        v3Corners[3].x -= border.z;
        v3Corners[0].y += border.y;
        v3Corners[1].y -= border.w;
        v3Corners[2].y -= border.w;
        v3Corners[3].y += border.y;

        // Transform the corner coordinates into world space and then into this transform's local space so that the object is placed along the line from left to right
        Transform t = widget.cachedTransform;
        for (int i = 0; i < 4; ++i) v3Corners[i] = t.TransformPoint(v3Corners[i]);

        Vector3 pos = Vector3.zero;
        Vector3 pos0 = Vector3.zero;
        Vector3 pos1 = Vector3.zero;

        if (isHorizontal)
        {
            // Corners 0 and 1 are the left side and 2 and 3 the right side, as the border
            // adjustments above show. Horizontal mode runs between the midpoints of those two
            // edges.
            pos0 = Vector3.Lerp(v3Corners[0], v3Corners[1], 0.5f);
            pos1 = Vector3.Lerp(v3Corners[2], v3Corners[3], 0.5f);
        }
        else
        {
            // Vertical mode runs from the midpoint of the bottom edge, corners 0 and 3, to the
            // midpoint of the top edge, corners 1 and 2.
            pos0 = Vector3.Lerp(v3Corners[0], v3Corners[3], 0.5f);
            pos1 = Vector3.Lerp(v3Corners[1], v3Corners[2], 0.5f);
        }

        // fvalue 0.25 lands a quarter of the way from the left or bottom edge, and with isInverted
        // it lands three quarters of the way.
        pos = Vector3.Lerp(pos0, pos1, isInverted ? 1f - fvalue : fvalue);
        t = trans.parent;

        if (t != null)
        {
            // The point is converted into the parent's space, so it can be assigned to
            // trans.localPosition. x and y are rounded to whole units and z is flattened to 0.
            // Without a parent, the unrounded world point is returned.
            pos = t.InverseTransformPoint(pos);
            pos.x = Mathf.Round(pos.x);
            pos.y = Mathf.Round(pos.y);
            pos.z = 0;
        }

        return pos;
    }

    public static void BeginTween(this GameObject obj, bool forward, bool includeSelf)
    {
        // Get all tween on the object
        List<UITweener> tweens = new List<UITweener>(obj.GetComponentsInChildren<UITweener>(true));

        //don't include self ,remove them
        if (!includeSelf)
        {
            //get tween of self
            UITweener[] selfTweens = obj.GetComponents<UITweener>();

            //remove self's tween to list
            for (int i = 0; i != selfTweens.Length; ++i)
            {
                // Only the object's own tweens are removed; tweens on children stay, including
                // those on inactive children.
                tweens.Remove(selfTweens[i]);
            }
        }

        //play tween
        for (int idx = 0; idx != tweens.Count; ++idx)
        {
            // Every tween is played in the same direction at once; their durations are not lined
            // up.
            tweens[idx].Play(forward);
        }
    }

    /// <summary>
    /// 重置UITweener
    /// </summary>
    public static void ResetTween(this GameObject _obj, bool _includeSelf)
    {
        // Get all tween on the object
        List<UITweener> tweens = new List<UITweener>(_obj.GetComponentsInChildren<UITweener>(true));

        if (!_includeSelf)
        {
            //get tween of self
            UITweener[] selfTweens = _obj.GetComponents<UITweener>();

            //remove self's tween to list
            for (int i = 0; i != selfTweens.Length; ++i)
            {
                tweens.Remove(selfTweens[i]);
            }
        }

        //play tween
        for (int idx = 0; idx != tweens.Count; ++idx)
        {
            // Each tween snaps back to its start values and is then disabled, so it stays there
            // instead of playing on.
            tweens[idx].ResetToBeginning();
            tweens[idx].enabled = false;
        }
    }

    public static void TweenFinishAction(this GameObject obj, bool includeSelf, EventDelegate.Callback tweenFinishAction)
    {
        // Get all tween on the object
        List<UITweener> tweens = new List<UITweener>(obj.GetComponentsInChildren<UITweener>(true));

        //don't include self ,remove them
        if (!includeSelf)
        {
            //get tween of self
            UITweener[] selfTweens = obj.GetComponents<UITweener>();

            //remove self's tween to list
            for (int i = 0; i != selfTweens.Length; ++i)
            {
                tweens.Remove(selfTweens[i]);
            }
        }

        // Only the tween with the longest duration gets the callback, so it fires once the whole
        // group should be done.
        UITweener maxDurationTweener = null;
        for (int i = 0; i != tweens.Count; ++i)
        {
            // The strict comparison keeps the first tween among equal durations. With no tweens,
            // no callback is registered.
            if (null == maxDurationTweener ||maxDurationTweener.duration < tweens[i].duration)
            {
                maxDurationTweener=tweens[i];
            }
        }

        if(null != maxDurationTweener)
        {
            maxDurationTweener.SetOnFinished(tweenFinishAction);
        }
    }

    //格式化size为KB,MB,GB
    public static string CountSize(long Size)
    {
        // Only the number is produced; the unit text stays in comments, so callers must add KB, MB
        // or GB themselves. For example, 3072 gives "3".
        string m_strSize = string.Empty;
        long FactSize = Size;

        // Below 1024 the byte count is printed as it is, so 500 gives "500".
        if (FactSize < 1024.00)
            m_strSize = FactSize.ToString("F0");
        else if (FactSize >= 1024.00 && FactSize < 1048576L)
        {
            double tempVal = (FactSize / 1024.00);
            m_strSize = tempVal.ToString("F0");

            // " KB";
        }
        else if (FactSize >= 1048576L && FactSize < 1073741824L)
        {
            double tempVal = (FactSize / 1024.00) / 1024.00;
            m_strSize = tempVal.ToString("F0");
            //" MB";
        }
        else if (FactSize >= 1073741824L)
        {
            //" GB";
            m_strSize = (((FactSize / 1024.00) / 1024.00) / 1024.00).ToString("F0");
        }

        return m_strSize;
    }

    public static List<string> GetFileList(string strDir, string strFilePattern, bool bIsRecursive)
    {
        List<string> tArrDirs = new List<string>();
        List<string> tArrFiles = new List<string>();
        // The directory list is filled along the way but thrown away; only file paths are
        // returned.
        GetFileList(strDir, strFilePattern, tArrDirs, tArrFiles, bIsRecursive);
        return tArrFiles;
    }

    public static void GetFileList(string strDir, string strFilePattern, List<string> arrDirs, List<string> arrFiles, bool bIsRecursive)
    {
        // A null or empty directory adds nothing.
        if (string.IsNullOrEmpty(strDir))
            return ;
        try
        {
            // Files are matched against the pattern in this directory only. Subdirectories are
            // reached through the recursion below.
            string[] arrCurrFiles = Directory.GetFiles(strDir, strFilePattern);
            string[] arrCurrDirs = Directory.GetDirectories(strDir);
            foreach (string strFile in arrCurrFiles)
            {
                arrFiles.Add(strFile);
            }

            foreach (string strDirTmp in arrCurrDirs)
            {
                arrDirs.Add(strDirTmp);
            }

            // The recursion is depth first, so files of a nested directory come before those of
            // the next sibling directory.
            if (bIsRecursive && arrCurrDirs.Length > 0)
            {
                foreach (string strDirTmp in arrCurrDirs)
                {
                    GetFileList(strDirTmp, strFilePattern, arrDirs, arrFiles, bIsRecursive);
                }
            }

        }
        catch
        { }
    }

    public static Vector3 SetXY(this Vector3 vector,float x,float y)
    {
        // Vector3 is a struct, so this changes a copy and returns it; the caller must use the
        // return value.
        vector.x = x;
        vector.y = y;
        return vector;
    }

    public static Vector3 SetX(this Vector3 vector, float x)
    {
        vector.x = x;
        return vector;
    }
    public static Vector3 SetY(this Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }
    public static Vector3 SetZ(this Vector3 vector, float z)
    {
        vector.z = z;
        return vector;
    }
    public static Vector2 SetX(this Vector2 vector, float x)
    {
        vector.x = x;
        return vector;
    }
    public static Vector2 SetY(this Vector2 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    public static Vector3 AddXY(this Vector3 vector, Vector2 V)
    {
        // z is kept as it is, and only x and y receive V.
        return new Vector3(vector.x + V.x, vector.y + V.y, vector.z);
    }
    public static Vector3 AddXYZ(this Vector3 vector, Vector3 V)
    {
        return new Vector3(vector.x + V.x, vector.y + V.y, vector.z + V.z);
    }
    public static Vector3 AddX(this Vector3 vector, float x)
    {
        return new Vector3(vector.x + x, vector.y, vector.z);
    }
    public static Vector3 AddY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, vector.y + y, vector.z);
    }

    public static Vector3 AddZ(this Vector3 vector, float z)
    {
        return new Vector3(vector.x, vector.y, vector.z + z);
    }

    public static Vector3 Dividing(this Vector3 a, Vector3 b)
    {
        // Float division does not throw, so a zero component in b yields an infinite or NaN
        // component instead.
        return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public static Vector3 Multiply(this Vector3 a, Vector3 b)
    {
        return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public static Vector2 Multiply(this Vector2 a, Vector2 b)
    {
        return new Vector2(a.x * b.x, a.y * b.y);
    }

    public static Vector3 AbsVector3(this Vector3 a)
    {
        return new Vector3(Mathf.Abs(a.x), Mathf.Abs(a.y), Mathf.Abs(a.z));
    }

	// ngui坐标
	public static Vector3 WorldToNgui(Vector3 _pos)
	{
		Vector3 ret = Vector3.zero;
		// Only Camera.main is checked here, and the UI side uses UICamera.currentCamera. Without a
		// main camera the result is Vector3.zero, which looks the same as a real origin.
		if(Camera.main != null)
		{
			Vector3 vPos = Camera.main.WorldToScreenPoint(_pos);
			// The screen point still carries the world camera's depth as z, and the UI camera uses
			// it as its own distance before z is flattened.
			ret = UICamera.currentCamera.ScreenToWorldPoint(vPos);
			ret.z = 0;
		}
		return ret;
	}
    public static Vector3 WorldToNgui(Vector3 _pos, Camera worldCamera, Camera uiCamera)
    {
        Vector3 ret = Vector3.zero;
        // This version takes both cameras explicitly and returns zero unless both are set.
        if (worldCamera != null && uiCamera != null)
        {
            Vector3 vPos = worldCamera.WorldToScreenPoint(_pos);
            ret = uiCamera.ScreenToWorldPoint(vPos);
            ret.z = 0;
        }
        return ret;
    }

	// 世界坐标
	public static Vector3 NguiToWorld(Vector3 _pos, float _z)
	{
		Vector3 ret = Vector3.zero;
		if(Camera.main != null && UICamera.currentCamera != null)
		{
			// The UI world point becomes a viewport point, so the mapping works for any screen
			// resolution.
			ret = UICamera.currentCamera.WorldToViewportPoint(_pos);
			// z is replaced by _z, which the main camera reads as the distance in front of it at
			// which to place the world point.
			ret = Camera.main.ViewportToWorldPoint(ret.SetZ(_z));
		}
		return ret;
	}

    public static AnimationState GetPlayingAnimation(this Animation ani)
    {
        if (ani.isPlaying)
        {
            // The first state that is playing, in the Animation's own state order, is returned.
            // null means nothing is playing.
            foreach (AnimationState state in ani)
            {
                if (ani.IsPlaying(state.name))
                {   
                    return state ;
                }
            }
        }
        return null;
    }

    //改变 动画播放速度
    public static void ChangeObjectAnimSpeed(this GameObject obj, string name,float speed)
    {
        // The Animation on the object itself is preferred, then the first one found in its
        // subtree.
        Animation _anim = obj.GetComponentInChildrenFast<Animation>();

        if (_anim == null)
        {
            Log.W("animation doesn't exist.");
            return;
        }

        ChangeAnimationSpeed(_anim, name, speed);
    }

    public static void ChangeObjectAnimSpeed(this GameObject obj, float speed)
    {
        Animation _anim = obj.GetComponentInChildrenFast<Animation>();

        if (_anim == null)
        {
            Log.W("animation doesn't exist.");
            return;
        }

        ChangeAnimationSpeed(_anim, speed);
    }

    public static void ChangeAnimationSpeed(this Animation anim,string name, float speed)
    {
        // The indexer returns null for an unknown state name, which is logged and ignored.
        AnimationState animclip = anim[name];
        if (null == animclip)
        {
            Log.W("the animation \"{0}\" doesn't exist",name);
            return;
        }
        ChangeAnimationClipSpeed(animclip, speed);
    }

    public static void ChangeAnimationSpeed(this Animation anim, float speed)
    {
        // Every state on the component gets the same speed.
        foreach (AnimationState _animState in anim)
        {
            ChangeAnimationClipSpeed(_animState, speed);
        }
    }

    //相对于Time.timeScale的倍率,数值越大,相对播放的速度越快  
    public static void ChangeAnimationClipSpeed(this AnimationState state, float speed)
    {
        state.speed = speed;
    }

    /// <summary>
    /// replace
    /// </summary>
    /// <param name="animator"></param>
    /// <param name="clipName"></param>
    /// <param name="overrideClip"></param>
    public static void ReplaceClip(this Animator animator, string clipName, AnimationClip overrideClip)
    {
        // An Animator that already has an override controller is edited in place. Otherwise the
        // current controller is wrapped in a new override controller.
        AnimatorOverrideController aoc = animator.runtimeAnimatorController as AnimatorOverrideController;
        if (aoc == null)
        {
            aoc = new AnimatorOverrideController();
            aoc.runtimeAnimatorController = animator.runtimeAnimatorController;
        }
        // The override is looked up by the original clip's name.
        aoc[clipName] = overrideClip;
        // The controller is assigned only when a new wrapper was created. An existing override is
        // just edited.
        if (!object.ReferenceEquals(animator.runtimeAnimatorController, aoc))
        {
            animator.runtimeAnimatorController = aoc;
        }
    }

    public static void ReplaceClip(this Animator animator, AnimationClip originalClip, AnimationClip overrideClip)
    {
        AnimatorOverrideController aoc = animator.runtimeAnimatorController as AnimatorOverrideController;
        if (aoc == null)
        {
            aoc = new AnimatorOverrideController();
            aoc.runtimeAnimatorController = animator.runtimeAnimatorController;
        }

        // This variant looks up the override by the original clip object instead of by its name.
        aoc[originalClip] = overrideClip;

        if (!object.ReferenceEquals(animator.runtimeAnimatorController, aoc))
        {
            animator.runtimeAnimatorController = aoc;
        }
    }

    //换回默认速度
    public static void ResetAnimationSpeed(this Animation anim)
    {
        // Speed 1 is normal playback relative to Time.timeScale.
        ChangeAnimationSpeed(anim, 1);
    }

    //换回默认速度
    public static void ResetObjectAnimSpeed(this GameObject obj)
    {
        ChangeObjectAnimSpeed(obj, 1);
    }

    public static Transform GetBone(GameObject model,string modelName)
    {
        // Four fixed child paths under the child named after the model are tried in order, and the
        // first one found is returned. null comes back with a warning.
        Transform huntBone = model.transform.Find(modelName + "/Bip01");
        if (huntBone == null)
            huntBone = model.transform.Find(modelName + "/Bip001");
        if (huntBone == null)
            huntBone = model.transform.Find(modelName + "/Bip002");
        if (huntBone == null)
            huntBone = model.transform.Find(modelName + "/Bone001");
        if (huntBone == null)
        {
            Log.W("Cannt Find Bone or Bip", modelName);
        }
        return huntBone;
    }

    //创建缩放mesh
    public static Mesh DuplicateAndScaleMesh(Mesh mesh , float Scale)
    {
        Mesh mesh1 = new Mesh();       

        // Vertices are scaled about the mesh's local origin, so a scale of 2 doubles every
        // distance from that origin.
        Vector3[] Vertices = new Vector3[mesh.vertices.Length];
        for (int i = 0; i < Vertices.Length; i++)		
            Vertices[i] = mesh.vertices[i] * Scale;


        // Vertices are assigned before triangles, because Unity checks triangle indices against
        // the vertex count already set.
        mesh1.vertices  = Vertices;
        // Normals, tangents, UVs and colours are copied unchanged, which matches a uniform scale.
        mesh1.normals   = mesh.normals;
        mesh1.tangents  = mesh.tangents;
        mesh1.triangles = mesh.triangles;
        mesh1.uv        = mesh.uv;
        mesh1.uv2       = mesh.uv2;
        mesh1.colors    = mesh.colors;

        return mesh1;
    }

    public static Color SetAlpha(this Color color,float alpha)
    {
        // Color is a struct, so the returned copy carries the new alpha and the caller's variable
        // is unchanged.
        color.a = alpha;
        return color;
    }

    public static Color Uint2Color(uint _color)
    {
        //RGBA
        uint R = (_color >> 24) & 255;
        uint G = (_color>>16) & 255;
        uint B = (_color>>8) & 255;
        uint A = _color & 255;

        // Red sits in the highest byte and alpha in the lowest, so 0xFF000080 gives red 1, green
        // 0, blue 0 and alpha 128/255.
        return new Color((float)R / 255.0f, (float)G / 255.0f, (float)B / 255.0f, (float)A / 255.0f);
    }

    //转层级
    public static void SetLayer(this GameObject go, int layer)
    {
        // Every descendant gets the layer, through recursion. SetGameObjectLayer below sets only
        // direct children.
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i)
        {
            Transform child = t.GetChild(i);
            UnityEngineExtends.SetLayer(child.gameObject, layer);
        }
    }

    public static void SetLossyScale(this Transform trans, Vector3 worldScale)
    {
        Vector3 p = trans.lossyScale;
        Vector3 s = trans.localScale;

        // The local scale is multiplied by target over current lossy scale on each axis. With
        // lossy (2,2,2) and local (1,1,1), a target of (1,1,1) sets local to (0.5,0.5,0.5). A zero
        // lossy component divides by zero.
        trans.localScale = new Vector3(worldScale.x/ p.x * s.x, worldScale.y / p.y * s.y, worldScale.z / p.z * s.z);
    }

    public static AsyncOperation LoadLevel(string levelName, bool additive = false)
    {

        // Both calls load the scene asynchronously, and the returned operation can be polled or
        // yielded on. With additive true the new scene is added to the current one.
        if (additive)
            return Application.LoadLevelAdditiveAsync(levelName);
        else
            return Application.LoadLevelAsync(levelName);
    }

    /// <summary>
    /// 给字符串添加color标签
    /// </summary>
    /// <param name="text">需要处理的字符串</param>
    /// <param name="color">颜色，形如：[FF0000]</param>
    /// <returns></returns>
    public static string FormatColorString(string text, string color)
    {
        // The color tag goes before the text and "[-]" closes it, so "[FF0000]" and "Hi" give
        // "[FF0000]Hi[-]".
        return string.Format("{0}{1}[-]", color, text);
    }

    public static void DoNothing()
    { }

    public static void AdjustScreen(this Camera cam, float deltaHeight)
    {
        Rect tempRect = cam.rect;
        // The viewport keeps full width and is centred vertically: deltaHeight 0.8 gives y 0.1 and
        // height 0.8.
        tempRect.y = (1 - deltaHeight) / 2.00f;
        tempRect.height = deltaHeight;
        cam.rect = tempRect;
    }

	/// <summary>
	/// 设为可见
	/// </summary>
	public static void SetEffectGameObjectVisible(this GameObject effectGameObject,bool isVisible)
	{
		if(effectGameObject == null)
		{
			return;
		}

		// Inactive particle systems are included, so hidden children are reset as well.
		ParticleSystem[] particleSystemArray = effectGameObject.GetComponentsInChildren<ParticleSystem>(true);
		foreach(ParticleSystem ps in particleSystemArray)
		{
			// Emission is switched and live particles are cleared both when showing and when
			// hiding, so a shown effect starts empty.
			ps.enableEmission = isVisible;
			ps.Clear(true);
		}

		// The object is activated or deactivated after its particle systems have been set up.
		effectGameObject.SetActive(isVisible);
	}


	/// <summary>
	/// 让某个特效按照屏幕的长宽比尺寸缩放
	/// </summary>
	/// <param name="go"></param>
	/// <param name="width"></param>
	/// <param name="height"></param>
	public static void SetParticleSizeFromScreenRatio(GameObject go,float width,float height)
	{
		if(go == null)
		{
			return;
		}

		// For example, width 16 and height 9 with a 4:3 screen multiply startSize by about
		// 1.333/1.778, roughly 0.75.
		float oldTextureRatio = width / height;
		float ratio = (float)Screen.width / (float)Screen.height; //比如值 1.733

		ParticleSystem[] particleSystemArray = go.GetComponentsInChildren<ParticleSystem>(true);

		foreach(ParticleSystem paricle in particleSystemArray)
		{
			// The factor is applied to the current startSize, so calling this twice on the same
			// effect compounds it.
			paricle.startSize *= (ratio / oldTextureRatio);
		}
	}


	

	/// <summary>
	/// 镜像反转特效
	/// </summary>
	/// <param name="effectGameObject"></param>
	public static void SetEffectGameObjectMirror(GameObject effectGameObject)
	{
		if(effectGameObject == null)
		{
			return;
		}
		
		ParticleSystem[] particleSystemArray = effectGameObject.GetComponentsInChildren<ParticleSystem>(true);
		
		foreach(ParticleSystem ps in particleSystemArray)
		{
			Vector3 m_angle = ps.transform.localEulerAngles;

			// Negating the local x rotation flips each particle system's emission about that axis.
			m_angle.x =- m_angle.x;

			ps.transform.localEulerAngles = m_angle;
			
			// Live particles are cleared so the flip shows at once.
			ps.Clear(true);
		}
	}

	//改变特效的播放速度
	public static void SetParticleSpeed(GameObject go, float speed)
	{
        if (go == null)
        {
            Log.W(" [ SetParticleSpeed ] go == null");
            return;
        }

		// A speed within 0.001 of 1 changes nothing, and a speed of zero or below is refused, so p
		// below is never a division by zero.
		if (Mathf.Abs(speed - 1) <= 0.001f || speed <= 0)
		{
            Log.W(" [ SetParticleSpeed ] 不需要改变播放速度 ： {0}", speed);
			return;
		}

		
		// With speed 2, p is 0.5: startSpeed doubles while startDelay and startLifetime halve.
		float p = 1 / speed;
		
		//find animclip
		ParticleSystem[] parArr = go.GetComponentsInChildren<ParticleSystem>(true);
		ParticleSystem m_parSystem = null;
		
		for (int i = 0; i < parArr.Length; ++i)
		{
			//change startSpeed
			m_parSystem = parArr[i];			
			// Values are scaled from their current state, so repeated calls compound; calling with
			// 2 twice gives four times the speed.
			m_parSystem.startSpeed *= speed;
			
			//change delay and total time
			m_parSystem.startDelay *= p;
			m_parSystem.startLifetime *= p;
			
			if (m_parSystem.GetComponent<Animation>() != null)
			{
				// A legacy Animation on the same object as the particle system is sped up by the
				// same factor.
				ChangeAnimationSpeed(m_parSystem.GetComponent<Animation>(), speed);
			}
		}
	}
    
    //数组为空
    public static bool IsArrayNullOrEmpty(object[] array)
    {
        return (array == null || array.Length == 0);
    }


    //当前网络状态
    public static string GetNetTypeName()
    {
        // Only LAN reachability, which covers Wi-Fi, returns "WIFI"; carrier data returns "MOBIL"
        // and anything else returns "None".
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return "WIFI";
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return "MOBIL";
        }
        else
        {
            return "None";
        }
    }

    //网络是否为可连通状态【wifi】
    public static bool IsWellNetwork()
    {
        // Mobile data counts as not good here; only the LAN case returns true.
        return (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
    }

    public static int GetSystemMemerySize()
    {
        // Unity reports this value in megabytes.
        return SystemInfo.systemMemorySize;
    }

    /// <summary>
    /// 更改layer
    /// </summary>
    public static void SetGameObjectLayerNoShader(GameObject go, string layerName)
    {
        if (go == null)
        {
            return;
        }

        // NameToLayer returns -1 for an unknown name, and that value is passed on unchanged. The
        // LayerMask holds a layer index here, not a bit mask.
        LayerMask layerMask = LayerMask.NameToLayer(layerName);

        SetGameObjectLayerNoShader(go.transform, layerMask);
    }

    private static void SetGameObjectLayerNoShader(Transform trans, LayerMask mask)
    {
        if (trans == null)
        {
            return;
        }

        for (int i = 0; i < trans.childCount; i++)
        {
            SetGameObjectLayerNoShader(trans.GetChild(i), mask);
        }

        // Children are handled before their parent. The implicit conversion from LayerMask back to
        // int gives the stored layer index.
        trans.gameObject.layer = mask;
    }

    public static void ResetGo(GameObject go, string str)
    {
        if (go == null)
        {
            return;
        }

        // Position and scale are reset, but rotation is left as it is.
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        SetGameObjectLayerNoShader(go, str);
    }


    #region Utilities for static functions

    /// <summary>
    /// 设置材质序列
    /// </summary>
    public static void SetMaterialRenderQueue(this Transform trans, int renderQueue)
    {
        // Inactive renderers are included.
        Renderer[] renderList = trans.GetComponentsInChildren<Renderer>(true);
        if (renderList != null)
        {
            for (int i = 0; i < renderList.Length; ++i)
            {
                if (renderList[i].material != null)
                {
                    // Reading Renderer.material gives each renderer its own material instance, so
                    // the new queue affects only this hierarchy and not the shared asset.
                    renderList[i].material.renderQueue = renderQueue;
                }
            }
        }
    }

    public static void SetMaterialRenderQueue_Sort(this Transform trans, int renderQueue)
    {
        Renderer[] renderList = trans.GetComponentsInChildren<Renderer>(true);
        if (renderList != null)
        {
            for (int i = 0; i < renderList.Length; ++i)
            {
                if (renderList[i].material != null)
                {
                    // This sets the renderer's sortingOrder, not the material queue. The material
                    // check still runs, and accessing material gives the renderer its own
                    // instance.
                    renderList[i].sortingOrder = renderQueue;
                }
            }
        }
    }
	//获取渲染队列
	public static int GetMaterialRenderQueue(UIRect _rect)
	{
		// Only active renderers are found, and the loop returns the first renderer's queue. With
		// none found the result is 0.
		Renderer[] renderList = _rect.GetComponentsInChildren<Renderer>();
		if (renderList != null)
		{
			for (int i = 0; i < renderList.Length; ++i)
			{
				return renderList[i].material.renderQueue;
			}
		}
		return 0;
	}
    
    //改变子节点的渲染层级
    public static void SetChildMaterialRenderQueue(Transform trans, int renderQueue)
    {
        // Only a direct child named "obj" is searched, and only its active renderers are changed.
        Transform speedUPChild = trans.FindChild("obj");
        Renderer[] renderList = speedUPChild.GetComponentsInChildren<Renderer>();
        if (renderList != null)
        {
            for (int i = 0; i < renderList.Length; ++i)
            {

                if (renderList[i].material != null)
                {
                    renderList[i].material.renderQueue = renderQueue;
                }
            }
        }
    }

    //释放材质
    public static void ReleaseMaterialRenderQueue(Transform trans)
    {
        Renderer[] renderList = trans.GetComponentsInChildren<Renderer>();
        if (renderList != null)
        {
            for (int i = 0; i < renderList.Length; ++i)
            {
                if (renderList[i].material != null)
                {
                    // The per-renderer material copies made by material access are destroyed
                    // straight away. A later read of material makes a fresh copy.
                    GameObject.DestroyImmediate(renderList[i].material);
                }
            }
        }
    }
    //创建Tween
    public static T AddTween<T>(GameObject go) where T : UITweener
    {
        if (go == null)
			return null;
		T component = null;

        // An existing tween of that type is reused rather than a second one added, so repeated
        // calls keep one component.
        component = go.GetComponent<T>(); //to see if the object already exists

        if (component == null)
		{
            component = go.AddComponent<T>();
		}
		
		return component;
    }

    //设置Tween数值
    public static void SetTweenlpha(TweenAlpha ta, float from, float to, float duration)
    {
        // Only the values are set; the tween is not restarted or played here.
        ta.from = from;
        ta.to = to;
        ta.duration = duration;
    }

    public static void SetTweenPosition(TweenPosition tp, Vector3 from, Vector3 to, float duration)
    {
        tp.from = from;
        tp.to = to;
        tp.duration = duration;
    }

    public static void SetTweenScale(TweenScale ts, Vector3 from, Vector3 to, float duration)
    {
        ts.from = from;
        ts.to = to;
        ts.duration = duration;
    }

    public static void SetTweenRotation(TweenRotation tr, Vector3 from, Vector3 to, float duration)
    {
        tr.from = from;
        tr.to = to;
        tr.duration = duration;
    }

    /// <summary>   
    /// 设置物体的及子物体的层 <SetGameObjectLayer>   
    /// 参数： 物体，层   
    /// </summary>   
    public static void SetGameObjectLayer(this GameObject go, int layer)
    {
        // Only the object and its direct children change; use SetLayer to reach every descendant.
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            go.transform.GetChild(i).gameObject.layer = layer;
        }
    }

    public static string getStr(this string s, int l, string endStr = "...")
    {
        // A string whose Encoding.Default byte count is below l is returned as it is, tags
        // included. Only longer strings are cut and get endStr.
        if (Encoding.Default.GetByteCount(s) < l)
            return s;

        string temp = String.Empty;
       
        int temLen = 0;
        // Only text before the first newline is considered. A newline at index 0 does not count,
        // and the whole length is used.
        if (s.IndexOf('\n') > 0)
        {
            temLen = s.IndexOf('\n');
        }
        else
        {
            temLen = s.Length;
        }

        // Bracketed spans such as color tags are stripped before cutting, so the returned text
        // never contains them.
        string needStr = Remove_string_Beteen(s, "[", "]");

        for (int i = 0; i < temLen; i++)
        {
            if (i >= needStr.Length)
                break;

            byte[] b = Encoding.Default.GetBytes(temp);
            // A character is added only while the text so far is under l bytes. The result can
            // therefore pass l by part of one multi-byte character.
            if (b.Length < l)
            {
                temp += needStr.Substring(i, 1);
            }
            else
                break;
        }

        // For example, l 5 with "abcdefgh" gives "abcde...".
        return temp + endStr;;
    }

    //除去特定区域的字符串
    public static string Remove_string_Beteen(string _str ,string _char_s , string _char_e)
    {
        // Each pass cuts from the first "[" to the first "]" after it, inclusive. Only the first
        // character of each delimiter string is searched for.
        string str_Temp = _str.Clone() as string;
        int Now_Index_s = 0;
        int Now_Index_e = 0;
        // The loop ends once either delimiter is gone or no "]" follows the "[", so a lone "[" or
        // "]" stays in the text.
        while (str_Temp.Contains(_char_s) && str_Temp.Contains(_char_e))
        {
            Now_Index_s = str_Temp.IndexOf(_char_s.ToCharArray()[0]);
            Now_Index_e = str_Temp.IndexOf(_char_e.ToCharArray()[0], Now_Index_s);
            if (Now_Index_e < 0)
                break;
            // For example, "a[b]c[d]e" becomes "ac[d]e" and then "ace". For "x]y[z]", the search
            // for "]" starts at the "[", so the earlier "]" is skipped and the result is "x]y".
            str_Temp = str_Temp.Remove(Now_Index_s, Now_Index_e - Now_Index_s + 1);
        }
        return str_Temp;
    }

    //格式化时间
    public static void Convert_time(this int time, UILabel lbl)
    {
        // Fields are padded to two digits and hours are not capped: 3725 gives "01:02:05" and
        // 360000 gives "100:00:00".
        lbl.text = String.Format("{0}:{1}:{2}",
                    (time / 3600).ToString("D2"),
                    (time % 3600 / 60).ToString("D2"),
                    (time % 3600 % 60).ToString("D2"));
    }        

    public static string Convert_time_str(int time)
    {
        return String.Format("{0}:{1}:{2}",
                    (time / 3600).ToString("D2"),
                    (time % 3600 / 60).ToString("D2"),
                    (time % 3600 % 60).ToString("D2"));
    }

     //格式化时间-- H：M：S -》 H ：M ：S
    public static void Convert_time_Stytle(int time, UILabel lbl)
    {
        // 3725 splits into H 1, M 2 and S 5.
        int H = time / 3600;
        int M = (time - H * 3600) / 60;
        int S = time - H * 3600 - M * 60;

        // Fields are not padded and leading zero units are dropped: 3725 gives "1:2:5" and 65
        // gives "1:5". At 0 the label text is left unchanged.
        if (H > 0)
        {
            lbl.text = string.Format("{0}:{1}:{2}", H, M, S); 
        }
        else if (M > 0)
        {
            lbl.text = string.Format("{0}:{1}", M, S); 
        }
        else if (S > 0)
        {
            lbl.text = string.Format("{0}", S);
        }
    }

    //格式化时间-- H：M：S -》 H ：M ：S   带颜色
    public static void Convert_time_color(this int time, UILabel lbl, Color _color)
    {
        int H = time / 3600;
        int M = (time - H * 3600) / 60;
        int S = time - H * 3600 - M * 60;

        if (H > 0)
        {
            lbl.text = string.Format("{0}:{1}:{2}", H, M, S);
        }
        else if (M > 0)
        {
            lbl.text = string.Format("{0}:{1}", M, S);
        }
        else if (S > 0)
        {
            lbl.text = string.Format("{0}", S);
        }

        // The colour is applied even when time is 0 and the text was not updated.
        lbl.color = _color;
    }

    //格式化时间--  H：M：S -》 H 小时 M 分 S 秒
    public static string Convert_time(this int time)
    {
        int H = time / 3600;
        int M = (time - H * 3600) / 60;
        int S = time - H * 3600 - M * 60;
        string _H = string.Empty;
        string _M = string.Empty;
        string _S = string.Empty;
        if (H > 0)
        {
            _H = string.Format("{0}{1}", H, I18N.T("magic_name_40"));
        }
        // The text key used for minutes depends on whether seconds are zero. 3660 uses the hour
        // key and the zero-seconds minute key; 0 returns an empty string.
        if (M > 0 && S > 0)
        {
            _M = string.Format("{0}{1}", M, I18N.T("magic_name_41"));
        }
        if (M > 0 && S == 0)
        {
            _M = string.Format("{0}{1}", M, I18N.T("magic_name_39"));
        }
        if (S > 0)
        {
            _S = string.Format("{0}{1}", S, I18N.T("magic_name_38"));
        }
        return string.Format("{0}{1}{2}", _H, _M, _S);
    }

    public static bool Check_Str(int mix, int Max, string _str)
    {
        // Only ASCII letters, digits and spaces pass the regex, so the UTF-8 byte count equals the
        // character count and mix and Max bound the length in characters.
        if (_str != string.Empty &&
            !System.Text.RegularExpressions.Regex.IsMatch(_str, @"[^a-zA-Z0-9 ]") &&
            System.Text.Encoding.UTF8.GetByteCount(_str) <= Max &&
            System.Text.Encoding.UTF8.GetByteCount(_str) >= mix)
        {
            return true;
        }

        return false;
    }

    public static bool Check_StrName(int mix, int Max, string _str)
    {
        // Any characters are allowed here, but the limits are UTF-8 bytes, so a common CJK
        // character takes 3 of Max.
        if (_str != string.Empty &&
            System.Text.Encoding.UTF8.GetByteCount(_str) <= Max &&
            System.Text.Encoding.UTF8.GetByteCount(_str) >= mix)
        {
            return true;
        }

        return false;
    }

    //数字大于指定数，变成 字母 或者 字母加符号
    public static string Format_Num(int _num, int _Max = 99, string endStr = "...")
    {
        // Values up to _Max print as they are; anything larger, 150 with the default of 99 for
        // example, shows only endStr.
        if (_num <= _Max)
        {
            return _num.ToString();
        }
        else
        {
            return endStr;
        }
    }

    /// <summary>
    /// 读取 奖励 数据
    /// </summary>
    /// <param name="_str"> 数据如下 ： "奖励类型1|id1|num1;奖励类型2|id2|num2;" </param>
    /// <returns> 长度 9 的List （ 策划说长度不会超过9 ）</returns>
    public static List<int> GetStrSplit(string _str)
    {
        // Null or empty input gives null, not an empty list.
        if (_str == null || _str == string.Empty)
        {
            return null;
        }

        List<int> list = new List<int>();
        int temp = 0;

        if (_str.Contains("|"))
        {
            // Only '|' separates fields. "1|x|3" gives [1, 3] and logs a warning for "x".
            string[] _strArr = _str.Split('|');
            for (int i = 0; i < _strArr.Length; i++)
            {
                if (!int.TryParse(_strArr[i], out temp))
                {
                    Log.W(("无法解析{0}的第{1}个字段{2}======"), _str,i, _strArr[i]);
                    continue;
                }
                // If every field fails to parse, the result is an empty list, not null.
                list.Add(temp);
            }
        }
        else if (int.TryParse(_str, out temp))
        {
            list.Add(temp);
        }

        else
        {
            // Text with no '|' that is not a single integer also gives null.
            return null;
        }

        return list;
    }

    /// <summary>
    /// 读取json数据
    /// </summary>
    /// <param name="_str"> 数据如下 ： </param>
    /// <returns></returns>
    public static JsonData GetJsonDataFroStr(string _str)
    {
        // '&' stands in for commas and doubled quotes are collapsed: "{""a"":1&""b"":2}" wrapped
        // in quotes becomes {"a":1,"b":2} once the wrapper goes.
        _str = _str.Replace("&", ",").Replace("\"\"", "\"");
        // The first and last characters, the outer wrapper, are cut off, so the input must be at
        // least two characters long.
        _str = _str.Substring(1, _str.Length - 2);
        return JsonMapper.ToObject(_str);
    }
    
    /// <summary>
    /// 计算两点距离
    /// </summary>   
    public static int Two_Point_Target(int Xa, int Ya, int Xb, int Yb)
    {
        if (Xa == Xb && Ya == Yb) return 0;

        int Ymax = 0;
        int Ymin = 0;

        // In the same column the distance is just the row difference.
        if (Xa == Xb)
        {
            return Mathf.Abs(Ya - Yb);
        }
                
        // dx = |Xa-Xb| column steps allow a row window [Ymin, Ymax] around Ya. With an even dx the
        // window is symmetric: Xa 0, Ya 0, Xb 2 gives rows -1 to 1.
        if ((Xa - Xb)%2==0)//两者 X 的差值为 偶数
        {
            Ymax = Ya + (Mathf.Abs(Xa - Xb) / 2);
            Ymin = Ya - (Mathf.Abs(Xa - Xb) / 2);
        }
        else if (Xa % 2 == 0)
        {
            // With an odd dx and an even Xa, the window leans downward: Xa 0, Ya 0, Xb 1 gives
            // rows -1 to 0.
            Ymax = Ya + ((Mathf.Abs(Xa - Xb) - 1) / 2);
            Ymin = Ya - ((Mathf.Abs(Xa - Xb) + 1) / 2);
        }
        else
        {
            // With an odd dx and an odd Xa, the window leans upward by the same one row.
            Ymax = Ya + ((Mathf.Abs(Xa - Xb) + 1) / 2);
            Ymin = Ya - ((Mathf.Abs(Xa - Xb) - 1) / 2);
        }

        // A target outside the window costs the extra rows on top of dx. Xa 0, Ya 0, Xb 2, Yb 3
        // gives 2 + 2 = 4.
        if (Yb > Ymax)
        {
            return (Yb - Ymax) + Mathf.Abs(Xa - Xb);
        }
        else if (Yb < Ymin)
        {
            return (Ymin - Yb) + Mathf.Abs(Xa - Xb);
        }
        // A target inside the window is reached in dx steps.
        return Mathf.Abs(Xa - Xb);
    }

	/// <summary>
	/// Clicks the button go tar.
	/// </summary>
	public static void Click_Btn_GotoTar(uint K, int x, int y, bool isNeed_Click = true)
    {
        Log.W("Click_Btn_GotoTar ");        

		Vctor3 GoToPos = new Vctor3((int)K,x,y);
		// CKingID is set before either branch, so the listeners for the events below see the new
		// value.
		DataMgr.CKingID = K ;

		// Outside the kingdom scene only a map-change event carrying the target is sent. Inside
		// it, the UI is cleared and pathing starts directly.
		if(SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom)
		{
            Log.W("Click_Btn_GotoTar EID_ChangeMap_Link"); 
			EventMgr.Instance.DispatchEvent<Vctor3>(new CoreEvent<Vctor3>((int)ECoreEventType.EID_ChangeMap_Link,GoToPos));
		}
		else
		{
            Log.W("Click_Btn_GotoTar GotoTargetPosition"); 
			UIMgr.Instance.ClearUIPanel();//清除所有UI界面
			KindomSceneMgr.Instance.GotoTargetPosition(K,x,y,false);//寻路

			// Three focus events are sent in a fixed order with the values 3, 4 and 5.
			EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.EID_ResourceFocus_X,3));
			EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.EID_ResourceFocus_X,4));
			EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>((int)ECoreEventType.EID_ResourceFocus_X,5));
		}

        // The target cell is stored on the kingdom manager only when isNeed_Click is true, and
        // this happens in both scene branches.
        if (isNeed_Click)
        {
            KindomSceneMgr.Instance.m_GoToTar_Vec = new Vctor2(x, y);
        }
        
        
	}

    #endregion

    #endregion
}
}
