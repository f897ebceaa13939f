/*
 * Drives a camera along a Bezier path from touch gestures. A drag changes ideal yaw and pitch, and
 * a pinch changes an ideal "distance" that is really the field of view. Each LateUpdate, Apply
 * eases the actual values toward the ideals, moves the path animator's x to -yaw and seeks the
 * path at 1 - pitch * 0.005. Every gesture handler does nothing while GuideMgr is missing or
 * guiding. MoveTarget sets new ideals and runs a coroutine that waits until the camera arrives,
 * then restores the orbit speed and raises a message.
 */
using UnityEngine;
using System.Collections;

public class CameraPath : MonoBehaviour 
{
    [SerializeField]
    private CameraPathBezierAnimator pathAnimator;
    [SerializeField]
    private Camera mCamera;

    /// <summary>
    /// Normalised position on the path. Apply recomputes it from pitch, e.g. pitch 80 gives 1 - 0.4
    /// = 0.6.
    /// </summary>
    private float nowpoint = 0.5f;
    private Vector3 pathPos;

    /// <summary>
    /// Snapshots taken at the end of Start; ResetCamera restores the point and position, and
    /// TargetMove restores the orbit speed.
    /// </summary>
    float StartNPoint;
    Vector3 StartPos;
    float StartOrbit;


    /// <summary>
    /// Screen position at finger down; FingerUp compares it with the release position to tell a tap
    /// from a drag.
    /// </summary>
    Vector3 MouseDownPos;

    public float initialDistance = 10.0f;
    public float minDistance = 1.0f;
    public float maxDistance = 20.0f;
    public float minYaw = -180.0f;
    public float maxYaw = 180.0f;
    public float minPitch = 0.0f;
    public float maxPitch = 80.0f;
    public bool allowPinchZoom = true;
    // The intensity of pinch zoom effect. Increase if you feel that pinching doesnt cause much zoom
    public float pinchZoomSensitivity = 2.0f;
    // The intensity of yaw rotation applied when dragging the finger on screen. Increase if you have to drag too much
    public float yawSensitivity = 0.08f;
    // The intensity of pitch rotation applied when dragging the finger on screen. Increase if you have to drag too much
    public float pitchSensitivity = 0.08f;
    // If false, the pitch angle won't be limited
    public bool clampPitchAngle = true;
    // If set, zooming and orbiting the camera will be smoothed over time
    public bool smoothMotion = true;
    // Smooth factor for the zoom interpolation
    public float smoothZoomSpeed = 3.0f;
    // Smooth factor for the orbit interpolation
    public float smoothOrbitSpeed = 3.0f;
    // Movement speed factor affecting the drag gesture velocity
    private float moveSpeedFactor = 0.06f;  

    /// <summary>
    /// Cleared by TargetMove once a MoveTarget move finishes.
    /// </summary>
    public bool isMoving = false;

    /// <summary>
    /// Used as the field of view: Apply writes it to the camera and to every path point, so
    /// minDistance and maxDistance bound the field of view.
    /// </summary>
    private float distance = 10.0f;

    //  Idealized values that the camera will tend towards when
    //  smoothed motion or panning is applied
    private float idealDistance;

    private float yaw;
    private float idealYaw;

    private float pitch;
    private float idealPitch;

    // panning
    private Vector3 idealPanOffset = Vector3.zero;
    private Vector3 panOffset = Vector3.zero;

    /// <summary>
    /// Time of the last finger down; ShowTaskGuideHand measures idle time from it.
    /// </summary>
    float lastPanTime = 0.0f;

    Vector2 clickPos;

    /// <summary>
    /// Length of the latest drag delta. FingerUp lowers it by the hold time, and DragEnd floors it
    /// at 0 and uses it to scale the coast after release.
    /// </summary>
    float moveSpeed;   // move velocity

    public float reduceSpeed = 40.0f;

    /// <summary>
    /// Master switch: while false, Apply leaves the camera and path alone and gestures change no
    /// ideals.
    /// </summary>
    [SerializeField]
    bool useMove = false;

    /// <summary>
    /// Starting yaw and pitch, used by Start and ResetCamera.
    /// </summary>
    public float InitialPosX = 45;
    public float InitialPosY = 80;

    void OnEnable()
    {
        // A handler is removed by passing a new delegate for the same method, which works because
        // delegate equality compares target and method.
        FingerGestures.OnDragMove += new FingerGestures.DragMoveEventHandler(FingerGestures_OnDragMove);
        FingerGestures.OnPinchMove += new FingerGestures.PinchMoveEventHandler(FingerGestures_OnPinchMove);
        FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler(FingerGestures_OnFingerDown);
        FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(FingerGestures_FingerUp);
        FingerGestures.OnDragBegin += new FingerGestures.DragBeginEventHandler(FingerGestures_DragBegin);
        FingerGestures.OnDragEnd += new FingerGestures.DragEndEventHandler(FingerGestures_DragEnd);
    }

    void OnDisable()
    {
        FingerGestures.OnDragMove -= new FingerGestures.DragMoveEventHandler(FingerGestures_OnDragMove);
        FingerGestures.OnPinchMove -= new FingerGestures.PinchMoveEventHandler(FingerGestures_OnPinchMove);
        FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler(FingerGestures_OnFingerDown);
        FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(FingerGestures_FingerUp);
        FingerGestures.OnDragBegin -= new FingerGestures.DragBeginEventHandler(FingerGestures_DragBegin);
        FingerGestures.OnDragEnd -= new FingerGestures.DragEndEventHandler(FingerGestures_DragEnd);
    }

    void Awake()
    {
        // Parks the animator at the middle of the path before Start runs.
        pathAnimator.Stop();
        pathAnimator.Seek(nowpoint);
    }
    // Use this for initialization
    void Start ()
    {
        lastPanTime = Time.time;

        // Ideal values go through the clamping properties, while the actual values are set
        // directly. Apply then eases the actual values toward the clamped ideals.
        IdealDistance = initialDistance;

        distance = initialDistance;

        IdealYaw =InitialPosX ;
        yaw =InitialPosX;

        IdealPitch = InitialPosY;
        pitch = InitialPosY;
        if (rigidbody)
            rigidbody.freezeRotation = true;

        // Applies once so the first frame already matches the starting values; the snapshots below
        // are taken after this.
        Apply();

        StartNPoint = nowpoint;
        StartPos = pathAnimator.transform.position;
        StartOrbit = smoothOrbitSpeed;
    }

    void LateUpdate()
    {
        Apply();

        ShowTaskGuideHand();
    }

    //任务指引手指
    void ShowTaskGuideHand()
    {
        // The hand is only shown up to High_Level.
        if (DataMgr.Instance.UserData.Level > DataMgr.Instance.TaskMgr.High_Level)
        {
            return;
        }

        if (SceneMgr.Instance &&
            SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City &&
            GuideMgr.Instance &&
            !GuideMgr.Instance.IsGuideing &&
            TaskGuideMgr.Instance &&
            !TaskGuideMgr.Instance.IsShowing
            )
        {
            int _delay = 0;
            // The waiting time depends on level: above Low_Level it is High_second, otherwise
            // Low_second.
            if (DataMgr.Instance.UserData.Level > DataMgr.Instance.TaskMgr.Low_Level)
            {
                _delay = DataMgr.Instance.TaskMgr.High_second; 
            }
            else
            {
                _delay = DataMgr.Instance.TaskMgr.Low_second; 
            }

            // Once the player has been idle this long, the show-hand event is dispatched on every
            // LateUpdate while the conditions hold.
            if (Time.time -lastPanTime >= _delay)
            {
                EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.TASK_GUIDE_SHOW_HAND, true));
            }
        }
    }

    void Apply()
    {
        // The Lerp factor is deltaTime times speed, e.g. at 60 fps with speed 3 each frame closes
        // 5% of the remaining gap. Without smoothing, yaw and pitch snap to their ideals but
        // distance still eases.
        if (smoothMotion )
        {
            distance = Mathf.Lerp(distance, IdealDistance, Time.deltaTime * smoothZoomSpeed);
            yaw = Mathf.Lerp(yaw, idealYaw, Time.deltaTime * smoothOrbitSpeed);
            pitch = Mathf.Lerp(pitch, idealPitch, Time.deltaTime * smoothOrbitSpeed);
        }
        else
        {
            distance = Mathf.Lerp(distance, IdealDistance, Time.deltaTime * smoothZoomSpeed);
            yaw = IdealYaw;
            pitch = IdealPitch;
        }

        if (useMove)
        {
            pathAnimator.bezier.SetAllPointFOV(distance);
            mCamera.fieldOfView = distance;

            pathPos = pathAnimator.transform.position;

            // Yaw is applied as a negative x position of the path animator, not as a rotation.
            pathPos.x = -yaw;
            pathAnimator.transform.position = pathPos;


            // Higher pitch moves the camera toward the start of the path, e.g. pitch 0 seeks 1 and
            // pitch 80 seeks 0.6.
            nowpoint = 1 - pitch * 0.005f;
            pathAnimator.Seek(nowpoint);

            Update_Popup_Pos();
        }
    }

    /// <summary>
    /// Animates the field of view from _From toward _To, clamped to [minDistance, maxDistance], and
    /// turns smoothing and movement on.
    /// </summary>
    public void Change_Distance(float _From, float _To)
    {
        distance = _From;
        IdealDistance = _To;
        smoothMotion = true;
        useMove = true;
    }

    public float Distance
    {
        get { return distance; }
    }

    public float IdealDistance
    {
        get { return idealDistance; }
        set { idealDistance = Mathf.Clamp(value, minDistance, maxDistance); }
    }

    public float Yaw
    {
        get { return yaw; }
    }

    public float IdealYaw
    {
        get { return idealYaw; }
        set { idealYaw = Mathf.Clamp(value, minYaw, maxYaw); }
    }

    public float Pitch
    {
        get { return pitch; }
    }

    public float IdealPitch
    {
        get { return idealPitch; }
        // ClampAngle wraps once past ±360 and then clamps to [minPitch, maxPitch].
        set { idealPitch = clampPitchAngle ? ClampAngle(value, minPitch, maxPitch) : value; }
    }

    public Vector3 IdealPanOffset
    {
        get { return idealPanOffset; }
        set { idealPanOffset = value; }
    }

    public Vector3 PanOffset
    {
        get { return panOffset; }
    }

    private void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (GuideMgr.Instance == null || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        // Any drag hides the task guide hand.
        Move_Hide();

        //move velocity
        moveSpeed = Mathf.Sqrt(Mathf.Pow(delta.x, 2) + Mathf.Pow(delta.y, 2));
        EventSysteam.UpFingerGesturesEventMsg();
        // rotate
        if (useMove)
        {
            // While dragging, smoothing is off, so Apply snaps yaw and pitch to the ideals, e.g.
            // delta.x 100 adds 8 to yaw.
            smoothMotion = false;
            IdealYaw += delta.x * yawSensitivity;
            IdealPitch += delta.y * pitchSensitivity;
        }
    }

    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        // Returns true only when the new finger pair is farther apart than the old pair; equal
        // spans give false.
        float length1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float length2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));

        if (length1 < length2)
        {
            return true;    // 放大
        }
        else
        {
            return false;   // 缩小
        }
    }

    private void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {

        if (GuideMgr.Instance == null || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        //zoom
        EventSysteam.UpFingerGesturesEventMsg();
        if (useMove &&allowPinchZoom)
        {
            // A positive pinch delta lowers the field of view, e.g. delta 2 with sensitivity 2
            // subtracts 4 before clamping.
            IdealDistance -= delta * pinchZoomSensitivity;
        }
    }

    private void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (GuideMgr.Instance == null || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        //不按屏幕 
        lastPanTime = Time.time;
        EventSysteam.UpFingerGesturesEventMsg();

        clickPos = fingerPos;

        MouseDownPos = Input.mousePosition;
        if (useMove)
        {
            // When the touch lands on something other than the main UI camera's own object,
            // dragging is turned off so a UI press does not turn the camera. Otherwise dragging is
            // allowed and the guide hand is hidden.
            if (UICamera.hoveredObject != UICamera.mainCamera.gameObject)
            {
                FingerGestures.Defaults.Drag.enabled = false;
            }
            else
            {
                FingerGestures.Defaults.Drag.enabled = true;

                EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.TASK_GUIDE_SHOW_HAND, false));
            }
        }
    }

    private void FingerGestures_FingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        // Runs before the guide check, so taps are judged against the task guide even while
        // guiding.
        Hide_Task_Guide();

        if (GuideMgr.Instance == null || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        if (useMove)
        {
            // A longer hold means less coast, e.g. speed 20 held 0.3 s with reduceSpeed 40 leaves
            // 8.
            moveSpeed -= timeHeldDown * reduceSpeed;
        }

        // A release within TouchOffset of the press point counts as a tap, and it closes an open
        // touch panel.
        if (UIMgr.Instance != null &&
            Vector3.Distance(Input.mousePosition, MouseDownPos) < UIMgr.Instance.TouchOffset &&
            UIMgr.Instance.isTouchPanelOpen)
        {
            UIMgr.Instance.CloseUITouchPanel();
        }
    }

    private void FingerGestures_DragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        if (GuideMgr.Instance == null || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        // Freezes the ideals at the current values so the drag starts from where the camera is,
        // then records the start angles for DragEnd.
        PauseCamera();

        EventSysteam.UpFingerGesturesEventMsg();
        if (useMove)
        {
            downYaw = yaw;
            downPitch = pitch;
        }
    }

    float downYaw;
    float downPitch;

    private void FingerGestures_DragEnd(Vector2 fingerPos)
    {

        if (GuideMgr.Instance == null || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

        EventSysteam.UpFingerGesturesEventMsg();
        if (useMove)
        {
            // Coasting: the change in yaw and pitch over the whole drag is scaled by speed and
            // moveSpeedFactor and added to the ideals. For example, a 10-unit yaw change at speed
            // 8 gives 10 * 8 * 0.06 = 4.8 more. Smoothing is turned back on so the camera eases
            // there.
            smoothMotion = true;
            if (moveSpeed < 0)
            {
                moveSpeed = 0;
            }
            IdealYaw += (yaw - downYaw) * moveSpeed * moveSpeedFactor;
            IdealPitch += (pitch - downPitch) * moveSpeed * moveSpeedFactor;
        }
    }

    /// <summary>
    /// Wraps only once, e.g. 370 becomes 10 and -370 becomes -10, before clamping.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;

        if (angle > 360)
            angle -= 360;

        return Mathf.Clamp(angle, min, max);
    }

    public void ResetCamera()
    {
        // Turning movement off first keeps Apply from overwriting the restored path position and
        // field of view.
        useMove = false;
        pathAnimator.transform.position = StartPos;
        nowpoint = StartNPoint;
        pathAnimator.Seek(nowpoint);
        pathAnimator.Stop();
        mCamera.fieldOfView = initialDistance;
        IdealYaw= InitialPosX;
        yaw = InitialPosX;

        IdealPitch = InitialPosY;
        pitch = InitialPosY;
    }

    public void ResetPanning()
    {
        IdealPanOffset = Vector3.zero;
    }

    public void StartCamera()
    {
        // Syncs both distance values with the current field of view so Apply does not jump when
        // movement resumes.
        IdealDistance = mCamera.fieldOfView;
        distance = mCamera.fieldOfView;
        useMove = true;
    }


    public void StopCarmera()
    {
        useMove = false;
    }

    public void PauseCamera()
    {
        pathAnimator.Stop();

        // Setting the ideals to the current values stops any easing in progress.
        IdealYaw = yaw;
        IdealPitch = pitch;
    }
    public void MoveTarget(float x, float z, float speed)
    {
        PauseCamera();

        // Scales the orbit easing for this move; TargetMove restores it from StartOrbit.
        smoothOrbitSpeed *= speed;

        // A zero argument leaves that axis unchanged. A non-zero x becomes yaw -x, so Apply puts
        // the path at x.
        if (x != 0)
        {
            IdealYaw = -x;
        }

        if (z != 0)
        {
            //(maxpitch - minpitch)*(主城的pitch-轴点)/(最大距离-最小距离)+minpitch=pitch
            IdealPitch = (maxPitch - minPitch)*(135-z)/330 + minPitch;

        }

        // Cancels any earlier wait so that only the newest move restores the speed and reports.
        StopAllCoroutines();

        StartCoroutine(TargetMove());
    }

    private IEnumerator TargetMove()
    {
        // Checks once per frame and compares rounded values, so the move counts as done within
        // about half a unit.
        while (Mathf.RoundToInt(yaw) != Mathf.RoundToInt(IdealYaw) || Mathf.RoundToInt(pitch) != Mathf.RoundToInt(IdealPitch))
        {
            yield return null;
        }

        isMoving = false;
        smoothOrbitSpeed = StartOrbit;

        EventSysteam.UpMoveCamerMsg();
    }

    private void Update_Popup_Pos()
    {
        // While a touch panel is open outside the kingdom scene, this event is dispatched on every
        // applied frame.
        if(UIMgr.Instance != null && UIMgr.Instance.isTouchPanelOpen && SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.TASK_GUIDE_FREXIT_RESOURCE_TOUCH, true));
        }
    }

    //不是任务指引点击区域, 则去除"可点击"和"点击"标志
    private void Hide_Task_Guide()
    {
        // Dispatched on every release, before the early return.
        EventMgr.Instance.DispatchEvent(new CoreEvent<TimeQueueType>(507, TimeQueueType.None));

        if (TaskGuideMgr.Instance == null || !TaskGuideMgr.Instance.IsShowing)
        {
            return;
        }

        if (TaskGuideMgr.Instance.IsUiShowing)
        {
            TaskGuideMgr.Instance.Func_Judge_UI_Guide();
        }
        else
        {
            // If the ray hits a tile whose name is in ListLandName, the hand stays; otherwise it
            // is hidden.
            Ray mRay = mCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit mHit;

            if (Physics.Raycast(mRay, out mHit))
            {
                if (mHit.transform != null)
                {
                    string _name = mHit.transform.name;
                    if (TaskGuideMgr.Instance.ListLandName.Count > 0)
                    {
                        for (int i = 0; i < TaskGuideMgr.Instance.ListLandName.Count; i++)
                        {
                            if (_name == TaskGuideMgr.Instance.ListLandName[i])
                            {
                                Log.W("地格{0}被点击到了", _name);
                                return;
                            }
                        }
                    }
                }
            }

            TaskGuideMgr.Instance.Hide_Hand();
        }
    }

    private void Move_Hide()
    {
        // Unlike Hide_Task_Guide, this hides the hand wherever the drag is.
        EventMgr.Instance.DispatchEvent(new CoreEvent<TimeQueueType>(507, TimeQueueType.None));

        if (TaskGuideMgr.Instance == null || !TaskGuideMgr.Instance.IsShowing)
        {
            return;
        }

        TaskGuideMgr.Instance.Hide_Hand();
    }
       
    void OpenArmyGether()
    {
        Ray mRay = mCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit mHit;
        if (Physics.Raycast(mRay, out mHit))
        {
            if (mHit.collider.gameObject.name == "flagPoint" &&
                SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City &&
                UICamera.hoveredObject == UICamera.mainCamera.gameObject)
            {
            }
        }
    }
 
}
