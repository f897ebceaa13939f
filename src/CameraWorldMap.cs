/*
 * Singleton world map camera that pans by moving on x and z rather than rotating. A drag changes
 * ideal offsets clamped to ±m_Maxidealxaw and ±m_Maxidealyaw, and a pinch changes the field of
 * view. LateUpdate eases toward the ideals, places the camera at the base offset minus the current
 * offset, and reports the position once the camera settles. It also raycasts from the screen
 * centre to find the tile underneath and notifies WorldSceneMgr when that tile changes. A
 * two-finger drag blocks single-finger handling for 0.25 s.
 */
using UnityEngine;

public class CameraWorldMap : MonoBehaviour {

    public Camera mCamera;
    private static CameraWorldMap m_Instance;
    public static CameraWorldMap Instance
    {
        get { return m_Instance; }
    }

    /// <summary>
    /// Base position on x and z; Y_Offset is applied to z. These values are used without easing.
    /// </summary>
    private float X_Offset;
    private float Y_Offset = -20;

    /// <summary>
    /// Despite their names, these hold x and z displacements that Apply subtracts from the base
    /// offsets.
    /// </summary>
    private float yaw;
    private float idealxaw;
    private float pitch;
    private float idealyaw;

    public float m_Maxidealxaw = 1.03f;
    public float m_Maxidealyaw = 1.05f;

    float idealDistance;

    private float distance = 5.0f;
    public float minDistance = 3.5f;
    public float maxDistance = 7.0f;

    private float yawSensitivity = 0.1f;
    private float pitchSensitivity = 0.1f;
    private float smoothOrbitSpeed = 4.0f;

    private float smoothZoomSpeed = 3.0f;
    public float pinchZoomSensitivity = 0.4f;

    private bool isCameraMoving = true;

    private bool smoothMotion = true;
    private bool useMove = true;

    float lastPanTime = 0;
    private Vector2 finger_PanDown_Position;

    RaycastHit mHit;
    Ray mRay;
    /// <summary>
    /// 10000 marks that no tile has been seen yet.
    /// </summary>
    int oldax = 10000;
    int olday = 10000;
    int newax;
    int neway;

    void Start()
    {
        m_Instance = this;
        mCamera = gameObject.GetComponent<Camera>();
        // The object starts inactive, which also unsubscribes the gestures in OnDisable;
        // Reset_Camera reactivates it.
        gameObject.SetActive(false);

        IdealDistance = distance;
    }

    public void Reset_Camera()
    {
        X_Offset = 0.0f;
        Y_Offset = -20;

        yaw = 0;
        pitch = 0;

        Idealxraw = 0;
        Idealyraw = 0;

        distance = 5.0f;
        IdealDistance = 5.0f;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shifts the base position; since offsets are not eased, the camera moves on the next Apply.
    /// </summary>
    public void Set_Pos_Smooth(float _posx, float _posz)
    {
        X_Offset += _posx;
        Y_Offset += _posz;
    }

    public void Reset_Pos()
    {
        X_Offset = 0.0f;
        Y_Offset = -20;
    }
    // Update is called once per frame
    void LateUpdate()
    {
        Apply();

        GetCenterCoord();
    }

    void Apply()
    {

        if (smoothMotion)
        {

            distance = Mathf.Lerp(distance, IdealDistance, Time.deltaTime * smoothZoomSpeed);
            yaw = Mathf.Lerp(yaw, Idealxraw, Time.deltaTime * smoothOrbitSpeed);
            pitch = Mathf.Lerp(pitch, Idealyraw, Time.deltaTime * smoothOrbitSpeed);

            // Once a drag has moved the camera and all three values are within the thresholds, the
            // negated offsets are reported a single time.
            if (isCameraMoving &&
                Mathf.Abs(yaw - Idealxraw) < 0.01f &&
                Mathf.Abs(pitch - Idealyraw) < 0.01f &&
                Mathf.Abs(distance - IdealDistance) < 0.2f)
            {
                isCameraMoving = false;

                WorldSceneMgr.Instance.Update_Camera_Pos(-yaw, -pitch);
            }
        }

        if (useMove)
        {
            mCamera.fieldOfView = distance;
            // The height is kept; only x and z change.
            mCamera.transform.position = new Vector3(X_Offset - yaw, transform.position.y, Y_Offset - pitch);
        }
    }

    void OnEnable()
    {
        //UNITY 3.2之后
        FingerGestures.OnDragMove += FingerGestures_OnDragMoves;
        FingerGestures.OnFingerDown += FingerGestures_OnFingerDowns;
        FingerGestures.OnFingerUp += FingerGestures_OnFingerUps;
        FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMoves;
       
        //Pinch 手势
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
    }

    void OnDisable()
    {
        //UNITY 3.2之后
        FingerGestures.OnDragMove -= FingerGestures_OnDragMoves;
        FingerGestures.OnFingerDown -= FingerGestures_OnFingerDowns;
        FingerGestures.OnFingerUp -= FingerGestures_OnFingerUps;
        FingerGestures.OnTwoFingerDragMove -= FingerGestures_OnTwoFingerDragMoves;
        //Pinch 手势
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
    }

    float Idealxraw
    {
        get
        {
            return idealxaw ;
        }

        set
        {
            idealxaw = Mathf.Clamp(value, -m_Maxidealxaw, m_Maxidealxaw);

        }
    }

    void FingerGestures_OnDragMoves(Vector2 fingerPos, Vector2 delta)
    {

        if (UIMgr.Instance == null)
        {
            return;
        }

        // The drag is ignored within 0.25 s of a two-finger drag and until the finger has moved
        // more than TouchOffset from where it went down.
        if (Time.time - lastPanTime < 0.25f || Vector2.Distance(fingerPos, finger_PanDown_Position) < UIMgr.Instance.TouchOffset)
        {
            return;
        }
        if (KindomSceneMgr.Instance.m_CameraDrag != null)
        {
            // Turns off the kingdom drag camera so that only this camera responds.
            KindomSceneMgr.Instance.m_CameraDrag.useMove = false;
            KindomSceneMgr.Instance.m_CameraDrag.enabled = false;
        }

        isCameraMoving = true;

        // Each delta is scaled by 0.1 * 0.02 = 0.002, e.g. a 100-pixel drag moves 0.2 before
        // clamping.
        Idealxraw += delta.x * yawSensitivity * 0.02f;
        Idealyraw += delta.y * pitchSensitivity * 0.02f;
        smoothMotion = true;
        useMove = true;
    }

    float Idealyraw
    {
        get
        {
            return idealyaw ;
        }

        set
        {
            idealyaw = Mathf.Clamp(value, -m_Maxidealyaw, m_Maxidealyaw);

        }
    }

    void FingerGestures_OnFingerDowns(int fingerIndex, Vector2 fingerPos)
    {
        if (Time.time - lastPanTime < 0.25f)
        {
            return;
        }

        finger_PanDown_Position = fingerPos;

        // Setting the ideals to the current values stops leftover easing when the finger touches
        // down.
        Idealxraw = yaw;
        Idealyraw = pitch;
    }

    void FingerGestures_OnFingerUps(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (UIMgr.Instance == null)
        {
            return;
        }

        // Only a tap, meaning a release within TouchOffset of the press point, is handled.
        if (Time.time - lastPanTime < 0.25f || Vector2.Distance(fingerPos, finger_PanDown_Position) > UIMgr.Instance.TouchOffset)
        {
            return;
        }

        Ray mRay = mCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit mHit;

        if (Physics.Raycast(mRay, out mHit))
        {
            if (mHit.transform.tag == "Effect")
            {
                // The hit object's parent name must parse as an integer kingdom id.
                string kingdom = mHit.transform.parent.name;
                int ikingdom = int.Parse(kingdom);
                WorldSceneMgr.Instance.Goto_Target_Kingdom(ikingdom);
            }
        }
    }

    void FingerGestures_OnTwoFingerDragMoves(Vector2 fingerPos, Vector2 delta)
    {
        lastPanTime = Time.time;
    }

    public float IdealDistance
    {
        get { return idealDistance; }
        set { idealDistance = Mathf.Clamp(value, minDistance, maxDistance); }
    }


    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        // A positive delta narrows the field of view, e.g. delta 2 subtracts 0.8 before clamping
        // to [3.5, 7].
        IdealDistance -= delta * pinchZoomSensitivity;
        smoothMotion = true;
        useMove = true;
    }

    private void GetCenterCoord()
    {
        if (SceneMgr.Instance == null)
        {
            return;
        }

        mRay = mCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        if (Physics.Raycast(mRay, out mHit))
        {
            // Only hits on layer 12 count as tiles.
            if (mHit.transform.gameObject.layer != 12)
            {
                return;
            }

            string aname = mHit.transform.name;

            try
            {
                // Tile names split at the last underscore, e.g. "12_34" gives 12 and 34. If
                // parsing fails, the error is logged and the previous values are kept.
                int ix = aname.LastIndexOf("_");
                newax = int.Parse( aname.Substring(0, ix));
                neway = int.Parse(aname.Substring(ix + 1));
            }
            catch 
            {
                Debug.Log("error on " + aname);
            }

            if (oldax == 10000)
            {
                oldax = newax;
                olday = neway;
            }
            else
            {
                if (oldax != newax || olday != neway)
                {
                    // Reports the new tile first and the old one second, and only when the tile
                    // changes.
                    WorldSceneMgr.Instance.UpdateMapPoint(newax, neway, oldax, olday);
                    oldax = newax;
                    olday = neway;
                }
            }
        }
    }
}
