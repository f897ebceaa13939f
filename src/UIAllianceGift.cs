/*
 * fillContent shows the gift level and experience from cached league data and asks the server for
 * the gift list. The list comes back through OnUpdateAllianceGiftList together with a time value
 * now, and all rows are rebuilt. A single received gift is removed through OnDeleteAllianceGift by
 * its row name, and OnUpdateAllianceGiftUI redraws the level labels. Each Open button sends a
 * receive request for its own gift.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

/// <summary>
/// Alliance gifts: the alliance's gift level and experience, and the player's gifts, each opened
/// with its own button. The alliance page hid itself before opening this one and comes back when
/// it closes.
/// </summary>
public class UIAllianceGift : UIBase
{
    private readonly string UIAssetName = "Alliance_GiftUI";

    private GameObject m_Item;
    private UIGrid m_Grid;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventSysteam.OnUpdateAllianceGiftList += Update_Gift_List;
        EventSysteam.OnDeleteAllianceGift += Delete_Gift;
        EventSysteam.OnUpdateAllianceGiftUI += Update_Gift_Level;
    }

    protected override void removeEventListener()
    {
        EventSysteam.OnUpdateAllianceGiftList -= Update_Gift_List;
        EventSysteam.OnDeleteAllianceGift -= Delete_Gift;
        EventSysteam.OnUpdateAllianceGiftUI -= Update_Gift_Level;
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        // Level and experience are drawn from cached data before the request goes out, so they are
        // filled while the list is awaited.
        Update_Gift_Level();
        NetMgr.Instance.UINetAlliaceMsg.Send_GiftList_Request();
    }

    void Update_Gift_Level()
    {
        UserLeague league = DataMgr.Instance.LeagueData.UserLeagueInfo;
        getElement<UILabel>("Info/Lbl_level").text = string.Format(I18N.T("alliance_14"), league.GiftLevel);
        getElement<UILabel>("Info/Lbl_exp").text = league.GiftExp.ToPermil();
    }

    void Update_Gift_List(List<AllianceGift> list, long now)
    {
        m_Grid.transform.RemoveAllChild();
        for (int i = 0; i < list.Count; i++)
        {
            AllianceGift gift = list[i];
            GameObject _item = Instantiate(m_Item) as GameObject;
            // The row name is the gift's this_id as text, which Delete_Gift searches for.
            _item.name = gift.this_id.ToString();
            // Icon and name key are read from the union_gift table by gift_id.
            getElement<UISprite>(_item.transform, "Icon").spriteName = ConfigMgr.Instance.getValue(gift.gift_id, "icon", "union_gift");
            getElement<UILabel>(_item.transform, "Lbl_name").text = I18N.T(ConfigMgr.Instance.getValue(gift.gift_id, "key", "union_gift"));
            // The time text is computed from receive_time and the now that came with the list, not
            // from the device clock.
            getElement<UILabel>(_item.transform, "Lbl_time").text = DateTimeUtil.GetTimeSpan(gift.receive_time, now);
            setButtonClickEvent(getElement<UIButton>(_item.transform, "Btn_Open"), this, "Btn_Open", gift.this_id);
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    void Delete_Gift(long _thisId)
    {
        Transform _item = m_Grid.transform.FindChild(_thisId.ToString());
        // An id with no row, such as one already removed, is ignored.
        if (_item != null)
        {
            NGUITools.Destroy(_item.gameObject);
            m_Grid.repositionNow = true;
        }
    }

    public void Btn_Open(long _thisId)
    {
        NetMgr.Instance.UINetAlliaceMsg.Send_GiftReceive_Request(_thisId);
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        // The alliance main page is shown again whenever this page is disposed, whichever way it
        // closed.
        UIMgr.Instance.Show(EUIPage.UI_AllianceMain);
        m_Item = null;
        m_Grid = null;
        base.Dispose();
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
