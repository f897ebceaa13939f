/*
 * Searches players by name and invites them into the alliance whose id is passed in m_Data.
 * Btn_Search asks CommonMgr for a search; the SearchInfo event then rebuilds the grid from
 * CommonMgr.Instance.SearchPlayerInfoGroup, with one row per player named by the player id.
 * Inviting only sends a request. The EID_DeleteInvitorItem event later carries a player id, and
 * the row with that name is destroyed. The alliance management page is hidden while this page is
 * open and shown again in Dispose.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Member invite page of the alliance management: searches players by name and invites them into
/// the alliance whose id it is opened with. An invited player's row is removed.
/// </summary>
public class UIAllianceInvitMgr : UIBase
{
    private readonly string UIAssetName = "AllianceInvitMgrUI";

    /// <summary>
    /// Id of the alliance the invites are sent for, taken from m_Data in fillContent.
    /// </summary>
    private uint m_LeagueId;
    /// <summary>
    /// Template row, cloned once per search result.
    /// </summary>
    private GameObject m_Item;
    private UIGrid m_Grid;
    private UIInput m_Input;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void addEventListener()
    {
        EventSysteam.SearchInfo += Show_Search_Result;
        EventMgr.Instance.AddEventListener<ulong>(ECoreEventType.EID_DeleteInvitorItem, Delete_Item);
    }

    protected override void removeEventListener()
    {
        EventSysteam.SearchInfo -= Show_Search_Result;
        EventMgr.Instance.RemoveEventListener<ulong>(ECoreEventType.EID_DeleteInvitorItem, Delete_Item);
        base.removeEventListener();
    }

    protected override void fillContent()
    {
        // m_Data is unboxed straight to uint, so any other boxed type throws an
        // InvalidCastException here.
        m_LeagueId = (uint)m_Data;
        UIMgr.Instance.Hide(EUIPage.UI_AllianceManger);

        getElement<UILabel>("Top/lbl_Title").text = I18N.T("alliance_administration_1");
        m_Item = getChild("Item").gameObject;
        m_Grid = getElement<UIGrid>("DragPanel/Grid");
        m_Input = getElement<UIInput>("Ipt_Search");
        setButtonClickEvent(getElement<UIButton>("Top/Btn_Return"), this, "Btn_ClosePanel");
        setButtonClickEvent(getElement<UIButton>("Ipt_Search/Btn_Search"), this, "Btn_Search");
    }

    public override void ClickReturnBack()
    {
        Btn_ClosePanel(null);
    }

    public override void Dispose()
    {
        UIMgr.Instance.Show(EUIPage.UI_AllianceManger);
        m_Item = null;
        m_Grid = null;
        m_Input = null;
        base.Dispose();
    }

    public void Btn_Search(GameObject go)
    {
        // Empty search text sends nothing and leaves the previous results on screen.
        if (string.IsNullOrEmpty(m_Input.value))
            return;
        CommonMgr.Instance.c2s_search_player_or_league_requestEx(1, m_Input.value);
    }

    void Show_Search_Result()
    {
        // Old rows are removed first, so a new search replaces the list instead of appending to
        // it.
        m_Grid.transform.RemoveAllChild();
        List<proto.new_message.SearchPlayerInfo> list = CommonMgr.Instance.SearchPlayerInfoGroup;
        for (int i = 0; i < list.Count; i++)
        {
            GameObject _item = Instantiate(m_Item) as GameObject;
            // The row name is the player id as text; Delete_Item relies on this to find the row
            // again with FindChild.
            _item.name = list[i].player_id.ToString();
            getElement<UILabel>(_item.transform, "Lbl_name").text = list[i].player_name;
            getElement<UILabel>(_item.transform, "Lbl_power").text = list[i].player_power.ToPermil();
            getElement<UISprite>(_item.transform, "Icon").spriteName = ((uint)list[i].player_icon).Get_Player_Avatar_Info("icon");
            UIButton _btn = getElement<UIButton>(_item.transform, "Btn_Invite");
            // A player who already belongs to an alliance cannot be invited.
            if (string.IsNullOrEmpty(list[i].league_tag))
            {
                // The player's id is bound as the Btn_Invite argument.
                setButtonClickEvent(_btn, this, "Btn_Invite", list[i].player_id);
            }
            else
            {
                _btn.isEnabled = false;
            }
            UIUsefulTool.SetGridChild(_item, m_Grid.transform);
        }
        m_Grid.repositionNow = true;
    }

    public void Btn_Invite(ulong _userId)
    {
        // No row is removed here; a row disappears only when the delete event for that id arrives.
        NetMgr.Instance.UINetAlliaceMsg.Send_Invite_Request(m_LeagueId, _userId);
    }

    void Delete_Item(CoreEvent<ulong> e)
    {
        // If no row has that id, for example after a new search replaced the list, nothing
        // happens.
        Transform _item = m_Grid.transform.FindChild(e.Data.ToString());
        if (_item != null)
        {
            NGUITools.Destroy(_item.gameObject);
            // Repositioning closes the gap left by the destroyed row.
            m_Grid.repositionNow = true;
        }
    }

    public void Btn_ClosePanel(GameObject go)
    {
        Close();
    }
}
