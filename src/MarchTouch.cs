/*
 * Handles clicks on a march unit whose parent holds a ModelBase. A mouse release outside guide
 * mode raycasts from the kingdom camera, and a hit tagged MarchArmy calls OnClickGameObject. If no
 * touch panel is open and the march is not a spy march, that waits a frame; for the player's own
 * march it then turns on camera follow and opens the touch panel one frame later. The
 * CloseCameraFollow event turns follow off, and OnDestroy closes the touch panel if it shows this
 * march.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarchTouch : MonoBehaviour
{
    float m_pre_X; //与上一点沿着X轴移动的距离
    float m_pre_Z; //与上一点沿着Y轴移动的距离

    CameraFollow cf;

    marchinfo selfMarch = null;
    void Awake()
    {
        EventSysteam.CloseCameraFollow += CloseCameraFollow;
    }
    void OnDestroy()
    {
        // The parent must still hold a ModelBase at this point; the checks below test for null
        // before the march IDs are compared.
        selfMarch = gameObject.transform.parent.gameObject.GetComponent<ModelBase>().CurrentMarchInfo;
		var pinfo = DataMgr.Instance.CSPointInfo;
		if(pinfo != null 
			&& pinfo.Ptype == PointType.type_march 
			&& selfMarch != null
			&& pinfo.marchInfo.marchID == selfMarch.marchID
		 	&& UIMgr.Instance != null)
        {
			UIMgr.Instance.CloseUITouchPanel();
		}

        EventSysteam.CloseCameraFollow -= CloseCameraFollow;
    }

    void OnMouseUp()
    {
        //新手教学下，判断当前是否出于新手教学状态
        if (GuideMgr.Instance.IsGuideing)
            return;
        // The raycast runs only when NGUI reports the main UI camera's own object as hovered.
        if (UICamera.hoveredObject == UICamera.mainCamera.gameObject)
        {
            Ray ray = KindomSceneMgr.Instance.KingdomCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.CompareTag("MarchArmy"))
                {
                    OnClickGameObject();
                }
            }
        }
    }

    public void OnClickGameObject()
    {
        KindomSceneMgr.Instance.OffLandTwinkle();

        if (!UIMgr.Instance.isTouchPanelOpen && Judge_March_Type())
        {
            StartCoroutine(EnableCameraMove());
        }
    }

    private IEnumerator EnableCameraMove()
    {
        yield return new WaitForEndOfFrame();
        PointInfo pinfo = new PointInfo();
        pinfo.Ptype = PointType.type_march;
        pinfo.marchInfo = gameObject.transform.parent.gameObject.GetComponent<ModelBase>().CurrentMarchInfo;
        if (pinfo.marchInfo == null)
        {
            Log.ETag("march", "行军队列的部队信息为空");
            yield break;
        }
        // Other players' marches end here without opening any panel.
        if (pinfo.marchInfo.UserID == DataMgr.Instance.UserData.UserID)//修改玩家自身界面才会 跳转
        {
            // CameraFollow is looked up once and cached; CloseCameraFollow uses the same cache.
            if (cf == null)
            {
                cf = transform.GetComponent<CameraFollow>();
            }
            cf.SetSafeEnable(true);
            yield return new WaitForEndOfFrame();
            pinfo.obj = this.gameObject;
            pinfo.scale = 1;
            Log.ETag("march", "openUI_TouchPanel marchInfo:{0}", pinfo.marchInfo.ToString());
            UIMgr.Instance.Open(EUIPage.UI_TouchPanel, pinfo);
        }
    }

    private void CloseCameraFollow() 
    {
        if(cf == null)
        {
            cf = transform.GetComponent<CameraFollow>();
        }
        cf.SetSafeEnable(false);
    }
	private bool Judge_March_Type()
	{
		// Null march info and spy marches both return false, so neither opens the panel.
		marchinfo targetMarch = gameObject.transform.parent.gameObject.GetComponent<ModelBase>().CurrentMarchInfo;
		if(targetMarch != null)
		{
			if(targetMarch.MType == march_Type.spy_go 
				|| targetMarch.MType == march_Type.spy_back)
			{
				return false;
			}
		}
		else
		{
			return false;
		}
		return true;
	}
}
