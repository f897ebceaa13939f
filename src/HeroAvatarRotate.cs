/*
 * Lets the player spin a hero model by dragging over the collider named modelCollider, and opens
 * the hero model change page on a tap over it. Update rotates the model while TouchIng reports a
 * moving touch and records the press position on mouse down. On release it compares that position
 * with the release point to tell a tap from a drag. Awake also logs the clicked object's name as
 * an error.
 */
using UnityEngine;
/// <summary>
/// 选择英雄头像
/// </summary>
public class HeroAvatarRotate : MonoBehaviour
{
    float speed = 100f;

    float y;
    bool clicked;

    Vector3 MouseDownPos;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick += delegate (GameObject go)
        {
            Debug.LogError(go.name);
        };
    }


    public static bool TouchIng()
    {
        // Requires both the mouse button flag and at least one touch, with the first touch in the
        // Moved phase. A mouse drag with no touches returns false.
        if (Input.GetMouseButton(0) && Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
                return true;
        }
        return false;
	}

    // Update is called once per frame
    void Update()
    {
        #region PC
        if (TouchIng())
        {
            //射线检测
            Ray r = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit h;
            if (Physics.Raycast(r, out h))
            {
                if (h.collider.gameObject.name == "modelCollider")
                {
                    // Mouse X is scaled by frame time and speed, then negated for the turn. For
                    // example, axis 0.5 at deltaTime 0.02 gives y = 1, which turns the model by -1
                    // degree around Y.
                    y = Input.GetAxis("Mouse X") * Time.deltaTime * speed;
                    transform.Rotate(new Vector3(0, -y, 0));
                }
            }
        }
        #endregion
        if (Input.GetMouseButtonUp(0))
        {
            Ray r = GameMgr.Instance.m_mainUICamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit h;
            if (Physics.Raycast(r, out h))
            {
                if (h.collider.gameObject.name == "modelCollider")
                {
                    // While a guide is running, a release over the model does nothing.
                    if (GuideMgr.Instance.IsGuideing)
                    {
                        return;
                    }
                    if (GuideMgr.Instance.IsGuideing && GuideMgr.Instance.IsMaskCenter)
                    {
                        return;
                    }
                    // A release farther than TouchOffset pixels from the press position counts as
                    // a drag, so the page is not opened.
                    if (Vector3.Distance(Input.mousePosition, MouseDownPos) > UIMgr.Instance.TouchOffset)
                    {
                        return;
                    }
                    Utils.SetCameraVisible(false);//隐藏主UI上3DUI
                    //关闭3D
                    UIMgr.Instance.Close(EUIPage.UI_HeroParticularInfo);
                    UIMgr.Instance.Open(EUIPage.UI_Change_Hero_Model);
                }
            }


        }

        // This is recorded after the release check, so the release test always compares against
        // the last press that came before it.
        if(Input.GetMouseButtonDown(0))
        {
            MouseDownPos = Input.mousePosition;
        }
    }
}
