/*
 * Shows a carousel of five job cards cycling through ten jobs, where the player assigns heroes to
 * jobs, unlocks jobs and reads the centred job's attribute bonuses. Open loads the prefab, and
 * fillContent runs OnInit, which caches elements, loads job data and lays out the cards with
 * AddCard. A swipe calls LeftClick or RightClick, which shift each card's signed slot, stored in
 * its name, and rerun SetDepthAndPosition. That method moves the card, refreshes its content and,
 * when the card lands in the centre, fills the details panel through JobInof and CreateJobDes. The
 * fields job, currentJob and currentHero carry the shown state between these calls and the event
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using log4net;
using proto.new_message;

public class UIHeroJob : UIBase
{
	private readonly string UIAssetName = "Hero_PositionSettingUI";

    /// <summary>
    /// Job on the centre card, kept in 1..10: LeftClick steps it up and RightClick down, wrapping
    /// 10 to 1 and 1 to 10.
    /// </summary>
    private int job = 1;
	/// <summary>
	/// Job whose details are listed, set only in CreateJobDes; SetHeroJob and UpDataJobAttri act
	/// only when their event matches it or currentHero.
	/// </summary>
	private int currentJob = 1;

	private UILabel jobDes;
	private UILabel jobName;
	private UILabel jobDesInfo;
	private UILabel heroName;
	private Transform info;
	private UIGrid jobDesGrid;
	private Transform dragCard;
	private Transform reload;
	private Transform unlockJobTips;

	/// <summary>
	/// Child widgets of each card, cached with inactive ones included, so SetDepthAndPosition can
	/// restack depths without searching the hierarchy again.
	/// </summary>
	private Dictionary<Transform, UIWidget[]> cardWidgets;
	private Dictionary<int, PlayerJobInfo> jobInfos;
	/// <summary>
	/// Maps a job to the card that last displayed it, filled by JobOnClick; entries are overwritten
	/// as cards rotate onto other jobs.
	/// </summary>
	private Dictionary<int, Transform> jobTransforms;
	/** 设定卡牌的宽度 */
	private float Width = 545f;
	// 偏移量为83
	private int _movX = 83;
	/** 卡牌数量的一半 */
	private int _half;
	/// <summary>
	/// Cards in the order found; each card's name holds its signed slot, which LeftClick and
	/// RightClick parse to compute the next slot.
	/// </summary>
	private List<Transform> _roleList = new List<Transform>();
    private Vector3 PushPos;
    private Vector3 ReleasePos;
    /// <summary>
    /// Cleared by every SetDepthAndPosition and set back when its move tween completes, so a swipe
    /// during the 0.2 s animation is ignored.
    /// </summary>
    private bool canDrag = true;
	private uint currentHero;

	private bool hasJob;

	public UIHeroJob()
		: base()
	{
	}

	#region UIbase function
	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);

		AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(onLoadRes), "ui.ab", new string[] { UIAssetName });
	}

	protected override void onLoadRes(List<GameObject> gos)
	{
		base.onLoadRes(gos);
	}

	/// <summary>
	/// 添加事件监听器，用于响应各种东西
	/// </summary>
	protected override void addEventListener()
	{
		// Each id and handler pair here is mirrored in removeEventListener, so a change must be
		// made in both places.
		EventMgr.Instance.AddEventListener<uint>(419, UnlockJob);
		EventMgr.Instance.AddEventListener<uint>(420, SetHeroJob);
        EventMgr.Instance.AddEventListener<uint>(428, UpDataJobAttri);
	}

	protected override void fillContent()
	{
		OnInit();
	}

	protected override void handleLanguage()
	{
	}

	protected override void removeEventListener()
	{
		EventMgr.Instance.RemoveEventListener<uint>(419, UnlockJob);
		EventMgr.Instance.RemoveEventListener<uint>(420, SetHeroJob);
        EventMgr.Instance.RemoveEventListener<uint>(428, UpDataJobAttri);
	}

	protected override void afterFillContent()
	{
	}
	#endregion

	private void Guide()
	{
		GuideConstants.Start("1201", 91201);
	}

    public override void Dispose()
    {
        base.Dispose();
    }

	private void OnInit()
	{
		UILabel title = getElement<UILabel>("Title/lbl_Title");
		title.text = I18N.T("hero_attribute_5");

		jobDes = getElement<UILabel>("Mid/Title/Label");
		jobDesInfo = getElement<UILabel>("Mid/Tips/Label");
		jobName = getElement<UILabel>("Upper/position/Label");
		heroName = getElement<UILabel>("Upper/position/Label_name");
		info = getElement<Transform>("Info");
		jobDesGrid = getElement<UIGrid>("Mid/DragPanel/Panel/Grid");
		dragCard = getElement<Transform>("Upper/dragCard");
		DragCardBind(dragCard.gameObject);
		reload = getElement<Transform>("Pop_Reload");
		unlockJobTips = getElement<Transform>("Mid/unLockJobTips");
		
		UILabel temp = getElement<UILabel>(reload, "TopPanle/temp_BG/PosName");
		temp.text = I18N.T("hero_job_1");
		temp = getElement<UILabel>(reload, "TopPanle/Btn_Unlock/Label");
		temp.text = I18N.T("hero_job_4");
		temp = getElement<UILabel>(unlockJobTips, "Label");
		temp.text = I18N.T("hero_job_7");

		UIButton closeBtn = this.getElement<UIButton>("Title/btn_Back");
		closeBtn.onClick.Add(new EventDelegate(Close));

		UIButton helpButton = this.getElement<UIButton>("Title/btn_Help");
		helpButton.onClick.Add(new EventDelegate(OnHelp));

		Transform back = this.getElement<Transform>(reload, "BlackBg");
		// Tapping the popup's dark background only hides the unlock popup.
		UIEventListener.Get(back.gameObject).onClick = delegate(GameObject go) { reload.gameObject.SetActive(false); };

		// Must exist before AddCard, because laying out each card reaches JobOnClick, which
		// registers the card here.
		jobTransforms = new Dictionary<int, Transform>();

        // Job states must be loaded before AddCard, since CardInfo and JobOnClick read them for
        // every card.
        jobInfos = JobDataMgr.Instance.GetCityJob();
        //计算卡片的index用来切换JobInfo
        AddCard ();

		Guide();
	}

	public override void ClickReturnBack()
	{
		Close();
	}

    //计算卡片的index用来切换JobInfo
	private void AddCard()
	{
		// Created before the FindCard calls, which write into it.
		cardWidgets = new Dictionary<Transform, UIWidget[]>();
		
		FindCard("Upper/Choice_Icon_One");
		FindCard("Upper/Choice_Icon_Two");
		FindCard("Upper/Choice_Icon_Three");
		FindCard("Upper/Choice_Icon_Four");
		FindCard("Upper/Choice_Icon_Five");
		// With five cards _half is 5/2+1 = 3: the centre slot is ±3 and the outer slots ±1, so a
		// larger absolute slot means nearer the centre.
		int number = _roleList.Count/2+1;
		_half = number;

		int preJob = job;
		int nextJob = job;
		int jobIndex = job;
		
		// Cards alternate outwards from the centre: odd i goes right with the next job, even i
		// goes left with the previous one, both wrapping over 1..10; with job 1 the cards get
		// names 3, 2, -2, 1, -1 and jobs 1, 2, 10, 3, 9.
		for (int i = 0; i < _roleList.Count; i++)
		{	
			Transform role = _roleList[i];
			role.name = number.ToString();
			if (i > 0)
			{
				if (i % 2 == 1){
					nextJob = ++nextJob > 10 ? 1 : nextJob;
					jobIndex = nextJob;
					number--;
					role.name = number.ToString();
				}
				else{
					preJob = --preJob < 1 ? 10 : preJob;
					jobIndex = preJob;
					role.name = "-" + number;
				}
			}
			cardWidgets[role] = role.GetComponentsInChildren<UIWidget>(true);
			// dir 0 makes SetDepthAndPosition read the slot from the name just set instead of
			// computing a new one.
			SetDepthAndPosition(role, 0, 0, jobIndex);
		}
	}

    //绑定移动事件
	private void FindCard(string cardName)
	{
		// Order of the calls to this method fixes which card starts in which slot, since AddCard
		// walks _roleList by index.
		Transform card = getElement<Transform>(cardName);
		DragCardBind(card.gameObject);
		_roleList.Add(card);
		cardWidgets[card] = card.GetComponentsInChildren<UIWidget>(true);

	}

	/// <summary>
	/// Reloads job data and, if a card is registered for job e.Data, swaps its lock look for the
	/// add look and makes a tap open the hero chooser for that job.
	/// </summary>
	private void UnlockJob(CoreEvent<uint> e)
	{
        jobInfos = JobDataMgr.Instance.GetCityJob();
		if (jobTransforms.ContainsKey((int)e.Data)) {
			Transform jobExamples = jobTransforms[(int)e.Data];
			Transform nohero = getElement<Transform>(jobExamples, "nohero/Lock");
			Transform AddTo = getElement<Transform>(jobExamples, "nohero/AddTo");
			UILabel nohero_Label = getElement<UILabel>(jobExamples, "nohero/Label");
			nohero.gameObject.SetActive(false);
			AddTo.gameObject.SetActive(true);
			nohero_Label.text=I18N.T("hero_job_5");

			UIEventListener.Get(jobExamples.gameObject).onClick = delegate(GameObject go) 
			{
				HeroMgr.Instance.CurrentHeroChoiseType = HeroMgr.CommonHeroChoise.SetJob;
				UIHeroChangeCommon.defaultHeroID = jobInfos[(int)e.Data].heroID;
				HeroMgr.Instance.CurrentJobOnClick = e.Data;
				UIMgr.Instance.Open(EUIPage.UI_HeroChangeCommon, DataMgr.CCastleGuid);
			};
        }

	}

	private void SetHeroJob(CoreEvent<uint> e)
	{
        jobInfos = JobDataMgr.Instance.GetCityJob();
		// Acts only when the assigned job is the one in the details panel; the last test uses
		// Unity's object check, so a destroyed card is skipped.
		if (jobTransforms.ContainsKey((int)e.Data) && e.Data ==  currentJob && jobTransforms[currentJob]) {
			Transform nohero = getElement<Transform>(jobTransforms[currentJob], "nohero");
			UISprite heroIcon = getElement<UISprite>(jobTransforms[currentJob], "heroIcon");
			heroIcon.gameObject.SetActive(true);
			nohero.gameObject.SetActive(false);

			JobInof(currentJob);

			UIHeroChangeCommon.defaultHeroID = 0;
			UIMgr.Instance.Close(EUIPage.UI_HeroChangeCommon);
		}
	}

	/// <summary>
	/// Shows a hero icon or the empty state for jobIndex, then binds the tap. A hero is looked up
	/// only for state 1; one whose heroState is 3 or 7 counts as absent, and the job's heroID in
	/// jobInfos is reset to 0.
	/// </summary>
	private void CardInfo(int jobIndex, Transform jobExamples)
	{
		HeroInfo hero = null;
		if (jobInfos.ContainsKey(jobIndex) && jobInfos[jobIndex].state == 1) {
            hero = HeroMgr.Instance.heroGroup.Find(x => x.heroID == jobInfos[jobIndex].heroID);
        }

		if (hero != null && (hero.heroState == 3 || hero.heroState == 7)) {
            jobInfos[jobIndex].heroID = 0;
			hero = null;
		}

		Transform nohero = getElement<Transform>(jobExamples, "nohero");
		UISprite heroIcon = getElement<UISprite>(jobExamples, "heroIcon");
		heroIcon.gameObject.SetActive(hero !=null);
		nohero.gameObject.SetActive(hero == null);
		if (hero != null)
			heroIcon.spriteName = HeroMgr.Instance.ShowHeroIcon(hero.heroFace, 2);
		JobOnClick(jobIndex, jobExamples, hero);
	}

	private void JobOnClick(int jobIndex, Transform jobExamples, HeroInfo hero)
	{
		Transform nohero = getElement<Transform>(jobExamples, "nohero");
		Transform Lock = getElement<Transform>(nohero, "Lock");
		Transform AddTo = getElement<Transform>(nohero, "AddTo");
		UILabel Label = getElement<UILabel>(nohero, "Label");

		jobTransforms[jobIndex] = jobExamples;

		// Handlers are assigned with =, so each branch replaces what the card did for the job it
		// showed before rotating.
		if (jobInfos.ContainsKey(jobIndex) && jobInfos[jobIndex].state == 1) {
			Lock.gameObject.SetActive(false);
			AddTo.gameObject.SetActive(true);
			Label.text=I18N.T("hero_job_5");
			UIEventListener.Get(jobExamples.gameObject).onClick = delegate(GameObject go) {
				HeroMgr.Instance.CurrentHeroChoiseType = HeroMgr.CommonHeroChoise.SetJob;
				UIHeroChangeCommon.defaultHeroID = jobInfos[jobIndex].heroID;
				HeroMgr.Instance.CurrentJobOnClick = (uint)jobIndex;
				UIMgr.Instance.Open(EUIPage.UI_HeroChangeCommon, DataMgr.CCastleGuid);
			};
		}

		// With a hero present this replaces the handler above; jobs 1 to 3 pass the matching
		// castle's GUID (job 2 uses CastlesInfo[1].GUID), other jobs pass DataMgr.CCastleGuid.
		if (hero != null) {
			UIEventListener.Get(jobExamples.gameObject).onClick = delegate(GameObject go) {
				HeroMgr.Instance.CurrentHeroChoiseType = HeroMgr.CommonHeroChoise.SetJob;
				UIHeroChangeCommon.defaultHeroID = jobInfos[jobIndex].heroID;
				HeroMgr.Instance.CurrentJobOnClick = (uint)jobIndex;
				uint castleGuid = DataMgr.CCastleGuid;
				if (jobIndex <= 3) {
					castleGuid = DataMgr.Instance.CastlesInfo[jobIndex - 1].GUID;
				}
				UIMgr.Instance.Open(EUIPage.UI_HeroChangeCommon, castleGuid);
			};
		} else if (jobInfos.ContainsKey(jobIndex) && jobInfos[jobIndex].state == 0) {
			Lock.gameObject.SetActive(true);
			AddTo.gameObject.SetActive(false);
			// Jobs above 3 show the amount from the require column; jobs 1 to 3 show the localized
			// text named in the unlock column.
			if(jobIndex>3){
				Label.text = string.Format(I18N.T("hero_job_6"),ConfigMgr.Instance.getValue(jobIndex, "require", "hero_job"));
			} else {
				Label.text = I18N.T(ConfigMgr.Instance.getValue(jobIndex, "unlock", "hero_job"));
			}
			UIEventListener.Get(jobExamples.gameObject).onClick = delegate(GameObject go) {
				//城池未开放
				if (jobIndex <= 3)return;
				reload.gameObject.SetActive(true);
				UILabel temp;
				temp = getElement<UILabel>(reload, "TopPanle/Bg_0/Label_Info");
				temp.text = I18N.T(ConfigMgr.Instance.getValue(jobIndex, "comment", "hero_job"));
				temp = getElement<UILabel>(reload, "TopPanle/need");
				temp.text = string.Format("{0}{1:N0}",I18N.T("hero_job_2"),int.Parse(ConfigMgr.Instance.getValue(jobIndex, "require", "hero_job")));
				temp = getElement<UILabel>(reload, "TopPanle/have");
				temp.text = String.Format("{0}{1:N0}",I18N.T("hero_job_3"),DataMgr.Instance.UserData.Alliance_Conri);
				Transform btn = getElement<Transform>(reload, "TopPanle/Btn_Unlock");
				// Rebound on each opening so the button acts on the job whose popup is shown; it
				// sends UnlockJobRequest only when Alliance_Conri reaches the require value,
				// otherwise the popup stays open.
				UIEventListener.Get(btn.gameObject).onClick = delegate(GameObject o) {
					if (DataMgr.Instance.UserData.Alliance_Conri < int.Parse(ConfigMgr.Instance.getValue(jobIndex, "require", "hero_job"))) return;
					JobDataMgr.Instance.UnlockJobRequest(jobIndex);
					reload.gameObject.SetActive(false);
				};
			};
		}
	}

	/// <summary>
	/// Fills the job name, title and description for the centred job, then rebuilds its attribute
	/// rows; it needs jobTransforms[jobIndex], which CardInfo registers before the tween that calls
	/// this completes.
	/// </summary>
	private void JobInof(int jobIndex)
	{
		HeroInfo hero = null;
		if (jobInfos.ContainsKey(jobIndex)) {
			hero = HeroMgr.Instance.heroGroup.Find(x => x.heroID == jobInfos[jobIndex].heroID);
		}


		// Cleared first so a job without a hero keeps no name from the previous job.
		heroName.text = string.Empty;
		UISprite heroIcon = getElement<UISprite>(jobTransforms[jobIndex], "heroIcon");
		if (hero != null) {
			heroName.text = hero.heroName;
			heroIcon.spriteName = HeroMgr.Instance.ShowHeroIcon(hero.heroFace, 2);
			hasJob = true;
		}
		var o=ConfigMgr.Instance.getLine(jobIndex, "hero_job");
		// Jobs 1 to 3 put a castle name into the title; jobs 2 and 3 use placeholder text when the
		// player has fewer castles than the job number, while job 1 always reads CastlesInfo[0].
		switch (jobIndex) {
		case 1:
			jobName.text = String.Format(I18N.T(o["job"]), DataMgr.Instance.CastlesInfo[0].Name);
			break;
		case 2:
			jobName.text = String.Format(I18N.T(o["job"]), 
			                             DataMgr.Instance.CastlesInfo.Count<=1?I18N.T("city_info_15"):DataMgr.Instance.CastlesInfo[1].Name);
			break;
		case 3:
			jobName.text = String.Format(I18N.T(o["job"]), 
			                             DataMgr.Instance.CastlesInfo.Count<=2?I18N.T("city_info_16"):DataMgr.Instance.CastlesInfo[2].Name);
			break;
		default:
			jobName.text = I18N.T(o["job"]);
			break;
		}
		jobDes.text = string.Format("{0}{1}", jobName.text,I18N.T("player_info_5"));
		jobDesInfo.text = I18N.T(o["comment"]);
		CreateJobDes(jobIndex);
	}

	/// <summary>
	/// Stores jobIndex as currentJob, clears the rows and, when the job has a hero, lists the
	/// attribute_cz entries and then the attribute entries from the job's config; the unlock tip
	/// shows only when no hero is found.
	/// </summary>
	private void CreateJobDes(int jobIndex)
	{
		currentJob = jobIndex;
		HeroInfo hero = null;

		if (jobInfos.ContainsKey(jobIndex)) {
			hero = HeroMgr.Instance.heroGroup.Find(x => x.heroID == jobInfos[jobIndex].heroID);
		}
		// Removed immediately so Reposition below lays out only the new rows.
		jobDesGrid.transform.RemoveAllChildImmediate();
		unlockJobTips.gameObject.SetActive(hero == null);
		if (hero != null) {
			currentHero = hero.heroID;
			CreateJobDes(hero.heroID, ConfigMgr.Instance.getValue(jobIndex, "attribute_cz", "hero_job"));
			CreateJobDes(hero.heroID, ConfigMgr.Instance.getValue(jobIndex, "attribute", "hero_job"));
		}

        jobDesGrid.Reposition();

	}

	/// <summary>
	/// jobLine holds attribute keys separated by '|'. Each key clones the info template; its
	/// localized text must contain an ASCII or full-width colon, the part before becoming the name
	/// and the part after the value's format string.
	/// </summary>
	private void CreateJobDes(uint heroId, string jobLine)
	{
		if (string.IsNullOrEmpty(jobLine)) return;
		string[] strAry = jobLine.Split('|');
		for(int i=0, count=strAry.Length; i<count; ++i) {
			int value = HaveCurrentPre(heroId, strAry[i]);
			GameObject o = (GameObject.Instantiate(info.gameObject) as GameObject);
			if (!o) return;
			o.transform.SetParent(jobDesGrid.transform, false);
			UILabel temp = getElement<UILabel>(o.transform, "name");
			temp.text = I18N.T(strAry[i]).Split(':','：')[0]+"：";
			temp = getElement<UILabel>(o.transform, "value");
			// Stored values are scaled by 0.01 for display, so 1250 reaches the format as 12.5.
			temp.text = string.Format(I18N.T(strAry[i]).Split(':','：')[1], value*0.01f);
		}
	}

	/// <summary>
	/// The hero_attribute table gives the key's type, which selects the group in the hero's
	/// property map; a missing group or key yields 0.
	/// </summary>
	private int HaveCurrentPre(uint heroId, string somePre)
	{
		Dictionary<int, Dictionary<string, int>> eleme = HeroMgr.Instance.HeroProperty[heroId];
		int state = int.Parse(ConfigMgr.Instance.getTable("hero_attribute")[somePre]["type"]);
		if (eleme.ContainsKey(state) && eleme[state].ContainsKey(somePre)) {
			return eleme[state][somePre];
		}
		return 0;
	}
	#region AngleDrag
    private void DragCard(GameObject go, Vector2 delta)
    {
        if (!canDrag)
        {
            return;
        }
        float f = delta.x / Width;

        if (f > 0)
            RightClick();
        else
            LeftClick();
    }


    private void StrDragViewPanel(GameObject go)
    {
		PushPos = Input.mousePosition;
    }

    /// <summary>
    /// Compares release and press x: a leftward swipe calls LeftClick, a rightward one RightClick,
    /// equal positions nothing. Ignored while animating or while a guide runs.
    /// </summary>
    private void EndDragViewPanel(GameObject go)
    {
		if (!canDrag || GuideMgr.Instance.IsGuideing)
        {
            return;
        }

		ReleasePos = Input.mousePosition;

		if (ReleasePos.x < PushPos.x)
		{
			LeftClick();
		}
		else if(ReleasePos.x>PushPos.x)
		{
			RightClick();
		}

    }

	private void DragCardBind(GameObject card)
	{
		UIEventListener.Get (card).onDragStart = StrDragViewPanel;
		UIEventListener.Get (card).onDragEnd = EndDragViewPanel;
	}
    /// <summary>
    /// 设置旋转后的card的depth 和 位置
    /// </summary>
    /// <param name="role">each Card</param>
    /// <param name="dir">direction of move, 1 == left, -1 == right, 0 == initial layout</param>
    private void SetDepthAndPosition(Transform role, int dir, int index, int jobIndex)
	{
		canDrag = false;
		int indexDepth = 0;
		int indexJob = jobIndex;
		//用于展示卡片的第一次
		if (dir != 0) {

			//index是当前卡片的下标
			if (index * dir > _half) {
				// A slot past the centre on the moving side means the centre card crosses sides,
				// to (-dir)*(_half-1): LeftClick turns centre 3 into 4, which becomes -2.
				indexDepth = (-dir) * (_half - 1);			
			} else if (index > -1 && index < 1) {
				
				// Slot 0 is not used: a card reaching it re-enters at the far outer slot, dir for
				// an odd card count and 2*dir for an even one, so LeftClick turns -1 into 0 and
				// then 1.
				indexDepth = (_roleList.Count % 2) == 1 ? dir : (dir * 2);
				
			} else {
				indexDepth = index;
			}
			
			if (Mathf.Abs (indexDepth) != _half) {
				// Side cards take their job from the centre job by distance: with centre job 2,
				// slot 1 gives 2+(3-1) = 4 and slot -2 gives 2-(3-2) = 1; the next two lines wrap
				// into 1..10.
				indexJob	= (indexDepth <= 0) ?(indexJob - (_half + indexDepth)):(indexJob + (_half - indexDepth));
			}
			indexJob 	= (indexJob>=1)?indexJob:(10 + indexJob);
			indexJob  	= (indexJob>10) ?(indexJob - 10):indexJob;
			
			role.name 	= indexDepth.ToString();
		} else {
			// Initial layout: AddCard already wrote the slot into the name.
			indexDepth = int.Parse (role.transform.name);
		}


		#region 设置depth和scale以及position.x
		// Positive slots sit right of centre, negative ones left, _movX apart: slot 2 gives x 83,
		// slot -1 gives -166, and ±3 gives 0.
		int toX = (indexDepth >= 0) ? ((_half - indexDepth)*_movX) : ((-_half - indexDepth)*_movX);
		indexDepth = Mathf.Abs (indexDepth);
		UIWidget[] widgets = cardWidgets [role];
		for (int j = 0; j < widgets.Length; j++) {
			// Depth is 10 per step towards the centre plus the widget's array position, so the
			// centre card draws over its neighbours.
			widgets [j].depth = 10*indexDepth + j;
		}


		// Scale is 1 at the centre and drops 0.1 per step outwards: 0.9 at ±2, 0.8 at ±1.
		Vector3 scale = new Vector3(1 + 0.1f * (indexDepth - 3), 1 + 0.1f * (indexDepth - 3), 1 + 0.1f * (indexDepth - 3));
		
		role.DOScale (scale, 0.2f);
		// Content is refreshed before the tween, so JobInof in the completion callback finds this
		// card in jobTransforms for indexJob.
		CardInfo(indexJob, role);
		role.DOLocalMoveX (toX, 0.2f).SetEase(Ease.OutQuint).OnComplete(delegate
		{
			canDrag = true;
			// Widget 6 is shown on every card and hidden only on the card that ends in the centre,
			// which also refreshes the details panel.
			widgets[6].gameObject.SetActive(true);
			if (indexDepth == _half){
				widgets[6].gameObject.SetActive(false);
				JobInof(indexJob);
			}
		});
		
		#endregion

	}

	/// <summary>
	/// 向左转
	/// </summary>
	public void LeftClick()
	{
		// After the centre job steps up, every card moves one slot up; SetDepthAndPosition maps
		// the raw slot to a valid one and assigns each card's job.
		job = ++job > 10 ? 1 : job;
		for (int i = 0, count = _roleList.Count; i < count; i++)
		{
			Transform role = _roleList[i];
			int currentIndex = int.Parse(role.name);
			SetDepthAndPosition(role, 1, ++currentIndex, job);
		}
	}

	/// <summary>
	/// 向右转
	/// </summary>
	public void RightClick()
	{
		// Mirror of LeftClick: the centre job steps down and each card moves one slot down.
		job = --job < 1 ? 10 : job;
		for (int i = 0, count = _roleList.Count; i < count; i++)
		{
			Transform role = _roleList[i];
			int currentIndex = int.Parse(role.name);
			SetDepthAndPosition(role, -1, --currentIndex, job);
		}
	}
	#endregion

	private void UpDataJobAttri(CoreEvent<uint> e)
	{
		// Rebuilds the rows only when the changed hero is the one currently listed.
		if (currentHero == e.Data){
			CreateJobDes (currentJob);
		}
	}

}
