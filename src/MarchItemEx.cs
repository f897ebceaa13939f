/*
 * Shows one row for another player's march as seen through reconnaissance: a type label, an owner
 * name, a state icon, a progress bar and up to three buttons. The constructor finds the child
 * widgets by path and wires the buttons. Init fills the row from an OtherMarchInfo, reading shared
 * lookups in DataMgr and ReconMgr. Init has to run before the buttons or the time-change event are
 * used, because they read the city id, march data and ids it stores. The buttons request spy
 * details, move the camera to a castle or a march target, or select the marching army on the map.
 * Goto always closes the recon page afterwards, and Jump closes it only when the army is found.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using proto.new_message;

public class MarchItemEx : UiComponent
{
    /// <summary>
    /// Castle guid passed to Init. It is used for spy requests and for looking up the castle's
    /// position and march queue.
    /// </summary>
    private UInt32 m_CityID;

    /// <summary>
    /// Recon march id, set by Init only when it finds this march in ReconMgr.marchIDByMarchID. It
    /// is the key for the army lookup in the map scene.
    /// </summary>
    UInt32 MID;
    /// <summary>
    /// Id mapped from MID through ReconMgr.marchIDByMarchID. When it is 0, the Goto button goes to
    /// the stored castle instead of a march target.
    /// </summary>
    UInt32 marchID;


    enum MarchType
    {
        Peace = 0,
        Attack = 1,
        Conflict = 2, //结盟支援
        Trade = 3,
        ManyAttack = 4, //多方进攻
        Aid = 5,//自己支援
    }

    /// <summary>
    /// GetTypeStr sets this to 1 for the attack types and 2 for support and trade. It starts at -1,
    /// and Init picks the state sprite from it.
    /// </summary>
    int StateValue = -1;

    OtherMarchInfo m_OtherMarchInfo;
    UILabel marchType;
    UILabel nameLable;
    UISprite stateSp;
    ClockWiseTimeBar TimeBar;
    UILabel timerLabel;

    UILabel infoLabel;
    UILabel gotoLabel;
    UILabel jumpLabel;

    Transform InfoButton;
    Transform GotoButton;
    Transform JumpButton;

    Transform AllButtonGroup;

    public MarchItemEx(Transform trans)
        : base(trans)
    {
        marchType = GetElement<UILabel>("lbl_Type");
        nameLable = GetElement<UILabel>("lbl_pos");
        stateSp = GetElement<UISprite>("StateIcon");
        TimeBar = GetElement<ClockWiseTimeBar>("TimBar");
        timerLabel = GetElement<UILabel>("TimBar/lbl_num");

        infoLabel = GetElement<UILabel>("Btns/Btn_1/Label");
        gotoLabel = GetElement<UILabel>("Btns/Btn_2/Label");
        jumpLabel = GetElement<UILabel>("Btns/Btn_3/Label");

        InfoButton = GetChild("Btns/Btn_1");
        GotoButton = GetChild("Btns/Btn_2");
        JumpButton = GetChild("Btns/Btn_3");

        AllButtonGroup = GetChild("Btns");

        UIEventListener.Get(InfoButton.gameObject).onClick = InfoButtonFunc;
        UIEventListener.Get(GotoButton.gameObject).onClick = GotoButtonFunc;
        UIEventListener.Get(JumpButton.gameObject).onClick = JumpButtonFunc;

        // The static event keeps a reference to this item until Dispose removes the handler, so an
        // item that is never disposed keeps receiving time changes.
        EventSysteam.Rechange_ChangeTimeNotify += new EventSysteam.Rechange_ChangeTimeNotifyHandle(Rechange_ChangeTimeNotifyFunc);

        timerLabel.text = string.Format("{0}:",I18N.T("union_battle_25"));
        infoLabel.text = I18N.T("research_21");
        gotoLabel.text = I18N.T("march_management_6");
        jumpLabel.text = I18N.T("btn_city_20");
    }

    public override void Dispose()
    {
        base.Dispose();
        // A new delegate for the same method on the same instance compares equal, so this removes
        // the handler added in the constructor.
        EventSysteam.Rechange_ChangeTimeNotify -= new EventSysteam.Rechange_ChangeTimeNotifyHandle(Rechange_ChangeTimeNotifyFunc);
    }

    /// <summary>
    /// Restarts the bar when the remaining time of this march changes. Elapsed time is the seconds
    /// since the stamp in changeTimeGroup plus total_time minus leftTime. For example, Time.time
    /// 50, stamp 45, total 100 and left 60 give 5 + 40 = 45 elapsed out of 100. With no stamp, the
    /// whole of Time.time is added.
    /// </summary>
    void Rechange_ChangeTimeNotifyFunc(UInt32 maechID, UInt32 leftTime)
    {
        if (maechID == m_OtherMarchInfo.march_id)
        {
            float changeTime = 0;
            if (ReconMgr.Instance.changeTimeGroup.ContainsKey(maechID))
            {
                changeTime = ReconMgr.Instance.changeTimeGroup[maechID];
            }
            float nowTime = Time.time - changeTime;
            nowTime += (m_OtherMarchInfo.total_time - leftTime);
            TimeBar.CreatTimeInfo(nowTime, m_OtherMarchInfo.total_time);
        }
    }

    void InfoButtonFunc(GameObject ob)
    {
        // Asks the server for spy details of this march, sent from the stored city.
        ReconMgr.Instance.c2s_March_Spy_Info_Request(m_CityID,m_OtherMarchInfo.march_id);
    }

    void GotoButtonFunc(GameObject ob)
    {
        // With no mapped march id, the camera goes to the stored castle in the kingdom
        // DataMgr.CKingID.
        if (marchID == 0)
        {
            UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID,DataMgr.Instance.GetCastleInfoByGuid(m_CityID).PosX, DataMgr.Instance.GetCastleInfoByGuid(m_CityID).PosY, true);
        }
        else
        {
            BarInfo CurrentBarInfo = null;
            UserCastleInfo marchingInfo = DataMgr.Instance.GetCastleInfoByGuid(m_CityID);
            if (marchingInfo != null)
            {

                TimeQueueData KingData = marchingInfo.GetTimeQueue(TimeQueueType.March);
                // The keys are copied into a list so the bars can be read by index. Every bar
                // whose march matches marchID sends the camera to its target.
                List<UInt64> KingBarOb = new List<UInt64>(KingData.UIBars.Keys);
                for (int i = 0; i < KingBarOb.Count; i++)
                {
                    CurrentBarInfo = KingData.UIBars[KingBarOb[i]];
                    marchinfo barMarchInfo = CurrentBarInfo.MarchBarInfo;

                    if (barMarchInfo.marchID == marchID)
                    {
                        UnityEngineExtends.Click_Btn_GotoTar(barMarchInfo.Kingdom_id, barMarchInfo.TargetX, barMarchInfo.TargetY, true);
                    }
                }
            }
        }
        // Closes the recon page whichever branch ran.
        UIMgr.Instance.Close(EUIPage.UI_Recon_Pasiva_Info);
    }

    void JumpButtonFunc(GameObject ob)
    {
        // MID is set only when Init finds the march in marchIDByMarchID. Without a matching army
        // entry, nothing happens and the page stays open.
        if (KindomSceneMgr.Instance.RoadArmyInfo_GO.ContainsKey(MID))
        {
            if (KindomSceneMgr.Instance.RoadArmyInfo_GO[MID].Army != null)
            {
                // Unity's object test skips a missing or destroyed Touch component, and the page
                // still closes after it.
                if (KindomSceneMgr.Instance.RoadArmyInfo_GO[MID].Army.Touch)
                {
                    KindomSceneMgr.Instance.RoadArmyInfo_GO[MID].Army.Touch.OnClickGameObject();
                }
                UIMgr.Instance.Close(EUIPage.UI_Recon_Pasiva_Info);
            }
        }
    }

    /// <summary>
    /// Maps relation_type to a localized label and sets StateValue. Peace and any unlisted value
    /// return an empty string and leave StateValue as it was.
    /// </summary>
    string GetTypeStr(UInt32 type)
    {
        string str = string.Empty;
        switch ((MarchType)type)
        {
            case MarchType.Peace:

                break;
            case MarchType.Attack:
                str = I18N.T("march_type_4");//进攻
                StateValue = 1;
                break;
            case MarchType.Conflict:
                str = I18N.T("march_type_3");//结盟支援
                StateValue = 2;
                break;
            case MarchType.Trade:
                str = I18N.T("march_type_1");//贸易
                StateValue = 2;
                break;
            case MarchType.ManyAttack:
                str = I18N.T("march_type_5");//多方进攻
                StateValue = 1;
                break;
            case MarchType.Aid:
                str = I18N.T("march_type_2");//支援
                StateValue = 2;
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// Hides the info button and moves the button group to x = -75, keeping its current y.
    /// </summary>
    void SetInfoButton()
    {
        if (InfoButton)
        {
            InfoButton.gameObject.SetActive(false);
        }
        if (AllButtonGroup)
        {
            AllButtonGroup.transform.localPosition = new Vector3(-75, AllButtonGroup.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// When time is left, the bar shows and the info button hides only for trade. When no time is
    /// left, both the bar and the info button hide.
    /// </summary>
    void SetShowInfo(bool IsShowTime,string str_marchType,string Strname,string staSP,bool Istrade)
    {
        if (IsShowTime)
        {
            TimeBar.gameObject.SetActive(true);
            if (Istrade)
            {
                SetInfoButton();
            }
        }
        else
        {
            TimeBar.gameObject.SetActive(false);
            SetInfoButton();
        }
        marchType.text = str_marchType;
        nameLable.text = Strname;
        stateSp.spriteName = staSP;
    }

    /// <summary>
    /// The parameter hides the field, so this uses the passed data even before Init stores it.
    /// Elapsed time is Time.time minus the stored stamp, plus total_time minus left_time. For
    /// example, stamp 10 at Time.time 30, total 200 and left 150 give 20 + 50 = 70. A missing stamp
    /// only logs an error and leaves the bar unchanged.
    /// </summary>
    void ShowTime(OtherMarchInfo m_OtherMarchInfo)
    {
        if (ReconMgr.Instance.GetTimeByMarchID.ContainsKey(m_OtherMarchInfo.march_id))
        {
            float changeTime = ReconMgr.Instance.GetTimeByMarchID[m_OtherMarchInfo.march_id];
            float nowTime = Time.time - changeTime;
            nowTime += (m_OtherMarchInfo.total_time - m_OtherMarchInfo.left_time);
            TimeBar.CreatTimeInfo(nowTime, m_OtherMarchInfo.total_time);
        }
        else
        {
            Debug.LogError("No find this Key+" + m_OtherMarchInfo.march_id);
        }
        
    }

    /// <summary>
    /// Fills the row for one march and stores the city and march data that the buttons and the time
    /// event read.
    /// </summary>
    public void Init(OtherMarchInfo data, UInt32 cityId)
    {
        UInt32 m_MarchType = data.relation_type;
        string str_marchType = GetTypeStr(m_MarchType);

        string staSP = string.Empty;
        if (StateValue == 1)
        {
            staSP = "Spr_Main_XinJun";
        }
        if (StateValue ==2)
        {
            staSP = "Btn_LianMengbangchu";
        }

        string Strname = string.Empty;


        // The name stays empty when the march is not in marchingInfoDictionary. A tribe attack
        // shows the camp name for icon_id. Other marches show userName, written as "(flag) name"
        // when a league flag is set.
        if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(data.march_id))
        {
            marchinfo m_marchinfo = DataMgr.Instance.marchingInfoDictionary[data.march_id];
            if (m_marchinfo.MType == march_Type.tribeAttackCastle_go)
            {
                Strname = FGetTableValue.Get_Barbarian_camp_Name(data.icon_id.ToString());
            }
            else
            {
                if (String.IsNullOrEmpty(data.league_flag))
                {
                    Strname = data.userName;
                }
                else
                {
                    Strname = string.Format("({0}) {1}", data.league_flag, data.userName);
                }
            }
        }
       
        // 3 is Trade in MarchType. left_time > 0 decides whether the bar shows.
        if (data.relation_type == 3)
        {
            SetShowInfo(data.left_time > 0, str_marchType, Strname, staSP, true);
        }
        else
        {
            SetShowInfo(data.left_time > 0, str_marchType, Strname, staSP, false);
        }


        // Runs before m_CityID and m_OtherMarchInfo are set, which is fine because it only uses
        // its argument.
        ShowTime(data);

        m_CityID = cityId;
        m_OtherMarchInfo = data;

        // Scans the whole map for the entry keyed by this march id. If none matches, marchID and
        // MID keep their earlier values.
        foreach (KeyValuePair<UInt32, UInt32> data1 in ReconMgr.Instance.marchIDByMarchID)
        {
            if (data1.Key == data.march_id)
            {
                marchID = data1.Value;
                MID = data1.Key;
            }
        }
    }
}
