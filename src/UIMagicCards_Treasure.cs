using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

/// <summary>
/// Treasure page of the mage tower; m_Data is the box_list of the box info answer. One row per
/// timed box with its reward, count and time left; Open opens a box whose time is up. A magic box
/// (type 5) shows its cards in the reward box page, and the box list is asked for again, which
/// refills this page.
/// </summary>
public class UIMagicCards_Treasure : UIBase
{
    private readonly string UIAssetName = "MagicCards_TreasureUI";
    private readonly List<KeyValuePair<box_info, UILabel>> m_Times = new List<KeyValuePair<box_info, UILabel>>();
    private float m_fillTime;

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void fillContent()
    {
        setButtonClickEvent(getChild("Top/Btn_Return"), OnClosePanel);
        GameObject item = getChild("Item").gameObject;
        item.SetActive(false);
        UIGrid grid = getElement<UIGrid>("Mid/Panel/Grid");
        grid.transform.RemoveAllChild();
        m_Times.Clear();
        foreach (box_info box in m_Data as List<box_info>)
        {
            GameObject row = Instantiate(item) as GameObject;
            if (box.type == (int)BoxType.DragonMagic)
            {
                UIUsefulTool.Set_Magic_Card_Icon(getChild(row.transform, "Card"), box.itemid);
                getElement<UILabel>(row.transform, "lbl_Name").text = I18N.T(FGetTableValue.Get_magic_skill_Str(box.itemid, "key_name"));
            }
            else
            {
                getElement<UISprite>(row.transform, "Icon").spriteName = ItemMgr.Instance.GetIconResByID(box.itemid, (uint)ItemMgr.ItemType.backpack);
                getElement<UILabel>(row.transform, "lbl_Name").text = ItemMgr.Instance.GetItemNameByID(box.itemid, (uint)ItemMgr.ItemType.backpack);
            }
            getElement<UILabel>(row.transform, "lbl_Count").text = "X" + box.itemcount;
            m_Times.Add(new KeyValuePair<box_info, UILabel>(box, getElement<UILabel>(row.transform, "lbl_Time")));
            setButtonClickEvent(getChild(row.transform, "Btn_Open"), delegate { OpenBox(box); });
            row.SetGridChild(grid.transform, true);
        }
        grid.Reposition();
        m_fillTime = Time.time;
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    private int LeftTime(box_info box)
    {
        return Mathf.Max(0, box.left_time - Mathf.FloorToInt(Time.time - m_fillTime));
    }

    private void UpdateTime()
    {
        for (int i = 0; i < m_Times.Count; i++)
        {
            m_Times[i].Value.text = UIUsefulTool.FormatTimeStr(LeftTime(m_Times[i].Key));
        }
    }

    private void OpenBox(box_info box)
    {
        // A box still counting down only shows the notice, as on the dragon gift page.
        if (LeftTime(box) > 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("dragon_gift_10"));
            return;
        }
        Utils.ReqOpenBox((BoxType)box.type, box.itemid, OnOpenBoxResponse);
    }

    private void OnOpenBoxResponse(byte[] msg)
    {
        s2c_Open_Magic_Box_Response response = Serialize.Gamelogic_Deserialize<s2c_Open_Magic_Box_Response>(msg);
        if (!Utils.ReplyOk(response.error_code))
        {
            return;
        }
        if (response.type == (int)BoxType.DragonMagic)
        {
            UIMgr.Instance.Open(EUIPage.UI_MagicBox, new MagicBoxinfo(response.box_Id, response.item));
        }
        NetMgr.Instance.UINetMagicMsg.Get_Magic_Box_Info_Request(0, true);
    }

    public override void ClickReturnBack()
    {
        OnClosePanel(null);
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
