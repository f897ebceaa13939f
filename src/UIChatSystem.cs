/*
 * Shows the chat window for the kingdom and alliance channels, turning
 * ChatSytemData.Instance.ChatMessageList into chat bubbles cloned from two template objects, one
 * for the current user's messages and one for everyone else's. Open creates the shared
 * dictionaries and loads the asset, fillContent looks up the widgets and binds their events, and
 * checking a channel toggle rebuilds the bubble list for that channel. Bubbles sent by the current
 * user are tracked by chat_index in prefabDictionary, so later send results and removal events can
 * update or destroy them. Tapping a bubble moves one shared tools popup (copy, email, shield,
 * translate) over it and records selectBubble and selectChar, which the popup handlers read until
 * OnCloseTools resets them. Layout depends on deferred timers that call gridTable.Reposition after
 * NGUI has resized the new widgets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using LitJson;
using UnityEngine;

/// <summary>
/// 聊天系统界面
/// </summary>
public class UIChatSystem : UIBase
{
	#region UI预制名
	
	/// <summary>
	/// Passed with the bundle name "ui.ab" to AssetsMgr in Open.
	/// </summary>
	private readonly string UIAssetName = "chatUI";
	
	#endregion
	
	#region UI对象，脚本控件
	
	/// <summary>
	/// Template cloned by CreateChatPrefab when a message's role_id equals the current user's
	/// UserID.
	/// </summary>
	private GameObject myChatPrefab;

	/// <summary>
	/// Template cloned for messages from any other role_id.
	/// </summary>
	private GameObject otherRoleChatPrefab;
	
	/// <summary>
	/// The one tools popup shared by all bubbles, moved under closeTools while open and returned
	/// under tools by OnCloseTools.
	/// </summary>
	private GameObject chatTools;

	private UIScrollView chatScrollView;

	private UIInput chatInput;

	private UIButton sendChatInfo;

	private UIButton friendButton;

	private UIButton closeButton;
	
	private UILabel titleLabel;

	//王国，联盟 切换按钮
	private UIToggle kingdomButton;

	private UIToggle allianceButton;

	/// <summary>
	/// Sorting is set to None in OnInit, so Reposition keeps the transform child order that
	/// CommonUseInfo sets.
	/// </summary>
	private UITable gridTable;

	private ChatLabel chatLabel;

	/// <summary>
	/// Passed to ShowEmotionLabel by both the input label and every bubble label.
	/// </summary>
	public GameObject face;
	
	private Transform chatPrefabLit;

	/// <summary>
	/// Shown while GetHistoryChatDetails rebuilds the grid, then hidden by its 0.2 s timer.
	/// </summary>
	private Transform chatMask;
	
	#endregion

	#region 跨方法层级的变量

	private enum ChatPrefabType
	{
		My = 0,
		Other
	}

	/// <summary>
	/// Maps chat_index to bubble transforms, and each value is a list so one index can hold several
	/// bubbles. Only OnInitMyChatPrefab adds entries, so only the current user's bubbles appear
	/// here. CreateSendChatResult uses a hit to update a bubble instead of creating one, and
	/// RemoveChatPrefab destroys the listed ones.
	/// </summary>
	private Dictionary<ulong, List<Transform>> prefabDictionary = null;

	/// <summary>
	/// Set false while the tools popup is open and true again by OnCloseTools. While it is false,
	/// OnUpChatInfo skips its deferred Reposition and GetHistoryChatDetails skips its immediate
	/// one.
	/// </summary>
	private bool updateChat;

	/// <summary>
	/// Container for the open popup; its "close" child calls OnCloseTools.
	/// </summary>
	private Transform closeTools;

	private Transform tools;

	/// <summary>
	/// Message of the bubble tapped last; read by the popup buttons and replaced with a new empty
	/// instance by OnCloseTools.
	/// </summary>
	private ChatSytemData.ChatMessageDetails selectBubble;

	/// <summary>
	/// Transform of the tapped bubble, captured by the translate handler so the asynchronous result
	/// can still find it.
	/// </summary>
	private Transform selectChar;

	private UIButton copyButton;

	private UIButton email;

	private UIButton shield;

	private UIButton translate;

	private UILabel translateLabel;

	/// <summary>
	/// chat_index to parsed share flag, filled in DisposeChatInfo. A key here marks a bubble as a
	/// share: copy is disabled, a tap on its link runs OnFlagParse, and translation uses
	/// flagContent instead of the raw JSON.
	/// </summary>
	private Dictionary<ulong, ChatSytemData.ChatFlag> shareDictionary;

	/// <summary>
	/// Rebuilt from a bubble's message when its "defeat" button is pressed, and sent by
	/// OnAgainSendMesg.
	/// </summary>
	private ChatSytemData.ChatRequestDetails anewDetails;
	
	/// <summary>
	/// Cover over the input field. Its first child and that child's first child are shown by the
	/// confirm dialog, and ClickReturnBack hides the inner one first.
	/// </summary>
	private Transform mask;

	private UILabel shieldLabel;

	private Transform emojiTransform;

	private Transform openEmoji;

	private Transform closeEmoji;

	private UITable emojiTable;

	/// <summary>
	/// Id of the pending translation timeout timer, or -1 when there is none.
	/// </summary>
	private int translateTimer = -1;

	#endregion
	
	public override void Open(UIData uidata, object data = null)
	{

		// Both dictionaries must exist before base.Open and the asset load, because the event
		// handlers and bubble builders read them.
		prefabDictionary = new Dictionary<ulong, List<Transform>>();
		shareDictionary = new Dictionary<ulong, ChatSytemData.ChatFlag>();

		updateChat = true;

		base.Open(uidata, data);

		// The asset arrives asynchronously through the onLoadRes callback.
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
	}

	protected override void onLoadRes(List<GameObject> gos)
	{
		base.onLoadRes(gos);
	}

	protected override void addEventListener()
	{
		// These three subscriptions are mirrored in removeEventListener, which also drops the
		// Role_Rename handler added in BindComponentEvent.
		EventMgr.Instance.AddEventListener<ChatSytemData.ChatRequestDetails>((int) ECoreEventType.UPDATE_CHATINFO,
		                                                                       SendChatResult);
		EventMgr.Instance.AddEventListener<List<ChatSytemData.ChatMessageDetails>>(
			(int) ECoreEventType.UPDATE_FRIENDSEXCHANGEDATA, OnUpChatInfo);
		EventMgr.Instance.AddEventListener<List<ChatSytemData.ChatMessageDetails>>((int) ECoreEventType.REMOVE_CHATINFO,
		                                                                            RemoveChatPrefab);
	}

	protected override void fillContent()
	{
		// OnInit must run first because both binding methods read the widget fields it assigns.
		OnInit();

		BindComponentEvent();

		BindToolsEvent();

		// When data was passed to Open, the inner mask panels open at once, the same result as
		// confirming the dialog in the mask click handler.
		if (m_Data != null)
		{
			mask.GetChild(0).gameObject.SetActive(true);
			mask.GetChild(0).GetChild(0).gameObject.SetActive(true);
		}
	}

	protected override void handleLanguage()
	{
	}

	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<ChatSytemData.ChatRequestDetails>(
			(int) ECoreEventType.UPDATE_CHATINFO, SendChatResult);
		EventMgr.Instance.RemoveEventListener<List<ChatSytemData.ChatMessageDetails>>(
			(int) ECoreEventType.UPDATE_FRIENDSEXCHANGEDATA, OnUpChatInfo);
		EventMgr.Instance.RemoveEventListener<List<ChatSytemData.ChatMessageDetails>>(
			(int) ECoreEventType.REMOVE_CHATINFO, RemoveChatPrefab);
		EventSysteam.Role_Rename -= CloseMask;
	}

	protected override void afterFillContent()
	{
		
	}

	public override void ClickReturnBack()
	{
		// Back first closes the inner mask panel if it is visible, and closes the window only on a
		// second press.
		if (mask && mask.GetChild(0).GetChild(0).gameObject.activeInHierarchy)
		{
			mask.GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			prefabDictionary.Clear();
			Close();
		}
	}

	public override void Dispose()
	{
		base.Dispose();
	}

	/// <summary>
	/// Widget paths are resolved from the UI root, except chatLabel and the grid, which are looked
	/// up under the input and the scroll view.
	/// </summary>
	private void OnInit()
	{
		closeButton = getElement<UIButton>("Top/btn_Close");
		friendButton = getElement<UIButton>("Top/btn_friend");
		titleLabel = getElement<UILabel>("Top/lbl_Title");
		allianceButton = getElement<UIToggle>("Upper/btn_Magic");
		kingdomButton = getElement<UIToggle>("Upper/btn_Bar");
		myChatPrefab = getElement<Transform>("tools/Info").gameObject;
		otherRoleChatPrefab = getElement<Transform>("tools/otherInfo").gameObject;
		chatScrollView = getElement<UIScrollView>("Mid/DragPanel/Panel");
		chatInput = getElement<UIInput>("Bottom/emoji/ExtInput/Input");
		chatTools = getElement<Transform>("tools/toolsTips").gameObject;
		chatLabel = getElement<ChatLabel>(chatInput.transform, "Label_bg");
		sendChatInfo = getElement<UIButton>("Bottom/emoji/Btn_HelpAll");
		gridTable = getElement<UITable>(chatScrollView.transform, "Grid");
		gridTable.sorting = UITable.Sorting.None;
		face = getElement<Transform>("tools/face").gameObject;
		chatPrefabLit = getElement<Transform>("tools/chatList");
		chatMask = getElement<Transform>("Mid/DragPanel/mask");
		closeTools = getElement<Transform>("closeTools");
		tools = getElement<Transform>("tools");
		mask = getElement<Transform>("Bottom/emoji/ExtInput/mask");
		emojiTransform = getElement<Transform>("Bottom/emoji");
		openEmoji = getElement<Transform>("Bottom/emoji/ExtInput/Btn_icon");
		closeEmoji = getElement<Transform>("Bottom/emoji/close");
		emojiTable = getElement<UITable>("Bottom/emoji/emoji/Panel/Grid");
		// The tools container starts hidden until a bubble is tapped.
		closeTools.gameObject.SetActive(false);
		chatPrefabLit.gameObject.SetActive(true);
		ShowKey();
	}

	/// <summary>
	/// 加载多语言
	/// </summary>
	private void ShowKey()
	{
		// Both the normal and the highLight label of each toggle get the same key, so the caption
		// stays the same when the toggle is checked. shieldLabel is only fetched here;
		// BindChatEvent sets its text on each tap.
		titleLabel.text = I18N.T("chat_5");

		chatLabel.text = I18N.T("chat_8");

		//王国
		UILabel lableOne = getElement<UILabel>("Upper/btn_Bar/Label");
		lableOne.text = I18N.T("chat_6");

		lableOne = getElement<UILabel>("Upper/btn_Bar/highLight/Label");
		lableOne.text = I18N.T("chat_6");

		//联盟
		lableOne = getElement<UILabel>("Upper/btn_Magic/Label");
		lableOne.text = I18N.T("chat_7");

		lableOne = getElement<UILabel>("Upper/btn_Magic/highLight/Label");
		lableOne.text = I18N.T("chat_7");

		lableOne = getElement<UILabel>("Bottom/emoji/Btn_HelpAll/Label");
		lableOne.text = I18N.T("chat_13");

		lableOne = getElement<UILabel>(chatTools.transform, "mask/Division_copy/copy");
		lableOne.text = I18N.T("chat_16");

		lableOne = getElement<UILabel>(chatTools.transform, "mask/Division_email/email");
		lableOne.text = I18N.T("chat_17");

		shieldLabel = getElement<UILabel>(chatTools.transform, "mask/Division_shield/shield");

	}
	#region 绑定聊天界面的事件

	/// <summary>
	/// NGUI EventDelegate binds by method name, so renaming GetChatDetails or either SwitChatType
	/// method breaks these bindings without a compile error.
	/// </summary>
	private void BindComponentEvent()
	{
		EventSysteam.Role_Rename += CloseMask;

		EventDelegate onchanged = new EventDelegate(this, "GetChatDetails");
		chatInput.onChange.Add(onchanged);

		UIEventListener.Get(sendChatInfo.gameObject).onClick = SendChatDetails;

		EventDelegate btn_Mic = new EventDelegate(this, "SwitChatTypeByAlliance");
		allianceButton.onChange.Add(btn_Mic);

		EventDelegate btn_Bar = new EventDelegate(this, "SwitChatTypeByKingdon");
		kingdomButton.onChange.Add(btn_Bar);

		UIEventListener.Get(friendButton.gameObject).onClick = OpenFriendUI;

		//关闭界面
		UIEventListener.Get(closeButton.gameObject).onClick = delegate
		{
			// Shows the main menu page only if it is already registered, then closes this window
			// and drops the bubble map.
			UIData _uiData = UIMgr.Instance.GetPage(EUIPage.UI_MainMenu);
			if (_uiData != null)
			{
			    UIMgr.Instance.Show(EUIPage.UI_MainMenu);
			}
		    Close();
		    prefabDictionary.Clear();
		};
		//设置聊天标签
		kingdomButton.value = ChatSytemData.Instance.chatType == ChatMessageType.Kingdom;
		allianceButton.value = ChatSytemData.Instance.chatType == ChatMessageType.Alliance;

		UIEventListener.Get(mask.gameObject).onClick = delegate
		{
			// In the kingdom channel, users below chatLimit.chat_level get a notice and no dialog.
			// In the alliance channel there is no level check.
			if (ChatSytemData.Instance.chatType == ChatMessageType.Kingdom)
			{
				if (ChatSytemData.Instance.chatLimit.chat_level > DataMgr.Instance.UserData.Level)
				{
					UIMgr.Instance.AddMainUINotify(I18N.T("chat_1"));
					return;
				}
			}
			UIMgr.Instance.PopupDialog(delegate
			{
			    mask.GetChild(0).gameObject.SetActive(true);
			    mask.GetChild(0).GetChild(0).gameObject.SetActive(true);
			}, I18N.T("change_name_1"), I18N.T("change_name_2"), I18N.T("change_name_3"));
		};
		
		// Duration 0 makes these moves instant: Y 350 opens the emoji panel and Y 0 closes it.
		UIEventListener.Get(openEmoji.gameObject).onClick = go =>
		{
			emojiTransform.DOLocalMoveY(350, 0).SetEase(Ease.Linear);
			closeEmoji.gameObject.SetActive(true);
		};
		UIEventListener.Get(closeEmoji.gameObject).onClick = go =>
		{
			emojiTransform.DOLocalMoveY(0, 0).SetEase(Ease.Linear);
			closeEmoji.gameObject.SetActive(false);
		};
		
		// Each emoji child sends its own name wrapped in brackets, so a child named "e1" sends
		// "[e1]". DisposeEmoji later strips the brackets to get the sprite name.
		for (int i = 0; i < emojiTable.transform.childCount; i++)
		{
			UIEventListener.Get(emojiTable.transform.GetChild(i).gameObject).onClick = 
				go =>
				{
					emojiTransform.DOLocalMoveY(0, 0).SetEase(Ease.Linear);
					closeEmoji.gameObject.SetActive(false);
					string emoji = string.Format("[{0}]", go.name);
					SendChatEmoji(emoji);
				};
		}
	}

	#endregion


	#region  绑定工具栏事件

	/// <summary>
	/// 绑定工具栏事件
	/// </summary>
	private void BindToolsEvent()
	{

		// Pre-fills the input with the content of every pending chat flag before the popup buttons
		// are bound.
		for (int i = 0, length = ChatSytemData.Instance.chatFlag.Count; i < length; i ++)
		{
			chatInput.value += ChatSytemData.Instance.chatFlag[i].flagContent;
		}

		UIEventListener.Get(closeTools.Find("close").gameObject).onClick = delegate(GameObject go)
		{
		    OnCloseTools();
		};
		
		copyButton = chatTools.transform.Find("mask/Division_copy/copy").GetComponent<UIButton>();

		email = chatTools.transform.Find("mask/Division_email/email").GetComponent<UIButton>();

		shield = chatTools.transform.Find("mask/Division_shield/shield").GetComponent<UIButton>();

		translate = chatTools.transform.Find("mask/Division_translate/translate").GetComponent<UIButton>();

		translateLabel = translate.GetComponent<UILabel>();

		// The popup buttons act on selectBubble and selectChar, which BindChatEvent sets on the
		// tap that opened the popup.
		UIEventListener.Get(copyButton.gameObject).onClick = delegate(GameObject go)
		{
			ChatSytemData.Instance.AddChatFlag(ChatFlagType.Copy, selectBubble.chatInfo);

			chatInput.value += selectBubble.chatInfo;
			// The limit is 150 UTF-8 bytes, not characters, so 50 three-byte characters already
			// reach it.
			int x = System.Text.Encoding.UTF8.GetBytes(chatInput.value).Length;
			if (x > 150)
			{
				chatInput.value = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(chatInput.value), 0, 150);
			}
			
		    OnCloseTools();
		};

		UIEventListener.Get(email.gameObject).onClick = delegate(GameObject go)
		{
			Email_User_info user_info = new Email_User_info(selectBubble.role_id, selectBubble.role_name, string.Empty, 2);
			UIMgr.Instance.Open(EUIPage.UI_Email_Write, user_info);
		};

		UIEventListener.Get(shield.gameObject).onClick = delegate(GameObject go)
		{
			// Sends 2 when the role is already in shieldUserList and 1 otherwise, so the same
			// button toggles.
			int deal_type = ChatSytemData.Instance.shieldUserList.Contains(selectBubble.role_id) ? 2 : 1;
			NetMgr.Instance.UINetAlliaceMsg.c2s_block_player_or_league_request(deal_type, 1, selectBubble.role_id);
		    OnCloseTools();
		};

		UIEventListener.Get(translate.gameObject).onClick = delegate(GameObject go)
		{
			// Copies the selection to locals because OnCloseTools replaces selectBubble before the
			// asynchronous translation returns.
			ChatSytemData.ChatMessageDetails tempChatInfo = selectBubble;

			Transform tempSelectChar = selectChar;
			
			// Only the latest request keeps a timeout notice.
			if (translateTimer != -1)
			{
				TimerMgr.Instance.RemoveTimer(translateTimer);
				translateTimer = -1;
			}

			// An existing translation means this press reverts the bubble to its original text.
			// Otherwise the share's flagContent, or the raw chatInfo, is sent for translation.
			if (!string.IsNullOrEmpty(tempChatInfo.chatTranslation))
			{
				DisposeTranslate(tempSelectChar, tempChatInfo);
			}
			else
			{
				string chatInfo = !shareDictionary.ContainsKey(tempChatInfo.chat_index) ? tempChatInfo.chatInfo : shareDictionary[tempChatInfo.chat_index].flagContent;
				TranslationApi.Translation(chatInfo, (s, language) =>
			    {
			    	DisposeTranslate(s, language, tempSelectChar, tempChatInfo);
			    });
				// After 5 s, if the bubble still exists and no translation has been stored, a
				// translation_7 notice is shown.
				translateTimer = TimerMgr.Instance.AddTimer(() =>
				{
					if (tempSelectChar && string.IsNullOrEmpty(tempChatInfo.chatTranslation))
					{
						UIMgr.Instance.AddMainUINotify(I18N.T("translation_7"));
					}
					return false;
				}, 5f);
			}
		};
	}
	#endregion

	#region 历史聊天记录创建聊天预制体
	
	/// <summary>
	/// 获取历史聊天记录
	/// </summary>
	private void GetHistoryChatDetails()
	{
		// With an empty list the method hides chatMask and returns before the grid is cleared, so
		// any existing bubbles stay.
		List<ChatSytemData.ChatMessageDetails> chatDetailses = ChatSytemData.Instance.ChatMessageList;

		if (chatDetailses.Count <= 0)
		{
			chatMask.gameObject.SetActive(false);
			return;
		}
		chatScrollView.ResetPosition();
		chatMask.gameObject.SetActive(true);
        gridTable.transform.RemoveAllChild();
		prefabDictionary.Clear();
		// Each bubble is inserted at sibling index 0, so the grid's child order is the reverse of
		// the list order.
		for (int i = 0; i < chatDetailses.Count; i++)
		{
			if (chatDetailses[i].chatType == ChatSytemData.Instance.chatType)
			{
			    CreateChatPrefab(chatDetailses[i]);
			}
			
		}
		//防止update点赞操作reset
		if (updateChat)
		{
			gridTable.Reposition();
		}
		
		//刷新ui确保界面不会有空值显示
		TimerMgr.Instance.AddTimer(() =>
		{
			if (!gridTable)
				return false;
			gridTable.Reposition();
			chatMask.gameObject.SetActive(false);
			return false;
		}, 0.2f);
	}
	
	/// <summary>
	/// 生成聊天预制
	/// </summary>
	/// <param name="chatDetails"></param>
	private void CreateChatPrefab(ChatSytemData.ChatMessageDetails chatDetails)
	{
		// Drops messages of the other channel and messages with empty chatInfo.
		if (!(chatDetails.chatType == ChatSytemData.Instance.chatType) 
				|| string.IsNullOrEmpty(chatDetails.chatInfo))
			return;

		GameObject chatItem = null;
		
		if (chatDetails.role_id == DataMgr.Instance.UserData.UserID)
		{
			chatItem = Instantiate(myChatPrefab) as GameObject;
			OnInitMyChatPrefab(chatItem, chatDetails);
		}
		else
		{        
			chatItem = Instantiate(otherRoleChatPrefab) as GameObject;
			OnInitOtherChatPrefab(chatItem, chatDetails);
		}
		
	}
	
	/// <summary>
	/// 自己的预制
	/// </summary>
	/// <param name="chatItem"></param>
	/// <param name="chatDetails"></param>
	private void OnInitMyChatPrefab(GameObject chatItem, ChatSytemData.ChatMessageDetails chatDetails)
	{
		List<Transform> prefabList;
		if (!prefabDictionary.TryGetValue(chatDetails.chat_index, out prefabList))
		{
			prefabList = new List<Transform>();
		}
		
		prefabList.Add(chatItem.transform);
		prefabDictionary[chatDetails.chat_index] = prefabList;
		
		UIButton defeatButton = getElement<UIButton>(chatItem.transform, "defeat");
		defeatButton.gameObject.SetActive(false);
		// The retry rebuilds a request from this message's text, channel, index and timestamp,
		// then asks for confirmation before sending.
		defeatButton.onClick.Add(new EventDelegate(delegate
		{
			anewDetails = new ChatSytemData.ChatRequestDetails()
			{
				chatContent = chatDetails.chatInfo,
				chatType = chatDetails.chatType,
				index = chatDetails.chat_index,
				role_name = string.Empty,
				timeStamp = chatDetails.timeStamp
			};
			UIMgr.Instance.PopupDialog(OnAgainSendMesg, I18N.T("prompt_info_68"),
			                       I18N.T("research_17"), I18N.T("research_16"), I18N.T("prompt_info_69"));
		}));
		// The failure button shows only when ChatMessageList holds no message with this
		// chat_index. SendChatResult hides it again once the result arrives.
		if (ChatSytemData.Instance.ChatMessageList.FindAll(x => x.chat_index == chatDetails.chat_index).Count <= 0)
		{
			defeatButton.gameObject.SetActive(true);
		}

		CommonUseInfo(chatItem, chatDetails, true);

	}
	
	/// <summary>
	/// 他人的预制
	/// </summary>
	/// <param name="chatItem"></param>
	/// <param name="chatDetails"></param>
	private void OnInitOtherChatPrefab(GameObject chatItem, ChatSytemData.ChatMessageDetails chatDetails)
	{
		// Bubbles from other users hide their "currentTime" label.
		UILabel timeLabel = getElement<UILabel>(chatItem.transform, "currentTime");
		timeLabel.gameObject.SetActive(false);
		
		UILabel nameLabel = getElement<UILabel>(chatItem.transform, "name");
		// Builds an optional VIP tag, shown only when vip_level > 0 and isActiveVip, then the
		// league flag in parentheses, then the name, all in [DEB493]. For example, league "ABC"
		// and name "Name" with no VIP give "[DEB493](ABC)Name[-]".
		nameLabel.text = string.Format("{0}[DEB493]{1}{2}[-]", 
		                               (chatDetails.vip_level > 0 && chatDetails.isActiveVip) ? string.Format("[FFE91B]({0})[-]", string.Format(I18N.T("vip_name"), chatDetails.vip_level)) : string.Empty ,
		                               !string.IsNullOrEmpty(chatDetails.league_flag) ? string.Format("({0})", chatDetails.league_flag) : string.Empty, 
		                               chatDetails.role_name);
		
		CommonUseInfo(chatItem, chatDetails);

	}
	
	/// <summary>
	/// 自己或者他人的通用设置信息
	/// </summary>
	/// <param name="chatItem"></param>
	/// <param name="chatDetails"></param>
	/// <param name="myChat"></param>
	private void CommonUseInfo(GameObject chatItem, ChatSytemData.ChatMessageDetails chatDetails, bool myChat = false)
	{
		UISprite kingIcon = getElement<UISprite>(chatItem.transform, "kingLogo");
		kingIcon.gameObject.SetActive(false);

		UISprite head = getElement<UISprite>(chatItem.transform, "head");

		UISprite backSprite = getElement<UISprite>(chatItem.transform, "back");

		head.spriteName = UnityEngine.FGetTableValue.Get_Player_Avatar_Info((uint)chatDetails.headIcon, "icon");

		//时间显示
		UILabel timeLabel = getElement<UILabel>(chatItem.transform, "Label_TimeDate");
		// The date line is shown only for messages in showTimeStamp.
		timeLabel.text = ChatSytemData.Instance.showTimeStamp.Contains(chatDetails) ? GetTime(chatDetails.timeStamp.ToString()) : string.Empty;

		//设置grid表chatItem的表单排序
		chatItem.transform.SetParent(gridTable.transform, false);
		chatItem.transform.SetSiblingIndex(0);
		// Emoji bubbles return here, so they never reach DisposeAnchor or BindChatEvent and get no
		// tap or head handlers.
		if (DisposeEmoji(chatItem.transform, backSprite, chatDetails, myChat))
		{
			return;
		}
		//聊天文本信息设置
		DisposeChatInfo(chatItem, backSprite, chatDetails, myChat);

		//设置锚点
		DisposeAnchor(chatItem, backSprite, chatDetails);
	}

	/// <summary>
	/// Lays out a bubble's text label. It shows the translation if there is one, otherwise
	/// chatInfo, and flag marks text that may need a multi-line layout.
	/// </summary>
	private void DisposeChatInfo(GameObject chatItem, UISprite back, ChatSytemData.ChatMessageDetails chatDetails, bool myChat)
	{
		ChatLabel cl_info = getElement<ChatLabel>(chatItem.transform, "info");

		UISprite shareSprite = getElement<UISprite>(chatItem.transform, "share");

		string chatInfo = !string.IsNullOrEmpty(chatDetails.chatTranslation) ? chatDetails.chatTranslation : chatDetails.chatInfo;

		bool flag = false;

		// A JSON object whose flag type is not None becomes a share. Its content, with every '^'
		// turned into a line break, is followed by customContent as an underlined link that
		// BindChatEvent detects with GetUrlAtPosition.
		if (JsonMapper.IsJson(chatDetails.chatInfo))
		{
			JsonData temp = JsonMapper.ToObject(chatDetails.chatInfo);

			if (temp.IsObject)
			{
				ChatSytemData.ChatFlag chatFlag = ChatSytemData.Instance.GetChatFalg(temp);
				
				if (chatFlag.flagType != ChatFlagType.None)
				{
					shareDictionary[chatDetails.chat_index] = chatFlag;

					string chatShareInfo = !string.IsNullOrEmpty(chatDetails.chatTranslation) ? 
						chatDetails.chatTranslation : chatFlag.flagContent;

					chatInfo = string.Format("[361600]{0}[-] [0a28b6][url=/][u]{1}[-][/url][/u]" ,  chatShareInfo.Replace("^", "\n"), chatFlag.customContent);
					// A position share gets one icon and every other share type gets the other.
					shareSprite.spriteName = chatFlag.flagType != ChatFlagType.SharePosition ? "Icon_zhanbao" : "Icon_zuobiao";
					shareSprite.MakePixelPerfect();
					cl_info.color = Color.white;
					flag = true;
					UIEventListener.Get(shareSprite.gameObject).onClick = delegate
					   {
					       OnFlagParse(shareDictionary[chatDetails.chat_index], chatDetails.role_id);
					   };
					// The share icon sits on the side where the bubble begins: own bubbles stretch
					// their background left to include it, and others shift the text right by the
					// icon width.
					if (myChat)
					{
						shareSprite.rightAnchor.absolute = 0;
						back.leftAnchor.target = shareSprite.transform;
						back.leftAnchor.absolute = -22;
					}
					else
					{
						cl_info.leftAnchor.target = shareSprite.transform;
						cl_info.leftAnchor.absolute = (int)shareSprite.localSize.x;
					}
				}
			}
			else
			{
				shareSprite.gameObject.SetActive(false);
			}
		}
		else
		{
			shareSprite.gameObject.SetActive(false);
		}

		if (chatInfo.Contains("\n"))
		{
			flag = true;
		}

		// Measuring with line spacing 0 lets the height checks below compare against fontSize
		// without spacing added.
		cl_info.spacingY = 0;

		#region 探测分享文字是否换行

		// Renders only the first line as a probe. If even that line wraps, taller than fontSize,
		// the forced-break layout is dropped.
		if (flag)
		{
			cl_info.text = chatInfo.Split('\n')[0];
			cl_info.ProcessText();
			if (cl_info.localSize.y > cl_info.fontSize)
			{
				flag = false;
			}
		}
		#endregion

		cl_info.text = chatInfo;
		cl_info.alignment = NGUIText.Alignment.Left;
		cl_info.ProcessText();
		// Text that fits on one line switches to ResizeFreely and releases one side anchor, the
		// left for own bubbles and the right for others, so the bubble shrinks to the text.
		if (cl_info.localSize.y <= cl_info.fontSize)
		{
			cl_info.overflowMethod = UILabel.Overflow.ResizeFreely;
			if (myChat)
			{
				cl_info.leftAnchor.target = null;
			}
			else
			{
				cl_info.rightAnchor.target = null;
			}
		}

		cl_info.ShowEmotionLabel(chatInfo, face);
		if (myChat)
		{
			// Own wrapped text without a kept forced break pulls its right edge to -118.
			if(cl_info.localSize.y > cl_info.fontSize && !flag)
				cl_info.rightAnchor.absolute = -118;
		}

		cl_info.spacingY = 5;
		
		// Forced-break labels update their anchors once, then only on enable, and size freely.
		if (flag && cl_info)
		{
			cl_info.ResetAndUpdateAnchors();
			cl_info.updateAnchors = UIRect.AnchorUpdate.OnEnable;
			cl_info.overflowMethod = UILabel.Overflow.ResizeFreely;
		}
	}

	/// <summary>
	/// With a translation, translate_Label shows chatTranslationSource and the background's bottom
	/// is anchored 12 below it. If the background is not at least 50 wider than the label, its
	/// right anchor is moved. For example, width 120 and label 100 gives 120 &lt;= 150, so the
	/// right anchor becomes 65.
	/// </summary>
	private void DisposeAnchor(GameObject chatItem, UISprite back, ChatSytemData.ChatMessageDetails chatDetails)
	{
		back.ResetAndUpdateAnchors();

		UILabel translateLabel = getElement<UILabel>(chatItem.transform, "translate_Label");

		translateLabel.gameObject.SetActive(!string.IsNullOrEmpty(chatDetails.chatTranslation));

		if (!string.IsNullOrEmpty(chatDetails.chatTranslation))
		{
			back.bottomAnchor.target = translateLabel.transform;
			back.bottomAnchor.absolute = -12;
			translateLabel.text = chatDetails.chatTranslationSource;
			translateLabel.ProcessText();
			if (back.width <= translateLabel.width + 50)
			{
				back.rightAnchor.absolute = translateLabel.width - 35;
			}
			back.ResetAndUpdateAnchors();
		}

		BindChatEvent(chatItem.transform, chatDetails);
	}

	/// <summary>
	/// A tap on the link of a share runs its action instead of opening the popup. Messages with
	/// role_id 0 get neither the popup nor the player page.
	/// </summary>
	private void BindChatEvent(Transform chat, ChatSytemData.ChatMessageDetails chatDetails)
	{
		UIEventListener.Get(chat.Find("back").gameObject).onClick = delegate(GameObject go)
		  {

		      if (!string.IsNullOrEmpty(chat.Find("info").GetComponent<UILabel>().GetUrlAtPosition(UICamera.lastWorldPosition))
		          && shareDictionary.ContainsKey(chatDetails.chat_index))
		      {
		          OnFlagParse(shareDictionary[chatDetails.chat_index], chatDetails.role_id);
		          return;
		      }

		      if (chatDetails.role_id == 0)
		          return;

		      // Copy is disabled for shares, whose raw chatInfo is JSON.
		      copyButton.isEnabled = !shareDictionary.ContainsKey(chatDetails.chat_index);

		      // Parenting under the bubble's "tools" node without keeping world position puts the
		      // popup at that node. Re-parenting to closeTools while keeping world position leaves
		      // it there, but outside the grid.
		      chatTools.transform.SetParent(chat.Find("tools"), false);

		      chatTools.transform.SetParent(closeTools, true);

		      closeTools.gameObject.SetActive(true);
		      updateChat = false;

		      selectBubble = chatDetails;

		      selectChar = chat;

		      shieldLabel.text = !ChatSytemData.Instance.shieldUserList.Contains(selectBubble.role_id) ? 
		          I18N.T("chat_18") : I18N.T("chat_15");

		      // Email, shield and translate are disabled on the user's own messages.
		      if (chatDetails.role_id == DataMgr.Instance.UserData.UserID)
		      {
		          email.isEnabled = false;
		          shield.isEnabled = false;
		      }
		      else
		      {
		          email.isEnabled = true;
		          shield.isEnabled = true;
		      }
		      
		      if (chatDetails.role_id == DataMgr.Instance.UserData.UserID)
		      {
			      translate.isEnabled = false;
		      }
		      else
		      {
			      translate.isEnabled = true;
			      // translateLabel here is the popup button's label field, not the bubble's
			      // translate_Label. It switches text depending on whether the bubble is already
			      // translated.
			      translateLabel.text = !string.IsNullOrEmpty(chatDetails.chatTranslation) ? 
				      I18N.T("translation_2") : I18N.T("translation_1");
		      }
		      
		  };

		UIEventListener.Get(chat.Find("head").gameObject).onClick = delegate(GameObject go)
		  {
		      if (chatDetails.role_id == 0)
		          return;
		      UIMgr.Instance.Open(EUIPage.UI_PlayerInfo, chatDetails.role_id);
		  };
	}
	
	/// <summary>
	/// Lets every widget in the item update its anchors every frame, then after 0.18 s switches
	/// each surviving one back to updating on enable.
	/// </summary>
	private void UpdateAchor(GameObject chatItem)
	{
		UIWidget[] widgets = chatItem.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0, length = widgets.Length; i < length; i ++)
		{
			UIWidget item = widgets[i];
			item.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
			item.UpdateAnchors();
			
			TimerMgr.Instance.AddTimer(() =>
			{
				if (!item)
					return false;
				item.updateAnchors = UIRect.AnchorUpdate.OnEnable;
				return false;
			}, 0.18f);
		}
	}
	#endregion

	#region 获取下一个动作的方法

	/// <summary>
	/// 打开好友界面
	/// </summary>
	/// <param name="go"></param>
	private void OpenFriendUI(GameObject go)
	{
	    
	}

	private string GetTime(string timeStamp)
	{
		// Zero or empty gives no date. Text that is not a number, or is outside int range, makes
		// int.Parse throw.
		if (string.IsNullOrEmpty(timeStamp) || int.Parse(timeStamp) == 0)
		{
			return string.Empty;
		}
		DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		// Appending seven zeros turns seconds into 100-ns ticks. For example, "60" becomes
		// 600000000 ticks, which is 60 s after the local-time epoch, shown as yyyy/M/d HH:mm.
		long lTime = long.Parse(timeStamp + "0000000");
		TimeSpan toNow = new TimeSpan(lTime);
		DateTime targetDt = dtStart.Add(toNow);
		dtStart = targetDt;
		return dtStart.ToString("yyyy/M/d HH:mm",
			DateTimeFormatInfo.InvariantInfo);
	}
	#endregion

	#region  切换界面的方法
    //联盟
    private void SwitChatTypeByAlliance()
    {
        //不进入默认执行
        if (!allianceButton.value)
            return;
        //没有联盟则转到王国
        if (DataMgr.Instance.UserData.LeagueID <= 0)
        {
            // Without a league the view is sent back to the kingdom toggle. A user with
            // SelfLeagueID 0 gets the join popup, with the chat system recorded as its entry
            // point; anyone else gets a chat_3 notice.
            kingdomButton.value = true;
            if (DataMgr.Instance.LeagueData.SelfLeagueID == 0)
            {
                DataMgr.Instance.AllianceEntry = JoinAlliancePopEntry.ChatSystem;
                UIMgr.Instance.Open(EUIPage.UI_Join_Alliance_Pop);
                return;
            }
            UIMgr.Instance.AddMainUINotify(I18N.T("chat_3"));
        }
        else
        {
			// The cover stays up until NewName is true.
			mask.gameObject.SetActive(!ChatSytemData.Instance.NewName);
            ChatSytemData.Instance.chatType = ChatMessageType.Alliance;
			
            GetHistoryChatDetails();

            // Tells other listeners which channel is now active.
            EventMgr.Instance.DispatchEvent(new CoreEvent<ChatMessageType>(ECoreEventType.COMMON_SET_CHATSYSTEMTYPE,
		                                                                   ChatMessageType.Alliance));
        }
    }
    //王国
    private void SwitChatTypeByKingdon()
    {
        // onChange fires on uncheck as well, so only the toggle that became checked acts.
        if (!kingdomButton.value)
            return;

        // The kingdom cover also shows while the user is below chat_level.
        mask.gameObject.SetActive(DataMgr.Instance.UserData.Level < ChatSytemData.Instance.chatLimit.chat_level || !ChatSytemData.Instance.NewName);

        ChatSytemData.Instance.chatType = ChatMessageType.Kingdom;
        
        GetHistoryChatDetails();

        EventMgr.Instance.DispatchEvent(new CoreEvent<ChatMessageType>(ECoreEventType.COMMON_SET_CHATSYSTEMTYPE,
                                                                       ChatMessageType.Kingdom));
    }
	#endregion

	/// <summary>
	/// 发送聊天内容
	/// </summary>
	/// <param name="go"></param>
	private void SendChatDetails(GameObject go)
	{
		// The emptiness test strips the two-character sequences backslash-n, backslash-t and
		// backslash-r, and spaces, but not real line breaks. Input of only spaces clears the field
		// and sends nothing.
		if (!ChatSytemData.Instance.CheckSendCondition())
		{
			return;
		}
		string chatInfo = UIUsefulTool.FilterSensitiveWord(chatInput.value);
		string temp = chatInfo.Replace("\\n", string.Empty).Replace(" ", string.Empty).Replace("\\t", string.Empty).Replace("\\r", string.Empty);

		if (string.IsNullOrEmpty(temp))
		{
			chatInput.value = string.Empty;
			return;
		}

		ChatSytemData.ChatRequestDetails details = new ChatSytemData.ChatRequestDetails()
		                                           {
			                                           chatContent = chatInfo,
			                                           chatType = ChatSytemData.Instance.chatType,
			                                           index = ChatSytemData.Instance.Index,
			                                           role_name = string.Empty,
					timeStamp = ConvertDateTimeInt(DateTime.Now)
		                                           };
		
		// The bubble is created locally before sending. The server result then goes through
		// SendChatResult to the same index and hides its failure button.
		CreateSendChatResult(details);
		ChatSytemData.Instance.Send_Chat_Request(details);
		chatInput.value = string.Empty;
		chatLabel.text = I18N.T("chat_8");
	}

	/// <summary>
	/// Emoji sends skip the word filter and leave the input untouched.
	/// </summary>
	private void SendChatEmoji(string emoji)
	{
		if (!ChatSytemData.Instance.CheckSendCondition())
		{
			return;
		}
		if (string.IsNullOrEmpty(emoji))
			return;
		
		ChatSytemData.ChatRequestDetails details = new ChatSytemData.ChatRequestDetails()
		{
			chatContent = emoji,
			chatType = ChatSytemData.Instance.chatType,
			index = ChatSytemData.Instance.Index,
			role_name = string.Empty,
			timeStamp = ConvertDateTimeInt(DateTime.Now)
		};
		
		CreateSendChatResult(details);
		ChatSytemData.Instance.Send_Chat_Request(details);
	}

	/// <summary>
	/// 实时检测文本框里能显示的字符
	/// </summary>
	private void GetChatDetails(GameObject go)
	{
		// Mirrors the input into chatLabel with emoji rendering on each change, then trims the
		// input to 150 UTF-8 bytes.
		chatLabel.ShowEmotionLabel(chatInput.value, face);
		int length = System.Text.Encoding.UTF8.GetBytes(chatInput.value).Length;
		if (length > 150)
		{
			chatInput.value = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes(chatInput.value), 0, 150);
		}
	}

	/// <summary>
	/// 按索引对发出的消息进行更新
	/// </summary>
	/// <param name="detailses"></param>
	private void SendChatResult(CoreEvent<ChatSytemData.ChatRequestDetails> detailses)
	{
		ChatSytemData.ChatRequestDetails _details = detailses.Data;
		
		CreateSendChatResult(_details, true);
	}

	/// <summary>
	/// 创建聊天预制体
	/// </summary>
	/// <param name="detailse"></param>
	private void CreateSendChatResult(ChatSytemData.ChatRequestDetails detailse, bool checkTimer = false)
	{
		ChatSytemData.ChatMessageDetails details = ChatSytemData.Instance.GetChatMessageDetails(detailse);
		
		if (checkTimer)
		{
			// Only server results apply the timer check, and it runs before the time labels below
			// read showTimeStamp.
			ChatSytemData.Instance.CheckChatTimer(details);
		}
		
		if (prefabDictionary.ContainsKey(detailse.index))
		{
			List<Transform> chats = prefabDictionary[detailse.index];
			for (int i = 0; i < chats.Count; i++)
			{
				//时间显示
				UILabel timeLabel = getElement<UILabel>(chats[i].transform, "Label_TimeDate");
				timeLabel.text = ChatSytemData.Instance.showTimeStamp.Contains(details) ? GetTime(details.timeStamp.ToString()) : string.Empty;
				chats[i].Find("defeat").gameObject.SetActive(false);
			}
			
		}
		else
		{
			// No bubble exists for this index yet, so the messages for it are created and the grid
			// is laid out after 0.18 s.
			List<ChatSytemData.ChatMessageDetails> chatMessage = ChatSytemData.Instance.GetChatMessageDetails(details);
			for (int i = 0; i < chatMessage.Count; i++)
			{
				CreateChatPrefab(chatMessage[i]);
			}

		
			TimerMgr.Instance.AddTimer(() =>
			{
				if (!gridTable)
					return false;
				gridTable.Reposition();
				return false;
			}, 0.18f);
		}
	}

	/// <summary>
	/// 移除聊天气泡
	/// </summary>
	/// <param name="chatDetails"></param>
	private void RemoveChatPrefab(CoreEvent<List<ChatSytemData.ChatMessageDetails>> chatDetails)
	{
		// Returns early on a null or empty list, or before Open has run.
		if (chatDetails.Data == null || chatDetails.Data.Count <= 0 || prefabDictionary == null)
			return;
		//解决跨阵营屏蔽后，要在本地删除屏蔽的相关聊天记录
		for (int i = 0, length = chatDetails.Data.Count; i < length; i ++)
		{
			
			if (prefabDictionary.ContainsKey(chatDetails.Data[i].chat_index))
			{
				List<Transform> list = prefabDictionary[chatDetails.Data[i].chat_index];
				for (int j = 0; j < list.Count; j ++)
				{
					// Entries already destroyed elsewhere are skipped.
					if (list[j] != null)
					{
						DestroyImmediate(list[j].gameObject);
					}
				}
				prefabDictionary.Remove(chatDetails.Data[i].chat_index);
			}
		}
		// Closes the popup in case it was sitting on a bubble that was just removed.
		OnCloseTools();
	}
	
	/// <summary>
	/// 转化消息标识
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	private int ConvertDateTimeInt(System.DateTime time)
	{
		// Counts whole seconds from 1970-01-01 converted to local time, matching the epoch GetTime
		// adds back.
		DateTime DateTime_1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); 
		
		return (int)((time - DateTime_1970).TotalSeconds);
	}
	
	/// <summary>
	/// 其他某个玩家发言会显示气泡  
	/// </summary>
	/// <param name="e"></param>
	private void OnUpChatInfo(CoreEvent<List<ChatSytemData.ChatMessageDetails>> e)
	{
		// The event payload is ignored: only the last message in ChatMessageList becomes a bubble,
		// and CreateChatPrefab still drops it if it belongs to the other channel.
		List<ChatSytemData.ChatMessageDetails> chatDetailses = ChatSytemData.Instance.ChatMessageList;
		if (chatDetailses.Count <= 0)
			return;
		CreateChatPrefab(chatDetailses[chatDetailses.Count - 1]);
		if (!updateChat)
			return;
		
		
		TimerMgr.Instance.AddTimer(() =>
		{
			if (!gridTable)
				return false;
			gridTable.Reposition();
			return false;
		}, 0.18f);
	}

	private void OnAgainSendMesg(int ret)
	{
		// Resends only when the dialog returns 1.
		if(ret == 1)
		ChatSytemData.Instance.Send_Chat_Request(anewDetails);
	}

	private void OnCloseTools()
	{
		// Guards against a call before OnInit, such as a removal event arriving early.
		if (chatTools == null)
		{
			return;
		}
		updateChat = true;
		// Returns the popup to its original parent at the local origin and resumes live
		// repositioning.
		chatTools.transform.SetParent(tools, false);
		closeTools.gameObject.SetActive(false);
		chatTools.transform.localPosition = Vector3.zero;
		selectBubble = new ChatSytemData.ChatMessageDetails();
		
		
		TimerMgr.Instance.AddTimer(() =>
		{
			if (!gridTable)
				return false;
			gridTable.Reposition();
			return false;
		}, 0.05f);
	}
	
	/// <summary>
	/// 共享坐标回调
	/// </summary>
	/// <param name="chatFlag"></param>
	/// <param name="role_id"></param>
	private void OnFlagParse(ChatSytemData.ChatFlag chatFlag, ulong role_id)
	{
		// SharePosition jumps to the shared coordinates and closes chat. WarCommunique sends arg
		// as text with the sender's role_id. ShareAlliance opens the alliance page and shows the
		// main menu. ShareMass requests that mass. Any other type does nothing, and the casts
		// throw if arg has a different type.
		switch (chatFlag.flagType)
		{
			case ChatFlagType.SharePosition:
				ChatSytemData.SharePosition shareData = (ChatSytemData.SharePosition) chatFlag.arg;
				UnityEngineExtends.Click_Btn_GotoTar(shareData.king, shareData.x, shareData.y, true);
		        Close();
		        break;
		    case ChatFlagType.WarCommunique:
		    	ChatSytemData.Instance.Send_Chat_WarWold_Request(chatFlag.arg + string.Empty, role_id);
		        break;
		    case ChatFlagType.ShareAlliance:
		    	UIMgr.Instance.Open(EUIPage.UI_AllianceMain, Convert.ToInt32(chatFlag.arg));
				UIData _uiData = UIMgr.Instance.GetPage(EUIPage.UI_MainMenu);
				if (_uiData != null)
				{
					UIMgr.Instance.Show(EUIPage.UI_MainMenu);
				}
				break;
			case ChatFlagType.ShareMass:
				BattleMassDataMgr.Instance.Get_Battle_Mass_MessageEx(Convert.ToUInt32(chatFlag.arg));
				break;
		}
	}

	/// <summary>
	/// 关闭聊天屏蔽遮罩
	/// </summary>
	private void CloseMask()
	{
		// Role_Rename handler that hides the inner panel and the cover itself.
		mask.GetChild(0).gameObject.SetActive(false);
		mask.gameObject.SetActive(false);
	}
	

	/// <summary>
	/// Callback for a finished translation. If the bubble was destroyed the result is dropped;
	/// otherwise it is stored on the message and the bubble is redrawn with it.
	/// </summary>
	private void DisposeTranslate(string source, string language, Transform chatItem, ChatSytemData.ChatMessageDetails chatDetails)
	{
		if (!chatItem)
		{
			return;
		}
		chatDetails.chatTranslation = source;
		chatDetails.chatTranslationSource = language;
		DisposeTranslate(chatItem, chatDetails, source, true);
	}
	
	/// <summary>
	/// Reverts to the original text by clearing both translation fields. A share passes its
	/// flagContent so the share formatting is rebuilt.
	/// </summary>
	private void DisposeTranslate(Transform chatItem, ChatSytemData.ChatMessageDetails chatDetails)
	{
		if (!chatItem)
		{
			return;
		}
		chatDetails.chatTranslation = string.Empty;
		chatDetails.chatTranslationSource = string.Empty;

		string flatTem = string.Empty;
		if (shareDictionary.ContainsKey(chatDetails.chat_index))
		{
			flatTem = shareDictionary[chatDetails.chat_index].flagContent;
		}

		DisposeTranslate(chatItem, chatDetails, flatTem, false);
	}

	private void DisposeTranslate(Transform chatItem, ChatSytemData.ChatMessageDetails chatDetails, string source
		, bool isTranslate)
	{
		ChatLabel chatInfo = getElement<ChatLabel>(chatItem, "info");

		UISprite shareSprite = getElement<UISprite>(chatItem, "share");

		// A non-share that is being reverted shows its raw chatInfo.
		string temp = isTranslate ?  chatDetails.chatTranslation : chatDetails.chatInfo;
		
		UISprite back = getElement<UISprite>(chatItem, "back");
		
		if (shareDictionary.ContainsKey(chatDetails.chat_index))
		{
			ChatSytemData.ChatFlag chatFlag = shareDictionary[chatDetails.chat_index];

			// Shares are re-wrapped in the same color and link markup that DisposeChatInfo uses,
			// now around the given source.
			temp = string.Format("[361600]{0}[-] [0a28b6][url=/][u]{1}[-][/url][/u]" ,  source.Replace("^", "\n"), chatFlag.customContent);
			chatInfo.color = Color.white;
		}
		else
		{
			shareSprite.gameObject.SetActive(false);
		}
		
		 DisposeTranslate(chatItem, temp);

		 DisposeTranslate(chatItem, chatDetails, chatInfo.transform, isTranslate);

		// Refreshes the label, the background and the item root in that order, then closes the
		// popup.
		chatInfo.ResetAndUpdateAnchors();
		back.ResetAndUpdateAnchors();
		chatItem.GetComponent<UIWidget>().ResetAndUpdateAnchors();
		OnCloseTools();
	}

	/// <summary>
	/// Re-lays out the text label. The branch is chosen by the height of the text already on the
	/// label, measured before the new text is applied.
	/// </summary>
	private void DisposeTranslate(Transform chatItem, string chatTlempInfo)
	{
		if (!chatItem)
		{
			return;
		}
		
		ChatLabel chatInfo = getElement<ChatLabel>(chatItem, "info");

		bool flag = false;
		
		chatInfo.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
		chatInfo.ProcessText();

		if (chatInfo.localSize.y < chatInfo.fontSize)
		{

			if (chatTlempInfo.Contains("\n"))
			{
				flag = true;
			}

			chatInfo.spacingY = 0;

			#region 探测分享文字是否换行

			// Same first-line probe as in DisposeChatInfo.
			if (flag)
			{
				chatInfo.text = chatTlempInfo.Split('\n')[0];
				chatInfo.ProcessText();
				if (chatInfo.localSize.y > chatInfo.fontSize)
				{
					flag = false;
				}
			}
			#endregion

			chatInfo.text = chatTlempInfo;
			chatInfo.alignment = NGUIText.Alignment.Left;
			chatInfo.ProcessText();
			if (chatInfo.localSize.y <= chatInfo.fontSize)
			{
				chatInfo.overflowMethod = UILabel.Overflow.ResizeFreely;
				chatInfo.rightAnchor.target = null;
			}

			chatInfo.ShowEmotionLabel(chatTlempInfo, face);

			chatInfo.ProcessText();

			if(chatInfo.localSize.y > chatInfo.fontSize && !flag)
				chatInfo.rightAnchor.absolute = -118;
			chatInfo.spacingY = 5;
			
			if (flag && chatInfo)
			{
				chatInfo.ResetAndUpdateAnchors();
				chatInfo.updateAnchors = UIRect.AnchorUpdate.OnEnable;
				chatInfo.overflowMethod = UILabel.Overflow.ResizeFreely;
			}
		}
		else
		{
			// Text that was already multi-line only drops its right anchor and re-renders.
			chatInfo.rightAnchor.target = null;

			chatInfo.ShowEmotionLabel(chatTlempInfo, face);

			chatInfo.ProcessText();

			chatInfo.ResetAndUpdateAnchors();
			chatInfo.updateAnchors = UIRect.AnchorUpdate.OnEnable;
		}
	}

	/// <summary>
	/// isTranslate shows the language footer under the text, with the same widening rule as
	/// DisposeAnchor. Otherwise it hides the footer and anchors the background 14 below the text
	/// and 22 to the right.
	/// </summary>
	private void DisposeTranslate(Transform chatItem, ChatSytemData.ChatMessageDetails chatDetails, Transform label
		, bool isTranslate)
	{
		UILabel translateLabel = getElement<UILabel>(chatItem, "translate_Label");

		UISprite back = getElement<UISprite>(chatItem, "back");

		if (isTranslate)
		{
			translateLabel.gameObject.SetActive(true);

			translateLabel.text = chatDetails.chatTranslationSource;
			translateLabel.ProcessText();
			back.bottomAnchor.target = translateLabel.transform;
			back.bottomAnchor.absolute = -12;
			back.ResetAndUpdateAnchors();
			if (back.width <= translateLabel.width + 50)
			{
				back.rightAnchor.absolute = translateLabel.width - 35;
			}
			
			
		}
		else
		{
			
			translateLabel.gameObject.SetActive(false);
			back.bottomAnchor.target = label;
			back.bottomAnchor.absolute = -14;
			back.rightAnchor.absolute = 22;
		}
	}
	/// <summary>
	/// 通用表情系统
	/// </summary>
	/// <param name="chatItem"></param>
	/// <param name="back"></param>
	/// <param name="chatDetails"></param>
	/// <param name="myChat"></param>
	/// <returns></returns>
	private bool DisposeEmoji(Transform chatItem, UISprite back, ChatSytemData.ChatMessageDetails chatDetails, bool myChat)
	{
		UISprite emoji = getElement<UISprite>(chatItem, "emoji");
		emoji.gameObject.SetActive(false);
		// Only text exactly equal to an entry in emojiList counts as an emoji, so "[e1]" with any
		// other text around it stays a text bubble.
		if (ChatSytemData.Instance.emojiList.Contains(chatDetails.chatInfo))
		{
			getElement<ChatLabel>(chatItem.transform, "info").gameObject.SetActive(false);
			getElement<UISprite>(chatItem.transform, "share").gameObject.SetActive(false);
			getElement<UILabel>(chatItem.transform, "translate_Label").gameObject.SetActive(false);
			emoji.gameObject.SetActive(true);
			emoji.spriteName = chatDetails.chatInfo.Replace("[", string.Empty).Replace("]", string.Empty);
			// The background wraps the sprite from the left for own bubbles and from the right for
			// others.
			if (myChat)
			{
				back.leftAnchor.target = emoji.transform;
				back.leftAnchor.absolute = -14;
			}
			else
			{
				back.rightAnchor.target = emoji.transform;
				back.rightAnchor.absolute = 18;
			}
			back.bottomAnchor.target = emoji.transform;
			back.bottomAnchor.absolute = -10;
			back.ResetAndUpdateAnchors();
			// true tells CommonUseInfo to skip text layout and event binding.
			return true;
		}
		return false;
	}
}
