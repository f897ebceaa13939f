/*
 * Shows a popup describing a resource gathering point: its name, icon, total and remaining yield,
 * and four drop items with tooltips on press. fillContent reads the point from
 * DataMgr.Instance.CSPointInfo and calls InitPage, which fills texts from the gather-point table
 * keyed by castle_Army_ID and grid_level, then calls Init_Res for the drops. The listener,
 * language and after-fill overrides do nothing, and both the background mask and ClickReturnBack
 * route to OnReturn, which closes the view.
 */
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

public class UIFarmPOP : UIBase
{
    PointInfo m_info;
    /// <summary>
    /// Asset name requested from the ui.ab bundle in Open.
    /// </summary>
    private readonly string UIAssetName = "FarmPOP";

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);

        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {

    }

    protected override void fillContent()
    {        
        // m_info has to be set before InitPage, which reads it throughout.
        m_info = DataMgr.Instance.CSPointInfo;
        InitPage();
    }

    protected override void handleLanguage()
    {
		
    }

    protected override void removeEventListener()
    {
        
    }

    protected override void afterFillContent()
    {

    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public void InitPage()
    {
        //名字
        getElement<UILabel>("Lbl_Title").text = FGetTableValue.Get_Gather_point_Name(m_info.castle_Army_ID, m_info.grid_level);
        //模型
		Transform mid_icon=getChild("Mid");
        // The sprite name comes straight from the table's model column; the total below is parsed
        // as an int from res_amount and printed with N0 grouping, e.g. 1500000 shows as 1,500,000
        // under an English culture.
        getElement<UISprite>(mid_icon,"Icon").spriteName = FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "model");
        //总产量
		getElement<UILabel>(mid_icon, "Lbl_info/Lbl_Total").text = string.Format("{0}: {1:N0}", I18N.T("btn_city_management_res_2"), int.Parse(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "res_amount")));
        //资源剩余量
        getElement<UILabel>(mid_icon, "Lbl_info/Lbl_Left").text = string.Format("{0}: {1:N0}", I18N.T("barbarian_4"), m_info.res_army_count);
		// Rtype is used as the item_bag row key, and its icon_s value is shared by both resource
		// icons beside the total and remaining counts.
		string icon=ConfigMgr.Instance.getValue((int)m_info.Rtype, "icon_s", "item_bag");
		getElement<UISprite>(mid_icon, "Lbl_info/icon1").spriteName =icon;
		getElement<UISprite>(mid_icon, "Lbl_info/icon2").spriteName =icon;
        //掉落物品
        Init_Res();
        //返回按钮
        setButtonClickEvent(getChild("Bg_mask").GetComponent<UIButton>(), this, "OnReturn");
    }

    public override void ClickReturnBack()
    {
        // Back handling reuses OnReturn, so the back action and the mask behave the same.
        OnReturn(null);
    }

    private void Init_Res()
    {
        // item_bag is fetched once here for names and levels; the sprite lookups below go through
        // getValue instead.
        Dictionary<string, Dictionary<string, string>> itemsTable = ConfigMgr.Instance.getTable("item_bag");
        getElement<UILabel>("Bottom/Lbl_Dis").text = I18N.T("resource point_1");
        Transform t = getChild("Bottom/Grid");
        // Each of the four blocks reads column dropN of the gather point as an item_bag key and
        // fills Icon_item(N-1): icon, quality frame from rare through Utils.GetQ, count badge, and
        // a clamped label formatting the localized key_name with lv. A drop key absent from
        // item_bag makes the dictionary indexers throw KeyNotFoundException.
        getElement<UISprite>(t, "Icon_item0").spriteName = ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop1"), "icon", "item_bag", true);
        getElement<UISprite>(t, "Icon_item0/Box").spriteName = Utils.GetQ(ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop1"), "rare", "item_bag", true));
        Utils.CreateItemCount(getElement<UISprite>(t, "Icon_item0/Box"), ConfigMgr.Instance.getTable("item_bag")[FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop1")], false);
        string key_name = FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop1");
        UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(t, "Icon_item0/Lbl"), string.Format(I18N.T(itemsTable[key_name]["key_name"]), itemsTable[key_name]["lv"]));

        getElement<UISprite>(t, "Icon_item1").spriteName = ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop2"), "icon", "item_bag", true);
        getElement<UISprite>(t, "Icon_item1/Box").spriteName = Utils.GetQ(ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop2"), "rare", "item_bag", true));
        Utils.CreateItemCount(getElement<UISprite>(t, "Icon_item1/Box"), ConfigMgr.Instance.getTable("item_bag")[FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop2")], false);
        key_name = FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop2");
        UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(t, "Icon_item1/Lbl"), string.Format(I18N.T(itemsTable[key_name]["key_name"]), itemsTable[key_name]["lv"]));

        getElement<UISprite>(t, "Icon_item2").spriteName = ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop3"), "icon", "item_bag", true);
        getElement<UISprite>(t, "Icon_item2/Box").spriteName = Utils.GetQ(ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop3"), "rare", "item_bag", true));
        Utils.CreateItemCount(getElement<UISprite>(t, "Icon_item2/Box"), ConfigMgr.Instance.getTable("item_bag")[FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop3")], false);
        key_name = FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop3");
        UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(t, "Icon_item2/Lbl"), string.Format(I18N.T(itemsTable[key_name]["key_name"]), itemsTable[key_name]["lv"]));

        getElement<UISprite>(t, "Icon_item3").spriteName = ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop4"), "icon", "item_bag", true);
        getElement<UISprite>(t, "Icon_item3/Box").spriteName = Utils.GetQ(ConfigMgr.Instance.getValue(FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop4"), "rare", "item_bag", true));
        Utils.CreateItemCount(getElement<UISprite>(t, "Icon_item3/Box"), ConfigMgr.Instance.getTable("item_bag")[FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop4")], false);
        key_name = FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop4");
        UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(t, "Icon_item3/Lbl"), string.Format(I18N.T(itemsTable[key_name]["key_name"]), itemsTable[key_name]["lv"]));

        // Binds tooltips to the same four icons; index i maps to column drop(i+1), e.g. i = 0
        // reads drop1 for Icon_item0.
        for (int i = 0; i < 4; i++)
        {
            UISprite itemIcon = getElement<UISprite>(t, "Icon_item"+i);
            Dictionary<string, string> item = itemsTable[FGetTableValue.Get_Gather_point_String(m_info.castle_Army_ID, "drop"+(i+1))];
            // The tip text (name line, then description) is built once per icon and captured by
            // the closure below.
            string showTips = string.Format("{0}\n{1}", string.Format(I18N.T(item["key_name"]), item["lv"]), I18N.T(item["key_description"]));
            UIEventListener.Get(itemIcon.gameObject).onPress = (GameObject go, bool state) =>
            {
				// The tip is anchored at the icon's screen position with x forced to 0 and y
				// raised by 55; state is passed through on both press and release.
				Vector2 tipsPostion=(Vector2)UIUsefulTool.GetScreenPos(UICamera.currentCamera, go.transform.position);
                tipsPostion.x = 0;
                tipsPostion.y += 55;
                UIMgr.Instance.ExplainTips(showTips, state, tipsPostion);
            };
        }
    }

    private void OnReturn(GameObject go)
    {
        Close();
    }
}
