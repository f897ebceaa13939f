/*
 * Rules popup whose content depends on the RulePopType passed as open data. fillContent sets the
 * title, builds one row per rule text by cloning a template item, and sizes the background. A
 * short timer then lays out the table. Tapping the background mask closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRulePop : UIBase
{
    readonly private string UIAssetName="RulePopUI";
    private RulePopType _rulePopType;
    private UILabel lblTitle;
    private List<string> list;
    private UIWidget bg_pop;
    private UITable table;
    GameObject btn_close;

    public UIRulePop()
    {
    }

    protected override void addEventListener()
    {
    }

    public override void ClickReturnBack()
    {
        // The back action is ignored unless IsMax returns true.
        if (!IsMax())
            return;

        UIEventListener.Get(btn_close).onClick(btn_close);
    }

    protected override void fillContent()
    {
        // m_Data must hold a RulePopType for this cast to succeed.
        _rulePopType = (RulePopType)m_Data;
        lblTitle = getElement<UILabel>("bg_pop/title");
        bg_pop = getElement<UIWidget>("bg_pop");
        table = getElement<UITable>("bg_pop/DragPanel/Panel/uiTable");
        btn_close = getChild("BG_mask").gameObject;

        UIEventListener.Get(btn_close).onClick = delegate (GameObject go)
        {
            Close();
        };

        list = new List<string>();
        // Each type sets its own background height and table offset to fit its row count. Any
        // other type leaves the list empty, so no rows are built and the title is left unchanged.
        switch (_rulePopType)
        {
            case RulePopType.AllianceDonate:
                lblTitle.text = I18N.T("union_116");
                list.Add(I18N.T("union_103_1"));
                list.Add(I18N.T("union_103_2"));
                list.Add(I18N.T("union_103_3"));

                bg_pop.height = 400;
                table.transform.localPosition = new Vector3(0f, 20f, 0f);
                break;
            case RulePopType.AllianceWeekRank:
                lblTitle.text = I18N.T("union_119");
                list.Add(I18N.T("union_118"));

                bg_pop.height = 353;
                table.transform.localPosition = new Vector3(0f, 15f, 0f);
                break;
        }

        if (list != null && list.Count > 0)
        {
            var tem = getChild("bg_pop/Item").gameObject;
            var itemLb = getElement<UILabel>(tem.transform, "Label");
            var iconSp = getChild(tem.transform, "Icon");

            for (int i = 0, count = list.Count; i < count; i++)
            {
                // The template label is set before each clone, so every copy carries its own text
                // while the template keeps the last one.
                itemLb.text = list[i];
                GameObject gb = UnityEngine.Object.Instantiate(tem) as GameObject;

                UIUsefulTool.SetGridChild(gb, table.transform, true);
            }

            var scroll = table.transform.parent.GetComponent<UIScrollView>();
            // Repositions the table after a 0.1 delay, once the clones are in place, then turns
            // the scroll view off; it exits early if either was destroyed.
            TimerMgr.Instance.AddTimer(() =>
            {
                if (table == null || scroll == null) return false;
                table.Reposition();
                scroll.enabled = false;
                return false;
            }, 0.1f);
        }
    }
    
    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
    }

    protected override void afterFillContent() { }

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

}
