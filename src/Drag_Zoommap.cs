/*
 * Controls the mini-map thumbnail camera. Drags shift target offsets, and LateUpdate's Apply eases
 * the camera toward them. It then pushes the target back inside the bounds and shows a one-time
 * notice. A thumbnail-click event starts a scripted glide to the Top or Down anchor of the
 * thumbnail prefab. That glide takes priority over drag motion and resyncs the offsets when it
 * ends. A short tap raycasts into the map and opens the king map at the hit cell. Start leaves the
 * object inactive, and Enable_camera must run first, because it caches the anchor positions that
 * MsgMoveTarget needs.
 */
using UnityEngine;

public class Drag_Zoommap : MonoBehaviour
{
    #region 設定參數
    public Camera m_camera;
    #endregion

    #region 欄位
    static Drag_Zoommap m_Instance;
    public static Drag_Zoommap Instance
    {
        get { return m_Instance; }
    }
    int Xposition;
    int Yposition;

    /// <summary>
    /// Out-of-range offsets are not clamped on assignment; Check_Exceed_limited pulls them back
    /// after each smooth-motion frame.
    /// </summary>
    float m_Minidealxaw = -1.03f;
    float m_Maxidealxaw = 1.03f;
    float m_Minidealyaw = -1.05f;
    float m_Maxidealyaw = 1.05f;

    bool smoothMotion = true;

    float xrawSensitivity = 0.1f;
    float yrawSensitivity = 0.1f;
    float smoothOrbitSpeed = 4.0f;

    float last_Twofinger_PanTime;
    private Vector2 finger_PanDown_Position;
    #endregion

    #region 屬性
    public float Idealxraw { get; private set; }
    public float Idealyraw { get; private set; }
    #endregion

    #region 欄位
    private float xraw, yraw;
    /// <summary>
    /// Static, so they are shared by every instance and readable from other code without the
    /// instance.
    /// </summary>
    public static bool isTop;
    public static bool isMovingTarget;
    private bool isShow_Tips = false;
    private bool have_inited;
    private Vector2 _vec_centerTarget;
    private Vector2 _vec_topTarget;
    private Vector2 _vec_downTarget;
    private Vector2 _vec_tempTarget;
    #endregion

    #region 座標移動相關
    private float posX, posZ;
    private float tagePosX, tagePosZ;
    /// <summary>
    /// Camera x/z at zero offset; uiMap_Init_Y also splits the map into bottom and top halves in
    /// MsgMoveTarget.
    /// </summary>
    private float uiMap_Init_X = -535.99f, uiMap_Init_Y = -4.03f;
    private Vector3 _camOffset = Vector3.zero;
    private float speedMoveTarget = 8f;
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        m_camera = transform.GetComponent<Camera>();
        m_Instance = this;
        EventMgr.Instance.AddEventListener<string>((int)ECoreEventType.EVENT_BotThumbnailClick, MsgMoveTarget);
        // The click listener registered above stays active while the object is inactive; the
        // gesture handlers attach only when Enable_camera activates it.
        this.gameObject.SetActive(false);
    }

    public void Enable_camera()
    {
        // On first enable, reads the Center, Top and Down anchor positions and the camera's x/z
        // offset from Center, so the same framing can be reproduced over Top or Down.
        if (!have_inited)
        {
            have_inited = true;
            Transform _trans = ThumbnailMgr.Instance.m_Thumbnail_prefab.transform.FindChild("Center");
            _vec_centerTarget = new Vector2(_trans.position.x, _trans.position.z);
            Transform _transTop = ThumbnailMgr.Instance.m_Thumbnail_prefab.transform.FindChild("Top");
            _vec_topTarget = new Vector2(_transTop.position.x, _transTop.position.z);
            Transform _transDown = ThumbnailMgr.Instance.m_Thumbnail_prefab.transform.FindChild("Down");
            _vec_downTarget = new Vector2(_transDown.position.x, _transDown.position.z);

            _camOffset.x = this.transform.position.x - _trans.position.x;
            _camOffset.z = this.transform.position.z - _trans.position.z;
        }
        this.gameObject.SetActive(true);
    }

    public void Close_camera()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        Apply();
    }

    private void OnDestroy()
    {
        EventMgr.Instance.RemoveEventListener<string>((int)ECoreEventType.EVENT_BotThumbnailClick, MsgMoveTarget);
        m_Instance = null;
    }

    /// <summary>
    /// 設定座標
    /// </summary>
    private void MsgMoveTarget(CoreEvent<string> e)
    {
        if (!have_inited) return;
        // A camera at or below uiMap_Init_Y in z heads to the Down anchor, otherwise to Top; isTop
        // records which.
        if (m_camera.transform.position.z <= uiMap_Init_Y)
        {
            _vec_tempTarget = _vec_downTarget;
            isTop = false;
        }
        else
        {
            _vec_tempTarget = _vec_topTarget;
            isTop = true;
        }

        // Target equals anchor plus cached offset; e.g. Top at x 10 with offset -3 gives tagePosX
        // 7.
        tagePosX = _vec_tempTarget.x + _camOffset.x;
        tagePosZ = _vec_tempTarget.y + _camOffset.z;
        isMovingTarget = true;
    }

    /// <summary>
    /// 3D世界轉換至UI世界
    /// </summary>
    public Vector3 WorldToUI(Vector3 point)
    {
        // Projects through the map camera to screen pixels, then back out through the UI camera; z
        // is zeroed to place the point on the UI plane.
        Vector3 _vec3 = m_camera.WorldToScreenPoint(point);
        Vector3 _vec3Des = UICamera.currentCamera.ScreenToWorldPoint(_vec3);

        _vec3Des.z = 0;
        return _vec3Des;
    }

    private void Apply()
    {
        if (isMovingTarget)
        {
            Vector3 ss = m_camera.transform.position;
            posX = Mathf.Lerp(ss.x, tagePosX, Time.deltaTime * speedMoveTarget);
            posZ = Mathf.Lerp(ss.z, tagePosZ, Time.deltaTime * speedMoveTarget);
            m_camera.transform.position = new Vector3(posX, ss.y, posZ);

            float __tmp = Mathf.Abs(Mathf.Abs(posX) - Mathf.Abs(tagePosX));
            float __tmp2 = Mathf.Abs(Mathf.Abs(posZ) - Mathf.Abs(tagePosZ));
            // The glide ends once either axis is within 0.001 of the target. The position snaps,
            // and offsets and targets are recomputed from it, so smooth motion resumes without a
            // jump.
            if (__tmp <= 0.001f || __tmp2 <= 0.001f)
            {
                isMovingTarget = false;
                posX = tagePosX;
                posZ = tagePosZ;
                Idealxraw = uiMap_Init_X - posX;
                Idealyraw = uiMap_Init_Y - posZ;
                xraw = Idealxraw;
                yraw = Idealyraw;
            }
        }
        else if (smoothMotion)
        {
            xraw = Mathf.Lerp(xraw, Idealxraw, Time.deltaTime * smoothOrbitSpeed);
            yraw = Mathf.Lerp(yraw, Idealyraw, Time.deltaTime * smoothOrbitSpeed);

            m_camera.transform.position = new Vector3(uiMap_Init_X - xraw, m_camera.transform.position.y, uiMap_Init_Y - yraw);
            // Bounds are checked on the offsets just applied, after the camera has moved.
            Check_Exceed_limited(xraw, yraw);
        }
    }

    public void Set_Smooth_Pos(float _x, float _y)
    {
        // Sets targets only; no clamping, and the camera follows on later frames.
        Idealxraw = _x;
        Idealyraw = _y;
    }

    #region SET UNITY LIFE

    private void OnEnable()
    {
        FingerGestures.OnDragMove += FingerGestures_OnDragMoves;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDowns;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUps;
        FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMoves;
         
    }

    private void OnDisable()
    {
        FingerGestures.OnDragMove -= FingerGestures_OnDragMoves;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDowns;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUps;
        FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMoves;
       
    }

    #endregion

    #region DragMode

    private void FingerGestures_OnDragMoves(Vector2 fingerPos, Vector2 delta)
    {
        if (UIMgr.Instance == null) { return; }
        // Movement within TouchOffset of the touch-down point is treated as a tap, not a pan.
        if ((Time.time - last_Twofinger_PanTime < .25f) || Vector2.Distance(fingerPos, finger_PanDown_Position) < UIMgr.Instance.TouchOffset) return;
        if (KindomSceneMgr.Instance.m_CameraDrag != null)
        {
            // Stops the scene's other camera-drag component while the mini-map is being dragged.
            KindomSceneMgr.Instance.m_CameraDrag.useMove = false;
            KindomSceneMgr.Instance.m_CameraDrag.enabled = false;
        }

        // Each pixel shifts the target by 0.1*0.02 = 0.002; crossing the whole ±1.03 range takes
        // about 1030 pixels.
        Idealxraw += delta.x * xrawSensitivity * 0.02f;
        Idealyraw += delta.y * yrawSensitivity * 0.02f;
        smoothMotion = true;
    }

    private void FingerGestures_OnFingerDowns(int fingerIndex, Vector2 fingerPos)
    {
        if (Time.time - last_Twofinger_PanTime < .25f) return;
        finger_PanDown_Position = fingerPos;
        smoothMotion = false;
    }

    private void FingerGestures_OnFingerUps(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (UIMgr.Instance == null) { return; }
        // Acts only on taps: the finger ended within TouchOffset of where it went down.
        if ((Time.time - last_Twofinger_PanTime < .25f) || Vector2.Distance(fingerPos, finger_PanDown_Position) > UIMgr.Instance.TouchOffset) return;
        Ray ray = m_camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.tag == "Effect")
            {
                string name = hit.transform.name;
                // Effect object names are read as "X_Y", split at the last underscore; e.g.
                // "12_34" opens cell (12, 34).
                int splitavatar = name.LastIndexOf("_");
                int Xpos = int.Parse(name.Substring(0, splitavatar));
                int Ypos = int.Parse(name.Substring(splitavatar + 1));
                ThumbnailMgr.Instance.GotoKingMap(Xpos, Ypos);
                return;
            }
            // Other hits are scaled 512 per world unit from a point one unit below the manager's
            // position; a hit at the manager's x gives 512, one unit beyond gives 1024.
            Xposition = Mathf.FloorToInt(512 * (hit.point.x - (ThumbnailMgr.Instance.transform.position.x - 1)));
            Yposition = Mathf.FloorToInt(512 * (hit.point.z - (ThumbnailMgr.Instance.transform.position.z - 1)));
            ThumbnailMgr.Instance.GotoKingMap(Xposition, Yposition);
        }
    }

    private void FingerGestures_OnTwoFingerDragMoves(Vector2 fingerPos, Vector2 delta)
    {
        last_Twofinger_PanTime = Time.time;
    }
    #endregion

    #region 座標設定

    public void Check_Exceed_limited(float _x, float _y)
    {
        // Example: x 1.1 exceeds 1.03, so the x target becomes 0.9 and the y target is pinned to
        // the current y.
        if (_x < m_Minidealxaw || _x > m_Maxidealxaw || _y < m_Minidealyaw || _y > m_Maxidealyaw)
        {
            if (_x < m_Minidealxaw)
            {
                Set_Smooth_Pos(-0.9f, _y);
            }

            if (_x > m_Maxidealxaw)
            {
                Set_Smooth_Pos(0.9f, _y);
            }

            if (_y < m_Minidealyaw)
            {
                Set_Smooth_Pos(_x, -0.9f);
            }

            if (_y > m_Maxidealyaw)
            {
                Set_Smooth_Pos(_x, 0.9f);
            }

            // The notice is shown once per excursion; isShow_Tips resets only after the offsets
            // return within bounds.
            if (!isShow_Tips)
            {
                isShow_Tips = true;
                UIMgr.Instance.AddMainUINotify(I18N.T("map_10"));
            }
        }
        else
        {
            if (isShow_Tips) isShow_Tips = false;
        }
    }
    #endregion
}
