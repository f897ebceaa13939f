// Stand-in for NGUI's UICamera: holds the event state and lets the host or tests send a click.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 totalDelta;
		public GameObject current;
	}

	static readonly List<UICamera> list = new List<UICamera>();

	public static Camera currentCamera;
	public static GameObject hoveredObject;
	public static GameObject selectedObject;
	public static MouseOrTouch currentTouch;
	public static Vector3 lastWorldPosition;

	public bool useMouse = true;
	public bool useTouch = true;

	Camera cachedCamera { get { return GetComponent<Camera>(); } }

	public static UICamera eventHandler
	{
		get
		{
			foreach (UICamera cam in list)
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy) return cam;
			return null;
		}
	}

	public static Camera mainCamera { get { return list.Count > 0 ? list[0].cachedCamera : null; } }

	void Awake()
	{
		list.Add(this);
		if (currentCamera == null) currentCamera = cachedCamera;
	}

	void OnDestroy() { list.Remove(this); }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// A tap on go: press, release, then click, as a touch that did not move. A collider turned off (a disabled button's)
	// takes no touch.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = NGUITools.Existing<Collider>(go);
		if (col != null && !col.enabled) return false;
		UICamera handler = eventHandler;
		if (handler != null) currentCamera = handler.cachedCamera;
		currentTouch = new MouseOrTouch { current = go };
		hoveredObject = go;
		if (selectedObject != go)
		{
			if (selectedObject != null) Notify(selectedObject, "OnSelect", false);
			selectedObject = go;
			Notify(go, "OnSelect", true);
		}
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		currentTouch = null;
		return true;
	}
}
