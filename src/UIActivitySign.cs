using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// 活动签到界面: the sign-in page that UIMsgActivity opens with the sign-in state
/// (s2c_sign_config_response): the days signed and the reward of the day being signed, one cell
/// per item. The sign button, enabled while today is not signed, signs through UIMsgActivity; the
/// page follows the sign-in state as EID_Update_Sign_Item announces it.
/// </summary>
public class UIActivitySign : UIBase
{
    private readonly string UIAssetName = "Activity_SignUI";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_Update_Sign_Item, OnSignState);
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_Update_Sign_Item, OnSignState);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_return"), (go) => Close());
        setButtonClickEvent(getChild("Bottom/Btn_Sign"), (go) => NetMgr.Instance.UIMsgActivity.Activity_Sign_request());
        getChild("Item").gameObject.SetActive(false);
        ShowSign(m_Data as s2c_sign_config_response);
    }

    private void OnSignState(CoreEvent<bool> e)
    {
        ShowSign(NetMgr.Instance.UIMsgActivity.CurInfo);
    }

    private void ShowSign(s2c_sign_config_response info)
    {
        getElement<UILabel>("lbl_Days").text = info.sign_days.ToString();
        getElement<UIButton>("Bottom/Btn_Sign").isEnabled = info.today_signed == 0;
        GameObject item = getChild("Item").gameObject;
        UIGrid grid = getElement<UIGrid>("Grid");
        grid.transform.RemoveAllChildImmediate();
        foreach (ItemMgr.ItemStrByItemUse award in NetMgr.Instance.UIMsgActivity.Get_Sign_Award(info))
        {
            GameObject cell = Instantiate(item) as GameObject;
            getElement<UISprite>(cell.transform, "Icon").spriteName = ItemMgr.Instance.GetIconResByID(award.ItemId, (uint)award.ItemType);
            getElement<UILabel>(cell.transform, "lbl_Count").text = "X" + award.ItemCount;
            UIUsefulTool.SetGridChild(cell, grid.transform);
        }
        grid.Reposition();
    }

    public override void ClickReturnBack()
    {
        Close();
    }
}
