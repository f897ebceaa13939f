/*
 * Treats a short press on the dragon's collider as a tap and opens the dragon gift page. It does
 * so only outside the guide, when the pointer barely moved, when nothing else is hovered and when
 * both dragon boxes are known. Each rejected case writes a warning log.
 */
using UnityEngine;

public class DragonCollider : MonoBehaviour {

	private Vector3 MouseDownPos;

	void OnMouseDown()
	{
		this.MouseDownPos = Input.mousePosition;
		Log.W("DragonFly OnMouseDown:{0}", MouseDownPos);
	}
	
	void OnMouseUp()
	{
		Log.W("DragonFly OnMouseUp Enter");
		if(GuideMgr.Instance.IsGuideing)
		{
			Log.W("DragonFly OnMouseUp GuideMgr.Instance.IsGuideing=true");
			return ;
		}
		if(GuideMgr.Instance.IsGuideing && GuideMgr.Instance.IsMaskCenter)
		{
			Log.W("DragonFly OnMouseUp GuideMgr.Instance.IsMaskCenter=true");
			return ;
		}
		// A press and release more than TouchOffset apart counts as a drag, not a tap.
		if(Vector3.Distance(Input.mousePosition, MouseDownPos) > UIMgr.Instance.TouchOffset)
		{
			Log.W("DragonFly OnMouseUp Vector3.Distance(Input.mousePosition, MouseDownPos) > UIMgr.Instance.TouchOffset Down:{0},Up:{1}", MouseDownPos, Input.mousePosition);
			return ;
		}
		// A tap passes only if the hovered object is the main camera's own object, not another
		// object such as a UI widget.
		if(UICamera.hoveredObject == UICamera.mainCamera.gameObject)
		{
			if(TickMgr.Instance 
				&& TickMgr.Instance.dragonMagicBox!=null 
				&& TickMgr.Instance.dragonGoldBox!=null)
			{
				UIMgr.Instance.Open (EUIPage.UI_Dragon_Gift);
			}
			else
			{
				if(TickMgr.Instance == null)
					Log.W("DragonFly OnMouseUp TickMgr.Instance == null");
				else
				{
					if(TickMgr.Instance.dragonMagicBox == null)
						Log.W("DragonFly TickMgr.Instance.dragonMagicBox == null");
					
					if(TickMgr.Instance.dragonGoldBox==null)
						Log.W("DragonFly TickMgr.Instance.dragonGoldBox==null");
				}
				Log.W ("OnMouseUp TickMgr 还没有获取到相关的巨龙数据 ");
			}
			
		}
		else 
		{
			Log.W("DragonFly OnMouseUp UICamera.hoveredObject != UICamera.mainCamera.gameObject");
		}
	}
}
