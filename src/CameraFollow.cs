/*
 * Keeps the kingdom scene's camera anchor tracking this object. On enable it marks the scene as
 * following, re-initialises the drag camera and seeds the anchor from this object's position with
 * fixed offsets on z. Each frame it then adds only the object's x/z movement since the previous
 * frame, so the seeded offsets are kept.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
    private float m_pre_X;
    private float m_pre_Z;

    void OnEnable()
    {
        KindomSceneMgr.Instance.KingdomCamera_Following = true;
        KindomSceneMgr.Instance.m_CameraDrag.Init_Camera();
        float theta = 90 - KindomSceneMgr.Instance.m_CameraDrag.cameraOffSet;

        KindomSceneMgr.Instance.m_CameraDrag.useMove = true;
        KindomSceneMgr.Instance.m_CameraInitPositionX = transform.position.x;
        KindomSceneMgr.Instance.m_cameraInitPositionZ = transform.position.z - 127 / Mathf.Tan(theta) -52;

        m_pre_X = transform.position.x;
        m_pre_Z = transform.position.z;
    }

    void OnDisable()
    {
        if (KindomSceneMgr.Instance)
        {
            KindomSceneMgr.Instance.KingdomCamera_Following = false;
        }
    }
        // Update is called once per frame
    void Update()
    {
        KindomSceneMgr.Instance.m_CameraInitPositionX += (transform.position.x - m_pre_X);
        KindomSceneMgr.Instance.m_cameraInitPositionZ +=(transform.position.z - m_pre_Z);

        m_pre_X = transform.position.x;
        m_pre_Z = transform.position.z;
    }
}
