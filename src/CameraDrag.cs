/*
 * Moves a kingdom-map camera in response to touch gestures and reports which map tile sits at the
 * screen centre. Gesture handlers only change target values (Idealxraw, Idealyraw, IdealDistance).
 * Apply runs each LateUpdate: it eases the current values toward those targets, places the camera
 * at the scene manager's start position minus the offsets, and uses distance as the field of view.
 * GetCenterCoord then raycasts from the viewport centre, parses the hit tile's name into lx and
 * ly, and tells the scene manager when the area or tile changes. Larger jumps schedule
 * LateRequest, which waits until isCameraMoving clears and then sends a map request for the centre
 * tile.
 */
using System.Collections;
using UnityEngine;
using proto.new_message;

public class CameraDrag : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before the first Start and after this
    /// object is destroyed.
    /// </summary>
    public static CameraDrag Instance = null;
    [HideInInspector]
    public Camera mCamera;
    public string coord;
    public int CenterPositionX, CenterPositionY;

    /// <summary>
    /// Time at which LateRequest was last scheduled; 0 means never, which skips the cancel step in
    /// GetCenterCoord.
    /// </summary>
    private float LastRequestTime = 0f;
    #region 拖动相机屏幕
    public bool allowPanning;
    public bool invertPanningDirections;
    public Transform panningPlane;
    /// <summary>
    /// Set when a two-finger pan is applied; one-finger drags arriving within 0.25 s after it are
    /// ignored.
    /// </summary>
    private float lastPanTime;

    #endregion
    public float cameraOffSet = 45.0f;

    /// <summary>
    /// Bounds applied by the IdealDistance setter. Because distance is written to fieldOfView,
    /// these are field-of-view degrees.
    /// </summary>
    public float minDistance = 20.0f;
    public float maxDistance = 30.0f;
    /// <summary>
    /// Lies below minDistance. Start assigns 17 to distance directly, but IdealDistance clamps it
    /// to 20, so the view eases from 17 up to 20 at startup.
    /// </summary>
    private float initialDistance = 17.0f;
    private float xraw;
    private float yraw;
    /// <summary>
    /// Drag multipliers; ChangeCameraDrag overwrites both from the scene manager's RawSensitivity
    /// before each drag is applied.
    /// </summary>
    private float xrawSensitivity = 20.0f;
    private float yrawSensitivity = 80.0f;

    private float idealDistance;

    // pinch zoomming
    public float pinchZoomSensitivity = 0.5f;

    // smooth animation
    public bool smoothMotion = true;
    public float smoothZoomSpeed = 3f;
    /// <summary>
    /// Per-second lerp factor for xraw and yraw. Set_Pos_Smooth multiplies it, and TargetMove
    /// restores it from startOrbitSpeed on arrival.
    /// </summary>
    private float smoothOrbitSpeed = 2.0f;
    private float startOrbitSpeed = 2.0f;

    // panning calc
    public float panningSensitivity = 1.0f;

    private RaycastHit mHit;
    private Ray mRay;
    private float distance = 10.0f;

    public bool useMove = true;

    /// <summary>
    /// Last 32-tile area under the centre; -1 until the first valid hit.
    /// </summary>
    private int oldax = -1;
    private int olday = -1;

    public int pre_movex = -1;
    public int pre_movey = -1;

    /// <summary>
    /// Centre tile at the last map load. A new load is scheduled once the centre moves 3 or more
    /// tiles from it on either axis.
    /// </summary>
    private int oldlx = -1;
    private int oldly = -1;

    private string newarea; //区域
    private int newax; //坐标x 
    private int neway;//坐标y 

    //是否已经有显示提示了
    public bool isShow_Tips;

    /// <summary>
    /// Set by each drag; cleared by Apply once near the targets and by a finger down. LateRequest
    /// keeps waiting while it is true.
    /// </summary>
    [HideInInspector] //确保当前寻址完成
    public bool isCameraMoving = true;

    private int m_send_to_S_x = 0;
    private int m_Send_to_S_y = 0;

    public bool Last_Change_Scene = false;
    public float InitialPosX;
    public float InitialPosY = 127f;
    #region 计算值
    public float Idealxraw { get; private set; }

    public float Idealyraw { get; private set; }

    public int lx { get; private set; }

    public int ly { get; private set; }

    public float Distance
    {
        get { return distance; }
    }

    public float IdealDistance
    {
        get { return idealDistance; }
        // Clamps into [minDistance, maxDistance]. With the defaults, 35 becomes 30 and 17 becomes
        // 20.
        set { idealDistance = Mathf.Clamp(value, minDistance, maxDistance); }
    }
    #endregion 

    public Vector3 IdealPanOffset { get { return idealPanOffset; } set { idealPanOffset = value; } }

    Vector3 idealPanOffset = Vector3.zero;

    public void OnDestroy()
    {
        Instance = null;
    }

    void Start()
    {
        Instance = this;
        mCamera = transform.GetComponent<Camera>();

        if (!panningPlane) panningPlane = this.transform;

        distance = IdealDistance = initialDistance;
        yraw = xraw = InitialPosX;

        if (rigidbody) rigidbody.freezeRotation = true;

        Apply();
    }
    void Apply()
    {
        // apply pivot translation + smooth motion with lerping
        if (smoothMotion)
        {
            // Each frame covers a fraction Time.deltaTime times speed of the remaining gap. At 60
            // fps and speed 3 that is 5 percent, so values approach their targets without
            // overshoot while the factor stays below 1.
            distance = Mathf.Lerp(distance, IdealDistance, Time.deltaTime * smoothZoomSpeed);
            xraw = Mathf.Lerp(xraw, Idealxraw, Time.deltaTime * smoothOrbitSpeed);
            yraw = Mathf.Lerp(yraw, Idealyraw, Time.deltaTime * smoothOrbitSpeed);
            // Movement counts as finished within 8 units on each axis and 0.2 degrees of zoom,
            // well before the values reach their targets.
            if (Mathf.Abs(xraw - Idealxraw) < 8.0f && Mathf.Abs(yraw - Idealyraw) < 8.0f && Mathf.Abs(distance - IdealDistance) < 0.2f)
            {
                isCameraMoving = false;
            }
        }         
        if (useMove)
        {
            mCamera.fieldOfView = distance;
            // The offsets are subtracted, so raising Idealxraw moves the camera toward negative x
            // and raising Idealyraw toward negative z; the height is kept.
            transform.position = new Vector3(KindomSceneMgr.Instance.m_CameraInitPositionX - xraw,transform.position.y,
                                                  KindomSceneMgr.Instance.m_cameraInitPositionZ - yraw);
            Update_Popup_Pos();
        }
    }
    //init guide begin
    public void Init_Camera()
    {
        xraw = Idealxraw = 0;
        yraw = Idealyraw = 0;
    }
    //init guide end
    public void ChangeCameraDrag()
    {
        // Scales drag speed by zoom. At distance 15 with maxDistance 30, both sensitivities become
        // half of RawSensitivity.
        yrawSensitivity = KindomSceneMgr.RawSensitivity * (distance / maxDistance);
        xrawSensitivity = KindomSceneMgr.RawSensitivity * (distance / maxDistance);
    }
    void LateUpdate()
    {
        // Apply runs before the raycast so the centre tile is read from this frame's camera
        // position.
        Apply();
        GetCenterCoord(mCamera);

    }
    /// <summary>
    /// 放大坐标
    /// </summary>
    public void Set_distance_Smooth()
    {
        distance = 17f;
        mCamera.fieldOfView = distance;
        // Jumps the field of view to 17, then eases it out to 25.
        IdealDistance = 25;
    }
    /// <summary>
    /// 初始缩放距离
    /// </summary>
    public void InitFov(float dis)
    {
        // Sets current and target zoom without the setter's clamp; fieldOfView follows on the next
        // Apply while useMove is true.
        distance = dis;
        idealDistance = dis;
    }
    /// <summary>
    ///城堡缩放至DA2197.0二级缩放范围 
    /// </summary>
    public void Set_distance_DA_far()
    {
        distance = 20f;
        mCamera.fieldOfView = distance;
        IdealDistance = 25;
    }
    /// <summary>
    ///城堡缩放至二级缩放范围 
    /// </summary>
    public void Set_distance_DA_ner()
    {
        distance = 25f;
        mCamera.fieldOfView = distance;
        // The setter clamps 17 to 20, so this eases from 25 to 20.
        IdealDistance = 17;
    }

    public void Set_Guide_distance_DA_far()
    {
        distance = 20f;
        mCamera.fieldOfView = distance;
        IdealDistance = 30;
    }
    public void Set_Guide_distance_DA_ner()
    {
        distance = 30f;
        mCamera.fieldOfView = distance;
        IdealDistance = 17;
    }
    /// <summary>
    /// 第一次加载时,时平滑移动到指定位置
    /// </summary>
    public void Set_Pos_Smooth(float _posx, float _posz, float _Speed)
    {
        // While set, scripted moves are ignored; the next finger down clears it.
        if (Last_Change_Scene)
        {
            return;
        } 
        // Targets restart from the current offsets, so the move is relative to where the camera is
        // now, not to where it was heading.
        Idealxraw = xraw;
        Idealyraw = yraw;

        // The speed is multiplied, not set; TargetMove puts it back to startOrbitSpeed on arrival.
        smoothOrbitSpeed *= _Speed;
        smoothMotion = true;
        useMove = true;
        Idealxraw -= _posx;
        Idealyraw -= _posz;
        // Ends any earlier TargetMove so only one wait loop runs at a time.
        StopAllCoroutines();
        StartCoroutine(TargetMove());
     }
    IEnumerator TargetMove()
    { 
        // Polls once per frame until xraw and yraw round to the targets, then snaps them exactly.
        // Apply's lerp must keep running for this to finish: a finger down clears smoothMotion and
        // leaves the loop waiting until a gesture re-enables it.
        while (Mathf.RoundToInt(xraw)!= Mathf.RoundToInt(Idealxraw)||
            Mathf.RoundToInt(yraw) != Mathf.RoundToInt(Idealyraw))
        {
            yield return null;
        }
        xraw = Idealxraw;
        yraw = Idealyraw;
        smoothOrbitSpeed = startOrbitSpeed;   
    }

    /// <summary>
    /// 初始化相机的位置
    /// </summary>
    public void InitCameraPosition()
    {
        Idealyraw = xraw = InitialPosX;
        Idealxraw = yraw = InitialPosX;
        smoothMotion = true;
        useMove = true;
    }


    #region 逻辑处理区域
    public void OnEnable()
    {
        FingerGestures.OnDragMove += FingerGestures_OnDragMove;
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
        FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMove;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
    }

    public void OnDisable()
    {
        FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
        FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMove;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
    }

    void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        // Gestures are ignored while a guide drama plays, unless a guide is active, and outside
        // the kingdom scene.
        if (GuideDramaMgr.IsGuideDramaing && !GuideMgr.Instance.IsGuideing)
        {
            return;
        }
        if (Time.time - lastPanTime < 0.25f)
        {
            return;
        }

        if ( SceneMgr.Instance.Cur_Scene !=Scene_Type.Scene_KingDom)
        {
            return;
        }


        ChangeCameraDrag();
        KindomSceneMgr.Instance.ShowLandGrid();

        // The pixel delta is multiplied by sensitivity and 0.02. For example, a 50-pixel drag at
        // sensitivity 20 adds 20 to Idealxraw.
        Idealxraw += delta.x * xrawSensitivity *0.02f;
        Idealyraw += delta.y * yrawSensitivity *0.02f;

        isCameraMoving = true;
        useMove = true;
        smoothMotion = true;
        // A drag while the camera is following something closes the touch panel if it is open.
        if (KindomSceneMgr.Instance.KingdomCamera_Following)
        {
            //取消跟随
            if (UIMgr.Instance.isTouchPanelOpen)
            {
                UIMgr.Instance.CloseUITouchPanel();
            }
        }
    }

    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        if (GuideDramaMgr.IsGuideDramaing && !GuideMgr.Instance.IsGuideing)
        {
            return;
        }
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom)
        {
            return;
        }
        // A positive pinch delta lowers the field of view, zooming in; the setter keeps the result
        // in range.
        IdealDistance -= delta * pinchZoomSensitivity;

        smoothMotion = true;
        useMove = true;
    }

    void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (GuideDramaMgr.IsGuideDramaing && !GuideMgr.Instance.IsGuideing)
        {
            return;
        }
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom)
        {
            return;
        }
        if (allowPanning)
        {
            // Pans along the panning plane's right and up axes, opposite to the finger unless
            // invertPanningDirections is set.
            Vector3 panOffset = -0.02f * panningSensitivity * (panningPlane.right * delta.x + panningPlane.up * delta.y);

            if (invertPanningDirections) IdealPanOffset -= panOffset;
            else IdealPanOffset += panOffset;

            lastPanTime = Time.time;
        }
    }

    void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
        if (GuideDramaMgr.IsGuideDramaing && !GuideMgr.Instance.IsGuideing)
        {
            return;
        }
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom) 
        {
            return;
        }
        // One-finger drag is enabled only when NGUI reports the touch over the UI main camera's
        // own object rather than over a widget.
        if ((UICamera.hoveredObject != UICamera.mainCamera.gameObject))
        {
            FingerGestures.Defaults.Drag.enabled = false;
        }
        else
        {
            FingerGestures.Defaults.Drag.enabled = true;
        }
        // A touch stops all easing. Apply leaves the camera where it is until a drag or pinch sets
        // useMove and smoothMotion again.
        Last_Change_Scene = false;
        isCameraMoving = false;
        smoothMotion = false;
        useMove = false;
    }
    #endregion 

    #region 获取坐标

    void GetCenterCoord(Camera cam)
    {
        // Only the kingdom scene has tiles; a missing SceneMgr also returns early.
        if (SceneMgr.Instance == null || SceneMgr.Instance.Cur_Scene !=Scene_Type.Scene_KingDom) 
        {
            return;
        }
        mRay = cam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (Physics.Raycast(mRay, out mHit))
        {

            // Only objects on layer 10 are parsed as tiles.
            if (mHit.transform.gameObject.layer != 10)
            {
                return;
            }

            string chunkname = mHit.transform.name;
            try
            {
                // Tile names hold x between the fourth character and the last underscore, and y
                // after it. For example, four characters followed by 12_34 gives lx 12 and ly 34.
                // A name that fails to parse is logged, and lx and ly keep their last values.
                int idx = chunkname.LastIndexOf("_");
                lx = int.Parse(chunkname.Substring(4, idx - 4));
                ly = int.Parse(chunkname.Substring(idx + 1));

                // The area index is the tile divided by 32, so tile 100 lies in area 3.
                newax = (int)(lx / 32);
                neway = (int)(ly / 32);

                CenterPositionX = lx;
                CenterPositionY = ly;

                coord = UIUsefulTool.FormatKXYPos(DataMgr.CKingID, lx, ly);

            }
            catch
            {
                Debug.Log("error on " + chunkname + "  " + newarea);
            }

            // Tiles run from 0 to 1023. Outside that range the camera is pushed back and the rest
            // of this update is skipped.
            if (lx < 0 || ly < 0 || lx > 1023 || ly > 1023)
            {
                Exceed_limited(lx, ly);
                return;
            }
            isShow_Tips = false;
            // The first valid hit only records the area; later area changes pass the new and old
            // areas to the scene manager.
            if (oldax == -1)
            {
                oldax = newax;
                olday = neway;
                pre_movex = newax;
                pre_movey = neway;
            }
            else
            {
                if (oldax != newax || olday != neway)
                {
                    KindomSceneMgr.Instance.UpdateContPoint(newax, neway, oldax, olday);
                    oldax = newax;
                    olday = neway;
                }
            }

            //坐标区域映射消息发送
            if (oldlx == -1)
            {
                oldlx = lx;
                oldly = ly;
            }
            else
            {
                if (lx != pre_movex || ly != pre_movey)
                {
                    // Each change of centre tile is reported to the scene manager at once.
                    KindomSceneMgr.Instance.Set_Land_Move(lx, ly);
                    pre_movex = lx;
                    pre_movey = ly;
                }

                // Moving 3 tiles schedules LateRequest in 0.5 s. If the previous one was scheduled
                // under 0.7 s ago, pending calls are cancelled first, so continuous dragging keeps
                // pushing the request back. addNewLand is still called immediately.
                if (Mathf.Abs(lx - oldlx) >= 3 || Mathf.Abs(ly - oldly) >= 3)
                {
                    if (LastRequestTime > 0.0f && Time.time - LastRequestTime < 0.7f)
                    {
                        CancelInvoke("LateRequest");
                    }
                    Invoke("LateRequest", 0.5f);
                    LastRequestTime = Time.time;
                    KindomSceneMgr.Instance.addNewLand(lx, ly);
                    oldlx = lx;
                    oldly = ly;
                }
            }
        }
    }

    void Update_Popup_Pos()
    {
        if (UIMgr.Instance.isTouchPanelOpen && SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom)
        {//全局更新UI坐标
            // Dispatches event 358 with true each time Apply positions the camera while the touch
            // panel is open in the kingdom scene.
            EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(358, true));
        }
    }
    //循环触发请求（拖动协程触发）
    public void LateRequest()
    {
        // Re-invokes itself every 0.5 s while the camera is moving. Once it stops, it sends the
        // current centre tile with the kingdom and user ids, unless a guide drama is playing.
        if (isCameraMoving)
        {
            Invoke("LateRequest", 0.5f);
        }
        else
        {
            m_send_to_S_x = lx;
            m_Send_to_S_y = ly;

            if (!GuideDramaMgr.IsGuideDramaing)
            {
                NetMgr.Instance.UINetKingdomMap.MoveMapInfoRequest(m_send_to_S_x, m_Send_to_S_y, DataMgr.CKingID,
                                                               DataMgr.Instance.UserData.UserID);
            }
        }
    }
    //超出坐标允许的范围
    public void Exceed_limited(int _x, int _y)
    {
        // Builds a push back into range. A tile x below 0 gives 12 and above 1023 gives -12; y
        // works the same way with 13. Set_Pos_Smooth subtracts these from the targets, so x below
        // 0 raises the camera's x by 12 units. Axes that are in range get 0.
        float x = 0;
        float y = 0;
        if (_x < 0)
        {//超过左边
            x = 12;
        }
        if (_x > 1023)
        {
            x = -12;
        }
        if (_y < 0)
        {//超过上边
            y = 13;
        }
        if (_y > 1023)
        {
            y = -13;
        }
        Set_Pos_Smooth(x, y, 2.0f);
        // The notice shows once per excursion; GetCenterCoord clears isShow_Tips on the next
        // in-range tile.
        if (!isShow_Tips)
        {
            isShow_Tips = true;
            UIMgr.Instance.AddMainUINotify(I18N.T("map_10"));
        }
    }
    #endregion
}
