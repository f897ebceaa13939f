/*
 * Shows a popup listing the members taking part in a league group-shop purchase of one item. Open
 * loads the Participant_pop asset. fillContent reads the item id from the open data, wires up the
 * elements and titles, and sends a member-list request for that item. Replies arrive through
 * EventSysteam.OnServerResp. Only replies whose item_id matches are turned into ParticipantInfo
 * entries, and each entry becomes a row cloned into the grid. Clicking the mask closes the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class UiParticipantPop : UIBase
{
    public class ParticipantInfo
    {
        public string Name;
        public int Level;
        public long Power;
    }

    private class UiParticipant : UiComponent
    {
        public UiParticipant(Transform trans)
            : base(trans)
        {
        }

        public void SetInfo(ParticipantInfo info)
        {
            GetElement<UILabel>(Trans, "lv").text = info.Level + string.Empty;
            GetElement<UILabel>(Trans, "name").text = info.Name;
            GetElement<UILabel>(Trans, "power").text = info.Power.ToPermil();
        }
    }

    #region field

    private UIGrid _grid;
    private UIScrollView _scroll;
    private Transform _prefab;
    /// <summary>
    /// The item id comes from the open data. It is sent in the request and compared with each
    /// reply, so replies for other items are not drawn.
    /// </summary>
    private uint _itemId;
    private readonly List<ParticipantInfo> _participants = new List<ParticipantInfo>();

    #endregion

    #region UI

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new[] { "Participant_pop" });
    }

    #endregion

    #region net

    protected override void RegisterNetEventListener()
    {
        base.RegisterNetEventListener();
        Log.DTag("shop", "监听参与团购的成员列表消息");
        // The handler is subscribed here and removed in UnRegisterNetEventListener, so a closed
        // popup stops handling replies.
        EventSysteam.OnServerResp += OnServerResp;
    }

    protected override void UnRegisterNetEventListener()
    {
        base.UnRegisterNetEventListener();
        Log.DTag("shop", "注销参与团购的成员列表消息");
        EventSysteam.OnServerResp -= OnServerResp;
    }

    private void OnServerResp(MessagePacket mp)
    {
        if(mp.protocolID == (int)proto.new_message.message_id.s2c_league_group_shop_member_response)
        {
            Log.DTag("shop", "监听到参与团购成员列表消息");
            OnPartipantListResp(mp);
        }
    }

    private void OnPartipantListResp(MessagePacket mp)
    {
        // The list is emptied before the item check, so a reply for another item still clears it
        // without redrawing.
        _participants.Clear();
        var proto =
            Serialize.Gamelogic_Deserialize<proto.new_message.s2c_league_group_shop_member_response>(
                mp.buffer);
        if(proto.item_id == _itemId)
        {
            _participants.Clear();
            var list = proto.member_list;
            for(int i = 0, imax = list.Count; i < imax; i++)
            {
                var item = proto.member_list[i];
                _participants.Add(new ParticipantInfo
                    {
                        Level = item.rank_level,
                        Name = item.member_name,
                        Power = item.member_power
                    });
            }
            ShowList();
        }
    }

    #endregion

    #region logic

    protected override void fillContent()
    {
        base.fillContent();
        // Convert.ToUInt32 returns 0 for null data and throws for non-numeric text.
        _itemId = Convert.ToUInt32(m_Data);
        _grid = getElement<UIGrid>("Pop_Task/Info/Darg_panel/ScrollView/Grid");
        _scroll = getElement<UIScrollView>("Pop_Task/Info/Darg_panel/ScrollView");
        _prefab = getChild("Pop_Task/Info/Item_Reward");
        var bg = getChild("MASK");
        UIEventListener.Get(bg.gameObject).onClick = ClickBg;
        var title = getElement<UILabel>("Pop_Task/Upper_Panel/BG_upper/Item_Info");

        title.text = I18N.T("union_shop_13");
        var t1 = getElement<UILabel>("Pop_Task/Info/Item_Title/field1");
        var t2 = getElement<UILabel>("Pop_Task/Info/Item_Title/field2");
        var t3 = getElement<UILabel>("Pop_Task/Info/Item_Title/field3");

        // The format placeholder is filled with an empty string.
        t1.text = string.Format(I18N.T("alliance_administration_10_1"), string.Empty);
        t2.text = I18N.T("union_29");
        t3.text = I18N.T("resources_12");

        // The request is sent only after the grid, scroll view and prefab that ShowList uses have
        // been found.
        Req();
    }

    private void Req()
    {
        var proto = new proto.new_message.c2s_league_group_shop_member_request();
        proto.item_id = _itemId;
        var buf = Serialize.GetProtocolBuffer(proto);
        Log.DTag("shop", "请求参与人员列表,商品id:{0}", _itemId);
        NetMgr.Instance.SendMessageToGameSvr((int)global::proto.new_message.message_id.c2s_league_group_shop_member_request, buf);
    }

    private void ShowList()
    {
        if(_participants != null)
        {
            // Each entry becomes a clone of the row prefab. A failed clone is logged and skipped,
            // so the grid can hold fewer rows than entries. Existing rows are not removed here.
            for(int i = 0, imax = _participants.Count; i < imax; i++)
            {
                var t = Object.Instantiate(_prefab) as Transform;
                if(t == null)
                {
                    Log.ETag("assets", "预制克隆失败");
                    continue;
                }
                UIUsefulTool.SetGridChild(t.gameObject, _grid.transform, true);
                var part = new UiParticipant(t);
                part.SetInfo(_participants[i]);
                part.Show();
            }
            // The grid is laid out first, so ResetPosition measures the new content.
            _grid.Reposition();
            _scroll.ResetPosition();
        }
    }

    private void ClickBg(GameObject go)
    {
        Close();
    }

    #endregion
}
