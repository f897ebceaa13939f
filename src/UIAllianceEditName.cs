/*
 * Lets alliance managers rename the five rank titles. fillContent hides the alliance management
 * page and builds five tabs, each showing a rank name from LeagueRackName with an edit button, an
 * input and a confirm button. Pressing edit switches that tab to input mode and disables the other
 * edit buttons; confirm checks the name and sends a rename request for the selected rank. The
 * AllianceEditNameSucc event then reloads all five names and restores every tab, and Dispose shows
 * the management page again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;

public class UIAllianceEditName : UIBase
{

    #region 变量定义

    /// <summary>
    /// Maximum rendered width of a tab's count label, as compared in InputChangeEvent; it limits
    /// width, not characters.
    /// </summary>
    private const int WordNumLimit = 144;

    private Transform TabGrid;
    private UIButton Btn_Close;
    private readonly string UIAssetName = "AllianceEditNameUI";
    #endregion

    /// <summary>
    /// Rank chosen by the last edit button, from 1 to 5; it stays 0 until one is pressed.
    /// </summary>
    private int CurSelRank = 0;
    private string CurSelName = string.Empty;

    /// <summary>
    /// Last accepted input text, shared by all five inputs.
    /// </summary>
    private string m_String_pre = string.Empty;
    private string m_String_now = string.Empty;
    #region 方法



    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab",
            UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<Boolean>(ECoreEventType.AllianceEditNameSucc, RefreshRankTab);
    }


    protected override void fillContent()
    {
        // Hides the management page behind this one; Dispose shows it again.
        Show_Hide_Page(false);
        InitFields();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<Boolean>(ECoreEventType.AllianceEditNameSucc, RefreshRankTab);
    }

    protected override void afterFillContent()
    {
    }

    public override void Dispose()
    {
        Show_Hide_Page(true);
        this.Btn_Close = null;
        this.TabGrid = null;
        base.Dispose();
    }

    public override void ClickReturnBack()
    {
        EventDelegate.Execute(Btn_Close.onClick);
    }



    private void InitFields()
    {
        Btn_Close = getElement<UIButton>("Top/BuildFin/Btn_Return");
        this.TabGrid = getChild("Mid");

        setButtonClickEvent(Btn_Close, this, "BtnEventReturn");
        getElement<UILabel>("Top/BuildFin/lbl_Title").text = I18N.T("alliance_administration_4");

        string[] strlist = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueRackName;

        UIButton btn = null;
        UIInput input = null;
        UILabel lbl_num = null;
        // Tabs are numbered 1 to 5 while rank names are indexed 0 to 4, hence strlist[i - 1].
        for (int i = 1; i < 6; i++)
        {
            getElement<UILabel>(TabGrid, string.Format("Tab_{0}/lbl_rank", i)).text = strlist[i - 1];
            btn = getElement<UIButton>(TabGrid, string.Format("Tab_{0}/btn_Edit", i));

            setButtonClickEvent(btn, this, "BtnEventEditName", i.ToString());
            getElement<UILabel>(btn.transform, "Label").text = I18N.T("record_info_10");

            input = getElement<UIInput>(TabGrid, string.Format("Tab_{0}/input/spr_Input", i));
            lbl_num = getElement<UILabel>(TabGrid, string.Format("Tab_{0}/input/lbl_SelNum", i));


            btn = getElement<UIButton>(TabGrid, string.Format("Tab_{0}/btn_Confirm", i));
            getElement<UILabel>(btn.transform, "Label").text = I18N.T("prompt_info_44");
            // Confirm receives the tab's own input as its parameter, and the input change handler
            // receives both the input and its count label.
            EventDelegate eventDelegate = new EventDelegate(this, "BtnEventConfirm");
            eventDelegate.parameters[0] = new EventDelegate.Parameter(input);
            btn.onClick.Add(eventDelegate);

            EventDelegate eventDelegateInput = new EventDelegate(this, "InputChangeEvent");
            eventDelegateInput.parameters[0] = new EventDelegate.Parameter(input);
            eventDelegateInput.parameters[1] = new EventDelegate.Parameter(lbl_num);
            input.onChange.Add(eventDelegateInput);
        }
    }


    private void BtnEventReturn()
    {
        base.Close();
    }
    private void BtnEventEditName(string rank)
    {
        // The edit button passes its tab number as a string.
        CurSelRank = int.Parse(rank);

        UIButton btn = null;
        for (int i = 1; i < 6; i++)
        {
            btn = getElement<UIButton>(TabGrid, string.Format("Tab_{0}/btn_Edit", i));
            if (i == CurSelRank)
            {
                UILabel lbl_name = getElement<UILabel>(TabGrid, string.Format("Tab_{0}/lbl_rank", i));
                UIInput lbl_Input = getElement<UIInput>(TabGrid, string.Format("Tab_{0}/input/spr_Input", i));
                // Prefills the input with the current name and remembers it in CurSelName.
                lbl_Input.value = lbl_name.text;
                CurSelName = lbl_name.text;

                lbl_Input.transform.parent.gameObject.SetActive(true);
                lbl_name.gameObject.SetActive(false);
                btn.gameObject.SetActive(false);

                //显示确定按钮
                getChild(TabGrid, string.Format("Tab_{0}/btn_Confirm", i)).gameObject.SetActive(true);
            }
            else
            {
                //禁用其他按钮
                setButtonDisable(btn, null);
            }
        }
    }

    private void BtnEventConfirm(UIInput lblname)
    {
        string name = lblname.value;

        // Accepts only one or more letters, digits, underscores or CJK ideographs in
        // U+4E00–U+9FA5, so spaces, punctuation and an empty name fail.
        if (!Regex.IsMatch(name, "^[\\u4e00-\\u9fa5_a-zA-Z0-9]+$"))
        {
            UIMgr.Instance.PopupDialog(null, I18N.T("world_info_9"), I18N.T("research_16"), I18N.T("prompt_info_62"));
            return;
        }

        // Nothing changes locally here; the tabs update when AllianceEditNameSucc arrives.
        NetMgr.Instance.UINetAlliaceMsg.Change_RankName_Request(DataMgr.Instance.LeagueData.SelfLeagueID, CurSelRank, name);
    }

    private void InputChangeEvent(UIInput _input, UILabel _lbl)
    {
        m_String_now = _input.value;
        // When the count label grows wider than WordNumLimit, the input reverts to the last
        // accepted text.
        if (_lbl.width > WordNumLimit)
        {
            _input.value = m_String_pre;
        }
        else
        {
            m_String_pre = m_String_now;
        }
    }

    void RefreshRankTab(CoreEvent<Boolean> e)
    {
        // Resets all five tabs to display mode with their edit buttons enabled, whichever tab was
        // edited.
        string[] strlist = DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueRackName;


        UIButton btn = null;

        for (int i = 1; i < 6; i++)
        {
            getElement<UILabel>(TabGrid, string.Format("Tab_{0}/lbl_rank", i)).text = strlist[i - 1];
            getChild(TabGrid, string.Format("Tab_{0}/lbl_rank", i)).gameObject.SetActive(true);
            getChild(TabGrid, string.Format("Tab_{0}/input", i)).gameObject.SetActive(false);
            getChild(TabGrid, string.Format("Tab_{0}/btn_Confirm", i)).gameObject.SetActive(false);
            btn = getElement<UIButton>(TabGrid, string.Format("Tab_{0}/btn_Edit", i));
            setButtonEnable(btn, null);
            btn.gameObject.SetActive(true);
        }
    }

    private void Show_Hide_Page(bool _isShow)
    {
        if (_isShow)
        {
            UIMgr.Instance.Show(EUIPage.UI_AllianceManger, null);
        }
        else
        {
            UIMgr.Instance.Hide(EUIPage.UI_AllianceManger);
        }
    }
    #endregion
}
