/*
 * Shows the current castle's magic-use history as a list of rows. fillContent binds the title and
 * row-template labels, then sends request 2869 for DataMgr.CCastleGuid. RespMagicRecord clones the
 * template for the records in the shared data list, and GenRecord fills each row from config
 * tables. An empty reply, or one for another castle, shows the empty page with the buff_9 text
 * instead. Closing by button or back navigation raises the buff-list update event.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;
using System;
using LitJson;

public class UISpell_record : UIBase
{
    private Transform btnReturn;

    private UILabel lblTitle;
    private UILabel lblNick;
    private UILabel lblMagicName;
    private UILabel lblReleaseTime;
    private Transform prefab;

    private UILabel lblItemName;
    private UILabel lblItemMagicName;
    private UILabel lblItemLv;
    private UILabel lblItemTime;
    private UIGrid grid;
    private UIWrapContent content;


    private readonly string UIAssetName = "Spell_recordUI";

    private List<MagicRecordInfo> data;

    protected override void addEventListener()
    {
    }

    public override void ClickReturnBack()
    {
        if (!IsMax())
        {
            return;
        }
        CloseWindow(null);

    }


    protected override void fillContent()
    {
        // Any UI_Empty page left from an earlier empty result is closed before the list is built.
        if (UIMgr.Instance.GetPage(EUIPage.UI_Empty) != null)
        {
            UIMgr.Instance.Close(EUIPage.UI_Empty);
        }
        Transform Title = getChild("Title");
        //title 按钮
        btnReturn = getChild(Title, "btn_Close");
        //title 文本
        lblTitle = getElement<UILabel>(Title, "lbl_Title");

        Transform Item_Title = getChild("Item_Title");
        lblNick = getElement<UILabel>(Item_Title, "lbl_name");
        lblMagicName = getElement<UILabel>(Item_Title, "lbl_magic");
        lblReleaseTime = getElement<UILabel>(Item_Title, "lbl_time");
        
        // Item_info is the row template cloned for each record. GenRecord finds the labels on each
        // clone by these same names.
        prefab = getChild("Item_info");
        lblItemName = getElement<UILabel>(prefab, "Lbl_name");
        lblItemMagicName = getElement<UILabel>(prefab, "Lbl_magicname");
        lblItemLv = getElement<UILabel>(prefab, "Lbl_LV");
        lblItemTime = getElement<UILabel>(prefab, "Lbl_time");
        grid = getElement<UIGrid>("Drag_panel/Panel/grid");
        content = grid.GetComponent<UIWrapContent>();

        UIEventListener.Get(btnReturn.gameObject).onClick = CloseWindow;

        // Sent only after every field is bound, because the response handler uses prefab, grid and
        // content.
        ReqMagicRecord();
    }

    private void CloseWindow(GameObject go)
    {
        
        if (UIMgr.Instance.GetPage(EUIPage.UI_Empty) != null)
        {
            UIMgr.Instance.Close(EUIPage.UI_Empty);
        }

        EventSysteam.RaiseUpdateBuffList();

        Close();
    }

    protected override void handleLanguage()
    {
        lblTitle.text = I18N.T("buff_5");
        lblNick.text = I18N.T("buff_6");
        lblMagicName.text = I18N.T("buff_7");
        lblReleaseTime.text = I18N.T("buff_8");
    }

    protected override void removeEventListener()
    {
    }

    protected override void afterFillContent()
    {
    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);

    }

    private void ReqMagicRecord()
    {
        c2s_Get_Magic_Record_Request msg = new c2s_Get_Magic_Record_Request();
        msg.castle_id = DataMgr.CCastleGuid;
        byte[] buffer = Serialize.GetProtocolBuffer<c2s_Get_Magic_Record_Request>(msg);
        NetMgr.Instance.SendMessageToGameSvr(2869, buffer, RespMagicRecord);
    }

    private void RespMagicRecord(byte[] msg)
    {
        s2c_Get_Magic_Record_Response response = Serialize.Gamelogic_Deserialize<s2c_Get_Magic_Record_Response>(msg);

        // A reply for a castle other than the current one is handled like an empty list.
        if (response.castle_id == DataMgr.CCastleGuid)
        {
            data = response.record_list;
            if (data != null && data.Count > 0)
            {
                // Only the first 25 records get their own row object. For example, 80 records
                // create 25 rows named 0 to 24.
                var size = 25;
                for (int i = 0, imax = data.Count; i < imax && i < size; ++i)
                {
                    var go = GameObject.Instantiate(prefab.gameObject) as GameObject;
                    // If instantiation fails, the method returns before Reposition and before the
                    // wrap content is set up.
                    if (!go) return;
                    UIUsefulTool.SetGridChild(go, grid.transform, true);
                    GenRecord(go, i);
                }
                grid.Reposition();
                if (content)
                {
                    // Rows handed back by the wrap content are refilled through GenRecord. A
                    // negative index is made non-negative, so -3 reads record 3.
                    content.onInitializeItem = (o, index, lastIndex) =>
                    {
                        GenRecord(o, Mathf.Abs(index));
                    };
                    content.itemSize = 11;
                    content.cellHeight = Mathf.RoundToInt(grid.cellHeight);
                    content.maxIndex = data.Count;
                    content.ReStart();
                }

            }
            else
            {
                UIMgr.Instance.Close(EUIPage.UI_Empty);
                DataMgr.Instance.whetherOpenSpacePage(0, "buff_9", true, -50);
            }
        }
        else
        {
            UIMgr.Instance.Close(EUIPage.UI_Empty);

            DataMgr.Instance.whetherOpenSpacePage(0, "buff_9", true, -50);
        }
    }


    private void GenRecord(GameObject go, int i)
    {
        // Each row is renamed to the record index it currently shows.
        go.name = i.ToString();
        var unit = data[i];
        // Two lookups are chained. magic_exp maps the record's magic_id to a skill type, and
        // magic_skill maps that type to a quality and, further down, to a name key.
        string type = ConfigMgr.Instance.getValue(unit.magic_id, "tpye", "magic_exp");
        string quality = ConfigMgr.Instance.getValue(type, "type", "magic_skill", true);

        getElement<UILabel>(go.transform, "Lbl_name").text = !string.IsNullOrEmpty(unit.league_tag) ? "(" + unit.league_tag + ")" + unit.role_name : unit.role_name;
        // Colors are NGUI [rrggbb] tags closed by [-]. Quality 1 and any unlisted quality keep the
        // default blue. For example, quality 2 renders as [e032ff]Name[-].
        var color1 = "[0a28b6]";
        switch (quality)
        {
            case "1":
                color1 = "[0a28b6]";
                break;
            case "2":
                color1 = "[e032ff]";
                break;
            case "3":
                color1 = "[ffff00]";
                break;
        }
        // From here on, type holds the skill's name key rather than the skill type.
        type = ConfigMgr.Instance.getValue(type, "key_name", "magic_skill", true);
        getElement<UILabel>(go.transform, "Lbl_magicname").text = color1 + I18N.T(type) + "[-]";
        // Level is read from the record's magic_exp row, not from the skill type.
        getElement<UILabel>(go.transform, "Lbl_LV").text = color1 + "Lv " + ConfigMgr.Instance.getValue(unit.magic_id, "lv", "magic_exp") + "[-]";

        // magic_time goes to DateTimeUtil.GetTime as a string, and the result is shown as
        // month/day with 24-hour time.
        getElement<UILabel>(go.transform, "Lbl_time").text = DateTimeUtil.GetTime(unit.magic_time.ToString()).ToString("MM/dd HH:mm:ss");
    }
}

/// <summary>
/// Plain holder for one record's league, nick, magic id, level and time. The list page uses
/// MagicRecordInfo instead.
/// </summary>
public class MagicRecordData
{
    public string Leaguage;
    public string Nick;
    public UInt32 MagicId;
    public UInt32 Level;
    public Int64 Time;
}
