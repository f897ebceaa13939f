/*
 * Lists the buffs of the current city for the type passed in as a boxed int, with one tab per
 * type. fillContent wires the controls only once, guarded by grid being null, and asks the server
 * on every open. Changing the tab switches the type and asks again. Replies come as
 * UI_Court_Magic_Refresh carrying a type; OnBuffInfo ignores any other type and rebuilds the rows
 * from DataMgr.Cur_City_Buffinfo.
 */
using UnityEngine;

/// <summary>
/// Buff 弹窗: the buffs on the current city of one BuffType (the parameter: city buffs or magic
/// buffs, one tab each). It asks the server for them and lists DataMgr.Cur_City_Buffinfo (icon,
/// name, time left) when the answer comes back as event UI_Court_Magic_Refresh.
/// </summary>
public class UIBuffList : UIBase
{
    private readonly string UIAssetName = "BuffListUI";

    private int buffType;
    private UIGrid grid;
    private GameObject item;
    private UIToggle btn_City;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.UI_Court_Magic_Refresh, OnBuffInfo);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.UI_Court_Magic_Refresh, OnBuffInfo);
    }

    protected override void fillContent()
    {
        // m_Data must be a boxed int; unboxing any other type throws.
        buffType = (int)m_Data;
        // Setup runs only on the first fill; later opens keep the wiring and only send the
        // request.
        if (grid == null)
        {
            setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), Close);
            grid = getElement<UIGrid>("ScrollView/Grid");
            item = getChild("ScrollView/Item").gameObject;
            // The template is hidden so only its copies show.
            item.SetActive(false);
            btn_City = getElement<UIToggle>("TabGroup/Btn_City");
            btn_City.value = buffType == (int)BuffType.CityBuff;
            getElement<UIToggle>("TabGroup/Btn_Magic").value = buffType == (int)BuffType.MagicBuff;
            // The type is taken from the city toggle alone: on means CityBuff, off means
            // MagicBuff.
            btn_City.onChange.Add(new EventDelegate(OnTabChange));
        }
        NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, buffType);
    }

    public override void ClickReturnBack()
    {
        Close();
    }

    private void OnTabChange()
    {
        buffType = btn_City.value ? (int)BuffType.CityBuff : (int)BuffType.MagicBuff;
        NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, buffType);
    }

    private void OnBuffInfo(CoreEvent<int> e)
    {
        // Drops a reply for the tab that is not shown, e.g. a late magic reply after switching to
        // city.
        if (e.Data != buffType)
        {
            return;
        }
        grid.transform.RemoveAllChildImmediate();
        foreach (Buffinfo buff in DataMgr.Instance.Cur_City_Buffinfo.Values)
        {
            GameObject go = Instantiate(item) as GameObject;
            go.name = buff.buff_id.ToString();
            go.SetGridChild(grid.transform, true);
            getElement<UISprite>(go.transform, "spr_Icon").spriteName = FGetTableValue.Get_Buff_Effect_Str(buff.buff_id, "icon");
            getElement<UILabel>(go.transform, "lbl_Name").text = I18N.T(FGetTableValue.Get_Buff_Effect_Str(buff.buff_id, "key_name"));
            // Time left is left_time less the seconds since gameRunTime, e.g. 600 received at 100
            // s and shown at 130 s gives 570.
            getElement<UILabel>(go.transform, "lbl_Time").text = UIUsefulTool.FormatTimeStr(buff.left_time - (int)(Time.time - buff.gameRunTime));
        }
        grid.Reposition();
    }
}
