/*
 * Displays one of the player's cities: name, level, a clickable coordinate link, race, king name
 * and the magic storage bar, all filled by SetInfo. Two one-second InvokeRepeating countdowns run
 * beside that display. One is the active self-magic buff's remaining time, restarted by the
 * SelfMagic event. The other is the race-change queue time, restarted by SetInfo or by the
 * race-change event for this city. The event subscriptions made in Awake are removed in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TownCityViewItem : MonoBehaviour {
    //展示我的城市
    public UserCastleInfo m_UserCastleInfo;
    public uint CityID;
    public UILabel cityName;
    public UILabel xyz;
    public UILabel race;
    public UILabel kingName;

    public UIProgressBar magicValu;
    public UILabel ibarLable;

    public GameObject ReNameButton;

    public UILabel Lvshow;

    public GameObject ChangeRace;
    public CityReNameUI RenameUI;
    public UILabel MagicLable_left;
    public UILabel MagicLable_cent;
    public UILabel MagicLable_right;

    public UILabel LabelPos;
    public UILabel magicLable;
    public UILabel m_lbl_Time;

    private int m_race_change_time;
    private void LableShow(bool bo)
    {
        MagicLable_left.gameObject.SetActive(bo);
        MagicLable_cent.gameObject.SetActive(bo);
        MagicLable_right.gameObject.SetActive(bo);
    }
    void Awake()
    {
        LableShow(false);
        // onClick is assigned with =, so any earlier click handler on these objects is replaced.
        UIEventListener.Get(ReNameButton).onClick = ReNameButtonFunc;
        UIEventListener.Get(ChangeRace).onClick = ChangeRaceButtonFunc;
        EventSysteam.SelfMagic += SelfMagicFunc;
        EventMgr.Instance.AddEventListener<UserCastleInfo>((int)ECoreEventType.EMET_Name_ChangeRace_Info, UpdateCityRace);
        RenameUI.gameObject.SetActive(false);
    }
    void UpdateCityRace(CoreEvent<UserCastleInfo> e)
    {
        if (e.Data == null)
            return;
        // The race-change event arrives for any castle; only the one matching this item's CityID
        // updates it.
        if (e.Data.GUID == CityID)
        {
            Set_Race_Change_Time(e.Data.GUID);
            race.text = string.Format(I18N.T( "city_info_11"), I18N.T(string.Format("race_name_{0}", (int)e.Data.Race)));
        }
    }

    void OnDestroy()
    {
        EventSysteam.SelfMagic -= SelfMagicFunc;
        EventMgr.Instance.RemoveEventListener<UserCastleInfo>((int)ECoreEventType.EMET_Name_ChangeRace_Info, UpdateCityRace);
    }
    int all_Secent;
    string Magicname;
    string StrmagicLable_left;
    string StrmagicLable_right;
    string UpdateResult;

    void SelfMagicFunc()
    {
        if (TownHallMgr.Instance.op_type == 0)
        {
            LableShow(true);
            ChangeMagicLableInfo();
            // Each call restarts the single repeating tick, so the countdown falls one per second.
            CancelInvoke("UpdataTimeSecond");
            InvokeRepeating("UpdataTimeSecond", 1, 1);
        }
        else
        {
            LableShow(false);
        }
    }
    void ChangeMagicLableInfo()
    {
        // The buff is looked up by TownHallMgr's current castle GUID rather than by CityID; with
        // no entry the three labels keep their previous text.
        if (TownHallMgr.Instance.SelfBuffByCityIDGroup.ContainsKey(TownHallMgr.Instance.Castle.GUID))
        {
            var _value = TownHallMgr.Instance.SelfBuffByCityIDGroup[TownHallMgr.Instance.Castle.GUID];
            int all_Sec = _value.left_time;
            // all_Secent is the counter that UpdataTimeSecond decrements each tick.
            all_Secent = _value.left_time;
            uint buffid = _value.buff_id;
            var ba = SetGenTime((uint)all_Sec);
            Magicname = FGetTableValue.Get_magic_skill_Str(buffid, "key_name");
            Magicname = I18N.T(Magicname);
            StrmagicLable_left = I18N.T("btn_city_management_29");
            StrmagicLable_right = I18N.T("btn_city_management_30");
            MagicLable_left.text = StrmagicLable_left;//法术（
           
            MagicLable_cent.text = Magicname;//魔法名字
            Debug.LogError("================================="+Magicname.Length);
            rechangeColorString(buffid,MagicLable_cent);
            // UpdateResult keeps the translated prefix so each tick can rebuild the label without
            // translating again.
            UpdateResult = StrmagicLable_right;
            var lei = string.Format("{0}{1}",StrmagicLable_right, ba);
            MagicLable_right.text = lei;//剩余时间）
        }
    }
    public string SetGenTime(uint _genTime)
    {
        // The format string holds only zeros and separators, so it parses back to midnight today.
        // Adding the seconds and reading the clock fields gives hh:mm:ss with a trailing space,
        // e.g. 3725 seconds gives "01:02:05 ". Totals of a day or more wrap, since only the hour
        // of day is read.
        DateTime time = DateTime.Parse(DateTime.Now.ToString("00:00:00"));
        time = time.AddSeconds(_genTime);
        string genTime = GetTimeString(time.Hour) + ":" + GetTimeString(time.Minute) + ":" + GetTimeString(time.Second) + " ";
        return genTime;
    }
    void UpdataTimeSecond()
    {
        all_Secent -= 1;
        // The label is still written on the tick that reaches zero, so it ends at "00:00:00 ".
        if (all_Secent <= 0)
        {
            all_Secent = 0;
            CancelInvoke("UpdataTimeSecond");
        }
        var ba = SetGenTime((uint)all_Secent);
        var lei = string.Format("{0}{1}",UpdateResult, ba);
        MagicLable_right.text = lei;//剩余时间）
    }
    string GetTimeString(int _time)
    {
        string strTime;
        // Pads to two digits, e.g. 7 becomes "07"; values of 10 and up are unchanged.
        if (_time >= 10)
            strTime = _time.ToString();
        else
            strTime = "0" + _time.ToString();
        return strTime;
    }
    //获取每个数据
    public void SetInfo(UserCastleInfo UserCastleInfo)
    {
        m_UserCastleInfo = UserCastleInfo;
        cityName.text = m_UserCastleInfo.Name;
        CityID = m_UserCastleInfo.GUID;
        Lvshow.text = "Level" + m_UserCastleInfo.Level.ToString();
        LabelPos.text = I18N.T("city_info_2");
        magicLable.text = I18N.T("city_info_5");
        // The coordinate text wraps K, X and Y in color and underline markup; BtnEventGotoMap
        // parses X and Y back out of this exact layout.
        xyz.text = "[1C86EE][u]K:" + m_UserCastleInfo.KingID + " X:" + m_UserCastleInfo.PosX + " Y:" + m_UserCastleInfo.PosY + "[/u][-]";
        UIEventListener.Get(xyz.gameObject).onClick = BtnEventGotoMap;
        // With no race, the label shows the player_guide_10 text and its active state is left as
        // it was.
        if (m_UserCastleInfo.Race != RaceType.none)
        {
            race.gameObject.SetActive(true);
            race.text = string.Format(I18N.T("city_info_11"), I18N.T( string.Format("race_name_{0}", (int)m_UserCastleInfo.Race)));
        }
        else
        {
            race.text = string.Format(I18N.T("city_info_11"), I18N.T("player_guide_10"));
        }

		Set_Race_Change_Time (m_UserCastleInfo.GUID);
        string kingname = string.Format("{0}{1}",I18N.T("city_info_10"),DataMgr.Instance.UserData.KingName);
        kingName.text = kingname;
        // A zero StoreNum skips the division and leaves the bar at its previous value, while the
        // text below still shows both numbers.
        if(m_UserCastleInfo.Res_magic.StoreNum!=0)
        {
            float value = (float)m_UserCastleInfo.Res_magic.CurrentNum / (float)m_UserCastleInfo.Res_magic.StoreNum;
            magicValu.value = value;

        }
        
        ibarLable.text = m_UserCastleInfo.Res_magic.CurrentNum + "/" + m_UserCastleInfo.Res_magic.StoreNum;
    }

    void ReNameButtonFunc(GameObject ob)
    {
        RenameUI.gameObject.SetActive(true);
        RenameUI.CityName.text = m_UserCastleInfo.Name;
        RenameUI.cityID = m_UserCastleInfo.GUID;
    }
    private void Set_Race_Change_Time(uint _guid)
    {
        // Remaining seconds are the total minus seconds already passed minus game time since the
        // bar was created, e.g. 600 - 100 - 50 gives 450. Without a bar, the previous value is
        // kept.
        BarInfo temp = DataMgr.Instance.GetCityTimeQueue(_guid, TimeQueueType.Change_Race).GetFirstBarInfo();
        if (temp != null)
        {
            m_lbl_Time.gameObject.SetActive(true);
            ChangeRace.gameObject.SetActive(false);
            m_race_change_time = temp.Seconds - temp.PassSeds -(int)(Time.time - temp.CreatTime);
        }
        // The tick restarts with no delay, so when the count is at or below zero the first tick at
        // once hides the timer and shows the ChangeRace button.
        CancelInvoke("CalcuateChangeRaceTime");
        InvokeRepeating("CalcuateChangeRaceTime", 0, 1.0f);
    }
    private void CalcuateChangeRaceTime()
    {
        if (m_race_change_time > 0)
        {
            // Shows the value before decrementing, so a count of 3 shows 3, 2, 1 and the next tick
            // ends the timer.
            m_lbl_Time.text = string.Format("({0})", UIUsefulTool.FormatTimeStr(m_race_change_time));
            m_race_change_time--;
        }
        else
        {
            CancelInvoke("CalcuateChangeRaceTime");
            m_lbl_Time.gameObject.SetActive(false);
            ChangeRace.gameObject.SetActive(true);
        }
    }

    void rechangeColorString(uint magicID,UILabel magicNameLab)
    {
        // colour_bottom holds three channel values from 0 to 255 separated by '|', and each is
        // divided by 255 for Unity's 0 to 1 range, e.g. "255|51|0" gives (1, 0.2, 0).
        string colorStr =FGetTableValue.Get_magic_skill_Str(magicID, "colour_bottom");
        string [] colorArry = colorStr.Split('|');
        float R = float.Parse(colorArry[0]);
        float G = float.Parse(colorArry[1]);
        float B = float.Parse(colorArry[2]);
        Debug.LogError(R + " _" + G + " _" + B);
        magicNameLab.color = new Color(R / 255, G / 255, B / 255);
    }

    void ChangeRaceButtonFunc(GameObject ob)
    {

        // The race check uses DataMgr's current castle, not this item's castle.
        if (DataMgr.Instance.GetCurCastleInfo().Race != RaceType.none)
        {
            UIMgr.Instance.Open(EUIPage.UI_RaceSelect, false);
        }
    }
    void BtnEventGotoMap(GameObject btn)
    {
        // Example: "[1C86EE][u]K:1 X:12 Y:34[/u][-]" is cut before "[/u]". The text after "Y:"
        // gives "34", and cutting at "Y" then dropping the space after "X:12" gives "12". Only X
        // and Y are parsed; the king id comes from DataMgr.CKingID.
        var ls = btn.GetComponent<UILabel>().text;
        ls = ls.Remove(ls.IndexOf("[/u]"));
        var y = ls.Substring(ls.IndexOf("Y"));
        y = y.Substring(2);
        ls = ls.Remove(ls.IndexOf("Y"));
        var x = ls.Substring(ls.IndexOf("X"));
        x = x.Replace(" ", null);
        x = x.Substring(2);
        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, int.Parse(x), int.Parse(y), true);
        UIMgr.Instance.Close(EUIPage.UI_TownHall);
    }
}
