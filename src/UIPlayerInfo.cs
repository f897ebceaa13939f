/*
 * Builds the player profile window for either the local player or another player, identified by a
 * user ID passed as the open data. After the asset bundle loads, fillContent resolves the child
 * widgets, decides whether the profile is the player's own and sends network requests. The replies
 * come back as core events that fill the header, city, buff and attribute sections. The sections
 * are stacked vertically by subtracting the stored regime, city and buff heights from fixed
 * offsets, so each height must be set before the positions that depend on it are recomputed. Own
 * profiles get an editable signature, city switching and a buff list; other profiles get mail and
 * alliance-or-gift buttons instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class UIPlayerInfo : UIBase 
{
	#region 变量

	/// <summary>
	/// Asset name requested from the "ui.ab" bundle in Open; the loaded asset is handed to
	/// onLoadRes.
	/// </summary>
	private readonly string UIAssetName = "PlayerInfoUI";

    private UILabel lblMainTitle;					// 主标题

    private UIButton btnClose;						// 关闭按钮

    private Transform TopPart;						// 头像上半部分

    private GameObject RegimePart;					// 党派承诺栏

    private GameObject CityPart;					// 城池信息栏

    private GameObject ItemPart;					// 道具效果栏

    private GameObject BottomPart;					// 下方信息栏

    private GameObject InfoItem;					// 信息块拷贝

    private GameObject TabItem;						// 信息栏预设

    private UIInput _iptSign;						// 个性签名输入框

    private Transform _sign;							// 个性签名label

    /// <summary>
    /// Set only in SetTopPart. SetRegimePart, SetCityPart, SetItemBuffPart, OnSetPlayerInfo and
    /// BtnEvent_HeroInfo all read it, so SetTopPart must run first.
    /// </summary>
    private bool IsSelfData = false;				// 当前是否是自己的信息

    /// <summary>
    /// Filled by the PLAYER_INFO_PLAYER_INFO event. It stays null until that reply arrives, which
    /// is why the alliance button checks it before use.
    /// </summary>
    private UserGameData CurSelUserData = null;		// 当前选中用户信息

    /// <summary>
    /// Stays 0 unless the section is shown: 143 for the own regime section, 295 when two or more
    /// cities are listed, and 40 per buff plus 60. RefreshBottomPartPos subtracts all three.
    /// </summary>
    private float RegimePart_Height;				// 党派栏高度

    private float CityPart_Height;					// 城池栏高度

    private float ItemPart_Height;					// 道具栏高度

    private UISprite spr_Head;						// 玩家头像

    #endregion

    public UIPlayerInfo(){}

    public override void ClickReturnBack()
    {
		// Does nothing unless IsMax() returns true.
		if (!IsMax()) return;
        BtnEvent_Close();
    }

	public override void Open(UIData uidata, object data=null)
    {
        base.Open(uidata, data);

		#region AB包

		// The window's children are only resolved later in fillContent, so nothing here touches
		// widget fields.
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
	}

	#endregion

	#region 事件

	/// <summary>
	/// Each handler added here has a matching removal in removeEventListener, with the same event
	/// type and delegate, so the window stops reacting once it is torn down.
	/// </summary>
	protected override void addEventListener()
    {
		//更新玩家头像
        EventSysteam.PlayerHeadIcoMsg += UpPlayerHeadIco;
        // Delivers the profile data requested in SetTopPart; the handler fills the header and then
        // builds the bottom attribute section.
        EventMgr.Instance.AddEventListener<UserGameData>(ECoreEventType.PLAYER_INFO_PLAYER_INFO, OnSetPlayerInfo);
        EventMgr.Instance.AddEventListener<List<UserCastleInfo>>(ECoreEventType.PLAYER_INFO_CITY_INFO, OnSetCityInfo);
        // The int payload is ignored by OnSetItemBuffInfo, which reads the buff table from DataMgr
        // instead.
        EventMgr.Instance.AddEventListener<int>(ECoreEventType.PLAYER_INFO_ITEM_BUFF_INFO, OnSetItemBuffInfo);
        EventMgr.Instance.AddEventListener<Dictionary<int, attr_info>>(ECoreEventType.PLAYER_INFO_BOTTOM_INFO, SetBottomPartInfo);
    }

    protected override void fillContent()
    {
        // Must run first, because every Set* call below dereferences the widgets it resolves.
        // SetTopPart must precede the others because it sets IsSelfData, and SetCityPart must
        // precede SetItemBuffPart so CityPart_Height is known for own profiles.
        InitFields();

        SetTopPart();
        SetRegimePart();
        SetCityPart();
        SetItemBuffPart();
    }

    protected override void removeEventListener()
    {
		//更新玩家头像
        EventSysteam.PlayerHeadIcoMsg -= UpPlayerHeadIco;
        EventMgr.Instance.RemoveEventListener<UserGameData>(ECoreEventType.PLAYER_INFO_PLAYER_INFO, OnSetPlayerInfo);
        EventMgr.Instance.RemoveEventListener<List<UserCastleInfo>>(ECoreEventType.PLAYER_INFO_CITY_INFO, OnSetCityInfo);
        EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.PLAYER_INFO_ITEM_BUFF_INFO, OnSetItemBuffInfo);
        EventMgr.Instance.RemoveEventListener<Dictionary<int, attr_info>>(ECoreEventType.PLAYER_INFO_BOTTOM_INFO, SetBottomPartInfo);
    }

    /// <summary>
    /// Only drops widget references. The event listeners are removed separately in
    /// removeEventListener.
    /// </summary>
    public override void Dispose()
    {
        lblMainTitle = null;

        btnClose = null;

        TopPart = null;
        RegimePart = null;
        CityPart = null;
        ItemPart = null;
        BottomPart = null;  

        InfoItem = null;
        TabItem = null;

        base.Dispose();
    }
	#endregion

	#region 接口

	private void InitFields()
    {
        lblMainTitle = getElement<UILabel>("Title/lbl_Title");

        btnClose = getElement<UIButton>("Title/btn_Close");


		//头像上半部分
		TopPart = getChild("Top");
		// The signature input and label live under Top, so TopPart must be resolved before these
		// lookups.
		_iptSign = getElement<UIInput>(TopPart, "SignView/SignInput");
		_sign = getChild(TopPart, "SignView/lbl_Sign");
		spr_Head = getElement<UISprite>(TopPart, "spr_Head");

        RegimePart = getChild("Mid/ScrollView/RegimeInfo").gameObject;
        CityPart = getChild("Mid/ScrollView/CityInfo").gameObject;
        ItemPart = getChild("Mid/ScrollView/ItemInfo").gameObject;
        BottomPart = getChild("Mid/ScrollView/BottomInfo").gameObject;

        // InfoItem and TabItem are templates that are cloned with Instantiate for buff rows,
        // attribute rows and attribute tabs.
        InfoItem = getChild("infoItem").gameObject;
        TabItem = getChild("tabItem").gameObject;


        lblMainTitle.text = I18N.T("player_info_33");     // 玩家信息

        setButtonClickEvent(btnClose, this, "BtnEvent_Close");
    }

	//头像点击弹出处理
    private void ShowHeadIcoPop(GameObject ob)
    {
        // Wired to the head sprite only when the profile is the player's own (see SetTopPart).
        UIMgr.Instance.Open(EUIPage.UI_Player_Head_Pop,null);
    }

	//更新玩家头像
    private void UpPlayerHeadIco()
    {
        // Always reads the local user's HeadID, whichever profile is on screen.
        string headIco = FGetTableValue.Get_Player_Avatar_Info((uint)DataMgr.Instance.UserData.HeadID, "icon");
		spr_Head.spriteName = headIco;
    }
	#endregion

	#region 按钮操作

	private void BtnEvent_Close()
    {
        Close();
    }

    /// <summary>
    /// 顶部玩家头像数据
    /// </summary>
    private void SetTopPart()
    {
        // m_Data must hold a boxed ulong; the unboxing cast throws for any other type, including
        // null.
        ulong userId = (ulong)m_Data;
        IsSelfData = userId == DataMgr.Instance.UserData.UserID;
        //获取自己数据
        if (IsSelfData)
        {
            // Only the own profile makes the avatar clickable to change the head icon.
            UIEventListener.Get(spr_Head.gameObject).onClick = ShowHeadIcoPop;
            // The own profile is requested with ID 0, and another player's with their real ID;
            // both replies go to OnSetPlayerInfo.
            NetMgr.Instance.UINetCastleMsg.Send_GetPlayerInfo_Request(0);
        }
        else//获取其他玩家信息
        {
            NetMgr.Instance.UINetCastleMsg.Send_GetPlayerInfo_Request(userId);
        }
    }

    /// <summary>
    /// 设置玩家自身信息
    /// </summary>
    private void OnSetPlayerInfo(CoreEvent<UserGameData> e)
    {
        CurSelUserData = e.Data;
        // TopPart is tested with Unity's object truth check, so a reply that arrives after the
        // widget is destroyed is ignored, as is a null payload.
        if (CurSelUserData != null && TopPart)
        {
			spr_Head.spriteName = FGetTableValue.Get_Player_Avatar_Info((uint)CurSelUserData.HeadID, "icon");

            getElement<UILabel>(TopPart, "VIP/lbl_Num").text = CurSelUserData.VIPLv.ToString();
            getElement<UILabel>(TopPart, "Level/lbl_Num").text = CurSelUserData.Level.ToString();

            if (CurSelUserData.LeagueID == 0)
            {
                getElement<UILabel>(TopPart, "lbl_Name").text = CurSelUserData.UserName;
            }
            else
            {
                // Members of a league show their tag in parentheses before the name, e.g.
                // "(ABC)Name"; LeagueID 0 means no league.
                getElement<UILabel>(TopPart, "lbl_Name").text = string.Format("({0}){1}", CurSelUserData.LeagueTag, CurSelUserData.UserName);
            }

            UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(TopPart, "lbl_Name"));

            getElement<UILabel>(TopPart, "lbl_King").text = string.Format(I18N.T("player_info_1"), CurSelUserData.KingName);            // 国王:{0}
            UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(TopPart, "lbl_King"));

            // "{0:N0}" adds group separators, so a power of 1234567 shows as "1,234,567" under an
            // invariant-style culture.
            getElement<UILabel>(TopPart, "lbl_Power").text = string.Format(I18N.T("player_info_2"), string.Format("{0:N0}", CurSelUserData.Power));    // 权势:{0}
            UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(TopPart, "lbl_Power"));

            getElement<UILabel>(TopPart, "lbl_Kill").text = string.Format(I18N.T("player_info_3"), CurSelUserData.KillNum.ToString("N0"));          // 击杀:{0}
            UIUsefulTool.DisposeLabelClamp(getElement<UILabel>(TopPart, "lbl_Kill"));

            // The stored signature is passed through the sensitive-word filter before display, and
            // so is an edited one in InputEvent_Confirm.
            _iptSign.value = UIUsefulTool.FilterSensitiveWord(CurSelUserData.Sign);

            UIGrid grid = getElement<UIGrid>(TopPart.transform, "Btns");
            UIButton btn = null;
            if (IsSelfData)
            {                
                // Own profile: the alliance button is enabled only when the player is in a league,
                // since BtnEvent_Alliance opens nothing for LeagueID 0.
                btn = getElement<UIButton>(TopPart, "Btns/btn_Alli");
                setButtonClickEvent(btn, this, "BtnEvent_Alliance");
                if (CurSelUserData.LeagueID == 0)
                {
                    setButtonDisable(btn, I18N.T("player_info_4"));
                }
                else
                {
                    setButtonEnable(btn, I18N.T("player_info_4"));
                }

                btn = getElement<UIButton>(TopPart, "Btns/btn_Gain");
                setButtonClickEvent(btn, this, "BtnEvent_GainInfo");
                setButtonEnable(btn, I18N.T("player_info_5"));

                btn = getElement<UIButton>(TopPart, "Btns/btn_Hero");
                setButtonClickEvent(btn, this, "BtnEvent_HeroInfo");
                setButtonEnable(btn, I18N.T("player_info_6"));

                btn = getElement<UIButton>(TopPart, "Btns/btn_Grave");
                setButtonClickEvent(btn, this, "BtnEvent_GraveInfo");
                setButtonDisable(btn, I18N.T("player_info_7"));

                btn = getElement<UIButton>(TopPart, "Btns/btn_Mgr");
                // The manager button is hidden here, which leaves four visible buttons; hence the
                // wider 160 cell width below against 125 for the five-button layout.
                btn.gameObject.SetActive(false);

                grid.cellWidth = 160;

                // Each time this reply is handled, another submit delegate is added to onSubmit.
                setButtonClickEvent(_iptSign.GetComponent<UIButton>(), this, "InputEvent_Pressed");

                EventDelegate ed = new EventDelegate(this, "InputEvent_Confirm");
                _iptSign.onSubmit.Add(ed);

                _iptSign.gameObject.SetActive(true);
                // With no signature, the placeholder text is shown and the label is pinned at x =
                // -150 with its tween stopped; with a signature, the tween runs.
                if (string.IsNullOrEmpty(CurSelUserData.Sign))
                {
                    _iptSign.defaultText = I18N.T("city_interior_30");

                    _sign.GetComponent<TweenPosition>().enabled = false;
                    var pos = _sign.localPosition;
                    _sign.localPosition = new Vector3(-150, pos.y);
                }
                else
                {
                    _sign.GetComponent<TweenPosition>().enabled = true;
                }

            }
            else
            {
                btn = getElement<UIButton>(TopPart, "Btns/btn_Alli");
                // 送礼
                if (CurSelUserData.LeagueID == DataMgr.Instance.LeagueData.SelfLeagueID)
                {
                    setButtonClickEvent(btn, this, "BtnEvent_Gift");
                    setButtonDisable(btn, I18N.T("player_info_20"));
                }
                else
                {
                    setButtonClickEvent(btn, this, "BtnEvent_Alliance");
                    if (CurSelUserData.LeagueID == 0)
                    {
                        setButtonDisable(btn, I18N.T("player_info_4"));
                    }
                    else
                    {
                        setButtonEnable(btn, I18N.T("player_info_4"));
                    }
                }

                btn = getElement<UIButton>(TopPart, "Btns/btn_Gain");
                setButtonClickEvent(btn, this, "BtnEvent_SendEmail");
                setButtonEnable(btn, I18N.T("player_info_21"));

                btn = getElement<UIButton>(TopPart, "Btns/btn_Hero");
                setButtonClickEvent(btn, this, "BtnEvent_HeroInfo");
                setButtonDisable(btn, I18N.T("player_info_6"));

                btn = getElement<UIButton>(TopPart, "Btns/btn_Grave");
                setButtonClickEvent(btn, this, "BtnEvent_GraveInfo");
                setButtonDisable(btn, I18N.T("player_info_7"));

                btn = getElement<UIButton>(TopPart, "Btns/btn_Mgr");
                setButtonClickEvent(btn, this, "BtnEvent_MgrInfo");
                setButtonDisable(btn, I18N.T("player_info_22"));

                grid.cellWidth = 125;
            }

            grid.gameObject.SetActive(true);
            
            // Reposition runs after cellWidth changes, so the buttons are laid out at the new
            // spacing.
            grid.Reposition();

            // Called here rather than in fillContent because it needs CurSelUserData for the
            // target filter and the user ID in the attribute request.
            SetBottomInfo();
        }
    }

    /// <summary>
    /// 个性签名输入框点击事件
    /// </summary>
    private void InputEvent_Pressed()
    {
        // Stops the signature label's tween and pins it at x = -152 while the player types.
        _sign.GetComponent<TweenPosition>().enabled = false;
        _sign.transform.localPosition = new Vector3(-152, 0, 0);
    }

    /// <summary>
    /// 输入框确定事件 -- 个性签名修改
    /// </summary>
    private void InputEvent_Confirm()
    {
        _iptSign.value = UIUsefulTool.FilterSensitiveWord(_iptSign.value);

        // A signature change is sent as a rename request of type Change_Name_Player_Sign, with the
        // local user's ID and the current castle GUID.
        NetMgr.Instance.UINetCastleMsg.Send_Change_Name_Request(Change_Name_Type.Change_Name_Player_Sign, DataMgr.Instance.UserData.UserID, DataMgr.CCastleGuid, _iptSign.value);

        _sign.GetComponent<TweenPosition>().enabled = true;
    }

    /// <summary>
    /// 加入/查看同盟按钮事件
    /// </summary>
    private void BtnEvent_Alliance()
    {
        // The button may be clickable while no profile has arrived yet or the player has no
        // league; both cases open nothing.
        if (CurSelUserData != null && CurSelUserData.LeagueID!= 0)
        {
            UIMgr.Instance.Open(EUIPage.UI_AllianceMain, CurSelUserData.LeagueID);
        }
    }

    /// <summary>
    /// 收益按钮事件
    /// </summary>
    private void BtnEvent_GainInfo()
    {
        UIMgr.Instance.Open(EUIPage.UI_CityAddition);
    }

    /// <summary>
    /// 英雄按钮事件
    /// </summary>
    private void BtnEvent_HeroInfo()
    {
        // The hero list opens only for the own profile. This window is hidden rather than closed,
        // and HeroMgr is flagged so it knows it was entered from here.
        if (IsSelfData)
        {
            UIMgr.Instance.Open(EUIPage.UI_HeroList);
            HeroMgr.Instance.IsPlayerInfoIn = true;
            UIMgr.Instance.Hide(EUIPage.UI_PlayerInfo);
        }
    }

    /// <summary>
    /// 墓地按钮事件
    /// </summary>
    private void BtnEvent_GraveInfo()
    {

    }

    /// <summary>
    /// 赠送按钮事件
    /// </summary>
    private void BtnEvent_Gift()
    {

    }

    /// <summary>
    /// 发送邮件按钮事件
    /// </summary>
    private void BtnEvent_SendEmail()
    {
        // The mail window receives the viewed player's ID and name as the recipient.
        Email_User_info email = new Email_User_info(CurSelUserData.UserID, CurSelUserData.UserName, string.Empty, 2);
        UIMgr.Instance.Open(EUIPage.UI_Email_Write, email);
    }

    /// <summary>
    /// 管理按钮事件
    /// </summary>
    private void BtnEvent_MgrInfo()
    {

    }

    /// <summary>
    /// 设置党派内政部分
    /// </summary>
    private void SetRegimePart()
    {
        // Only the own profile shows the regime section. Otherwise RegimePart_Height stays 0, so
        // nothing below is shifted.
        if (IsSelfData)
        {
            RegimePart_Height = 143;

            UIButton btn = null;

            getElement<UILabel>(RegimePart.transform, "Title_Regime/Label").text = I18N.T("player_info_8");      // 党派

            btn = getElement<UIButton>(RegimePart.transform, "btn_RegIn");
            setButtonClickEvent(btn, this, "BtnEvent_RegimeInside");
            var modelstr = I18N.T("player_guide_10");//无
            if (SystemDataMgr.Instance.systemData != null && SystemDataMgr.Instance.systemData.interiorDatas != null)
            {
                // The first entry with system_active == 1 gives the policy name from the
                // "policies" table when its system_id is positive. In every other case the label
                // keeps the "none" text.
                var system = SystemDataMgr.Instance.systemData.interiorDatas.Find(x => x.system_active == 1);
                if (system.system_id > 0)
                {
                    modelstr = I18N.T(ConfigMgr.Instance.getValue(system.system_id, "key_1", "policies"));
                }
            }
            setButtonEnable(btn, string.Format(I18N.T("player_info_9"), modelstr));                                 // 内政{0}

            btn = getElement<UIButton>(RegimePart.transform, "btn_RegWar");
            setButtonClickEvent(btn, this, "BtnEvent_RegimeWar");
            modelstr = I18N.T("player_guide_10");//无
            if (SystemDataMgr.Instance.systemData != null && SystemDataMgr.Instance.systemData.militaryDatas != null)
            {
                var system = SystemDataMgr.Instance.systemData.militaryDatas.Find(x => x.system_active == 1);
                if (system.system_id > 0)
                {
                    modelstr = I18N.T(ConfigMgr.Instance.getValue(system.system_id, "key_1", "policies"));
                }
            }
            setButtonEnable(btn, string.Format(I18N.T("player_info_10"), modelstr));                                // 行军{0}

            RegimePart.SetActive(true);
        }
        else
        {
            RegimePart.SetActive(false);
        }

        RefreshBottomPartPos();
    }

    /// <summary>
    /// 内政按钮事件
    /// </summary>
    private void BtnEvent_RegimeInside()
    {
        // The interior and march buttons both send the same system info request.
        SystemDataMgr.Instance.System_Info_Request(OpenSystemType.System);

    }

    /// <summary>
    /// 行军按钮事件
    /// </summary>
    private void BtnEvent_RegimeWar()
    {
        SystemDataMgr.Instance.System_Info_Request(OpenSystemType.System);
    }

    /// <summary>
    /// 设置城池数据栏
    /// </summary>
    private void SetCityPart()
    {
        getElement<UILabel>(CityPart.transform, "Title_City/Label").text = I18N.T("player_info_11");        // 城池
        
        if (IsSelfData)
        {
            // The own castles are already cached in DataMgr, so they are shown at once. Another
            // player's are requested and arrive through OnSetCityInfo.
            List<UserCastleInfo> castles = DataMgr.Instance.CastlesInfo;
            SetCityInfo(castles);
        }
        else
        {
            ulong userId = (ulong)m_Data;
            // The reply is expected on PLAYER_INFO_CITY_INFO, which is routed into SetCityInfo.
            NetMgr.Instance.UINetCastleMsg.Send_GetCastleInfo_Request(userId, 1);
        }
    }

    private void SetCityInfo(List<UserCastleInfo> Citys)
    {
        // With fewer than two castles the city section is left untouched apart from the bottom
        // section refresh. With two or more, slot CityView_n is filled for castle n-1, so the
        // prefab must contain a slot for every castle in the list.
        if (Citys.Count >= 2)
        {
            CityPart_Height = 295;

            Transform CityView;
            UISprite spr;
            for (int i = 0; i < Citys.Count; i++)
            {
                CityView = getChild(CityPart.transform, string.Format("CityView_{0}", i + 1));

                getElement<UILabel>(CityView, "Name/Label").text = Citys[i].Name;
                getElement<UILabel>(CityView, "Level/Label").text = Citys[i].Level.ToString();
                UILabel lbl = getElement<UILabel>(CityView, "lbl_Pos");
                spr = getElement<UISprite>(CityView, "spr_City");

                spr.spriteName = ConfigMgr.Instance.getValue(Citys[i].Level, "icon", "city_level");

                switch (Citys[i].State)
                {
                    case CastleState.Normal:
                        lbl.text = string.Empty;

                        if (IsSelfData)
                        {                            
                            // Own castles in normal state show their coordinates in the colour
                            // 4485ff, and a click on the castle sprite calls ChangeCity with that
                            // castle.
                            lbl.text = string.Format("[{0}]{1}[-]", "4485ff", UIUsefulTool.FormatKXYPos(Citys[i].KingID, Citys[i].PosX, Citys[i].PosY));

                            EventDelegate ed = new EventDelegate(this, "ChangeCity");
                            ed.parameters[0] = new EventDelegate.Parameter(Citys[i]);
                            getElement<UIButton>(CityView, "spr_City").onClick.Add(ed);
                        }                       
                        break;
                    case CastleState.Dead:
                        lbl.text = UIUsefulTool.AddTextColor(I18N.T("player_info_23"), TextColor.red);

                        spr.GetComponent<UIButton>().isEnabled = false;
                        if (IsSelfData)
                        {
                            // The castle is copied into a per-iteration local, so each lambda
                            // keeps its own castle; its state is checked again at click time.
                            UserCastleInfo city = Citys[i];
                            getElement<UIButton>(CityView, "cityDead").onClick.Add(new EventDelegate(() =>
                            {
                                if (city.State == CastleState.Dead)
                                {
                                    UIMgr.Instance.AddMainUINotify(string.Format(I18N.T("prompt_info_58"), city.Name));
                                }
                            }));
                        }
                        break;
                    case CastleState.Move:
                        lbl.text = UIUsefulTool.AddTextColor(I18N.T("player_info_24"), TextColor.red);
                        // Moving and dead castles disable the sprite button, so ChangeCity cannot
                        // be triggered for them.
                        spr.GetComponent<UIButton>().isEnabled = false;
                        break;
                }

                CityView.gameObject.SetActive(true);
            }

            // The shift is relative to the current position. For example, at y = 0 with the own
            // regime section it moves to -143; for another player RegimePart_Height is 0 and the
            // section stays put.
            CityPart.transform.localPosition = new Vector3(0, CityPart.transform.localPosition.y - RegimePart_Height, 0);
            CityPart.SetActive(true);
        }
        
        // With exactly two castles the third slot stays visible but disabled, showing a red notice
        // with its name and level hidden.
        if (Citys.Count == 2)   // 不够3个隐藏第三个
        {
            getElement<UIButton>(CityPart.transform, "CityView_3/spr_City").isEnabled = false;
            getElement<UILabel>(CityPart.transform, "CityView_3/lbl_Pos").text = string.Format("[{0}]{1}[-]", "FF2200", I18N.T("player_info_25"));

            CityPart.transform.FindChild("CityView_3/Name").gameObject.SetActive(false);
            CityPart.transform.FindChild("CityView_3/Level").gameObject.SetActive(false);
        }

        RefreshBottomPartPos();
    }

    private void OnSetCityInfo(CoreEvent<List<UserCastleInfo>> e)
    {
        SetCityInfo(e.Data);
    }

    /// <summary>
    /// 切换城池按钮事件
    /// </summary>
    /// <param name="city"></param>
    private void ChangeCity(UserCastleInfo city)
    {
        // Selecting the castle that is already current sends no request.
        if (city.GUID == DataMgr.CCastleGuid)
        {
            return;
        }
        NetMgr.Instance.UINetCastleMsg.Send_Switch_City_Request(city.GUID, true, false);
    }

    /// <summary>
    /// 设置道具效果栏
    /// </summary>
    private void SetItemBuffPart()
    {
        if (IsSelfData)
        {
            getElement<UILabel>(ItemPart.transform, "Title_Item/Label").text = I18N.T("player_info_12");     // 道具效果
            // The buff list comes back through PLAYER_INFO_ITEM_BUFF_INFO; only the position is
            // set now.
            NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, 0, 0);

            // Uses the heights known at this point. For an own profile with two or more castles:
            // the current y minus 143 minus 295.
            ItemPart.transform.localPosition = new Vector3(0, ItemPart.transform.localPosition.y - RegimePart_Height - CityPart_Height, 0);
        }
        else
        {
            ItemPart.gameObject.SetActive(false);
        }
    }

    private void OnSetItemBuffInfo(CoreEvent<int> e)
    {
        UIGrid grid = getElement<UIGrid>(ItemPart.transform, "Grid");

        Dictionary<uint, Buffinfo> buffDic = DataMgr.Instance.Cur_City_Buffinfo;
        // An empty table leaves the section as it was and only refreshes the bottom section's
        // position.
        if (buffDic.Count > 0)
        {
            GameObject obj;
            foreach (var buff in buffDic.Values)
            {
                obj = Instantiate(InfoItem) as GameObject;
                // Each buff gets one cloned InfoItem row showing its effect name and remaining
                // time.
                getElement<UILabel>(obj.transform, "lbl_Name").text = string.Format("{0}：", I18N.T(FGetTableValue.Get_Buff_Effect_Str(buff.buff_id, "key_name")));
                getElement<UILabel>(obj.transform, "lbl_Num").text = UIUsefulTool.FormatTimeStr(buff.left_time);
                UIUsefulTool.SetGridChild(obj, grid.transform, true);
            }

            grid.Reposition();

            // The background is sized from the grid's child count, 40 per row plus 60: three rows
            // give 180.
            int height = grid.transform.childCount * 40 + 60;
            getElement<UIWidget>(ItemPart.transform, "Bg").height = height;

            ItemPart.gameObject.SetActive(true);

            // The stored height uses the buff count instead of the grid's child count; with three
            // buffs it is 3 * 40 + 60 = 180.
            ItemPart_Height = buffDic.Count * 40 + 60;
        }

        RefreshBottomPartPos();
    }

    /// <summary>
    /// 刷新底部信息栏位置
    /// </summary>
    private void RefreshBottomPartPos()
    {
        // The bottom section starts at y = 233 and moves down by every height above it. Own
        // profile, two castles, three buffs: 233 - 143 - 295 - 180 = -385.
        BottomPart.transform.localPosition = new Vector3(0, 233 - RegimePart_Height - CityPart_Height - ItemPart_Height, 0);
    }

    /// <summary>
    /// 设置底部信息
    /// </summary>
    private void SetBottomInfo()
    {
        RefreshBottomPartPos();

        BottomPart.SetActive(true);

        // 底部队表读取
        Dictionary<string, Dictionary<string, string>> dic = ConfigMgr.Instance.getTable("player_information");
        // Rows are visited in the dictionary's key order. A new tab starts whenever "type" differs
        // from the previous accepted row, so only consecutive rows of the same type share a tab.
        List<string> keyList = new List<string>(dic.Keys);

        Dictionary<string, string> tmpDic = null;
        string tmpType = string.Empty;
        GameObject tmpObj = null;

        int botY = 0;

        List<int> kno = new List<int>();

        for (int i = 0; i < keyList.Count; i++)
        {
            tmpDic = dic[keyList[i]];

            // Only rows with position "1" appear here. Target "1" is shown to everyone; "2" is
            // skipped unless it is the own profile or both players share a league with ID above 0;
            // "3" is shown only on the own profile.
            if (tmpDic["position"] == "1")  // 可在玩家信息显示
            {
                if (tmpDic["target"] == "1")    // 所有人
                {

                }
                else if (tmpDic["target"] == "2")   // 同盟成员
                {
                    if (CurSelUserData.UserID != DataMgr.Instance.UserData.UserID && (DataMgr.Instance.LeagueData.SelfLeagueID <= 0 || CurSelUserData.LeagueID != DataMgr.Instance.LeagueData.SelfLeagueID))
                        continue;
                }
                else if (tmpDic["target"] == "3")   // 个人
                {
                    if (CurSelUserData.UserID != DataMgr.Instance.UserData.UserID)
                        continue;
                }

                if (tmpType == string.Empty || tmpType != tmpDic["type"])
                {
                    tmpType = tmpDic["type"];

                    if (tmpObj != null)
                    {
                        // Reaching a new type finalises the previous tab, which sizes it and
                        // places it at botY before the next one is created.
                        SetTabObj(tmpObj, ref botY);
                    }

                    tmpObj = Instantiate(TabItem) as GameObject;
                    getElement<UILabel>(tmpObj.transform, "Title_War/Label").text = I18N.T(tmpDic["key_type_name"]);
                }
                if (tmpObj != null)
                {
                    GameObject item = Instantiate(InfoItem) as GameObject;
                    // The row name encodes the table key and value_type as "key_valuetype", which
                    // SetBottomPartInfo parses later to find the value. Keys must be integer
                    // strings for int.Parse below.
                    item.name = string.Format("{0}_{1}", keyList[i], tmpDic["value_type"]);
                    getElement<UILabel>(item.transform, "lbl_Name").text = string.Format("{0}：", I18N.T(tmpDic["key_name"]));

                    UIUsefulTool.SetGridChild(item, getChild(tmpObj.transform, "Grid"), true);
                    kno.Add(int.Parse(keyList[i]));
                }
            }
        }

        // The last tab is never followed by a type change, so it is finalised here.
        if (tmpObj != null)
        {
            SetTabObj(tmpObj, ref botY);
        }

        if(kno.Count > 0)
        {
            // Attribute values for all collected keys are requested for the viewed user. They
            // arrive as PLAYER_INFO_BOTTOM_INFO and are written by SetBottomPartInfo.
            NetMgr.Instance.UINetCastleMsg.Send_Update_Attribute_Request(0u, CurSelUserData.UserID, kno);
        }
    }

    /// <summary>
    /// Sizes a tab to 40 per row plus 65, parents it under BottomPart at y = botY, and lowers botY
    /// by that height. Two tabs of 3 and 2 rows land at 0 and -185, leaving botY at -330.
    /// </summary>
    private void SetTabObj(GameObject tab, ref int botY)
    {
        UIGrid grid = getElement<UIGrid>(tab.transform, "Grid");
        int height = grid.transform.childCount * 40 + 65;

        getElement<UIWidget>(tab.transform, "Bg").height = height;
        grid.Reposition();

        UIUsefulTool.SetGridChild(tab, BottomPart.transform, 1, new Vector3(0, botY), true);

        botY -= height;
    }

    /// <summary>
    /// 设置底部属性数值
    /// </summary>
    private void SetBottomPartInfo(CoreEvent<Dictionary<int, attr_info>> e)
    {
        Dictionary<int, attr_info> dic = e.Data;

        if (dic != null)
        {
            Transform grid;
            Transform item;
            string name;
            int type = 0;
            // Walks every tab under BottomPart and every row in its Grid. Each row name must start
            // with an integer key followed by '_'.
            for (int gidx = 0; gidx < BottomPart.transform.childCount; gidx++)
            {
                grid = BottomPart.transform.GetChild(gidx).FindChild("Grid");
                for (int idx = 0; idx < grid.childCount; idx++)
                {
                    item = grid.GetChild(idx);
                    name = item.name;

                    // For a row named "1005_2#3" the key is 1005, the value selector is "2"
                    // (int64value) and the display type is 3.
                    int key = int.Parse(name.Substring(0, name.IndexOf('_')));

                    if (dic.ContainsKey(key))
                    {
                        type = 0;
                        name = name.Substring(name.IndexOf('_') + 1);

                        // An optional "#n" suffix selects the display type; without it the type
                        // stays 0.
                        if (name.Contains("#"))
                        {
                            type = int.Parse(name.Substring(name.IndexOf('#') + 1));
                            name = name.Substring(0, name.IndexOf('#'));
                        }

                        // The selectors "1" to "4" choose the int32, int64, float or string field
                        // of attr_info.
                        switch (name)
                        {
                            case "1":
                                name = dic[key].int32value.ToString();
                                break;
                            case "2":
                                name = dic[key].int64value.ToString();
                                break;
                            case "3":
                                name = dic[key].floatvalue.ToString();
                                break;
                            case "4":
                                name = dic[key].stringvalue;
                                break;
                        }

                        // The chosen value must be a numeric string, or decimal.Parse throws.
                        decimal baseValue = decimal.Parse(name, System.Globalization.NumberStyles.Float);
                        // Type 0 shows the raw number; type 1 appends "%"; a higher type n shows
                        // value / 100 * (n - 1) with "%". A value of 250 with type 3 gives 250 /
                        // 100 * 2 = 5, shown as "5%".
                        if (type < 1)
                            name = baseValue.ToString();
                        else if (type == 1)
                            name = string.Format("{0}%", baseValue);
                        else if (type > 1)
                            name = string.Format("{0}%", (float)baseValue / 100f * (type - 1));

                        int tmpValue;
                        // Only whole numbers without "%" parse here, so 12345 becomes "12,345"
                        // while "5%" or "1.5" are left as they are.
                        if (int.TryParse(name, out tmpValue))
                            name = string.Format("{0:N0}", tmpValue);

                        getElement<UILabel>(item, "lbl_Num").text = name;
                    }
                }
            }
        }
    }

	#endregion
}
