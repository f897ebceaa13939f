/*
 * Shows the attribute panel for the hero with id HeroMgr.CurrentHeroID. fillContent creates a
 * UiAnomalyheightWidget on the loaded UI, adds one item built from the monster_attack value of
 * hero_level at the hero's level, then passes the hero's property groups to the widget. Closing
 * returns to the hero detail page and requests that hero's equipment and properties again, and
 * Dispose releases the widget.
 */
using System.Collections.Generic;
using UnityEngine;
using log4net;
using proto.new_message;

public class UIHeroProperty : UIBase
{
    private UiAnomalyheightWidget _thisAnomalyheightWidget;
    private readonly string UIAssetName = "HeroPropertyUI";

    public UIHeroProperty() : base()
    {
    }

    #region UIbase function

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(onLoadRes), "ui.ab", new[] { UIAssetName });
    }

    protected override void fillContent()
    {
        
        UILabel title = getElement<UILabel>("Top_bg/Bg/lbl_Title");
        title.text = I18N.T("hero_attribute_4");

        UIButton closeBtn = this.getElement<UIButton>("Top_bg/Btn_Return");
        setButtonClickEvent(closeBtn, this, "Btn_CloseUIPanel");

		// A new widget is made on each fill; Dispose releases it after base.Dispose.
		_thisAnomalyheightWidget = new UiAnomalyheightWidget(m_uiData.UIGo.transform);
		   

		// A null result only skips the monster_attack item; the property groups below are still
		// shown if present.
		HeroInfo info = HeroMgr.Instance.heroGroup.Find(x => x.heroID == HeroMgr.Instance.CurrentHeroID);
		if (info != null) {
            string mosterIntence = ConfigMgr.Instance.getValue(info.heroLevel, "monster_attack", "hero_level");
			_thisAnomalyheightWidget.StartCreatItem("hero_attribute_8", "hero_explain_4", "hero_attribute_9",mosterIntence);
        }  else {
            Log.ETag("hero", "heroGroup中未能查找到英雄的信息");
        }
		// Properties are keyed by hero id; a hero without an entry gets no attribute groups, only
		// a log line.
		if (HeroMgr.Instance.HeroProperty.ContainsKey(HeroMgr.Instance.CurrentHeroID))
        {
                ShowPropInfo(HeroMgr.Instance.HeroProperty[HeroMgr.Instance.CurrentHeroID]);
            
        } else {
            Log.ETag("hero", "未查找到英雄的属性信息,英雄ID：{0}", HeroMgr.Instance.CurrentHeroID);
        }
    }

	public override void ClickReturnBack()
	{
		Btn_CloseUIPanel();
	}

    /// <summary>
    /// 创建表单数据以及显示
    /// </summary>
    /// <param name="elemeInfoGroup"></param>
    private void ShowPropInfo(Dictionary<int, Dictionary<string, int>> elemeInfoGroup)
    {
        if (elemeInfoGroup.Count > 0)
        {
            _thisAnomalyheightWidget.StartCreatItem(elemeInfoGroup);
        }
        else
        {
            Log.ETag("hero", "英雄没有属性数据");
        }

    }
    /// <summary>
    /// 关闭属性面板
    /// </summary>
    public void Btn_CloseUIPanel()
    {
        // Returning opens the hero detail page and asks for fresh equipment and property data for
        // the same CurrentHeroID.
        Close();
		UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo, null);
        HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);
        HeroMgr.Instance.c2s_hero_property_request(HeroMgr.Instance.CurrentHeroID);
    }

    #endregion

    public override void Dispose()
    {
        base.Dispose();

        // The null check covers a panel disposed before fillContent created the widget.
        if (_thisAnomalyheightWidget != null)
        {
            _thisAnomalyheightWidget.Dispose();
        }
    }
}
