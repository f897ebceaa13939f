/*
 * Shows a popup for a relic found through treasure hunting, driven by a TreasureMapData passed as
 * the open data. OnInit runs from fillContent once the asset loads. It wires the close and march
 * buttons and an underlined coordinate label; the march button and the label both jump to the
 * target kingdom and coordinates. It then fills the decay time and a success line from the relic's
 * config row, and lists one row per attribute of the relic.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通过寻宝获得圣物的时候弹出
/// </summary>
public class UIHolyPop : UIBase
{
    private Transform attriItem;
    private UIGrid grid;

    private readonly string UIAssetName = "Holy_intelligencePOP";

    public UIHolyPop()
    {

    }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes,"ui.ab", UIAssetName);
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
        OnInit();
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

    /// <summary>
    /// 返回按钮,跳转到之前界面
    /// </summary>
    public override void ClickReturnBack()
    {
        Close();
    }

    void OnInit()
    {
        // The open data must be a TreasureMapData; any other object makes this cast throw.
        var mapData = (TreasureMapData)m_Data;

        //左上角返回按钮
        var btn_left = getElement<UIButton>("Btn_left");
        btn_left.onClick.Add(new EventDelegate(() => { Close(); }));

        //点击行军按钮
        var btn_right = getElement<UIButton>("Btn_right");
        btn_right.onClick.Add(new EventDelegate(()=>
        {
            UnityEngine.UnityEngineExtends.Click_Btn_GotoTar((uint)mapData.targetK,mapData.targetX,mapData.targetY);
        }));
        //能力Item
        attriItem = getElement<Transform>("bg/item");
        grid = getElement<UIGrid>("bg/view/grid");
       
        var Lbl_coordinates_XYK = getElement<UILabel>("bg/coordinates_XYK");
        Lbl_coordinates_XYK.text = string.Format("[u]K:{0} X:{1} Y:{2}[/u]", mapData.targetK, mapData.targetX, mapData.targetY);
        UIEventListener.Get(Lbl_coordinates_XYK.gameObject).onClick = delegate { 
            UnityEngine.UnityEngineExtends.Click_Btn_GotoTar((uint)mapData.targetK, mapData.targetX, mapData.targetY); 
        };


        var lblTime = getElement<UILabel>("bg/Lbl_Decay/Lbl_time");
        // An empty deadline falls back to the relic_7 text.
        lblTime.text = !string.IsNullOrEmpty(mapData.deadline) ? mapData.deadline : I18N.T("relic_7");

        var lbl_successful = getElement<UILabel>("Mid_info/Lbl_successful");
        var type = ConfigMgr.Instance.getValue(mapData.itemId, "type", "relic_attribute");
        var level = ConfigMgr.Instance.getValue(mapData.itemId, "level", "relic_attribute");
        var name = ConfigMgr.Instance.getValue(mapData.itemId, "name", "relic_attribute");
        // Two-stage formatting: relic_13 takes the localized type name, the relic name and the
        // level, and that sentence is then placed into the mail_69 template.
        var strSuc = string.Format(I18N.T("relic_13"),I18N.T(RelicsDataMgr.Instance.GetType(type)),I18N.T(name),level);
        strSuc = string.Format(I18N.T("mail_69"), strSuc);
        lbl_successful.text = string.Format("[381600]{0}[-]", strSuc);

        ShowKey();

        CreateAttri((int)mapData.itemId);
    }



    /// <summary>
    /// 显示key值
    /// </summary>
    void ShowKey()
    {
        getElement<UILabel>("Bg/Lbl-title").text            = I18N.T("mail_67"); //收到一个稀有圣遗物
        getElement<UILabel>("bg/Lbl_coordinates").text      = I18N.T("move_3"); //坐标
        getElement<UILabel>("bg/Lbl_Decay").text            = I18N.T("relic_4"); //距离腐烂
        getElement<UILabel>("bg/Lbl_Attribute").text        = I18N.T("mail_70"); //圣物属性
        getElement<UILabel>("Btn_left/Lbl").text            = I18N.T("race_info_13"); //返回
        getElement<UILabel>("Btn_right/Lbl").text           = I18N.T("mass_19"); //行军
    }

    /// <summary>
    /// Lists the relic's constant and regular attributes without any castle multipliers. attriItem
    /// is cloned once per attribute into the grid, and each clone's localized template is filled
    /// with the value; attriItem itself is not added.
    /// </summary>
    private void CreateAttri(int ralic)
    {
        var attris = new List<EquipAttribute>();
        attris.AddRange(RelicsDataMgr.Instance.GetRelicsConstantAttribute(ralic));
        attris.AddRange(RelicsDataMgr.Instance.GetRelicsAttribute(ralic));
        for (int i = 0,max = attris.Count; i < max; i++)
        {
            var attriMode = Instantiate(attriItem) as Transform;
            attriMode.SetParent(grid.transform, false);
            getElement<UILabel>(attriMode, "Lbl_gold").text = string.Format(I18N.T(attris[i].attriKey), attris[i].attriValue);
        }
        grid.Reposition();
    }

}
