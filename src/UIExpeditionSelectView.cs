/*
 * Shows a popup list of march destinations for an expedition and acts on the one the player picks.
 * fillContent caches the ExpeditionInfo passed as data, wires the mask to close and hides the
 * template row; afterFillContent then asks the controller for the list using pInfo.PreInfo. The
 * reply arrives as event UI_GET_EXPEDITIONDATA, whose handler clones one row per entry and names
 * it by its march ID. A click finds the entry by that name and either runs the direct action and
 * raises UI_SEND_EXPEDITION_MARCH, which closes this view, or opens the detail page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

/// <summary>
/// 远征行军队列选择
/// </summary>
public class UIExpeditionSelectView : UIBase
{	
	private const int UI_SEND_EXPEDITION_MARCH = 752;
	private const int UI_GET_EXPEDITIONDATA = 445;

	private UIGrid grid;
	private Transform prefab;

	private ExpeditionInfo pInfo;
	
	/// <summary>
	/// Reply kept after the list is built; ClickBtn looks clicked rows up in its Datas, and Dispose
	/// clears that list.
	/// </summary>
	private UIExpeditionSelectMediator data;

    void Awake()
    {
        UIAssetName = "Battle_pop";
    }

	public override void Open(UIData uidata, object data=null)
	{
		base.Open (uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
	}

	protected override void fillContent()
	{
		base.fillContent ();

		pInfo = m_Data as ExpeditionInfo;

		Transform temp = getChild("Mask");
		UIEventListener.Get(temp.gameObject).onClick = CloseWindow;

		grid = getElement<UIGrid>("ListPanel/Grid");
		prefab = getChild("Item");
		prefab.gameObject.SetActive(false);
		getElement<UILabel>("Lbl_title").text = I18N.T("march_continue_1");
	}

	private void CloseWindow(GameObject go) 
	{
		Close ();
	}

	protected override void afterFillContent ()
	{
		base.afterFillContent ();
		// Must run after fillContent has set pInfo; the answer comes back through
		// OnGetExpeditionData, registered in addEventListener.
		GameMgr.Instance.ExpeditionSelectController.SendRequest (pInfo.PreInfo);
	}

	protected override void addEventListener ()
	{
		base.addEventListener ();
		EventMgr.Instance.AddEventListener<bool> (UI_SEND_EXPEDITION_MARCH, OnSendExpeditionMarch);
		EventMgr.Instance.AddEventListener<UIExpeditionSelectMediator> (UI_GET_EXPEDITIONDATA, OnGetExpeditionData);
	}

	protected override void removeEventListener ()
	{
		base.removeEventListener ();
		EventMgr.Instance.RemoveEventListener<bool> (UI_SEND_EXPEDITION_MARCH, OnSendExpeditionMarch);
		EventMgr.Instance.RemoveEventListener<UIExpeditionSelectMediator> (UI_GET_EXPEDITIONDATA, OnGetExpeditionData);
	}

	void OnSendExpeditionMarch (CoreEvent<bool> arg)
	{
		CloseWindow (null);
	}

	public override void Dispose ()
	{
		base.Dispose ();

		if (data != null) {
			data.Datas.Clear();
		}
	}

	private void OnGetExpeditionData(CoreEvent<UIExpeditionSelectMediator> arg)
	{
		// A reply arriving before fillContent has found the grid is dropped; otherwise data is
		// stored even when its list turns out to be empty.
		if (grid == null || arg == null) return;
		data = arg.Data;
		if (arg.Data != null && arg.Data.Datas != null &&  arg.Data.Datas.Count>0) {
			List<UIExpeditionSelectMediator.ExpeditionData> datas=arg.Data.Datas;
			int length=datas.Count;
			GameObject item=null;
			for(int p=0;p<length;p++)
			{
				item= UnityEngine.Object.Instantiate(prefab.gameObject) as GameObject;
				if(item==null)
				{
					Log.E("OnGetExpeditionData 预制克隆失败");
					continue;
				}
                // Only the first row hides its Icon_Line child; every later row keeps it.
                if (p == 0)
                {
                    Transform Icon_Line = getChild(item.transform, "Icon_Line");
                    Icon_Line.gameObject.SetActive(false);
                }
				SetInfo(item.transform,datas[p]);
				UIUsefulTool.SetGridChild(item,grid.transform,true);
			}
			// Reposition lays out the new children, then the scroll view on the grid's parent is
			// reset to its start.
			grid.Reposition();
			grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

		} else {
			Log.E("OnGetExpeditionData 参数异常,不能为空");
		}
	}
		
	private void SetInfo(Transform go,UIExpeditionSelectMediator.ExpeditionData info)
	{
		// The row name holds the march ID as text; ClickBtn matches on this string, so rows
		// sharing an ID resolve to the first matching entry.
		go.name=info.MarchInfo.marchID.ToString();
		getElement<UILabel>(go, "Lbl_num").text=UIUsefulTool.FormatKXYPos((uint)info.Pos.x,info.Pos.y,info.Pos.z);
		getElement<UILabel>(go,"Lbl_info").text = string.Format ("{0}KM", string.Format(I18N.T("march_continue_3"), info.Distance));

		if (info.MarchInfo.marchID != 0) {
			getElement<UISprite>(go,"Icon_picture").spriteName="Icon_Zhuzha";
		}

		UserCastleInfo castleInfo = DataMgr.Instance.GetCurCastleInfo ();
		// Pos.x is compared with KingID and Pos.y, Pos.z with the castle coordinates, so a
		// destination equal to the current castle shows the castle's own name.
		if (info.Pos.x == castleInfo.KingID && info.Pos.y == castleInfo.PosX && info.Pos.z == castleInfo.PosY) {
			getElement<UILabel> (go, "Lbl_name").text = castleInfo.Name;
		} else {
			getElement<UILabel> (go, "Lbl_name").text = I18N.T ("march_continue_2");
		}

		UIEventListener.Get(go.gameObject).onClick=ClickBtn;
		UIEventListener.Get(go.gameObject).onPress=PressBtn;

	}

	private void PressBtn(GameObject go,bool pressed)
	{
		getChild(go.transform,"bg_select").gameObject.SetActive(pressed);
	}

	private void ClickBtn(GameObject go)
	{
		if (data == null || data.Datas == null) {
			Log.E("驻扎地安信息异常,不能为空");
			return;
		}

		int index = data.Datas.FindIndex ((UIExpeditionSelectMediator.ExpeditionData item) => {
			return item.MarchInfo.marchID.ToString () == go.name;
		});

		if (index < 0) {
			Log.E("没有找到相对应的队列信息,MarchId:{0}",go.name);
			return;
		}

		Log.D(data.Datas[index].Pos +":"+ data.Datas[index].Distance);
		// ID 0 takes the direct path through DoSrcAction; any other ID copies that march into
		// PreInfo and opens the detail page with it.
		if (data.Datas [index].MarchInfo.marchID == 0) {
			//直接行军
			pInfo.DoSrcAction.Invoke ();
			EventMgr.Instance.DispatchEvent<bool> (new CoreEvent<bool> (UI_SEND_EXPEDITION_MARCH, true));
		} else {
			
			pInfo.PreInfo.MarchInfo=data.Datas[index].MarchInfo;
			UIMgr.Instance.Open(EUIPage.UI_Expedition_Select_Detail,pInfo.PreInfo);
		}
	}

}
