/*
 * Shows the magic stats of one of the player's castles and how many magic cards the player has of
 * each type. After the asset loads, fillContent builds the panel: it wires up to three castle
 * toggles, fills the card counts, and selects the toggle of the current castle, which calls
 * InitPanel. InitPanel stores the castle index in curNum, opens a popup and sends two requests.
 * The two event handlers each accept only replies for that castle's GUID and fill their labels.
 * Whichever reply arrives second closes the popup, and the castle reply starts a one-second
 * countdown.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UIMagicProperty : UIBase
{
    private readonly string UIAssetName = "MagicPropertyUI";
    private readonly List<UIToggle> m_Tog_City_list = new List<UIToggle>();
    private UILabel m_Level;
    private UILabel m_Magic_count;
    private UILabel m_Out_Put;
    private UILabel m_Time, m_lbl_DesT;
    private Transform btn_StarsTips;
    /// <summary>
    /// Seconds left in the countdown shown in m_Time; set by OnRecvCastleInfo and reduced by one on
    /// each updateReadyTime call.
    /// </summary>
    private int _time_out;
    /// <summary>
    /// Records which of the two replies requested by InitPanel has arrived for the selected castle;
    /// both flags are reset together once the second reply arrives.
    /// </summary>
    private bool hasGetCastle, hasGetCastleMagic;
    /// <summary>
    /// Index into DataMgr.Instance.CastlesInfo of the selected castle; both event handlers compare
    /// reply GUIDs against this entry.
    /// </summary>
    private int curNum;


    public override void ClickReturnBack()
    {
        // Return-back closes the panel only when IsMax() is true; otherwise the call does nothing.
        if (!IsMax()) return;
        OnClosePanel(null);
    }
    public override void Open(UIData uidata,object data=null)
    {
        base.Open(uidata,data);
        // The loaded asset comes back through onLoadRes, which hands it to the base class.
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<uint>(ECoreEventType.OnRecvCastleMagicInfo, OnRecvCastleMagicInfo);
        EventMgr.Instance.AddEventListener<uint>(ECoreEventType.OnRecvCastleInfo, OnRecvCastleInfo);
    }

    protected override void fillContent()
    {
        InitFields();
    }

    protected override void handleLanguage()
    {
    }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.OnRecvCastleMagicInfo, OnRecvCastleMagicInfo);

        EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.OnRecvCastleInfo, OnRecvCastleInfo);
    }

    protected override void afterFillContent()
    {
        NetMgr.Instance.UINetMagicMsg.Get_Card_Help_Info_Request();
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    private void InitFields()
    {
        getChild("Top/lbl_Title").GetComponent<UILabel>().text = I18N.T("magic_name_18");
        getChild("CityPanel/City_level/lbl_des").GetComponent<UILabel>().text = I18N.T("magic_name_23");
        getChild("CityPanel/ShifaJuli/lbl_des").GetComponent<UILabel>().text = I18N.T("magic_name_24");
        getChild("CityPanel/ShifaJuli/lbl_count").GetComponent<UILabel>().text = I18N.T("magic_name_28");
        getChild("CityPanel/MagicPower/lbl_des").GetComponent<UILabel>().text = I18N.T("magic_name_25");
        getChild("CityPanel/RecoverSpeed/lbl_des").GetComponent<UILabel>().text = I18N.T("magic_name_26");
        getChild("Btn_City1/Label").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_29"));
        getChild("Btn_City2/Label").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_30"));

        m_lbl_DesT = getChild("CityPanel/RecoverSpeed/lbl_Tdes").GetComponent<UILabel>();
        m_lbl_DesT.text = I18N.T("magic_name_27");
        // The countdown caption starts hidden; InitPanel shows it for each selected castle, and
        // updateReadyTime hides it again when the countdown ends.
        m_lbl_DesT.gameObject.SetActive(false);

        m_Level = getChild("CityPanel/City_level/lbl_count").GetComponent<UILabel>();
        m_Magic_count = getChild("CityPanel/MagicPower/lbl_count").GetComponent<UILabel>();
        m_Out_Put = getChild("CityPanel/RecoverSpeed/lbl_count").GetComponent<UILabel>();
        m_Time = getChild("CityPanel/RecoverSpeed/lbl_time").GetComponent<UILabel>();

        btn_StarsTips = getChild("CardPanel/card3/Box");

        // While the Box under card3 is held, an explanatory tip is shown at its position; the
        // press state is passed straight to ExplainTips.
        UIEventListener.Get(btn_StarsTips.gameObject).onPress = (go, state) =>
        {
            UIMgr.Instance.ExplainTips(I18N.T("magic_name_57"), state, btn_StarsTips.transform.position,
                TipDirection.Bottom2Top, false, new Vector2(0, 25), false);
        };

        m_Tog_City_list.Add(getElement<UIToggle>("Btn_City0"));
        m_Tog_City_list.Add(getElement<UIToggle>("Btn_City1"));
        m_Tog_City_list.Add(getElement<UIToggle>("Btn_City2"));

        setButtonClickEvent(getChild("Top/Btn_Return").GetComponent<UIButton>(), this, "OnClosePanel");
        setToggleValueChangeEvent(m_Tog_City_list[0], this, "TogChangeEvent0", getChild("Btn_City0").gameObject);
        // The castle count decides which city buttons work. With one castle, buttons 1 and 2 get
        // block handlers that only show a notice; with two, only button 2 is blocked; with any
        // other count, all three toggles get handlers. Toggle 0 is wired in every case.
        if (DataMgr.Instance.CastlesInfo.Count == 1)
        {
            setButtonClickEvent_Enable(getChild("Btn_Block1").GetComponent<UIButton>(), this, "Onclick_Blcok1");
            setButtonClickEvent_Enable(getChild("Btn_Block2").GetComponent<UIButton>(), this, "Onclick_Blcok2");
        }
        else if (DataMgr.Instance.CastlesInfo.Count == 2)
        {
            setToggleValueChangeEvent(m_Tog_City_list[1], this, "TogChangeEvent1", getChild("Btn_City1").gameObject);
            setButtonClickEvent_Enable(getChild("Btn_Block2").GetComponent<UIButton>(), this, "Onclick_Blcok2");
        }
        else
        {
            setToggleValueChangeEvent(m_Tog_City_list[1], this, "TogChangeEvent1", getChild("Btn_City1").gameObject);
            setToggleValueChangeEvent(m_Tog_City_list[2], this, "TogChangeEvent2", getChild("Btn_City2").gameObject);
        }
        
        InitCardCount();

        // Each owned castle's button is labelled with its name, and the button whose GUID matches
        // DataMgr.CCastleGuid is switched on and loads that castle through InitPanel.
        for (int i = 0; i < DataMgr.Instance.CastlesInfo.Count; i++)
        {
            getChild("Btn_City" + i + "/Label").GetComponent<UILabel>().text =
                DataMgr.Instance.CastlesInfo[i].Name;
            getChild("Btn_City" + i + "/Btn_Create/Label").GetComponent<UILabel>().text =
                DataMgr.Instance.CastlesInfo[i].Name;
            if (DataMgr.CCastleGuid == DataMgr.Instance.CastlesInfo[i].GUID)
            {
                m_Tog_City_list[i].Set(true);
                InitPanel(i);
            }
        }

    }

    private void InitCardCount()
    {
        // Counts skills by the type column of the skill table: EMagicType.Num adds to max,
        // Property to num and Big to star, and other types are not counted. For example, three
        // keys with types Num, Num and Big give max 2, num 0 and star 1.
        int max = 0, num = 0, star = 0;
        foreach (var item in DataMgr.Instance.Dic_MagicSkill_Info)
        {
            // int.Parse throws if the table's type value is not a whole number.
            int type = int.Parse(FGetTableValue.Get_magic_skill_Str( item.Key,"type"));
            switch (type)
            {
                case (int)EMagicType.Num:
                    max++;
                    break;
                case (int)EMagicType.Property:
                    num++;
                    break;
                case (int)EMagicType.Big:
                    star++;
                    break;
            }
        }

        getChild("CardPanel/card0/lbl_count").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_19"),
            max);
        getChild("CardPanel/card1/lbl_count").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_20"),
        num);
        getChild("CardPanel/card2/lbl_count").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_21"),
  star);
        // The fourth card shows the player's magic dust instead of a skill count.
        getChild("CardPanel/card3/lbl_count").GetComponent<UILabel>().text = string.Format(I18N.T("magic_name_22"),
DataMgr.Instance.UserData.MagicDust);
    }
    void OnRecvCastleInfo(CoreEvent<uint> arg)
    {
        // A reply for any castle other than the selected one is ignored, so a late reply from an
        // earlier selection cannot overwrite the labels.
        if (arg.Data != DataMgr.Instance.CastlesInfo[curNum].GUID)
        {
            return;
        }
        hasGetCastle = true;
        m_Magic_count.text =
             string.Format("{0}/{1}", DataMgr.Instance.CastlesInfo[curNum].Res_magic.CurrentNum,
                 DataMgr.Instance.CastlesInfo[curNum].Res_magic.StoreNum);
        // OutputNum is divided by 100 before formatting, so an OutputNum of 250 is shown as 2.5.
        m_Out_Put.text =
             string.Format(I18N.T("mass_5"), DataMgr.Instance.CastlesInfo[curNum].Res_magic.OutputNum / 100f);
        _time_out = DataMgr.Instance.CastlesInfo[curNum].Res_magic.ToFullNeedSeconds_Magic();
        m_Time.text = DataMgr.Instance.CastlesInfo[curNum].Res_magic.ToString();
        // Starts a one-second tick that counts _time_out down; a running tick is cancelled first,
        // as InitPanel does before each new selection, so only one tick runs.
        CancelInvoke("updateReadyTime");
        InvokeRepeating("updateReadyTime", 0f, 1f);
        // The popup closes only after both replies have arrived; if the magic reply came first,
        // this castle reply is the second one and closes it.
        if (hasGetCastleMagic)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);
            hasGetCastleMagic = hasGetCastle = false;

        }
    }
    void OnRecvCastleMagicInfo(CoreEvent<uint> arg)
    {
        if (arg.Data != DataMgr.Instance.CastlesInfo[curNum].GUID)
        {
            return;
        }
        hasGetCastleMagic = true;
        // The level is read from Dic_City_MagicInfo using the reply's GUID, which at this point
        // equals the selected castle's GUID.
        m_Level.text =
             DataMgr.Instance.Dic_City_MagicInfo[arg.Data].magic_level.ToString();

        // If the castle reply already arrived, this magic reply is the second one: the popup
        // closes and both flags are reset.
        if (hasGetCastle)
        {
            UIMgr.Instance.Close(EUIPage.UI_Popup);
            hasGetCastleMagic = hasGetCastle = false;

        }
    }

    /// <summary>
    /// Switches the panel to castle _num. It stops the old countdown, shows the time labels again,
    /// opens a popup while waiting, and sends the magic tower and castle resource requests, whose
    /// replies fill the panel through the two event handlers.
    /// </summary>
    void InitPanel(int _num)
    {
        CancelInvoke("updateReadyTime");
        m_Time.gameObject.SetActive(true);
        m_lbl_DesT.gameObject.SetActive(true);
        curNum = _num;
        UIMgr.Instance.Open(EUIPage.UI_Popup);
        uint castleguid = DataMgr.Instance.CastlesInfo[curNum].GUID;
        NetMgr.Instance.UINetMagicMsg.Self_magic_tower_info_requestEx(castleguid);
        NetMgr.Instance.UINetCastleMsg.Send_GetCastleRes_Request(castleguid);
    }

    void updateReadyTime()
    {
        // InvokeRepeating starts with delay 0, so the first call runs at once and the shown time
        // starts one second below the value set in OnRecvCastleInfo; 3000 becomes 2999 straight
        // away.
        this._time_out--;
        // At zero or below, the countdown labels are hidden and the repeating call stops;
        // otherwise Convert_time writes the remaining seconds into m_Time.
        if (_time_out <= 0)
        {
            m_Time.gameObject.SetActive(false);
            m_lbl_DesT.gameObject.SetActive(false);
            CancelInvoke("updateReadyTime");
        }
        else if (_time_out > 0)
        {
            _time_out.Convert_time(m_Time);
        }
    }

    private void TogChangeEvent0(GameObject go)
    {
        // The panel updates only when this toggle turns on, so switching the previous toggle off
        // sends no requests.
        if (go.GetComponent<UIToggle>().value) InitPanel(0);
    }
    private void TogChangeEvent1(GameObject go)
    {
        if (go.GetComponent<UIToggle>().value) InitPanel(1);
    }
    private void TogChangeEvent2(GameObject go)
    {
        if (go.GetComponent<UIToggle>().value) InitPanel(2);
    }

    void Onclick_Blcok1(GameObject go)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("multi_city_tips_second"));
    }

    void Onclick_Blcok10(GameObject go)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("multi_city_magictower"));
    }
    void Onclick_Blcok2(GameObject go)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("multi_city_tips_third"));
    }

 

    /// <summary>
    /// Returns the seconds needed to fill storage at OutputNum per hour, by dividing the missing
    /// amount by the per-second rate OutputNum/3600. With CurrentNum 100, StoreNum 400 and
    /// OutputNum 360, the rate is 0.1 per second and the result is 3000. A full or overfull store
    /// gives 0.
    /// </summary>
    private int ToFullNeedSeconds(int CurrentNum, int StoreNum, int OutputNum)
    {
        int time = 0;
        if (CurrentNum < StoreNum)
            time = (int)((StoreNum - CurrentNum) / (OutputNum / 3600f));

        return time;
    }

    private void OnClosePanel(GameObject go)
    {
        Close();
    }
}
