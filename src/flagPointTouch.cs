/*
 * Opens the reserve service page when a press that starts on this collider is released over an
 * object named flagPoint. OnMouseDown sets Istouch. OnMouseDrag clears it as soon as a raycast
 * from the main camera hits another object or nothing. OnMouseUp acts only if the flag is still
 * set, so a drag that leaves the flag cancels the tap.
 */
using UnityEngine;

public class flagPointTouch : MonoBehaviour {

    private bool Istouch;

    public void OnMouseDown()
    {
        Istouch = true;
    }
    public void OnMouseDrag()
    {
        if(Istouch==false)
        {
            return;
        }
        Ray ray = GameMgr.Instance.m_mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            if (hitInfo.collider.gameObject.name != "flagPoint")
            {
                Istouch = false;
            }
        }
        else
        {
            Istouch = false;
        }
    }
    public void OnMouseUp()
    {
        if (Istouch == false)
        {
            return;
        }
        Ray ray = GameMgr.Instance.m_mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if(Physics.Raycast(ray,out hitInfo))
        {
            
            if (hitInfo.collider.gameObject.name == "flagPoint" )
            {
                // The page opens only in the city scene, and only when UICamera.hoveredObject is
                // the UI camera's own object.
                if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
                {
                    if (UICamera.hoveredObject == UICamera.mainCamera.gameObject)
                    {
                        // The order matters. The page opens, then every castle's call-up state is
                        // reset to false, then the request is sent whose response marks the cities
                        // that are calling up.
                        UIMgr.Instance.Open(EUIPage.UI_ReserveService, null);
                        reserveServiceMgr.Instance.SetCallupingState();
                        reserveServiceMgr.Instance.s2c_get_ReserveService_request();
                    }
                }
            }
        }
    }
}
