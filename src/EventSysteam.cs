/*
 * Acts as a process-wide publish/subscribe hub. Other code attaches handlers to these static
 * events with += and fires them through the static raise methods. Each raise method forwards its
 * arguments to the attached handlers in the order they were added. Every raise method checks the
 * event for null first, so raising with no subscribers does nothing and returns normally. The only
 * state held here is the set of subscribed delegates, which persists across scenes until handlers
 * are removed. RaiseClickEscape differs from the rest: with no subscribers it falls back to checks
 * on SceneMgr and then calls SoltaLor.Exit or raises OnClickAlliance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// cs事件系统
/// </summary>
public static class EventSysteam
{
    public delegate void UnIntegerHandler(uint unInteger);

    /// <summary>
    /// Because the event is static, handlers added here stay attached for the life of the app
    /// domain unless removed with -=. The delegate also keeps each handler's target object
    /// reachable until then.
    /// </summary>
    public static event UnIntegerHandler OnGetTaskReward;
    public static void RaiseOnGetTaskReward(uint taskid)
    {
        // The null check makes raising with no subscribers a no-op. If one handler throws, the
        // handlers after it in the invocation list are skipped and the exception reaches the
        // caller of this method.
        if (OnGetTaskReward != null)
            OnGetTaskReward(taskid);
    }

    /// <summary>
    /// UpdateHander is the parameterless delegate declared near the end of this class; a nested
    /// type can be used before its declaration. Many events below share that delegate type, but
    /// each keeps its own subscriber list.
    /// </summary>
    public static event UpdateHander OnFinishedTaskCountChanged;

    public static void RaiseFinishedTaskCountChanged()
    {
        if (OnFinishedTaskCountChanged != null)
            OnFinishedTaskCountChanged();
    }

    public static event UpdateHander OnBriefDataChanged;

    public static void RaiseBriefDataChanged()
    {
        if (OnBriefDataChanged != null)
            OnBriefDataChanged();
    }

    public static event UpdateHander OnVipTimeChanged;
    public static void RaiseVipTimeChanged()
    {
        if (OnVipTimeChanged != null)
            OnVipTimeChanged();
    }

    public static event UpdateHander OnLeaveOrJoinAlliance;
    /// <summary>
    /// A single event covers both leaving and joining. Handlers receive no argument, so nothing
    /// passed here tells them which of the two happened.
    /// </summary>
    public static void RaiseLeaveOrJoinAlliance()
    {
        if (OnLeaveOrJoinAlliance != null)
            OnLeaveOrJoinAlliance();
    }

    public static event UpdateHander OnMailPropertyChanged;
    public static void RaiseMailPropertyChanged()
    {
        if (OnMailPropertyChanged != null)
            OnMailPropertyChanged();
    }

    public delegate void MarchStartAttackHandle(marchinfo minfo);

    public static event MarchStartAttackHandle MarchStartAttack;

    public static void RaiseMarchStartAttack(marchinfo minfo)
    {
        if (MarchStartAttack != null)
            MarchStartAttack(minfo);
    }

    /// <summary>
    /// Vector3 is a struct, so each handler gets its own copy of AttackTarget and cannot change the
    /// caller's value.
    /// </summary>
    public delegate void DestroyEffOnTargetHandle(Vector3 AttackTarget);

    public static event DestroyEffOnTargetHandle DestroyEffOnTarget;

    public static void RaiseDestroyEffOnTarget(Vector3 AttackTarget)
    {
        if (DestroyEffOnTarget != null)
            DestroyEffOnTarget(AttackTarget);
    }

    public delegate void HeroHeadIconOnClickHandle(uint heroID);
    public static event HeroHeadIconOnClickHandle HeroHeadIconOnClick;
    public static void RaiseHeroHeadIconOnClick(uint heroID)
    {
        if (HeroHeadIconOnClick != null)
            HeroHeadIconOnClick(heroID);
    }

    public delegate void CloseHeroReNameUIHandle();
    public static event CloseHeroReNameUIHandle CloseHeroReNameUI;
    public static void RaiseCloseHeroReNameUI()
    {
        if (CloseHeroReNameUI != null)
            CloseHeroReNameUI();
    }

    public delegate void GetHeroEquipListHandle();

    public static event GetHeroEquipListHandle OnGetHeroEquipList;

    public static void RaiseGetHeroEquipList()
    {
        if (OnGetHeroEquipList != null)
            OnGetHeroEquipList();
    }

    public delegate void NotifyHeroEquipShowHandle(uint heroID);
    public static event NotifyHeroEquipShowHandle NotifyHeroEquipShow;
    public static void RaiseNotifyHeroEquipShow(uint heroID)
    {
        if (NotifyHeroEquipShow != null)
            NotifyHeroEquipShow(heroID);
    }


    /// <summary>
    /// Carries an EquipItem, while OnClickEquip below carries an EquipItemOnList. They are separate
    /// events, and raising one never reaches the other's handlers.
    /// </summary>
    public delegate void HeroEquipPartHandle(EquipItem equipitme);
    public static event HeroEquipPartHandle OnHeroEquipPartClick;
    public static void RaiseHeroEquipPart(EquipItem equipitme)
    {
        if (OnHeroEquipPartClick != null)
            OnHeroEquipPartClick(equipitme);
    }

    public delegate void ClickEquipHandle(EquipItemOnList listEquip);
    public static event ClickEquipHandle OnClickEquip;
    public static void RaiseClickEquip(EquipItemOnList listEquip)
    {
        if (OnClickEquip != null)
            OnClickEquip(listEquip);
    }

    /// <summary>
    /// IsShow travels with the GameObject, so one event serves both showing and hiding. Handlers
    /// have to branch on the flag.
    /// </summary>
    public delegate void NotifySecondUIPosHandle(GameObject SecondUI, bool IsShow);
    public static event NotifySecondUIPosHandle NotifySecondUI;
    public static void RaiseNotifySecondUI(GameObject SecondUI, bool IsShow)
    {
        if (NotifySecondUI != null)
            NotifySecondUI(SecondUI, IsShow);
    }

    /// <summary>
    /// NotifyItemUpdata and NotifyItemUpdata2 share the (ItemID, CurCount) shape but have separate
    /// delegate types and subscriber lists. RaiseNotifyItemUpdata reaches only the first;
    /// RaiseNotifyItemUpdata2 reaches only the second.
    /// </summary>
    public delegate void NotifyItemUpdataHandle(uint ItemID, uint CurCount);
    public static event NotifyItemUpdataHandle NotifyItemUpdata;
    public static void RaiseNotifyItemUpdata(uint ItemID, uint CurCount)
    {
        if (NotifyItemUpdata != null)
            NotifyItemUpdata(ItemID, CurCount);
    }

    public delegate void NotifyItemUpdataHandle2(uint ItemID, uint CurCount);
    public static event NotifyItemUpdataHandle2 NotifyItemUpdata2;
    public static void RaiseNotifyItemUpdata2(uint ItemID, uint CurCount)
    {
        if (NotifyItemUpdata2 != null)
            NotifyItemUpdata2(ItemID, CurCount);
    }

    public delegate void NotifyUpdataItem();
    public static event NotifyUpdataItem NotifyItem;
    /// <summary>
    /// This parameterless overload raises NotifyItem, not NotifyItemUpdata. Overload resolution
    /// picks by argument count: RaiseNotifyItemUpdata(5, 3) reaches NotifyItemUpdata handlers,
    /// while RaiseNotifyItemUpdata() reaches NotifyItem handlers.
    /// </summary>
    public static void RaiseNotifyItemUpdata()
    {
        if (NotifyItem != null)
            NotifyItem();
    }


    /// <summary>
    /// gold is a signed int and is forwarded unchanged, so a negative value reaches handlers as it
    /// was given.
    /// </summary>
    public delegate void UpdateUserGoldHandle(int gold);
    public static event UpdateUserGoldHandle UpdateUserGold;
    public static void RaiseUpdateUserGold(int gold)
    {
        if (UpdateUserGold != null)
            UpdateUserGold(gold);
    }

    public delegate void CancelHeroSelectHandle();
    public static event CancelHeroSelectHandle CancelHeroSelect;
    /// <summary>
    /// Raises CancelHeroSelect. CancelSelectHeroMsg further down is a different event with its own
    /// raiser, UpCancelSelectHeroMsg, so subscribing to one does not hear the other.
    /// </summary>
    public static void RaiseCancelHeroSelectHandle()
    {
        if (CancelHeroSelect != null)
            CancelHeroSelect();
    }

    public delegate void SetJobSuccessHandle(uint heroID);
    public static event SetJobSuccessHandle SetJobSuccess;
    public static void RaiseSetJobSuccess(uint heroID)
    {
        if (SetJobSuccess != null)
            SetJobSuccess(heroID);
    }

    /// <summary>
    /// The raiser sits above its delegate and event. Member order inside a class has no effect in
    /// C#, so this compiles the same either way.
    /// </summary>
    public static void RaiseLastTriggerLeave(uint mark)
    {
        if (LastTriggerLeave != null)
            LastTriggerLeave(mark);
    }

    public delegate void LastTriggerLeaveHandle(uint mark);
    public static event LastTriggerLeaveHandle LastTriggerLeave;




    public static void RaiseArmyInfo_Response(proto.new_message.internal_operate_type currentType)
    {
        if (ArmyInfo_Response != null)
            ArmyInfo_Response(currentType);
    }

    public delegate void ArmyInfo_ResponseHandle(proto.new_message.internal_operate_type currentType);
    public static event ArmyInfo_ResponseHandle ArmyInfo_Response;

    public static void Raise_HeroChangeCommon_HeroSelect(proto.new_message.HeroInfo my_HeroInfo)
    {
        if (HeroChangeCommon_HeroSelect != null)
            HeroChangeCommon_HeroSelect(my_HeroInfo);
    }

    public delegate void HeroChangeCommon_HeroSelectHandle(proto.new_message.HeroInfo my_HeroInfo);
    public static event HeroChangeCommon_HeroSelectHandle HeroChangeCommon_HeroSelect;

    /// <summary>
    /// callupUIButtonOnclick and Start_callupButtonOnclick below are independent parameterless
    /// events. Each raiser reaches only its own subscribers.
    /// </summary>
    public static void Raise_callupUIButtonOnclick()
    {
        if (callupUIButtonOnclick != null)
            callupUIButtonOnclick();
    }

    public delegate void callupUIButtonOnclick_Handle();
    public static event callupUIButtonOnclick_Handle callupUIButtonOnclick;

    public static void Raise_Start_callupButtonOnclick()
    {
        if (Start_callupButtonOnclick != null)
            Start_callupButtonOnclick();
    }

    public delegate void Start_callupButtonOnclick_Handle();
    public static event Start_callupButtonOnclick_Handle Start_callupButtonOnclick;


    /// <summary>
    /// callup_response and callup_complete are separate events. Raising the response does not raise
    /// completion, so any ordering between them is up to the callers.
    /// </summary>
    public static void Raise_callup_response()
    {
        if (callup_response != null)
            callup_response();
    }
    public delegate void callup_response_Handle();
    public static event callup_response_Handle callup_response;


    public static void Raise_callup_complete()
    {
        if (callup_complete != null)
            callup_complete();
    }

    public delegate void callup_complete_Handle();
    public static event callup_complete_Handle callup_complete;


    public static void Raise_UpdataRsUI()
    {
        if (UpdataRsUI != null)
            UpdataRsUI();
    }
    public delegate void UpdataRsUI_Handle();
    public static event UpdataRsUI_Handle UpdataRsUI;



    /// <summary>
    /// CurColorSelect passes the Colorbox itself, while CurColorSelectID below passes only an int.
    /// The two are independent, so a caller that wants both kinds of subscriber must raise both.
    /// </summary>
    public static void Raise_CurColorSelect(Colorbox CurOnpress)
    {
        if (CurColorSelect != null)
            CurColorSelect(CurOnpress);
    }
    public delegate void CurColorSelect_Handle(Colorbox CurOnpress);
    public static event CurColorSelect_Handle CurColorSelect;

    public static void Raise_CurColorSelectID(int CurID)
    {
        if (CurColorSelectID != null)
            CurColorSelectID(CurID);
    }
    public delegate void CurColorSelectID_Handle(int CurID);
    public static event CurColorSelectID_Handle CurColorSelectID;


    public static void Raise_CloseCameraFollow()
    {
        if (CloseCameraFollow != null)
            CloseCameraFollow();
    }
    public delegate void CloseCameraFollow_Handle();
    public static event CloseCameraFollow_Handle CloseCameraFollow;



    public static void Raise_TrainingComplete(int configID)
    {
        if (TrainingComplete != null)
            TrainingComplete(configID);
    }
    public delegate void TrainingComplete_Handle(int configID);
    public static event TrainingComplete_Handle TrainingComplete;



    /// <summary>
    /// LandID is forwarded as given; no range check is made here.
    /// </summary>
    public static void Raise_Touchfloor(int LandID)
    {
        if (Touchfloor != null)
            Touchfloor(LandID);
    }
    public delegate void Touchfloor_Handle(int LandID);
    public static event Touchfloor_Handle Touchfloor;


    public static void Raise_StartGuide()
    {
        if (StartGuide != null)
            StartGuide();
    }
    public delegate void StartGuide_Handle();
    public static event StartGuide_Handle StartGuide;

    public static void Raise_Open_ReName()
    {
        if (Open_ReName != null)
            Open_ReName();
    }
    public delegate void Open_ReName_Handle();
    public static event Open_ReName_Handle Open_ReName;

    /// <summary>
    /// Res_Type
    /// com840:1、粮城改名，2、银城改名(CS)403重装(UI)；
    /// </summary>
    public static void Raise_CityOpen_CityReName(string cityName, uint cityID)
    {
        // cityName and cityID go out in that order. The handler takes the string first, so
        // swapping the arguments is a compile error rather than a silent mix-up.
        if (Open_CityReName != null)
            Open_CityReName(cityName, cityID);
    }

    public delegate void Open_CityReName_Handle(string cityName, uint cityID);
    public static event Open_CityReName_Handle Open_CityReName;

    /// <summary>
    /// Raise_Change_Face fires the event ChangeFace, whose delegate type is named
    /// Open_ChangeFace_Handle. Search by the event name to find subscribers.
    /// </summary>
    public static void Raise_Change_Face(int faceID)
    {
        if (ChangeFace != null)
            ChangeFace(faceID);
    }

    public delegate void Open_ChangeFace_Handle(int faceID);
    public static event Open_ChangeFace_Handle ChangeFace;



    /// <summary>
    /// Res_Type 1、粮城改名，2、银城改名(CS)403重装(UI)；
    /// </summary>
    /// <param name="type"></param>
    public static void Raise_AttributeNotify_Rename(int type, uint CityID, string NewName)
    {
        // type, CityID and NewName pass straight through. Nothing here checks that type is one of
        // the values listed above, so handlers receive whatever int the caller supplies.
        if (AttributeNotify_Rename != null)
            AttributeNotify_Rename(type, CityID, NewName);
    }

    public delegate void AttributeNotify_Rename_Handle(int type, uint CityID, string NewName);
    public static event AttributeNotify_Rename_Handle AttributeNotify_Rename;


    /// <summary>
    /// Hero_Rename, Role_Rename and Open_ReName are three separate parameterless events. Raising
    /// one never triggers the others.
    /// </summary>
    public static void Raise_Hero_Rename()
    {
        if (Hero_Rename != null)
            Hero_Rename();
    }

    public delegate void Hero_Rename_Handle();
    public static event Hero_Rename_Handle Hero_Rename;



    public static void Raise_OpenMultiUI()
    {
        if (OpenMultiUI != null)
            OpenMultiUI();
    }

    public delegate void OpenMultiUI_Handle();
    public static event OpenMultiUI_Handle OpenMultiUI;


    /// <summary>
    /// SQID 0:gold 1:wood 2:iron 3:stone 4:food 5:other
    /// </summary>
    /// <param name="type"></param>
    public static void Raise_ArmywalkComplate(int SQID, armyType type)
    {
        // SQID is forwarded as given. Nothing here checks it against the range listed above, so a
        // value such as 7 reaches handlers unchanged.
        if (ArmywalkComplate != null)
            ArmywalkComplate(SQID, type);
    }

    public delegate void ArmywalkComplate_Handle(int SQID, armyType type);
    public static event ArmywalkComplate_Handle ArmywalkComplate;


    public static void Raise_SelfMagic()
    {
        if (SelfMagic != null)
            SelfMagic();
    }

    public delegate void SelfMagic_Handle();
    public static event SelfMagic_Handle SelfMagic;


    public static void Raise_CityInner_Fire()
    {
        if (CityInner_Fire != null)
            CityInner_Fire();
    }

    public delegate void CityInner_Fire_Handle();
    public static event CityInner_Fire_Handle CityInner_Fire;


    public static void Raise_RechangeInfo_Complet()
    {
        if (RechangeInfo_Complet != null)
            RechangeInfo_Complet();
    }

    public delegate void RechangeInfo_Complet_Handle();
    public static event RechangeInfo_Complet_Handle RechangeInfo_Complet;



    /// <summary>
    /// marchID and leftTime are both uint, so the compiler cannot catch them being swapped. Callers
    /// must pass the march id first and the remaining time second.
    /// </summary>
    public static void Raise_Rechange_ChangeTimeNotify(uint marchID, uint leftTime)
    {
        if (Rechange_ChangeTimeNotify != null)
            Rechange_ChangeTimeNotify(marchID, leftTime);
    }

    public delegate void Rechange_ChangeTimeNotifyHandle(uint marchID, uint leftTime);
    public static event Rechange_ChangeTimeNotifyHandle Rechange_ChangeTimeNotify;



    /// <summary>
    /// 通知当前选择雇佣值
    /// </summary>
    public static void Raise_Rechange_EmploySelectValue(int CurSelectNum)
    {
        if (Rechange_EmploySelectValue != null)
            Rechange_EmploySelectValue(CurSelectNum);
    }

    public delegate void Rechange_EmploySelectValueHandle(int CurSelectNum);
    public static event Rechange_EmploySelectValueHandle Rechange_EmploySelectValue;


    /// <summary>
    /// 雇佣反馈回调
    /// </summary>
    public static void Raise_EmployRequestCollBack(uint ec)
    {
        // ec is forwarded unchanged; handlers decide what each code means.
        if (EmployRequestCollBack != null)
            EmployRequestCollBack(ec);
    }

    public delegate void EmployRequestCollBackHandle(uint ec);
    public static event EmployRequestCollBackHandle EmployRequestCollBack;

    public delegate void UpdateHeroEXPHandle(uint heroID);
    public static event UpdateHeroEXPHandle UpdateHeroEXP;
    public static void Raise_UpdateHeroEXP(uint heroID)
    {
        if (UpdateHeroEXP != null)
            UpdateHeroEXP(heroID);
    }


    /// <summary>
    /// 通知当前引导步骤完成
    /// </summary>
    public static void Raise_GuideDramaStep(int step_Complate)
    {
        // step_Complate is forwarded unchanged. Any ordering of guide steps must be enforced by
        // subscribers, not here.
        if (GuideDramaStep != null)
            GuideDramaStep(step_Complate);
    }

    public delegate void GuideDramaStepHandle(int step_Complate);
    public static event GuideDramaStepHandle GuideDramaStep;



    /// <summary>
    /// 通知重设星际卡牌
    /// </summary>
    public static void Raise_RePosCard(uint cardID)
    {
        if (RePosCard != null)
            RePosCard(cardID);
    }

    public delegate void RePosCardHandle(uint cardID);
    public static event RePosCardHandle RePosCard;



    /// <summary>
    /// 星际卡牌点击处理
    /// </summary>
    public static void Press_CardHandle(bool press)
    {
        // Press_CardHandle raises PressCard. Its delegate type, PressCardHandle, is also the type
        // of OnEnableMainBtn, but the two events keep separate subscriber lists, so
        // Press_CardHandle(true) does not reach OnEnableMainBtn handlers.
        if (PressCard != null)
            PressCard(press);
    }

    public delegate void PressCardHandle(bool press);
    public static event PressCardHandle PressCard;

    /// <summary>
    /// 星际卡牌抬起处理
    /// </summary>
    public static void Raise_RaiseCard(uint cardID)
    {
        // This method raises the event named RaiseCard. Despite the shared word, that event is
        // unrelated to the Raise prefix used by the other methods.
        if (RaiseCard != null)
            RaiseCard(cardID);
    }

    public delegate void RaiseCardHandle(uint cardID);
    public static event RaiseCardHandle RaiseCard;




    public static void RaiseRecoverUI()
    {
        if (RecoverUI != null)
            RecoverUI();
    }

    public delegate void RaiseRecoverUIHandle();
    public static event RaiseRecoverUIHandle RecoverUI;


    /// <summary>
    /// 清除
    /// </summary>
    public static void RaiseRemoveALL()
    {
        // Firing RemoveALL only calls its handlers. It does not detach any subscriber from this
        // event or from any other event in this class.
        if (RemoveALL != null)
            RemoveALL();
    }

    public delegate void RemoveALLHandle();
    public static event RemoveALLHandle RemoveALL;

    /// <summary>
    /// 技能加点
    /// </summary>
    /// <param name="SkillPos"></param>
    public static void RaiseHeroSkillAddPoint(int SkillPos)
    {
        if (HeroSkillAddPoint != null)
            HeroSkillAddPoint(SkillPos);
    }
    public delegate void HeroSkillAddPointHandle(int SkillPos);
    public static event HeroSkillAddPointHandle HeroSkillAddPoint;



    /// <summary>
    /// 关闭替换界面
    /// </summary>
    public static void RaiseHeroSkillChange(int SkillID, int Pos)
    {
        // SkillID and Pos are both int, so a swapped pair compiles silently. The skill id goes
        // first and the position second.
        if (HeroSkillChange != null)
            HeroSkillChange(SkillID, Pos);
    }
    public delegate void HeroSkillChangeHandle(int SkillID, int Pos);
    public static event HeroSkillChangeHandle HeroSkillChange;


    /// <summary>
    /// 关闭换技能界面，换成新的
    /// </summary>
    /// <param name="isOpen"></param>
    public static void RaiseHeroSkillChangeSure(bool isOpen)
    {
        if (HeroSkillChangeSure != null)
            HeroSkillChangeSure(isOpen);
    }
    public delegate void HeroSkillChangeSureHandle(bool isOpen);
    public static event HeroSkillChangeSureHandle HeroSkillChangeSure;


    public static void RaiseskillChange_ItemSele(int SkillID)
    {
        if (skillChange_ItemSele != null)
            skillChange_ItemSele(SkillID);
    }
    public delegate void skillChange_ItemSele_Handle(int SkillID);
    public static event skillChange_ItemSele_Handle skillChange_ItemSele;



    public static void RaisesUptateSkill()
    {
        if (UptateSkill != null)
            UptateSkill();
    }
    public delegate void UptateSkill_Handle();
    public static event UptateSkill_Handle UptateSkill;

    public static void Raises_Res_skillPointButton()
    {
        if (Res_skillPointButton != null)
            Res_skillPointButton();
    }
    public delegate void Res_skillPointButton_Handle();
    public static event Res_skillPointButton_Handle Res_skillPointButton;



    /// <summary>
    /// 设置偏聊界面的，语言发送
    /// </summary>
    public static void Raises_AllicLangueSet(int CheckBoxID)
    {
        if (AllicLangueSet != null)
            AllicLangueSet(CheckBoxID);
    }
    public delegate void AllicLangueSet_Handle(int CheckBoxID);
    public static event AllicLangueSet_Handle AllicLangueSet;


    /// <summary>
    /// 玩家查询信息回传
    /// </summary>
    public static void Raises_AllicSearchInfoReturn(int type)
    {
        if (AllicSearchInfoReturn != null)
            AllicSearchInfoReturn(type);
    }
    public delegate void AllicSearchInfoReturn_Handle(int type);
    public static event AllicSearchInfoReturn_Handle AllicSearchInfoReturn;


    public static void Raises_ShieldListReturn()
    {
        if (ShieldListReturn != null)
            ShieldListReturn();
    }
    public delegate void ShieldListReturn_Handle();
    public static event ShieldListReturn_Handle ShieldListReturn;



    /// <summary>
    /// id is uint and count is int, so a negative count reaches handlers unchanged.
    /// </summary>
    public static void Raises_TouchItem(uint id, int count)
    {
        if (TouchItem != null)
            TouchItem(id, count);
    }
    public delegate void TouchItem_Handle(uint id, int count);
    public static event TouchItem_Handle TouchItem;


    public static void Raises_UptateAShopUI()
    {
        if (UptateAShopUI != null)
            UptateAShopUI();
    }

    public delegate void UptateAShopUI_Handle();
    public static event UptateAShopUI_Handle UptateAShopUI;



    public static void Raises_ABuyReturn()
    {
        if (ABuyReturn != null)
            ABuyReturn();
    }
    public delegate void ABuyReturn_Handle();
    public static event ABuyReturn_Handle ABuyReturn;




    public static void Raises_configLoadingOK()
    {
        // Handlers only run if they are attached before this call. An event keeps no record of
        // past raises, so a handler added afterwards never learns that this event fired.
        if (configLoadingOK != null)
            configLoadingOK();
    }
    public delegate void configLoadingOK_Handle();
    public static event configLoadingOK_Handle configLoadingOK;




    public static void Raise_Role_Rename()
    {
        if (Role_Rename != null)
            Role_Rename();
    }
    public delegate void Role_Rename_Handle();
    public static event Role_Rename_Handle Role_Rename;


    public static void Raise_Hero_Model_Change()
    {
        if (Hero_Model_Change != null)
            Hero_Model_Change();
    }
    public delegate void Hero_Model_Change_Handle();
    public static event Hero_Model_Change_Handle Hero_Model_Change;


    /// <summary>
    /// The Res_Type value is forwarded as given; handlers choose what to do for each type.
    /// </summary>
    public static void Raise_Up_Res_Add(Res_Type type)
    {
        if (UpResAdd != null)
            UpResAdd(type);
    }

    public delegate void Up_Res_Add(Res_Type type);
    public static event Up_Res_Add UpResAdd;


    /// <summary>
    /// 查询到玩家信息后回传
    /// </summary>
    public static void Raise_SearchInfo()
    {
        if (SearchInfo != null)
            SearchInfo();
    }

    public delegate void SearchInfo_Handle();
    public static event SearchInfo_Handle SearchInfo;

    public delegate void AllianceHelp();
    public static event AllianceHelp AllianceHelpMsg;
    /// <summary>
    /// Uses the Up prefix rather than Raise, but it works like the other raisers: it invokes
    /// AllianceHelpMsg only when handlers are attached.
    /// </summary>
    public static void UpAllianceHelp()
    {
        if (AllianceHelpMsg != null)
            AllianceHelpMsg();
    }

    public delegate void MoveCamer();
    public static event MoveCamer MoveCamerMsg;
    public static void UpMoveCamerMsg()
    {
        if (MoveCamerMsg != null)
            MoveCamerMsg();
    }

    public delegate void UptatePlayerHeadIco();
    public static event UptatePlayerHeadIco PlayerHeadIcoMsg;
    public static void UpPlayerHeadIco()
    {
        if (PlayerHeadIcoMsg != null)
            PlayerHeadIcoMsg();
    }

    /// <summary>
    /// 援助更新事件
    /// </summary>
    public delegate void TypeHandler<T>(T val);
    /// <summary>
    /// Typed with the generic TypeHandler&lt;T&gt; declared just above. TypeHandler&lt;int&gt;,
    /// TypeHandler&lt;long&gt; and the other closed forms below are the same generic delegate over
    /// different argument types.
    /// </summary>
    public static event TypeHandler<proto.new_message.AllianceGift> OnUpdateAllianceGift;

    /// <summary>
    /// Its delegate returns bool, but Raise_WaitEventComplete_Handle discards the result. With
    /// several subscribers, invoking a multicast delegate yields only the last handler's return
    /// value. So handler results never reach the caller through this event.
    /// </summary>
    public static event BuildCompleteTypeHandler WaitEventComplete;

    /// <summary>
    /// 中止新手引导
    /// </summary>
    public static event TypeHandler<int> OnStopGuide;

    /// <summary>
    /// Carries only a long gift id, unlike OnUpdateAllianceGift above, which carries the whole
    /// AllianceGift message.
    /// </summary>
    public static event TypeHandler<long> OnDeleteAllianceGift;

    /// <summary>
    /// 服务器返回信息
    /// </summary>
    public static event TypeHandler<MessagePacket> OnServerResp;


    /// <summary>
    /// OnEnableMainBtn reuses the bool-taking PressCardHandle delegate and is fired by
    /// RaiseEnableMainBtn.
    /// </summary>
    public static event PressCardHandle OnEnableMainBtn;
    public static event TypeHandler<string> OnChargedComplete;
    /// <summary>
    /// 城点击，新手力量保证
    /// </summary>
    public static event TypeHandler<Transform> OnGetCastleBtn;

    /// <summary>
    /// 新手礼包领取完成
    /// </summary>
    public static event UpdateHander OnShowGuideRewardComplete;
    /// <summary>
    /// 充值特权购买后
    /// </summary>
    public static event UpdateHander OnUpdatePrivilege;
    /// <summary>
    /// Declares two independent events in one statement. RaiseUpdateGiftList and
    /// RaiseUpdateBuffList each invoke only their own event.
    /// </summary>
    public static event UpdateHander OnUpdateGiftList, OnUpdateBuffList;
    public static event UpdateHander OnCloseMemberPop;

    public static event UpdateHander OnUpdateAllianceGiftUI;
    /// <summary>
    /// Vector3Handler2, declared at the end of this class, takes two positions in a fixed order.
    /// </summary>
    public static event Vector3Handler2 OnAllianceGiftAnimation;

    /// <summary>
    /// Handlers receive a list of AllianceGift messages together with a long value, in the shape of
    /// ListHandlerWithLong.
    /// </summary>
    public static event ListHandlerWithLong<proto.new_message.AllianceGift> OnUpdateAllianceGiftList;

    public delegate void FingerGesturesEvent();

    public static event FingerGesturesEvent FingerGesturesMsg;

    public static void UpFingerGesturesEventMsg()
    {
        if (FingerGesturesMsg != null)
            FingerGesturesMsg();
    }

    public static event UpdateHander OnUpdateBtnPositionY;

    public delegate void UpdateTab_Handle();
    public static event UpdateTab_Handle UpdateTab;

    public static void Raise_UpdateTab()
    {
        if (UpdateTab != null)
            UpdateTab();
    }


    /// <summary>
    /// 模型刷新
    /// </summary>
    public static void Raise_Reconprice(int value)
    {
        // value is an int forwarded unchanged to every Reconprice handler.
        if (Reconprice != null)
            Reconprice(value);
    }

    public delegate void Reconprice_Handle(int value);
    public static event Reconprice_Handle Reconprice;

    public static event UpdateHander OnShowWorldBossModel;

    public delegate void CancelSelectHeroEvent();
    public static event CancelSelectHeroEvent CancelSelectHeroMsg;
    public static void UpCancelSelectHeroMsg()
    {
        if (CancelSelectHeroMsg != null)
            CancelSelectHeroMsg();
    }

    public delegate void VipInfoEvent();
    public static event VipInfoEvent upVipInfoMsg;
    /// <summary>
    /// Raises upVipInfoMsg. OnVipTimeChanged near the top is a separate event with its own raiser,
    /// so the two never trigger each other.
    /// </summary>
    public static void UpVipInfoMsg()
    {
        if (upVipInfoMsg != null)
            upVipInfoMsg();
    }

    public delegate void HeroState(int newHave);
    public static event HeroState upHeroState;
    /// <summary>
    /// newHave is an int passed straight to handlers; no validation happens here.
    /// </summary>
    public static void UpHeroStateMsg(int newHave)
    {
        if (upHeroState != null)
            upHeroState(newHave);
    }

    public static event UpdateHander OnClickEscape;
    public static void RaiseClickEscape()
    {
        // When any handler is attached to OnClickEscape, only those handlers run and the whole
        // scene fallback below is skipped. The fallback runs only when the event has no
        // subscribers.
        if (OnClickEscape != null)
            OnClickEscape();
        else
        {
            // Returns early while Pre_Scene equals Cur_Scene or Scene_Changing is true. For
            // example, with both scenes set to Scene_City nothing happens, not even SoltaLor.Exit.
            if (SceneMgr.Instance.Pre_Scene == SceneMgr.Instance.Cur_Scene || SceneMgr.Instance.Scene_Changing)
                return;
            // The current scene selects one branch. Scene_City calls SoltaLor.Exit, Scene_Alliance
            // raises OnClickAlliance, and Scene_KingDom or any other scene does nothing.
            if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
            {
                SoltaLor.Exit();
            }
            else if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_Alliance)
            {
                // In this class OnClickAlliance is raised only here. Its handlers therefore run
                // only on escape in the alliance scene, when OnClickEscape has no subscribers and
                // the guard above has passed.
                if (OnClickAlliance != null)
                    OnClickAlliance();
            }
            else if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom)
            {
            }
        }
    }


    public static event UpdateHander OnClickMap;
    public static void KingDomdRaiseClickEscape()
    {
        // Applies the same scene guard as RaiseClickEscape and then raises OnClickMap. It never
        // consults OnClickEscape, so subscribers there do not block this path.
        if (SceneMgr.Instance.Pre_Scene == SceneMgr.Instance.Cur_Scene || SceneMgr.Instance.Scene_Changing)
            return;
        if (OnClickMap != null)
            OnClickMap();
    }

    public static event UpdateHander OnClickAlliance;

    /// <summary>
    /// The event is declared before its delegate type AdvanceSpeedExpression; declaration order
    /// inside a class does not matter.
    /// </summary>
    public static event AdvanceSpeedExpression NotifySpeed;

    public delegate void AdvanceSpeedExpression(uint ItemID, int useType);

    public static event UseItemFailure UsemFailure;

    public delegate void UseItemFailure();

    public static void RaiseAdvanceSpeedExpression(uint ItemID, int useType)
    {
        if (NotifySpeed != null)
            NotifySpeed(ItemID, useType);
    }

    public static void RaiseUseItemFailure()
    {
        if (UsemFailure != null)
            UsemFailure();
    }

    public static void Raise_ServerResp(MessagePacket mp)
    {
        // Unlike the other raisers, this one also requires mp to be non-null. A null packet is
        // dropped silently and no handler sees it.
        if (OnServerResp != null && mp != null)
            OnServerResp(mp);
    }

    public static void Raise_OnShowWorldBossModel()
    {
        if (OnShowWorldBossModel != null)
            OnShowWorldBossModel();
    }

    /// <summary>
    /// 收到火攻回复
    /// </summary>
    /// <param name="resp"></param>
    public static void RaiseOnFireArmy(proto.new_message.s2c_create_fire_army_trap_response resp)
    {
        if (OnFireArmy != null)
            OnFireArmy(resp);
    }

    public static event TypeHandler<proto.new_message.s2c_create_fire_army_trap_response> OnFireArmy;


    public static void RaiseUpdateBuffList()
    {
        if (OnUpdateBuffList != null)
            OnUpdateBuffList();
    }

    /// <summary>
    /// OnHeroInfoChanged carries the changed HeroInfo, whereas RaiseHeroListChanged below passes
    /// nothing. They are separate events with separate subscribers.
    /// </summary>
    public static void RaiseHeroInfoChanged(proto.new_message.HeroInfo info)
    {
        if (OnHeroInfoChanged != null)
            OnHeroInfoChanged(info);
    }

    public static event TypeHandler<proto.new_message.HeroInfo> OnHeroInfoChanged;

    public static void RaiseHeroListChanged()
    {
        if (OnHeroListChanged != null)
            OnHeroListChanged();
    }

    public static void RaiseFlagTick()
    {
        if (OnFlagTick != null)
            OnFlagTick();
    }

    public static event UpdateHander OnFlagTick;

    public static event UpdateHander OnHeroListChanged;

    public static void RaiseUpdateBtnPositionY()
    {
        if (OnUpdateBtnPositionY != null)
            OnUpdateBtnPositionY();
    }

    public static void Raise_WaitEventComplete_Handle(BuildCompleteType type, params object[] idlist)
    {
        // idlist is forwarded as the same array. A call with no ids, such as
        // Raise_WaitEventComplete_Handle(type), passes an empty array rather than null. The bool
        // that handlers return is ignored.
        if (WaitEventComplete != null)
            WaitEventComplete(type, idlist);
     
    }

    public static void RaiseStopGuide(int id)
    {
        if (OnStopGuide != null)
            OnStopGuide(id);
    }

    public static void RaiseUpdatePrivilege()
    {
        if (OnUpdatePrivilege != null)
            OnUpdatePrivilege();
    }

    public static void RaiseUpdateGiftList()
    {
        if (OnUpdateGiftList != null)
            OnUpdateGiftList();
    }

    /// <summary>
    /// uid is forwarded as given, including null or empty strings.
    /// </summary>
    public static void Raise_ChargeComplete(string uid)
    {
        if (OnChargedComplete != null)
            OnChargedComplete(uid);
    }

    public static void RaiseCompleteGuideReward()
    {
        if (OnShowGuideRewardComplete != null)
            OnShowGuideRewardComplete();
    }

    public static void RaiseTransformHandler(Transform trans)
    {
        if (OnGetCastleBtn != null)
            OnGetCastleBtn(trans);
    }

    /// <summary>
    /// The params modifier on a delegate affects only direct calls. Raise_WaitEventComplete_Handle
    /// passes along the array it already built.
    /// </summary>
    public delegate bool BuildCompleteTypeHandler(BuildCompleteType type, params object[] idlist);

    /// <summary>
    /// This is the shared parameterless delegate behind many events in this class. Changing its
    /// signature changes all of them and every subscriber attached to them.
    /// </summary>
    public delegate void UpdateHander();

    public static void RaiseEnableMainBtn(bool enable)
    {
        if (OnEnableMainBtn != null)
        {
            OnEnableMainBtn(enable);
        }
    }

    public static void RaiseCloseMemberPop()
    {
        if (OnCloseMemberPop != null)
        {
            OnCloseMemberPop();
        }
    }

    public static void RaiseUpdateAllianceGift(proto.new_message.AllianceGift gift)
    {
        if (OnUpdateAllianceGift != null)
        {
            OnUpdateAllianceGift(gift);
        }
    }

    public static void RaiseDeleteAllianceGift(long gift)
    {
        if (OnDeleteAllianceGift != null)
        {
            OnDeleteAllianceGift(gift);
        }
    }

    /// <summary>
    /// Handlers receive the caller's List instance itself, not a copy. A handler that adds or
    /// removes entries changes the list seen by the caller and by later handlers. now travels
    /// alongside as a long.
    /// </summary>
    public static void RaiseUpdateAllianceGiftList(List<proto.new_message.AllianceGift> list, long now)
    {
        if (OnUpdateAllianceGiftList != null)
        {
            OnUpdateAllianceGiftList(list, now);
        }
    }

    public static void RaiseUpdateAllianceGiftUI()
    {
        if (OnUpdateAllianceGiftUI != null)
        {
            OnUpdateAllianceGiftUI();
        }
    }

    /// <summary>
    /// pos1 and pos2 are forwarded in the same order and map to pos and pos2 of Vector3Handler2.
    /// Because Vector3 is a struct, each handler gets copies of both.
    /// </summary>
    public static void RaiseAllianceGiftAnimation(Vector3 pos1, Vector3 pos2)
    {
        if (OnAllianceGiftAnimation != null)
        {
            OnAllianceGiftAnimation(pos1, pos2);
        }
    }

    /// <summary>
    /// In this class Vector3Handler2 is used only by OnAllianceGiftAnimation.
    /// </summary>
    public delegate void Vector3Handler2(Vector3 pos, Vector3 pos2);

    /// <summary>
    /// In this class this generic delegate is used only as ListHandlerWithLong&lt;AllianceGift&gt;,
    /// for OnUpdateAllianceGiftList.
    /// </summary>
    public delegate void ListHandlerWithLong<T>(List<T> list, long l);
}
