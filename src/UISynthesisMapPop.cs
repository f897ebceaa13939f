/*
 * Runs a popup for turning a stack of items into units of a product, for a treasure map item or a
 * warehouse material described by UISynthesisMapPopData. OnInit reads, per kind, the amount needed
 * per unit and the amount owned, fills the labels, and derives how many units can be afforded. A
 * slider and an input field both set itemCount and keep each other in step. The use button sends
 * an item-use request or a composite request, each scaled by the per-unit amount, then closes the
 * popup. RespSynthesis reports the server's answer.
 */
using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

public class UISynthesisMapPop : UIBase
{
    #region 字段定义

    private readonly string UIAssetName = "Synthesis_mapPOP";

    private UISlider slider;
    private UIInput input;

    private UIButton usreItem;

    private UISynthesisMapPopData popData;
    private uint synthesis; //要合成的id
    /// <summary>
    /// Source items consumed for each unit.
    /// </summary>
    private uint minMultiple; //基础倍率
    private uint curNum; //当前拥有道具的数量

    private int maxMultiple; //最大倍率：当前拥有合成物 / 基础倍率
    private int itemCount; //目前使用的倍率

    #endregion

    #region 开关界面

    public UISynthesisMapPop() { }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    #endregion

    #region 初始化GameObject

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    #endregion

    #region 事件监听

    protected override void addEventListener() { }

    #endregion

    /// <summary>
    /// 填充界面内容
    /// </summary>
    protected override void fillContent()
    {
        OnInit();
    }

    /// <summary>
    /// 填充本地化文字
    /// </summary>
    protected override void handleLanguage() { }

    protected override void removeEventListener() { }

    protected override void afterFillContent() { }

    #region 释放资源

    public override void Dispose()
    {
        base.Dispose();
    }

    #endregion

    #region 事件函数定义

    //返回
    public override void ClickReturnBack()
    {
        Close();
    }

    #endregion

    #region 逻辑方法定义

    //初始化
    private void OnInit()
    {
        popData = (UISynthesisMapPopData)m_Data;
        synthesis = popData.itemId;

        string title = string.Empty;
        string subTitle = string.Empty;
        string icon = string.Empty;
        string iconQ = string.Empty;

        // isTreasure is checked first and wins over itemType. Data that is neither leaves all four
        // texts empty.
        if (popData.isTreasure)
        {
            // For treasure items, the per-unit amount is the need column of item_treasure_map and
            // the owned amount is counted in the bag.
            minMultiple = uint.Parse(ConfigMgr.Instance.getValue(synthesis, "need", "item_treasure_map"));
            curNum = ItemMgr.Instance.GetHaveCountByItemID_Bag(synthesis);
            title = I18N.T(ConfigMgr.Instance.getValue(synthesis, "key_name", "item_bag"));
            subTitle = I18N.T(ConfigMgr.Instance.getValue(synthesis, "key_description", "item_bag"));
            icon = ConfigMgr.Instance.getValue(synthesis, "icon", "item_bag");
            iconQ = ConfigMgr.Instance.getValue(synthesis, "rare", "item_bag");
        }
        else if (popData.itemType == ItemMgr.ItemType.material)
        {
            // For materials, the per-unit amount is the composite column and the count comes from
            // the warehouse. The name text is formatted with the material's quality.
            minMultiple = uint.Parse(ConfigMgr.Instance.getValue(synthesis, "composite", "item_material"));
            curNum = ItemMgr.Instance.GetWarehouseMaterialNum(synthesis);
            title = string.Format(I18N.T(
                ConfigMgr.Instance.getValue(synthesis, "key_name", "item_material")),
                ConfigMgr.Instance.getValue(synthesis, "quality", "item_material"));
            subTitle = I18N.T(ConfigMgr.Instance.getValue(synthesis, "key_description", "item_material"));
            icon = ConfigMgr.Instance.getValue(synthesis, "icon", "item_material");
            iconQ = ConfigMgr.Instance.getValue(synthesis, "quality", "item_material");
        }

        Transform bg = getElement<Transform>("Bg-black");
        UIEventListener.Get(bg.gameObject).onClick = go => { Close(); };

        UILabel topTitle = getElement<UILabel>("Top_Title");
        topTitle.text = I18N.T("forge_special_9");

        UILabel item_name = getElement<UILabel>("Top_info/Lbl_name");
        item_name.text = title;

        UILabel item_num = getElement<UILabel>("Top_info/Lbl_num");
        item_num.text = I18N.T("mail_6_3") + ":" + curNum.ToPermil();

        UILabel item_zuoyong = getElement<UILabel>("Top_info/Lbl_zuoyong");
        item_zuoyong.text = subTitle;

        UISprite item_icon = getElement<UISprite>("Top_info/Icon");
        item_icon.spriteName = icon;
        item_icon = getElement<UISprite>("Top_info/Icon/BOX");
        item_icon.spriteName = iconQ.GetQ();

        usreItem = getElement<UIButton>("Btn_Employing");

        slider = getElement<UISlider>("Mid_info/Bar");

        input = getElement<UIInput>("Mid_info/Input");

        getElement<UILabel>("Btn_Employing/Lbl").text = I18N.T("forge_special_10");

        // The button is enabled only when at least one unit is affordable.
        usreItem.isEnabled = curNum >= minMultiple;

        // Affordable units, rounded down: 17 owned at 5 per unit gives floor(3.4) = 3.
        maxMultiple = Mathf.FloorToInt(curNum * 1.0f / minMultiple);

        if (popData.itemType == ItemMgr.ItemType.material)
        {
            string next = ConfigMgr.Instance.getValue(synthesis, "next", "item_material");

            // A material whose next column is 0 hides both controls and disables the button,
            // whatever the owned amount.
            if (next == "0")
            {
                slider.gameObject.SetActive(false);
                input.gameObject.SetActive(false);
                usreItem.isEnabled = false;
            }
        }

        DisposeInput();
        DisposeSlider();

        // When at least one unit is affordable, the input starts at 1.
        if (curNum >= minMultiple)
        {
            input.value = "1";
        }

        // The treasure path sends itemCount times minMultiple items. The material path parses the
        // input text, and SendSynthesisReq applies the same scaling. The popup closes without
        // waiting for a reply.
        usreItem.onClick.Add(new EventDelegate(() =>
        {
            if (popData.isTreasure)
            {
                ItemMgr.Instance.UseItem_Request(synthesis, (uint)itemCount * minMultiple, "{}");
            }
            else
            {
                SendSynthesisReq(synthesis, uint.Parse(input.value));
            }
            Close();
        }));
    }

    private void SendSynthesisReq(uint itemid, uint itemNum)
    {
        var request = new c2s_item_composite_request();
        request.item_type = "material"; //类型暂时只有material
        request.item_id = itemid; //合成的材料ID
        // The request counts source items, not units: 3 units at 5 per unit send 15.
        request.item_num = itemNum * minMultiple;

        var requestBytes = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_item_composite_request, requestBytes, RespSynthesis);
    }

    private void RespSynthesis(byte[] msg)
    {
        var resp = Serialize.Gamelogic_Deserialize<s2c_item_composite_response>(msg);

        // A nonzero error code opens a dialog for that code; zero shows the success notice.
        if (resp.error_code != 0)
        {
            UIMgr.Instance.PopupDialog(null, resp.error_code);
            return;
        }

        UIMgr.Instance.AddMainUINotify(I18N.T("forge_special_11"));
    }

    /// <summary>
    /// 滑动监听
    /// </summary>
    private void DisposeSlider()
    {
        slider.onChange.Add(new EventDelegate(() =>
        {
            // With nothing affordable, the slider is pinned at 0 and itemCount is left unchanged.
            if (maxMultiple <= 0)
            {
                slider.value = 0;
            }
            else
            {
                // Slider position maps to whole units, rounded down: 0.5 of a maximum of 3 gives
                // 1.
                itemCount = Mathf.FloorToInt(slider.value * maxMultiple);
                input.value = itemCount.ToString();
            }
        }));
    }

    /// <summary>
    /// 输入监听
    /// </summary>
    void DisposeInput()
    {
        input.onChange.Add(new EventDelegate(() =>
        {
            // An emptied field is treated as 0.
            if (string.IsNullOrEmpty(input.value))
            {
                input.value = "0";
            }

            // int.Parse throws a FormatException for text that is not a whole number.
            itemCount = int.Parse(input.value);

            // Typed amounts above what can be afforded are clamped down to the maximum, and
            // negative ones up to zero.
            if (itemCount > maxMultiple || itemCount < 0)
            {
                itemCount = itemCount < 0 ? 0 : maxMultiple;
                input.value = itemCount.ToString();
            }
            // Moves the slider to the matching fraction: 2 of a maximum of 4 sets it to 0.5.
            slider.value = itemCount * 1.0f / maxMultiple;
        }));
    }

    #endregion
}

/// <summary>
/// Page data for the popup: the item to combine, its kind, and whether it is a treasure map item.
/// </summary>
public class UISynthesisMapPopData
{
    public uint itemId;
    public ItemMgr.ItemType itemType;
    public bool isTreasure;

    public UISynthesisMapPopData() { }
}
