/*
 * Scales a panel with pinch gestures. Each pinch event nudges a clamped target scale, and while
 * zoom is on, LateUpdate moves the panel's x and y scale to that target either at once or by
 * smoothing.
 */
using UnityEngine;

public class mPanelZoom : MonoBehaviour
{
    public GameObject zoomPanel;
    public bool useZoom;
    public bool useSmooth;

    public float minScale = 0.5f;
    public float maxScale = 1.5f;

    public float pinchZoomSensitivity = .1f;
    public float smoothZoomSpeed = 3.0f;

    float scale = 1.0f;
    public float Scale
    {
        get
        {
            return scale;
        }
    }

    float idealScale;
    public float IdealScale
    {
        get
        {
            return idealScale;
        }
        set
        {
           // Every assignment, including the += and -= from pinches, is clamped to
           // minScale..maxScale, which is 0.5 to 1.5 by default.
           idealScale = Mathf.Clamp(value, minScale, maxScale);
        }
    }

    void Start()
    {
        IdealScale = 1;
    }

    void LateUpdate()
    {
        if(useZoom)
            Apply();
    }

    void Apply()
    {
        if (useSmooth)
            scale = Mathf.Lerp(scale, IdealScale, Time.deltaTime * smoothZoomSpeed);
        else
            scale = IdealScale;

        
        zoomPanel.transform.localScale = new Vector3(scale, scale, 1f);
    }

    public void OnEnable()
    {
        FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
    }

    public void OnDisable()
    {
        FingerGestures.OnPinchMove -= FingerGestures_OnPinchMove;
    }

    void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
        if (delta > 0)
        {
            // Only the sign of delta is used; the step is the finger spread divided by the screen
            // width, times the sensitivity. For example, 540 px on a 1080 px screen changes the
            // scale by 0.05.
            IdealScale += Vector2.Distance(fingerPos1, fingerPos2) / Screen.width * pinchZoomSensitivity;
        }
        else
        {
            IdealScale -= Vector2.Distance(fingerPos1, fingerPos2) / Screen.width * pinchZoomSensitivity;
        }
    }
}
