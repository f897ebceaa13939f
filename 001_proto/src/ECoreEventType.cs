/// <summary>
/// Each ID is a plain int key for EventMgr, so a listener and the code that raises the event must
/// use the same number and the same payload type. These are const fields, which the compiler copies
/// into every place that uses them. Changing a value therefore needs a rebuild of all code that
/// reads it.
/// </summary>
public sealed class ECoreEventType
{
    /// <summary>
    /// This value lies far above the others, which keeps it clear of the numbered event ranges
    /// below.
    /// </summary>
    public const int EID_Protocol = 100000;
    /// <summary>
    /// The numbers do not run without gaps, and their order in this list is not the order of their
    /// values. Any new ID must be checked against every value here, not just the last one.
    /// </summary>
    public const int EID_GameMgrInit = 0;
    public const int EID_ConfigMgrInit = 1;
    public const int EID_UIMgrInit = 2;
    public const int EID_ChangeLoadingState = 3;
    /// <summary>
    /// GNeedItem listens on this ID with an int payload and reloads stock only when that payload is
    /// 3. Other listeners of this ID may use other payload values.
    /// </summary>
    public const int EID_MainMenuRefresh = 4;
    public const int EID_SDKLoginStatusChanged = 5;
    public const int EID_AddNotify = 7;
    public const int EID_UpdateFileFinish = 8;
    public const int EID_CopyFileFinish = 9;
    public const int EID_UpdateRes = 10;
    public const int EID_UpdateResCall = 14;
    public const int EID_UserAccountInvalid = 20;
    public const int EID_NetDisConnected = 23;
    public const int EID_ReConnectSucceed = 24;
    public const int EID_GetTrainingData = 102;
    public const int EID_PopupReturn = 103;
    public const int EID_RefreshLeagueInfo = 104;
    public const int EID_RefreshJoinLeague = 105;
    public const int EID_ShowItemUseResponse = 106;
    public const int EID_CheckCreatLeaName = 107;
    public const int EID_CheckCreatLeaTag = 108;
    public const int EID_CheckCreatCityName = 109;
    public const int EID_TrainBarFinish = 200;
    public const int EID_DeleteTimeBar = 201;
    public const int EID_FinishedTimeBar = 202;
    public const int EID_AddTimeBar = 203;
    public const int EID_GetmarchPrepareInfo = 204;
    public const int EID_UpdatePopuBar = 206;
    public const int EID_SetAlert = 207;
    public const int EID_SetAlert2 = 208;
    public const int EID_UpdateCastle = 209;
    public const int EID_UpdateCastleMagic = 210;
    public const int EID_RefreshOverview = 211;
    public const int EID_SpeedUpBarFinished = 212;
    public const int EID_SetAllianceHelp = 213;
    public const int EID_BtnAlliHelpCount = 215;
    public const int EID_RefreshProBarHelp = 216;
    public const int EID_InitMainTimeBar = 217;
    public const int EID_InitMagicView = 219;
    public const int EID_UnlockLandFinished = 220;
    public const int EID_ImmediateBuild = 221;
    public const int EID_ImmediateUnlock = 222;
    public const int EID_AllianHelpItemUpdate = 223;
    public const int EID_MarchListDelete = 224;
    public const int EID_MarchListAdd = 225;
    public const int EID_UpdateTroopListBtn = 226;
    public const int EID_StopAllBar = 227;
    public const int EID_SetBuffList = 228;
    public const int EID_SetBuffNum = 229;
    public const int EID_SetBuffNumEnable = 230;
    public const int EID_UpdateMagicBuff = 231;
    public const int EID_SetTechPanel = 232;
    public const int EID_UpdateTechPanel = 233;
    public const int EID_RefreshSpeedUIBar = 234;
    public const int EID_RefreshTechBar = 235;
    public const int EID_RefreshTrainBar = 236;
    public const int EID_SetTreatArmyPan = 237;
    public const int EID_TreatArmyBarFin = 238;
    public const int EID_SetDetailPanInfo = 239;
    public const int EID_ShowMainUIFX = 240;
    public const int EID_RefreshRankNameEdit = 241;
    public const int EID_SetPlayerPanUserData = 242;
    public const int EID_SetPlayerPanCityData = 243;
    public const int EID_SetPlayerPanItemBuff = 244;
    public const int EID_SetPlayerPanAttiInfo = 245;
    public const int EID_OpenCloudMotion = 246;
    public const int EID_SetCityAddition = 247;
    public const int EID_PressMainBtmBtn = 248;
    public const int EID_LeagueMemListPop = 249;
    public const int EID_LeagueMemCityPop = 250;
    /// <summary>
    /// This value, 252, is listed before 251. Both are separate IDs, so moving either one must not
    /// change its number.
    /// </summary>
    public const int EID_LeagueMemCityPop2 = 252;
    public const int EID_RefreshKingdomDisMark = 251;
    public const int EID_RefreshRedPotAlliace = 253;
    public const int EID_OnRefreshInvitorPanel = 300;
    public const int EID_OpenAddPanel = 301;
    public const int EID_DeleteInvitorItem = 302;
    public const int EID_Set_Member_Panel = 303;
    public const int EID_Delete_Member_Update = 304;
    public const int EID_AddSuccess = 305;
    public const int EID_RequestCollSuccess = 306;
    public const int EID_DeleteSuccess = 307;
    public const int EID_RefreshKingdomPanel = 309;
    public const int EID_AddChoiced_Item = 310;
    public const int EID_Readed_email_byid = 313;
    public const int EID_Update_Res_Num = 314;
    public const int EID_ShowDisMark = 315;
    public const int EID_UpGradeCard = 316;
    public const int EID_SelectCard = 317;
    public const int EID_SendReady_Success = 318;
    public const int EID_Strength_Devour_Success = 320;
    public const int EID_UpdateShow = 321;
    public const int EID_ReleaseSkill_Success = 322;
    public const int EID_ChangeMap_Link = 323;
    public const int EID_Set_Main_Btn_Num_State = 324;
    public const int EID_Delete_email_byid = 325;
    public const int EID_OpenThumbnail_Event = 326;
    public const int EID_ReleaseSkill_fail = 327;
    public const int EID_InitMagic_LvUp = 328;
    public const int EID_ResetCardPosition = 331;
    public const int EID_ShowUpgradeEffect = 333;
    public const int EID_UpdateEmailItem = 334;
    public const int EID_SendReceiveEmailUser = 335;
    public const int EID_RefreshMainOther = 336;
    public const int EID_Collect_email_byid = 337;
    public const int EID_DeCollect_email_byid = 338;
    public const int EID_Show_Effect_Ready = 339;
    public const int EID_Reflash_MailPanel = 341;
    public const int EID_DeleteChoiced_Item = 342;
    public const int EID_GetReceiverid = 343;
    public const int EID_Send_Help_Success = 344;
    public const int EID_Update_Magic_Exp = 345;
    public const int EID_Delete_AlReady_Card = 346;
    public const int EID_Show_Card_info = 347;
    public const int EID_Refresh_Task = 348;
    public const int EID_Update_Page = 349;
    public const int EID_Update_Card_count = 350;
    public const int EID_Update_Card_count_E = 351;
    public const int EID_ChangButtomDepth = 352;
    public const int EID_Release_10029_Success = 353;
    public const int EID_OnAdd_Reward = 354;
    public const int EID_Open_Tech_item = 355;
    public const int EID_Enter_Game_Show = 356;
    public const int EID_Update_Task_Id = 357;
    public const int EID_Update_Popup_Position = 358;
    public const int EID_Update_InfoSpeedUIBar = 359;
    public const int EID_OpenCloudMask = 360;
    public const int EID_ChangMap_Event = 361;
    public const int EID_Chat_Messgaer = 362;
    public const int EID_Chat_Result = 363;
    public const int EID_Update_ADonate_Item_Page = 365;
    public const int EID_Update_Allince_City_Info = 366;
    public const int EID_Change_Top_State = 367;
    public const int EID_Update_AllianceBuildMgr = 368;
    public const int EID_Update_Alliance_strengthPOP = 369;
    public const int EID_Update_AllianceResearch_All = 370;
    public const int EID_Update_Alliance_DonateTechnology = 371;
    public const int EID_Upodate_Alliance_Technology_System = 372;
    public const int EID_Update_Alliance_Technology = 373;
    public const int EID_Update_Task_Guide_MianMenu = 374;
    public const int EID_TouchPanel_Show_Guide = 375;
    public const int EID_Show_Reward_Items = 376;
    public const int EID_Alliance_pop_Donate_Init_Tab2 = 377;
    public const int EID_Alliance_Hostile_Init_Mid1_Panel = 378;
    public const int EID_Alliance_ranking_Event_Init_My_Rank = 379;
    public const int EID_Alliance_Technology_Event_Init_My_Rank = 380;
    public const int EID_Alliance_war_Delete_Mass_Item = 381;
    public const int EID_Alliance_war_Delete_Attack_Item = 382;
    public const int EID_Alliance_war_Delete_Defence_Item = 383;
    public const int EID_Alliance_war_Update_Page = 384;
    public const int EID_Alliance_Hostile_Update_State0_Request = 385;
    public const int EID_Alliance_Hostile_Update_State0_ResPonse = 386;
    public const int EID_AllianceMain_Set_Main_Btn_Num = 387;
    public const int EID_AllianceMain_OnSetAidPopup = 388;
    public const int EID_AllianceMain_Event_Update_Flag = 389;
    public const int EID_AllianceCity_Event_Update_Flag = 390;
    public const int EID_MagicPaly_Close = 391;
    public const int EID_Alliance_Donate_Event_Init_My_Rank = 392;
    public const int EID_OnSet_Magic_Debuff_Effect = 393;
    public const int EID_Event_CorEvent_CloseMask = 394;
    public const int EID_Alliance_ACC_Order_Open_Pop = 395;
    public const int EID_MoveDownBottomBtn = 396;
    public const int EID_AllianceHelp_Update_Num = 397;
    public const int EID_AllianceMain_OnSetAidPopup2 = 398;
    public const int EID_Magic_Treasure_Update_Box = 399;
    public const int EID_Chat_Switch = 400;
    public const int EID_Chat_MyMesg = 401;
    public const int EID_Chat_Remove_Mesg = 402;
    public const int EID_Alliance_Create_Arms = 403;
    public const int EID_Alliance_Create_Arms_Over = 404;
    public const int EID_Alliance_Update_Donate = 405;
    public const int EID_Battle_Join_Mass = 406;
    public const int EID_Battle_Mass_User_Item = 407;
    public const int EID_Update_Daily_Task = 408;
    public const int EID_Update_Type_Daily_Task = 409;
    public const int EID_Update_Task_Fulfill_Time = 410;
    public const int EID_Get_Daily_Task_Reward = 411;
    public const int EID_Up_Alliance_Attribute = 412;
    public const int EID_Close_Resource_List = 413;
    public const int EID_Get_Daily_Task_Cipher = 414;
    public const int EID_Up_System_Target = 415;
    public const int EID_Up_System_Research = 416;
    public const int EID_Up_System_Reform = 417;
    public const int EID_Unlock_Job = 419;
    public const int EID_Set_Hero_Job = 420;
    public const int EID_Swich_UI = 421;
    public const int EID_UpdateCultureBar = 422;
    public const int EID_Operation_Equip = 423;
    public const int EID_Intensify_Equip = 424;
    public const int EID_Up_Relics_Worship = 425;
    public const int EID_Up_Relics_LegendInfo = 426;
    public const int EID_Up_Show_Award = 427;
    public const int EID_Up_Job_Attri = 428;
    public const int EID_Up_Equip_State = 429;
    public const int EID_Refresh_UI = 430;
    public const int EID_Up_Seven_Award_State = 431;
    public const int EID_Up_Limit_Activit_State = 432;
    public const int EID_Building_Icon_State = 433;
    public const int EID_Delete_Activit = 434;
    public const int EID_Up_Magic_Point_Goods = 435;
    public const int EID_User_Node_Circle = 436;
    public const int EID_Up_Node_Shop = 437;
    public const int EID_NotifyCompositeResult = 438;
    public const int EID_NotifyDeCompositeResult = 439;
    public const int EID_HasEquipChanged = 440;
    public const int EID_LiveNessChanged = 441;
    public const int EID_LiveNessGiftChanged = 442;
    public const int EID_UserAttrChanged = 443;
    public const int EID_CityLandStateChanged = 444;
    public const int EID_OnGetExpeditionData = 445;
    public const int EID_BeAttacked = 446;
    public const int EID_Updata_City_Race = 447;
    public const int EID_SHOW_INTRODUCE = 448;
    public const int EID_GUIDE_DRAMA_LOAD_COMPLETE = 449;
    public const int EID_REAL_START_GUIDE_DRAMA = 450;
    public const int EID_Set_Player_Build_Pos_Event = 451;
    public const int EID_Moved_Set_Button_State = 452;
    public const int EID_Get_email_Gift_byid = 453;
    public const int EID_Email_Get_Reward_Success = 454;
    /// <summary>
    /// This block starts at 504, so values from 455 to 503 are free, as far as this list shows.
    /// </summary>
    public const int EID_Common_Reward_Items = 504;
    public const int EID_Event_Clear_Cur_City_info = 505;
    public const int EID_City_Change_Check_Event = 506;
    public const int EID_Bar_Guide_MianMenu = 507;
    public const int EID_Tips_Notify = 508;
    public const int EID_Update_Sign_Item = 509;
    public const int EID_Set_btn_PayActiv_State = 510;
    public const int EID_Set_First_Charge_Btn = 511;
    public const int EID_Show_Other_Kingdom_Mask = 512;
    public const int EID_Moved_Close_UIPage = 513;
    public const int EID_USER_GAME_DATA_CHANGED = 514;
    /// <summary>
    /// This block starts at 600, and the next one starts at 700. Numbers 604 to 699 outside this
    /// block and 705 to 722 are unused in this list.
    /// </summary>
    public const int EID_Guide_Drama_Refresh_Kind_Map_Info = 600;
    public const int EID_UITrain_Fire = 601;
    public const int EID_TASK_DOWN_STATE = 602;
    public const int EID_Thumbnail_Pos = 603;
    public const int EID_KingdomLoadDone = 700;
    public const int EID_CityLoadDone = 701;
    public const int EID_LoingNetWorkState = 703;
    public const int EID_StopRefreshLoadingState = 704;
    public const int EID_CitySceneLoadDone = 723;
    public const int EID_DelayOpenUI = 733;
    public const int EID_ConfigFileLoadDone = 750;
    public const int EID_OnSetCastleDefaultID = 751;
    public const int EID_SendExpeditionMarch = 752;
    public const int EID_KickOutFromAlliance = 753;
}
