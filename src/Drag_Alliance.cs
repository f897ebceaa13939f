/*
 * Drives the alliance-scene camera from touch gestures: drags and pinches only move clamped target
 * values (Idealxraw, Idealyraw, IdealDistance), and Apply, run each LateUpdate, eases the live
 * xraw, yraw and distance toward them. The camera is moved only while smoothMotion is true, so a
 * fresh finger-down freezes it and the next drag or pinch resumes it. distance is written to
 * fieldOfView and the offsets to the camera's x/z. Set_Pos_Smooth starts a scripted move whose
 * TargetMove coroutine snaps to the target and restores the orbit speed. Single-finger handlers
 * ignore input for 0.25 s after a two-finger drag.
 */
using System.Collections;
using UnityEngine;

public class Drag_Alliance : MonoBehaviour
{
    #region 設定參數
    private Camera m_camera;
    private Vector3 varViewport;
    #endregion

    #region 欄位
    static Drag_Alliance m_Instance;
    public static Drag_Alliance Instance
    {
        get { return m_Instance; }
    }
    int Xposition;
    int Yposition;
    /// <summary>
    /// uiMap_Init_X/Y are the world x/z the camera takes when both offsets are zero;
    /// last_Twofinger_PanTime stamps the latest two-finger drag.
    /// </summary>
    float last_Twofinger_PanTime, uiMap_Init_X = -1043.51f, uiMap_Init_Y = -89.3f;
    private Vector2 finger_PanDown_Position;

    bool smoothMotion = false;
    /// <summary>
    /// These limits are enforced only by the Idealxraw/Idealyraw setters; xraw and yraw reach the
    /// clamped targets by interpolation.
    /// </summary>
    private float m_Minidealxaw = -83f;
    private float m_Maxidealxaw = 120f;
    private float m_Minidealyaw = -95.5f;
    private float m_Maxidealyaw = 71f;

    float pinchZoomSensitivity = 0.5f;

    /// <summary>
    /// Although named distances, these values are written to fieldOfView, so zoom works by field of
    /// view in degrees, from 42.9 to 85, starting at 52.9.
    /// </summary>
    float initialDistance = 52.9f;
    float minDistance = 42.9f;
    float maxDistance = 85f;

    float smoothZoomSpeed = 3.0f;
    float xrawSensitivity = 0.2f;
    float yrawSensitivity = 0.2f;
    float smoothOrbitSpeed = 2.0f;
    float startOrbitSpeed = 2.0f;

    float idealDistance;
    float distance;
    float idealxaw;
    float idealyaw;
    float xraw;
    float yraw;
    #endregion

    private float Idealxraw
    {
        get { return idealxaw; }
        set
        {
            idealxaw = Mathf.Clamp(value, m_Minidealxaw, m_Maxidealxaw);
        }
    }

    private float Idealyraw
    {
        get { return idealyaw; }
        set
        {
            idealyaw = Mathf.Clamp(value, m_Minidealyaw, m_Maxidealyaw);
        }
    }

    public float IdealDistance
    {
        get { return idealDistance; }
        set
        {
            idealDistance = Mathf.Clamp(value, minDistance, maxDistance);
        }
    }

    private void OnDestroy()
    {
        m_Instance = null;
    }

    // Use this for initialization
    private void Start()
    {
        m_camera = transform.GetComponent<Camera>();
        m_Instance = this;
        // distance is set together with its target so the first Apply has no gap to close.
        IdealDistance = distance = initialDistance;
        Apply();
    }

    private void Apply()
    {
        if (smoothMotion)
        {
            // Each frame closes a deltaTime*speed fraction of the gap; at 60 fps and speed 2 that
            // is about 3.3%, an eased approach that does not overshoot while the fraction stays
            // below 1.
            distance = Mathf.Lerp(distance, IdealDistance, Time.deltaTime * smoothZoomSpeed);
            xraw = Mathf.Lerp(xraw, Idealxraw, Time.deltaTime * smoothOrbitSpeed);
            yraw = Mathf.Lerp(yraw, Idealyraw, Time.deltaTime * smoothOrbitSpeed);
        }

        if (smoothMotion)
        {
            m_camera.fieldOfView = distance;
            // Camera x/z are the start point minus the offsets, so a positive xraw moves the
            // camera toward negative x; the height is kept.
            m_camera.transform.position = new Vector3(uiMap_Init_X - xraw, m_camera.transform.position.y, uiMap_Init_Y - yraw);
            Update_Popup_Pos();
        }
    }

    public void Set_distance_Smooth(float _F, float _T)
    {
        smoothMotion = true;
        // _F sets the starting value unclamped, while the target _T passes through the clamping
        // setter.
        distance = _F;
        IdealDistance = _T;
    }

    public void Set_distance_Smooth(float _T)
    {
        smoothMotion = true;
        IdealDistance = _T;
    }

    public void Set_Pos_Smooth(float _posx, float _posz, float _Speed)
    {
        // Targets are first reset to the current offsets so the move is relative to where the
        // camera is now; the orbit speed is scaled for this move, e.g. 2 with _Speed 3 becomes 6.
        Idealxraw = xraw;
        Idealyraw = yraw;
        smoothOrbitSpeed *= _Speed;
        smoothMotion = true;
        Idealxraw -= _posx;
        Idealyraw -= _posz;
        StopAllCoroutines();
        StartCoroutine(TargetMove());
    }

    IEnumerator TargetMove()
    {
        // Rounding to whole units ends the wait once both offsets are within about half a unit of
        // their targets; they are then snapped exactly and the base speed restored.
        while (Mathf.RoundToInt(xraw) != Mathf.RoundToInt(Idealxraw) || Mathf.RoundToInt(yraw) != Mathf.RoundToInt(Idealyraw))
        {
            yield return null;
        }

        xraw = Idealxraw;
        yraw = Idealyraw;
        smoothOrbitSpeed = startOrbitSpeed;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        Apply();
    }

    private void OnEnable()
    {
        if (m_camera == null)
        {
            transform.GetComponent<Camera>();
        }

        if (m_Instance == null)
        {
            m_Instance = this;
        }

        FingerGestures.OnFingerDown += Finger_OnFingerDown;
        FingerGestures.OnFingerUp += Finger_OnFingerUp;
        FingerGestures.OnTwoFingerDragMove += Finger_OnTwoFingerDragMove;
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;

        FingerGestures.OnDragMove += Finger_OnDragMove;
        FingerGestures.OnDragBegin += Finger_DragBegin;
    }

    private void OnDisable()
    {
        FingerGestures.OnFingerDown -= Finger_OnFingerDown;
        FingerGestures.OnFingerUp -= Finger_OnFingerUp;
        FingerGestures.OnTwoFingerDragMove -= Finger_OnTwoFingerDragMove;
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
        FingerGestures.OnDragMove -= Finger_OnDragMove;
        FingerGestures.OnDragBegin -= Finger_DragBegin;
    }

    private void Finger_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // Ignores single-finger drags within 0.25 s of a two-finger drag, so the tail of that
        // gesture does not pan.
        if (Time.time - last_Twofinger_PanTime < .25f) { return; }
        // Example: a delta of (10, -5) pixels adds 2 and -1 to the targets, each clamped to its
        // range.
        Idealxraw += delta.x * xrawSensitivity * 1.0f;
        Idealyraw += delta.y * yrawSensitivity * 1.0f;
        smoothMotion = true;
    }

    private void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_Alliance) { return; }
        smoothMotion = true;
        // A positive pinch delta lowers the field of view, zooming in; delta 4 removes 2 degrees,
        // clamped to 42.9–85.
        IdealDistance -= delta * pinchZoomSensitivity;
    }

    private void Finger_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (Time.time - last_Twofinger_PanTime < .25f) { return; }
        finger_PanDown_Position = fingerPos;
        // Freezes the camera where it is until a drag or pinch sets smoothMotion again.
        smoothMotion = false;

        // Drag gestures are enabled only when the hovered object is the UI camera's own object, so
        // touches over UI widgets do not pan the map.
        if (UICamera.hoveredObject != UICamera.mainCamera.gameObject)
        {
            FingerGestures.Defaults.Drag.enabled = false;
        }
        else
        {
            FingerGestures.Defaults.Drag.enabled = true;
        }
    }

    private void Finger_OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (Time.time - last_Twofinger_PanTime < .25f) { return; }

        AllianceSceneMgr.Instance.Show_Build_Label(false);
    }

    private void Finger_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
    {
        last_Twofinger_PanTime = Time.time;
    }

    private void Finger_DragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        if (UICamera.hoveredObject == UICamera.mainCamera.gameObject)
        {
            AllianceSceneMgr.Instance.Show_Build_Label(true);
        }
    }

    /// <summary>
    /// Called on every moving frame so listeners can reposition the popup while the touch panel is
    /// open in the alliance scene.
    /// </summary>
    private void Update_Popup_Pos()
    {
        if (UIMgr.Instance.isTouchPanelOpen && SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_Alliance)
        {
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>((int)ECoreEventType.EID_Update_Popup_Position, true));
        }
    }

    public void Change_Label_Scale()
    {
        // Maps the current field of view onto 0..1 across the zoom range; at 52.9 this gives
        // 10/42.1 ≈ 0.24.
        UIMgr.Instance.Change_Alliance_tag_Scale((m_camera.fieldOfView - minDistance) / (maxDistance - minDistance));
    }
}
