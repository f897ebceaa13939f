/*
 * Shows one alliance rally: sponsor, target, troops gathered against the allowed total, a
 * countdown, and 21 rows each holding a member's march or a join button. The page data must be a
 * BattleMassMessage; fillContent runs OnInit to bind buttons and texts, then ShowMassInfo, which
 * fills the header, starts the countdown and builds the rows in CreatMassItem. LaunchBattleMess
 * events replace the message, and UpdateMarch fills free rows with new members, using massitemList
 * and itemList to tell taken rows from free ones. Only the sponsor can start the attack early or
 * dissolve; sharing posts a JSON flag to alliance chat.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using System;

public class UIBattleMass : UIBase
{
    #region 界面控件
    private readonly string UIAssetName = "Alliance_expeditionUI";
    /// <summary>
    /// Number of rows built; rows past the current march count become join slots.
    /// </summary>
    const int MassPit = 21;
    UIButton close;
    UILabel goldLabel;
    GameObject item;
    UITable grid;

    UIButton attack;
    UIButton goAttack;
    UIButton dissolve;
    UIButton share;
    #endregion

    /// <summary>
    /// Maps each member's user id to the row showing that member's march, so UpdateMarch can skip
    /// members already shown.
    /// </summary>
    Dictionary<ulong, Transform> massitemList;
    GameObject armsItem;
    /// <summary>
    /// Every row in creation order; UpdateMarch picks the next free row from here by index.
    /// </summary>
    List<Transform> itemList;
    /// <summary>
    /// Latest rally data; the click delegates read this field, so they see any update made by
    /// UpdateMarch.
    /// </summary>
    BattleMassMessage massMessage;
    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
    }

    protected override void onLoadRes(List<GameObject> gos)
    {
        base.onLoadRes(gos);
    }

    protected override void addEventListener()
    {
        EventMgr.Instance.AddEventListener<BattleMassMessage>(ECoreEventType.LaunchBattleMess, UpdateMarch);
        EventMgr.Instance.AddEventListener<ChatSytemData.ChatRequestDetails>(ECoreEventType.Chat_Request_Response, OnSendChat);
        EventSysteam.UpdateUserGold += ShowGold;
    }

    protected override void fillContent()
    {
        OnInit();
        ShowMassInfo();
    }

    protected override void handleLanguage() { }

    protected override void removeEventListener()
    {
        EventMgr.Instance.RemoveEventListener<BattleMassMessage>(ECoreEventType.LaunchBattleMess, UpdateMarch);
        EventMgr.Instance.RemoveEventListener<ChatSytemData.ChatRequestDetails>(ECoreEventType.Chat_Request_Response, OnSendChat);
        EventSysteam.UpdateUserGold -= ShowGold;
    }

    protected override void afterFillContent() { }
    public override void ClickReturnBack()
    {
        if (!IsMax()) return;
        // The shared joined-rally data is replaced with an empty one before closing, as the close
        // button also does.
        BattleMassDataMgr.Instance.ItemBattleMass = new JoinBattleMass();
        Close();
    }

    void OnSendChat(CoreEvent<ChatSytemData.ChatRequestDetails> arg)
    {
        UIMgr.Instance.AddMainUINotify(I18N.T("mail_22"));
    }

    void OnInit() 
    {
        massitemList = new Dictionary<ulong, Transform>();
        itemList = new List<Transform>();
        massMessage = m_Data as BattleMassMessage;

        close = getElement<UIButton>("Top_title/Btn_Return");
        goldLabel = getElement<UILabel>("Top_title/Btn_Charge/Label");
        item = getElement<Transform>("Item").gameObject;
        grid = getElement<UITable>("Drag_panel/Grid");

        attack = getElement<UIButton>("Top_info/Info/Btn_attack");
        goAttack = getElement<UIButton>("Top_info/Info/Btn_go");
        dissolve = getElement<UIButton>("Bottom_Btn/Btn_dissolution");
        share = getElement<UIButton>("Bottom_Btn/Btn_share");

        setButtonClickEvent(share, this, "ClickBtnShare");
        close.onClick.Add(new EventDelegate(delegate() 
        {
            BattleMassDataMgr.Instance.ItemBattleMass = new JoinBattleMass();
			Close();
        }));

        ShowKey();

        // Attack and dissolve are enabled only for the sponsor, and their clicks repeat the check
        // and show a notice to anyone else.
        attack.isEnabled = massMessage.massRoleInfo.userId == DataMgr.Instance.UserData.UserID;
        attack.onClick.Add(new EventDelegate(delegate ()
        {
            if (massMessage.massRoleInfo.userId != DataMgr.Instance.UserData.UserID)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_6"));
                return;
            }
            // MassItemType is set before the user item page opens with the same rally message.
            BattleMassDataMgr.Instance.MassItemType = MassItemType.AdvanceAttack;
            UIMgr.Instance.Open(EUIPage.UI_Battle_Mass_User_Item, massMessage);
        }));

        goAttack.onClick.Add(new EventDelegate(delegate ()
        {
            int kingdomId = massMessage.massRoleInfo.kingdom;
            int gridX = massMessage.massRoleInfo.gridX;
            int gridY = massMessage.massRoleInfo.gridY;

            // Moves the map to the sponsor's kingdom and grid position, then closes this page and
            // the alliance war page.
            UnityEngineExtends.Click_Btn_GotoTar((uint)kingdomId, gridX, gridY, true);

            Close();
            UIMgr.Instance.Close(EUIPage.UI_Alliance_war);
        }));

        dissolve.isEnabled = massMessage.massRoleInfo.userId == DataMgr.Instance.UserData.UserID;
        dissolve.onClick.Add(new EventDelegate(delegate ()
        {
            if (massMessage.massRoleInfo.userId != DataMgr.Instance.UserData.UserID)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_7"));
                return;
            }
            UIMgr.Instance.PopupDialog(DissolveMas, I18N.T("mass_43"), I18N.T("research_17"), I18N.T("research_16"), I18N.T("mass_44"));
        }));

        // ShowGold ignores its parameter, so 0 only fills the label once with the current gold.
        ShowGold(0);
    }

    void ClickBtnShare()
    {
        if (massMessage == null)
        {
            Log.ETag("mass", "盟战信息为空");
            return;
        }

        ChatSytemData.ChatFlag flag = new ChatSytemData.ChatFlag();
        flag.flagType = ChatFlagType.ShareMass;
        flag.arg = massMessage.massId;
        // Flag content joins the formatted remaining time and a second text with '^'; the custom
        // content names the target city.
        flag.flagContent = string.Format("{0}^{1}", string.Format(I18N.T("chat_share_01"), UIUsefulTool.FormatTimeStr(massMessage.leftTimer)), I18N.T("chat_share_03"));
        flag.customContent = string.Format(I18N.T("chat_share_04") + "{0}", massMessage.beMassRoleInfo.cityName);
        // Nothing is sent when the chat send condition fails.
        if (!ChatSytemData.Instance.CheckSendCondition())
            return;
        // Two fixed markup fragments are removed from the flag content before it is packed into
        // JSON.
        flag.flagContent = flag.flagContent.Replace("[0a28b6][u]", string.Empty).Replace("[-][-]", string.Empty);
        ChatSytemData.ChatRequestDetails detail = new ChatSytemData.ChatRequestDetails();
        detail.chatContent = GetJson(flag);
        detail.chatType = ChatMessageType.Alliance;
        detail.index = ChatSytemData.Instance.Index;
        detail.role_name = string.Empty;
        // The request goes to alliance chat; OnSendChat shows its notice once a
        // Chat_Request_Response event arrives.
        ChatSytemData.Instance.Send_Chat_Request(detail);
    }

    void ShowGold(int gold)
    {
        goldLabel.text = string.Format("{0:N0}", DataMgr.Instance.UserData.Gold);
    }

    string GetJson(ChatSytemData.ChatFlag chatFlag)
    {
        JsonData jdshare = new JsonData();
        jdshare["flagType"] = (int)chatFlag.flagType;
        // Only a position share adds a K/X/Y object, which needs arg to hold a SharePosition; for
        // this page's ShareMass flags arg is the rally id.
        if (chatFlag.flagType == ChatFlagType.SharePosition)
        {
            JsonData jdPosition = new JsonData();
            ChatSytemData.SharePosition sharePosition = (ChatSytemData.SharePosition)chatFlag.arg;
            jdPosition["K"] = (long)sharePosition.king;
            jdPosition["X"] = sharePosition.x;
            jdPosition["Y"] = sharePosition.y;
            jdshare["position"] = jdPosition;
        }
        // Appending an empty string turns arg into its string form, so the rally id travels as
        // text.
        jdshare["warWoldId"] = chatFlag.arg + string.Empty;
        jdshare["flagContent"] = chatFlag.flagContent;
        jdshare["customContent"] = chatFlag.customContent;
        return jdshare.ToJson();
    }
    void DissolveMas(int ret)
    {
        // Only a dialog result of 1 sends the dissolve request for this rally.
        if (ret == 1)
            BattleMassDataMgr.Instance.Send_Mass_Operation_Request(MassOperationType.DissolveMass, (uint)massMessage.massId);
    }

    void ShowKey() 
    {
        // Texts on the Item template are set here, before CreatMassItem clones it, so every row
        // inherits them; ShowKey must run first.
        UILabel itemKey = getElement<UILabel>("Top_title/Bg/lbl_Title");
        itemKey.text = I18N.T("mass_13");

        itemKey = getElement<UILabel>("Top_info/Info/Top/Lbl_Assembly");
        itemKey.text = I18N.T("mass_14");

        itemKey = getElement<UILabel>("Top_info/Info/Lbl_target");
        itemKey.text = I18N.T("mass_15");

        itemKey = getElement<UILabel>("Top_info/Info/Lbl_city");
        itemKey.text = I18N.T("mass_16");

        itemKey = getElement<UILabel>("Top_info/Info/Btn_attack/Lbl");
        itemKey.text = I18N.T("mass_18");

        itemKey = getElement<UILabel>("Top_info/Info/Btn_go/Lbl");
        itemKey.text = I18N.T("mass_19");

        itemKey = getElement<UILabel>("Item/Btn_join/Lbl_join");
        itemKey.text = I18N.T("mass_27");

        itemKey = getElement<UILabel>("Bottom_Btn/Btn_dissolution/Lbl_War");
        itemKey.text = I18N.T("mass_28");

        itemKey = getElement<UILabel>("Item/massInfo/tools/Lbl_coordinate");
        itemKey.text = I18N.T("mass_24");

        itemKey = getElement<UILabel>("Mid_title/Lbl_Field");
        itemKey.text = I18N.T("mass_20");

        itemKey = getElement<UILabel>("Mid_title/Lbl_Member");
        itemKey.text = I18N.T("mass_21");

        itemKey = getElement<UILabel>("Mid_title/Lbl_State");
        itemKey.text = I18N.T("mass_22");

        itemKey = getElement<UILabel>("Bottom_Btn/Btn_share/Lbl_War");
        itemKey.text = I18N.T("mass_48");
    }

    void ShowMassInfo()
    {
        UISlider massBar = getElement<UISlider>("Top_info/Info/Bar_right/Bar_right");
        UILabel massSponsor = getElement<UILabel>("Top_info/Info/Top/Lbl_name");
        massSponsor.text = massMessage.massRoleInfo.name;
        massSponsor = getElement<UILabel>("Top_info/Info/Lbl_targetName");
        // The target name gets its alliance flag in parentheses when one exists, e.g. flag ABC and
        // name Foo give "(ABC)Foo".
        massSponsor.text = string.Format("{0}{1}", !string.IsNullOrEmpty(massMessage.beMassRoleInfo.leagueFlag)? string.Format("({0})", massMessage.beMassRoleInfo.leagueFlag) : string.Empty, massMessage.beMassRoleInfo.name);
        massSponsor = getElement<UILabel>("Top_info/Info/Lbl_cityname");
        massSponsor.text = massMessage.beMassRoleInfo.cityName;
        massSponsor = getElement<UILabel>("Top_info/Info/Lbl_coordinate");
        massSponsor.text = string.Format("[u]K:{0}X:{1}Y:{2}[/u]", massMessage.beMassRoleInfo.kingdom, massMessage.beMassRoleInfo.gridX, massMessage.beMassRoleInfo.gridY);
        // Clicking the underlined coordinates moves the map to the target and closes this page and
        // the alliance war page.
        UIEventListener.Get(massSponsor.gameObject).onClick = delegate(GameObject go)
        {
            int kingdomId = massMessage.beMassRoleInfo.kingdom;
            int gridX = massMessage.beMassRoleInfo.gridX;
            int gridY = massMessage.beMassRoleInfo.gridY;

            UnityEngineExtends.Click_Btn_GotoTar((uint)kingdomId, gridX, gridY, true);
            Close();
            UIMgr.Instance.Close(EUIPage.UI_Alliance_war);
        };
        massSponsor = getElement<UILabel>("Top_info/Info/Bar_left/Lbl_num");
        massSponsor.text = string.Format("{0:N0}/{1:N0}", massMessage.currentArms, massMessage.armsAllow);

        massSponsor = getElement<UILabel>("Top_info/Info/Bar_right/Lbl_num");
        // The bar starts at the elapsed share of the gather time, e.g. total 300 and left 120 give
        // 0.6, then tweens to 1 over the remaining seconds.
        massBar.value = (massMessage.totalTimer - massMessage.leftTimer) * 1f / massMessage.totalTimer;
        DOTween.To(() => massBar.value, x => massBar.value = x, 1f, massMessage.leftTimer);
		// The countdown state is stored on BattleMassDataMgr, and the timer below keeps its
		// leftTimer in step.
		BattleMassDataMgr.Instance.JoinBattleMassTimer = new JoinBattleMassTimer() { leftTimer = massMessage.leftTimer, totalTimer = massMessage.totalTimer };

        // Each timer call shows the time left, decrements it and writes it back; the timer ends at
        // zero or once the label compares as null, which Unity also reports for a destroyed
        // object. massSponsor must not be reassigned after this point, because the delegate reads
        // that variable.
        int marchTime = massMessage.leftTimer;
        TimerMgr.Instance.AddTimer(delegate
        {
            if (marchTime <= 0 || massSponsor == null)
            {
                return false;
            }
            massSponsor.text = UIUsefulTool.FormatTimeStr(marchTime);
            marchTime--;
			BattleMassDataMgr.Instance.JoinBattleMassTimer.leftTimer = marchTime;
            return true;
        }, 0f, 1, 0f);
        CreatMassItem();
    }

    void CreatMassItem()
    {
        // Rows with i below the march count show that member in list order; e.g. three marches
        // fill rows 0-2 with order 1-3, and rows 3-20 get join buttons.
        for (int i = 0; i < MassPit; i++)
        {
            GameObject itemObj = GameObject.Instantiate(item) as GameObject;
            if (itemObj == null) return;

            Transform massInfo = itemObj.transform.Find("massInfo");
            UIButton join = getElement<UIButton>(itemObj.transform, "Btn_join");
            if (massMessage.massMarch == null || i >= massMessage.massMarch.Count)
            {
                massInfo.gameObject.SetActive(false);
                join.gameObject.SetActive(true);
                join.onClick.Add(new EventDelegate(delegate() 
                {
                    // Joining is refused when the player already has a march in the rally or the
                    // gathered troops have reached the allowed total.
                    if (massMessage.massMarch != null && massMessage.massMarch.FindIndex(x => x.UserID == DataMgr.Instance.UserData.UserID) >= 0)
                    {
                        UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_8"));
                        return;
                    }

                    if (massMessage.currentArms >= massMessage.armsAllow)
                    {
                        UIMgr.Instance.AddMainUINotify(I18N.T("mass_46"));
                        return;
                    }

					march_pre_info info = new march_pre_info();
					info.m_type = march_Type.march_massing_go;
					// The march may carry at most the remaining capacity, e.g. 50,000 allowed with
					// 32,000 gathered leaves 18,000, and heads for the sponsor's position.
					info.m_Count = massMessage.armsAllow - massMessage.currentArms;
					info.KindomId = (uint)massMessage.massRoleInfo.kingdom;
					info.Pos_X = massMessage.massRoleInfo.gridX;
					info.Pos_Y = massMessage.massRoleInfo.gridY;
					NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, 0, 1);
					// A buff info request goes out first; then a full march queue shows a notice
					// instead of the march preparation page.
					if (DataMgr.Instance.GetCurCastleInfo().GetTimeQueue(TimeQueueType.March).HasOverMaxNum())
					{
						UIMgr.Instance.PopupDialog(null, I18N.T("alliance_administration_11_1"), I18N.T("research_16"), I18N.T("prompt_info_60"));
					}
					else
					{
						UIMgr.Instance.Open(EUIPage.UI_marchPrepare, info);
					}
                }));
            }
            else 
            {
                massInfo.gameObject.SetActive(true);
                join.gameObject.SetActive(false);
                ShowMarch(massMessage.massMarch[i], massInfo, i + 1);
                // Registering the member id here lets UpdateMarch skip members already shown.
                massitemList[massMessage.massMarch[i].UserID] = itemObj.transform;
            }

            Transform split = getElement<Transform>(itemObj.transform, "Split");
            split.gameObject.SetActive(false);
            // itemList keeps row order equal to slot order, which UpdateMarch relies on when it
            // takes the row at index joinIndex.
            itemList.Add(itemObj.transform);
            itemObj.transform.SetParent(grid.transform, false);
        }
        grid.Reposition();
    }

    void ShowMarch(marchinfo march, Transform massInfo, int order)
    {
        UILabel orderLabel = getElement<UILabel>(massInfo, "Lbl_order");
        orderLabel.text = order.ToString();

        orderLabel = getElement<UILabel>(massInfo, "Lbl_name");
        orderLabel.text = string.Format("({0}){1}", DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueTag, march.UserName);

        orderLabel = getElement<UILabel>(massInfo, "Lbl_Dispatch");
        order = 0;
        // Dispatched troops are the sum of ACount over the march's army entries, and order is
        // reused to hold that total.
        for (int i = 0; i < march.Alist.Count; i++) { order += march.Alist[i].ACount; }
        orderLabel.text = string.Format("{1}:{0}", order, I18N.T("mass_23"));

        Transform tools = getElement<Transform>(massInfo, "tools");
        UISlider barSlider = getElement<UISlider>(massInfo, "Bar_right");
        tools.gameObject.SetActive(false);
        barSlider.gameObject.SetActive(false);

        UIToggle openToggle = getElement<UIToggle>(tools, "Btn_Open");
        // EventDelegate calls LookMarch by name, and the three parameters are filled in the order
        // of its signature: row info, toggle, army list.
        EventDelegate ed = new EventDelegate(this, "LookMarch");
        ed.parameters[0] = new EventDelegate.Parameter(massInfo);
        ed.parameters[1] = new EventDelegate.Parameter(openToggle);
        ed.parameters[2] = new EventDelegate.Parameter(march.Alist);
        openToggle.onChange.Add(ed);

        // Clicking anywhere on the row flips the toggle, which fires LookMarch through onChange.
        UIEventListener.Get(massInfo.parent.gameObject).onClick = delegate (GameObject go)
        {
            openToggle.value = !openToggle.value;
        };

        // A march already staying at the rally shows the expand tools at once; a moving march
        // first shows a progress bar and countdown.
        if (march.MType == march_Type.march_massing_stay)
        {
            tools.gameObject.SetActive(true);
            return;
        }
        barSlider.gameObject.SetActive(true);
        orderLabel = getElement<UILabel>(barSlider.transform, "Lbl_num");
        barSlider.value = (march.total_time - march.left_time) * 1f / march.total_time;
        DOTween.To(() => barSlider.value, x => barSlider.value = x, 1f, march.left_time);

        int marchTime = march.left_time;
        // Counts down once per call; at zero, if the label still exists, the bar is swapped for
        // the expand tools.
        TimerMgr.Instance.AddTimer(delegate
        {
            if (marchTime <= 0 || orderLabel == null)
            {
				if (orderLabel != null)
				{
					tools.gameObject.SetActive(true);
					barSlider.gameObject.SetActive(false);
				}
                return false;
            }
            orderLabel.text = UIUsefulTool.FormatTimeStr(marchTime);
            marchTime--;
            return true;
        }, 0f, 1, 0f);
    }

    void LookMarch(Transform items, UIToggle open ,List<Army_Info> alist)
    {
        UITable armsTable = getElement<UITable>(items, "armsTable");
        Transform split = getElement<Transform>(items.parent, "Split");
        UIWidget massWidget = items.parent.GetComponent<UIWidget>();
        // Opening clones one line per army entry; the row's bottom anchor ends on the last clone,
        // offset by -40 per entry, e.g. three entries give -120.
        if (open.value)
        {
            split.gameObject.SetActive(true);
            // armsItem is the row's arms template, kept in a field and replaced on each open.
            armsItem = getElement<Transform>(items, "arms").gameObject;
            if (alist != null)
            {
                for (int i = 0; i < alist.Count; i++)
                {
                    GameObject arms = GameObject.Instantiate(armsItem) as GameObject;
                    UILabel armsName = getElement<UILabel>(arms.transform, "Lbl_arms");
                    armsName.text = I18N.T(ConfigMgr.Instance.getValue(alist[i].AID, "key_name", "fight_arms"));
                    armsName = getElement<UILabel>(arms.transform, "Lbl_num");
                    armsName.text = alist[i].ACount.ToString();
                    arms.SetActive(true);
                    arms.transform.SetParent(armsTable.transform, false);

                    massWidget.bottomAnchor.target = arms.transform;
                }
                massWidget.bottomAnchor.absolute = -40 * alist.Count;
            }
            open.transform.localRotation = Quaternion.identity;
        }
        else 
        {
            // Closing removes the cloned lines, anchors the row back to its split at -8 and turns
            // the arrow 90 degrees.
            armsTable.transform.RemoveAllChild();
            massWidget.bottomAnchor.target = split;
            massWidget.bottomAnchor.absolute = -8;
            open.transform.localRotation = Quaternion.Euler(0, 0, 90);
            split.gameObject.SetActive(false);
        }
		// Anchors update before the arms table and then the outer grid reposition, so rows below
		// move to fit the new height.
		massWidget.UpdateAnchors();
        armsTable.Reposition();
        grid.Reposition();
    }

    void UpdateMarch(CoreEvent<BattleMassMessage> data) 
    {
        // A null message is ignored, and the current data stays.
        if (data.Data == null)
        {
            return;
        }
        massMessage = data.Data;
        UILabel joinArms = getElement<UILabel>("Top_info/Info/Bar_left/Lbl_num");
        joinArms.text = string.Format("{0:N0}/{1:N0}", massMessage.currentArms, massMessage.armsAllow);
        // Free rows start right after the registered ones; e.g. with 3 registered, a new member
        // goes to row 3 with order 4.
        int joinIndex = massitemList.Count;
        for (int i = 0; i < massMessage.massMarch.Count; i++)
        {
            // Members already shown and the sponsor are skipped; rows of members who have left the
            // list stay as they are.
            if (!massitemList.ContainsKey(massMessage.massMarch[i].UserID) && massMessage.massMarch[i].UserID != massMessage.massRoleInfo.userId)
            {
                Transform itemObj = itemList[joinIndex];
                Transform massInfo = itemObj.transform.Find("massInfo");
                UIButton join = getElement<UIButton>(itemObj.transform, "Btn_join");

                massInfo.gameObject.SetActive(true);
                join.gameObject.SetActive(false);
                ShowMarch(massMessage.massMarch[i], massInfo, joinIndex + 1);
                massitemList[massMessage.massMarch[i].UserID] = itemObj;
                joinIndex++;
            }
        }
    }
}
