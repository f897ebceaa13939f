/*
 * Drives one progress bar widget in the main UI. The bar can be timed, for a city queue, a march
 * or a buff, or it can show a plain value. The Creat* methods store a BarInfo in Bar_Value, pick
 * texts, icons and a button mode through SetBarModeView, place the inner width at the elapsed
 * share, then tween it to MaxLength over the remaining seconds while TimeFlowAndView counts the
 * text down once a second. A timed bar completes only after both the width tween (movedone) and
 * the countdown (timedone) finish; it then finishes itself or, for most types, locks its button
 * and asks the server for its queue again. League help, free finish and speed-up swap the button
 * and the effects on related city lands. Three EventMgr listeners added in Start are removed in
 * OnDestroy, and buff bars tween the sprite fill down to zero instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto.new_message;
using DG.Tweening;

/// <summary>
/// 进度条组件
/// </summary>
public class mProgressBar : MonoBehaviour
{
	/// <summary>
	/// Share of remaining buff time at or below which a Buff-mode bar switches to the warning style
	/// and shows the Warning child; 0.15 left is warning, 0.25 is not.
	/// </summary>
	const float warningScale = 0.2f;

	public UISprite Bar_TypePic;
	public UISprite Bar_Block;
	public UIWidget Bar_Inner;
	public UIButton Bar_Btn;
	public Transform _effect;
    public Transform m_BarDrag;
	public UILabel Bar_SubText;
	public UILabel Bar_MainText;
	public BarInfo Bar_Value;
	/// <summary>
	/// Pixel width of the full bar; TimeBarMove and BarMove clamp to (int)MaxLength, and every
	/// fraction drawn here is scaled by it.
	/// </summary>
	public float MaxLength;
	/// <summary>
	/// When true, each TimeFlowAndView tick advances Bar_Value.PassSeds by one, InitBarWidth adds
	/// the seconds elapsed since CreatTime, and a finished width tween counts toward completion;
	/// when false, PassSeds must be updated by other code.
	/// </summary>
	public bool calcuTimeValue;
	public TimeBarMode barMode;
	/// <summary>
	/// movedone and timedone are the two halves of completion: movedone is set when the width
	/// reaches full length, timedone when the countdown hits zero, and CheckBarDone acts only once
	/// both hold. Neither flag is reset in this class.
	/// </summary>
	bool movedone = false;
	bool timedone = false;

	/// <summary>
	/// Main width or fill tween; its id is set to this component so StopMoveBar can kill it and
	/// OnDestroy can pause it by id.
	/// </summary>
	Tween BarTween_main;
	public UISpriteAnimation BarEffect;
    /// <summary>
    /// Totals for number-only bars, set by CreatNumBar and shown as cur/max.
    /// </summary>
    public int InfoMaxNum = 0;
    public int InfoCurNum  = 0;
    /// <summary>
    /// True while the button shows its Waiting child with the collider off; it blocks repeated
    /// BtnChangeToWait calls and gates ConnectLogic.
    /// </summary>
    bool isWaiting = false;

    /// <summary>
    /// Set by CameraMoveToUnlockLand; while true, each camera move repositions the guide hand over
    /// the unlocking land, and a finger gesture clears it.
    /// </summary>
    bool showHide = false;
    /// <summary>
    /// When true, a Buff bar whose fill runs out asks the server for fresh buff info.
    /// </summary>
    bool isFushBuff = false;

    /// <summary>
    /// Operation kind sent with the free-finish request and given to the free icon; InitBarInfo
    /// sets it for Building and Develop bars and leaves it unchanged for every other type.
    /// </summary>
    public internal_operate_type m_type;

	/// <summary>
	/// Cached in Awake; its Unity null check lets later calls skip work once the object is
	/// destroyed.
	/// </summary>
	Transform mTransform;

	/// <summary>
	/// March data taken from Bar_Value.MarchBarInfo and kept so SendQuitMsg can send the return
	/// request for this march.
	/// </summary>
	marchinfo minfo;

	void Awake()
	{
		mTransform = transform;
	}

	void Start()
	{
		// Each listener added here is removed in OnDestroy with the same method, so these handler
		// references must stay in step with that method.
		EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.ADVANCE_FINISH_SUCCESSFUL,ConnectLogic);
		EventMgr.Instance.AddEventListener<int>((int)ECoreEventType.BUFF_INFO_CHANGE, UpDateSystemBar);
        EventMgr.Instance.AddEventListener<BarInfo>((int)ECoreEventType.ON_BAR_FINISHED, OnTimeBarFinished);
	}

	void ConnectLogic(CoreEvent<int> e)
	{
		// Only a bar whose button is waiting reacts to a successful advance-finish: after the
		// TimerMgr delay of 1 it asks again for its own queue entry by CGuID, Type and BarID,
		// skipping the request if the button is gone.
		if(isWaiting)
		{
			TimerMgr.Instance.AddTimer(()=>
			{
				if(Bar_Btn != null)
				{
					NetMgr.Instance.UINetCastleMsg.Single_Time_Queue_Request(Bar_Value.CGuID,Bar_Value.Type,Bar_Value.BarID);
				}
				return false;
			},1);
		}
	}

	/// <summary>
	/// 字段初始化
	/// </summary>
	void InitBarInfo(bool useCalculate,float maxlength,BarInfo value = null)
	{
		// Bar_Value is replaced only when value is given, so CreatNumBar keeps whatever bar data
		// was set before. Building maps to the build operation and Develop to technology.
		calcuTimeValue = useCalculate;
		MaxLength = maxlength;
		if(value != null)
		{
			Bar_Value = value;
			if(Bar_Value.Type == TimeQueueType.Building)
			{
				m_type = internal_operate_type.internal_operate_type_build;
			}
			else if(Bar_Value.Type == TimeQueueType.Develop)
			{
				m_type = internal_operate_type.internal_operate_type_technology;
			}
		}
	}

	/// <summary>
	/// 给进度条一个初始值 如果有时间流动则根据时间增长距离
	/// </summary>
	void InitBarWidth(int totalValue,int passValue)
	{
		if(calcuTimeValue)
		{
			// Time.time counts seconds since the game started and CreatTime is compared with it,
			// so a bar created 30 s ago with passValue 40 is drawn as if 70 s had passed.
			passValue += (int)(Time.time - Bar_Value.CreatTime);
		}
		// Width is the elapsed share times MaxLength: total 100 s, passed 25 s and MaxLength 400
		// give 100 px. A zero total gives 0, which TimeBarMove treats as hiding the bar; the zero
		// duration makes the move instant.
		float jingdu = totalValue == 0 ? 0 : ((float)passValue / totalValue) *　MaxLength;
		TimeBarMove(jingdu,0.0f);
	}

    /// <summary>
    /// 给进度条一个初始值
    /// </summary>
    void InitBar(int totalValue, int passValue)
    {
        // Same scaling as InitBarWidth without the elapsed-time adjustment, drawn through BarMove,
        // so no completion callback is attached.
        float jingdu = totalValue == 0 ? 0 : ((float)passValue / totalValue) * MaxLength;
        BarMove(jingdu, 0.0f);
    }
	/// <summary>
	/// 改变按钮文字
	/// </summary>
	void SetBtnText(TimeBarMode mode)
	{
		// The icon is the button's spr_type child; its sprite name is read from config key
		// Bar_buttun_ plus the numeric mode, then the sprite is resized to its native size.
		UISprite btnLab = Bar_Btn.transform.Find("spr_type").GetComponent<UISprite>();
		btnLab.spriteName = ConfigMgr.Instance.getValue(string.Format("Bar_buttun_{0}",(int)mode),"name","appkeyicon");
        btnLab.MakePixelPerfect();
	}
	/// <summary>
	/// 切换进度条的外观以及事件
	/// </summary>
	void SetBarModeView(TimeBarMode mode,EventDelegate btnEvent)
	{
		// Speed and Check share one block and button sprite set, Help uses a second, and Free,
		// Finish and Levelup use a third that also turns _effect on; any other mode keeps the
		// current sprites and turns _effect off.
		barMode = mode;

		SetBtnText(mode);
		bool effectState = false;
		switch (mode)
		{
			case TimeBarMode.Speed:
			case TimeBarMode.Check:
				Bar_Block.spriteName = ConfigMgr.Instance.getValue("Bar_1","name","appkeyicon");
				Bar_Btn.normalSprite = ConfigMgr.Instance.getValue("Bar_buttun_colour_1","name","appkeyicon");
				Bar_Btn.pressedSprite = ConfigMgr.Instance.getValue("Bar_buttun_colour_2","name","appkeyicon");
				break;
			case TimeBarMode.Help:
				Bar_Block.spriteName = ConfigMgr.Instance.getValue("Bar_2","name","appkeyicon");
				Bar_Btn.normalSprite = ConfigMgr.Instance.getValue("Bar_buttun_colour_3","name","appkeyicon");
				Bar_Btn.pressedSprite = ConfigMgr.Instance.getValue("Bar_buttun_colour_4","name","appkeyicon");
				break;
			case TimeBarMode.Free:
			case TimeBarMode.Finish:
            case TimeBarMode.Levelup:
				Bar_Block.spriteName = ConfigMgr.Instance.getValue("Bar_3","name","appkeyicon");
				Bar_Btn.normalSprite = ConfigMgr.Instance.getValue("Bar_buttun_colour_5","name","appkeyicon");
				Bar_Btn.pressedSprite = ConfigMgr.Instance.getValue("Bar_buttun_colour_6","name","appkeyicon");
				effectState = true;
				break;
		}
		if(_effect)
		{
			_effect.gameObject.SetActive(effectState);
		}
		// Clearing first leaves exactly one click handler, so repeated mode changes never stack
		// callbacks.
		Bar_Btn.onClick.Clear();
		Bar_Btn.onClick.Add(btnEvent);
	}

	/// <summary>
	/// 按钮事件 = 加速
	/// </summary>
	void BtnEvent_GoToSpeedUp()
	{
       
		UIMgr.Instance.Open(EUIPage.UI_SpeedUp,new SpeedUIDataWithBarInfo(Bar_Value));
	}
	/// <summary>
	/// 按钮事件 = 请求联盟帮助
	/// </summary>
	void BtnEvent_SnedLeagueHelp()
	{
		// Shows a notice, sends the help request, then locks the button with no timed restore;
		// LeagueHelpScuess ends the wait through BtnChangeToSpeedup.
		UIMgr.Instance.AddMainUINotify(I18N.T("union_help_14"));
		NetMgr.Instance.UINetAlliaceMsg.Send_LeagueHelp_Request(Bar_Value);
		BtnChangeToWait(0);
	}
	/// <summary>
	/// 联盟请求成功后处理
	/// </summary>
	public void LeagueHelpScuess()
	{
		// Marking help as applied stops later set-ups and OnTimeBarFinished from offering help
		// again; the button returns to speed-up and the alliance effect is taken off the lands
		// tied to this queue type.
		Bar_Value.isHelpApplyed = true;
		BtnChangeToSpeedup();
		if(Bar_Value.Type == TimeQueueType.Building)
		{
			UIMgr.Instance.Remove_Build_FX(Bar_Value.BuildInfo.LandID,"FXFreeAlliance");
		}
		else if(Bar_Value.Type == TimeQueueType.Recover_Troop)
		{
			List<CityBuildInfo> hospitalList = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,BuildingType.btype_hospital);
			for(int i = 0;i < hospitalList.Count;i++)
			{
				UIMgr.Instance.Remove_Build_FX(hospitalList[i].LandID,"FXFreeAlliance");
			}
		}
        else if (Bar_Value.Type == TimeQueueType.Develop)
        {
            UIMgr.Instance.Remove_Build_FX(DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID, "FXFreeAlliance");

        }
        // Raising ON_BAR_FINISHED lets every other live bar run OnTimeBarFinished and put alliance
        // effects back on its own lands; this bar ignores the event because the BarID matches.
        if (Bar_Value != null)
        {
            EventMgr.Instance.DispatchEvent<BarInfo>(new CoreEvent<BarInfo>((int)ECoreEventType.ON_BAR_FINISHED, Bar_Value));
        }
	}

	#region ~多态
	public void BtnChangeToWait(int time)
	{
		if(isWaiting)
		{
			return;
		}
		// The collider is switched off so clicks are ignored while the Waiting child replaces the
		// icon.
		Bar_Btn.transform.GetComponent<BoxCollider>().enabled = false;
		Bar_Btn.transform.FindChild("spr_type").gameObject.SetActive(false);
		Bar_Btn.transform.FindChild("Waiting").gameObject.SetActive(true);
		// A nonzero time restores the button after that many seconds through Invoke; 0 leaves it
		// waiting until BtnChangeToNormal is called elsewhere.
		if(time != 0)
		{
			Invoke("BtnChangeToNormal",time);
		}

		// After the TimerMgr delay of 1, this bar's queue entry is requested again, if the button
		// still exists.
		TimerMgr.Instance.AddTimer(()=>
		{
			if(Bar_Btn != null)
			{
				NetMgr.Instance.UINetCastleMsg.Single_Time_Queue_Request(Bar_Value.CGuID,Bar_Value.Type,Bar_Value.BarID);
			}
			return false;
		},1);
		isWaiting = true;
	}
	public void BtnChangeToNormal()
	{
		// Reverses BtnChangeToWait and clears isWaiting so the next wait is accepted.
		Bar_Btn.transform.FindChild("Waiting").gameObject.SetActive(false);
		Bar_Btn.transform.FindChild("spr_type").gameObject.SetActive(true);
		Bar_Btn.transform.GetComponent<BoxCollider>().enabled = true;
		isWaiting = false;
	}

	public void BtnChangeToSpeedup()
	{
		// Recover_Troop effects sit on every hospital of the current castle and Develop effects on
		// the highest-level institute, so removal walks those lands.
		BtnChangeToNormal();
		SetBarModeView(TimeBarMode.Speed,new EventDelegate(BtnEvent_GoToSpeedUp));
		if(Bar_Value.Type == TimeQueueType.Building)
		{
			UIMgr.Instance.Remove_Build_FX(Bar_Value.BuildInfo.LandID,"FXFreeAlliance");
		}
		else if(Bar_Value.Type == TimeQueueType.Recover_Troop)
		{
			List<CityBuildInfo> hospitalList = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,BuildingType.btype_hospital);
			for(int i = 0;i < hospitalList.Count;i++)
			{
				UIMgr.Instance.Remove_Build_FX(hospitalList[i].LandID,"FXFreeAlliance");
			}
		}
		else if(Bar_Value.Type == TimeQueueType.Develop)
		{
			UIMgr.Instance.Remove_Build_FX(DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID,"FXFreeAlliance");
		}
	}
	public void BtnChangeToLeagueHelp()
	{
		// Effects are added only to lands with no Dic_Land_Effect entry or an empty list, so an
		// existing effect is not doubled; each new effect gets a CityCommonIcon bound to this bar.
		BtnChangeToNormal();
		SetBarModeView(TimeBarMode.Help,new EventDelegate(BtnEvent_SnedLeagueHelp));
		if(Bar_Value.Type == TimeQueueType.Building)
		{
			if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(Bar_Value.BuildInfo.LandID) || UIMgr.Instance.Dic_Land_Effect[Bar_Value.BuildInfo.LandID].Count <= 0)
			{
				GameObject go = UIMgr.Instance.Add_Build_FX(Bar_Value.BuildInfo.LandID,"FXFreeAlliance",TimeQueueType.Building);
				if(go != null)
				{
					go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
				}
			}
		}
		else if(Bar_Value.Type == TimeQueueType.Recover_Troop)
		{
			List<CityBuildInfo> hospitalList = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,BuildingType.btype_hospital);
			for(int i = 0;i < hospitalList.Count;i++)
			{
				if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(hospitalList[i].LandID) || UIMgr.Instance.Dic_Land_Effect[hospitalList[i].LandID].Count <= 0)
				{
					GameObject go	 = UIMgr.Instance.Add_Build_FX(hospitalList[i].LandID,"FXFreeAlliance",TimeQueueType.Recover_Troop);
					if(go != null)
					{
                        go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
					}
				}
			}
		}
		else if(Bar_Value.Type == TimeQueueType.Develop)
		{	
			int landID = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID;
			if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(landID) || UIMgr.Instance.Dic_Land_Effect[landID].Count <= 0)
			{
				GameObject go = UIMgr.Instance.Add_Build_FX(landID,"FXFreeAlliance",TimeQueueType.Develop);
				if(go != null)
				{
					go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// 设置进度条到某个位置 time为动画时间
	/// </summary>
	public void TimeBarMove(float value,float time)
	{
		// Bar_Inner falls back to the widget on Bar_Block when not assigned.
		if(Bar_Inner == null)
		{
			Bar_Inner = Bar_Block.GetComponent<UIWidget>();
		}
		if(value > 0)
		{
			Bar_Block.gameObject.SetActive(true);
			// Width is clamped to between 1 and (int)MaxLength: with MaxLength 400, a value of 0.4
			// gives 1 px and 523.7 gives 400 px.
			int lenth = value > 1 ? (int)value : 1;
			lenth = lenth <= (int)MaxLength ? lenth : (int)MaxLength;
			// A positive time tweens linearly from the current width, so callers first place the
			// bar with a zero-time move and then tween to MaxLength over the remaining seconds;
			// the tween's completion calls ZeroTimeTodo.
			if(time > 0)
			{
				BarTween_main = DOTween.To(()=> Bar_Inner.width, x=> Bar_Inner.width = x, lenth, time).SetEase(Ease.Linear).OnComplete(ZeroTimeTodo);
				BarTween_main.id = this;
			}
			else
			{
				Bar_Inner.width = lenth;
				// An instant move whose width equals MaxLength counts as the move being done at
				// once.
				if(Bar_Inner.width == MaxLength)
				{
					ZeroTimeTodo();
				}
			}
		}
		else
		{
			// Zero or negative values collapse the bar and hide the block.
			Bar_Inner.width = 0;
			Bar_Block.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// 设置进度条到某个位置(无时间显示)
	/// </summary>
    public void BarMove(float value, float time)
    {
        // Same clamping as TimeBarMove, but the tween gets no id and no completion callback, so
        // StopMoveBar does not target it and it never sets movedone.
        if (Bar_Inner == null)
        {
            Bar_Inner = Bar_Block.GetComponent<UIWidget>();
        }
        if (value > 0)
        {
            Bar_Block.gameObject.SetActive(true);
            int lenth = value > 1 ? (int)value : 1;
            lenth = lenth <= (int)MaxLength ? lenth : (int)MaxLength;
            if (time > 0)
            {
                DOTween.To(() => Bar_Inner.width, x => Bar_Inner.width = x, lenth, time).SetEase(Ease.Linear);
            }
            else
            {
                Bar_Inner.width = lenth;
            }
        }
        else
        {
            Bar_Inner.width = 0;
            Bar_Block.gameObject.SetActive(false);
        }
    }
	/// <summary>
	/// 进度条先到零则走此事件
	/// </summary>
	void ZeroTimeTodo()
	{
		// Only self-timed bars record the finished move; others ignore it.
		if(calcuTimeValue)
		{
			movedone = true;
			CheckBarDone();
		}
	}

	void CheckBarDone()
	{
		// Both flags must hold, in either order of arrival. Recover_Popu bars finish at once;
		// Population and UnlockLand only get BarDone; every other type locks the button and asks
		// the server for its queue again.
		if(movedone && timedone)
		{
			Bar_Value.BarDone = true;
			if(Bar_Value.Type == TimeQueueType.Recover_Popu)
			{
				BarFinished();
			}
			else if(Bar_Value.Type != TimeQueueType.Population && Bar_Value.Type != TimeQueueType.UnlockLand)
			{
				BtnChangeToWait(0);
			}
		}
	}

	/// <summary>
	/// 时间流动并显示
	/// </summary>
	void TimeFlowAndView()
	{
		// Runs once a second via InvokeRepeating, and the text is set before PassSeds advances:
		// Seconds 10 and PassSeds 7 show 3 seconds left, then PassSeds becomes 8.
		if(Bar_Value.Seconds > Bar_Value.PassSeds)
		{
			Bar_MainText.text = UIUsefulTool.FormatTimeStr(Bar_Value.Seconds - Bar_Value.PassSeds);
			if(calcuTimeValue)
			{
				Bar_Value.PassSeds += 1;
			}
		}
		else
		{
			// At zero the countdown marks timedone, tries to complete and cancels its own
			// repetition.
			Bar_MainText.text = UIUsefulTool.FormatTimeStr(0);
			timedone = true;
			CheckBarDone();
			StopCalculateTime();
		}
	}

	/// <summary>
	/// Set once the bar has switched to the free-finish button; OnTimeBarFinished also reads it for
	/// research bars.
	/// </summary>
	bool freetofinish = false;
    void SetFreeFinishState()
    {
		// Polled every second by the building, research and recruit set-ups. When the remaining
		// seconds drop to DataMgr's AdvanceFinishTime or below, a Building or Develop bar switches
		// to the Free button, which sends RequestFreeFinash. The switch happens once: freetofinish
		// is then set and the next tick cancels the polling.
		if(!freetofinish)
		{
	        if (Bar_Value.Seconds - Bar_Value.PassSeds <= DataMgr.Instance.AdvanceFinishTime)
	        {
	            if (Bar_Value.Type == TimeQueueType.Building || Bar_Value.Type == TimeQueueType.Develop)
	            {
	                SetBarModeView(TimeBarMode.Free, new EventDelegate(RequestFreeFinash));
					GameObject go = null;
					if(Bar_Value.Type == TimeQueueType.Building)
					{
						// Old alliance and free effects on the building's land are removed before
						// the new free effect is added, so only one remains.
						UIMgr.Instance.Remove_Build_FX(Bar_Value.BuildInfo.LandID,"FXFreeAlliance");
						UIMgr.Instance.Remove_Build_FX(Bar_Value.BuildInfo.LandID,"FXFree");
						go = UIMgr.Instance.Add_Build_FX(Bar_Value.BuildInfo.LandID,"FXFree",TimeQueueType.Building);
					}
					else if(Bar_Value.Type == TimeQueueType.Develop)
					{
						int landID = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID;
						// The institute gets a free effect when it has no FXFree effect yet or
						// when BuildingIsEffect reports false for a building queue there.
						if(!UIMgr.Instance.Exist_Land_Effect(landID,"FXFree") || !UIMgr.Instance.BuildingIsEffect(landID,TimeQueueType.Building))
						{
							UIMgr.Instance.Remove_Build_FX(landID,"FXFreeAlliance");
							go = UIMgr.Instance.Add_Build_FX(landID,"FXFree",TimeQueueType.Develop);
						}
					}
					
					if(go)
					{
                        go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,m_type);
					}
					freetofinish = true;
	            }
	        }
		}
		else
		{
			CancelInvoke("SetFreeFinishState");
		}
    }

	IEnumerator ValueFlowAndView(int maxValue,float speed)
	{
		// Starts at speed times passed seconds and adds 1 every 1/speed seconds while time
		// remains: speed 2 with 30 s passed starts at 60 and ticks every 0.5 s. PassSeds is not
		// changed here, so the loop ends only when other code advances it; the text then shows
		// maxValue/maxValue.
		int startValue = (int)(speed * Bar_Value.PassSeds);
		Bar_MainText.text = string.Format("{0}/{1}",startValue,maxValue);
		while(Bar_Value.Seconds > Bar_Value.PassSeds)
		{
			Bar_MainText.text = string.Format("{0}/{1}",startValue,maxValue);
			startValue += 1;
			yield return new WaitForSeconds(1/speed);
		}
		Bar_MainText.text = string.Format("{0}/{1}",maxValue,maxValue);
	}

	IEnumerator ValueFlowAndView_relic(int maxValue,float speed, int _pre_value)
	{
		// Same as ValueFlowAndView with _pre_value added to the start: speed 2, 30 s passed and 50
		// already carried start at 110.
		int startValue = (int)(speed * Bar_Value.PassSeds) + _pre_value;
		Bar_MainText.text = string.Format("{0}/{1}",startValue,maxValue);
		while(Bar_Value.Seconds > Bar_Value.PassSeds)
		{
			Bar_MainText.text = string.Format("{0}/{1}",startValue,maxValue);
			startValue += 1;
			yield return new WaitForSeconds(1/speed);
		}
		Bar_MainText.text = string.Format("{0}/{1}",maxValue,maxValue);
	}

	public void StopMoveBar()
	{
		// Kills every DOTween tween whose id is this component, which covers the TimeBarMove and
		// buff tweens.
		if(BarTween_main != null)
		{
			DOTween.Kill(BarTween_main.id);
		}
	}
	public void StopCalculateTime()
	{
		// Only the TimeFlowAndView repetition is cancelled here; SetFreeFinishState stops itself.
		if(mTransform)
		{
			CancelInvoke("TimeFlowAndView");
		}
	}

	public void RefreshMove(bool isMove)
	{
		StopMoveBar();
		// Position is PassSeds over Seconds scaled to MaxLength. After an optional 0.5 s animated
		// move, ContinueMove waits 0.6 s, longer than that animation, then tweens to full over the
		// remaining seconds.
		float jingdu = (Bar_Value.PassSeds * 1.0f / Bar_Value.Seconds) * MaxLength;
		if(isMove)
		{
			TimeBarMove(jingdu,0.5f);
		}
		else
		{
			TimeBarMove(jingdu,0.0f);
		}
		StartCoroutine(ContinueMove());
	}


	IEnumerator ContinueMove()
	{
		yield return new WaitForSeconds(0.6f);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}
	
	public void Dispose()
	{
		// Tween and countdown are stopped before the object goes; DestroyImmediate triggers
		// OnDestroy, which removes the event listeners.
		StopMoveBar();
		StopCalculateTime();
		GameObject.DestroyImmediate(this.gameObject);
	}

	public void BarFinished()
	{
		// The button loses its click handlers and returns to normal; only UnlockLand gets a new
		// handler below.
		Bar_MainText.text = UIUsefulTool.FormatTimeStr(0);
		Bar_Btn.onClick.Clear();
		BtnChangeToNormal();

		switch (Bar_Value.Type)
		{
			case TimeQueueType.UnlockLand:
				CityLandInfo cInfo = Bar_Value.LandInfo;
				// The click captures this land's info and asks for the reward only while the land
				// is still in the wait state.
				SetBarModeView(TimeBarMode.Finish,new EventDelegate(() => {
					if(cInfo.State == landState.wait)
					{
						NetMgr.Instance.UINetCastleMsg.Send_Get_RewardInfo_Request(DataMgr.Instance.UserData.UserID,DataMgr.CCastleGuid,1,cInfo.LandID);
					}
				}));
				break;
			case TimeQueueType.Follow_System:
				break;
			case TimeQueueType.Building:
			case TimeQueueType.Develop:
			case TimeQueueType.Troop:
			case TimeQueueType.Trap:
			case TimeQueueType.Equip:
			case TimeQueueType.Population:
			case TimeQueueType.Recruit_Army:
            case TimeQueueType.Delete_Build:
			case TimeQueueType.Recover_Popu:
			case TimeQueueType.Recover_Troop:
			case TimeQueueType.Recover_Trap:
			case TimeQueueType.March:
            case TimeQueueType.Daily_Task_Speed_Up:
            case TimeQueueType.League_Task_Speed_Up:
            case TimeQueueType.Vip_Task_Speed_Up:
                // These types are removed from DataMgr's time queues by castle, type and id;
                // Follow_System and any type not listed keep their queue entry.
                DataMgr.Instance.RemoveTimeQueue(Bar_Value.CGuID,Bar_Value.Type,Bar_Value.BarID);
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// 立即完成
	/// </summary>
	public void FinishMoveImmediately()
	{
		// Stops counting and animation, draws the bar full at once and marks the data done; when
		// the width equals MaxLength, ZeroTimeTodo also runs for a self-timed bar.
		StopCalculateTime();
		StopMoveBar();
		TimeBarMove(MaxLength,0);
		Bar_Value.BarDone = true;
	}

	/// <summary>
	/// 摄像机移动到指定某个格子
	/// </summary>
	void CameraMoveToUnlockLand()
	{
		// Enables hand tracking for the following camera moves and moves the main camera to the
		// castle's unlocking land, passing 3f to the move.
		showHide = true;
		int landID = DataMgr.Instance.GetCityUnlockingLandID(DataMgr.CCastleGuid);
		CitySceneMgr.Instance.MainCamMoveToLand(landID,3f);
	}

	#region 创建各类型进度条
	/// <summary>
	/// 创建一个主界面的计时进度条 主体计算时间 + 文字显示
	/// </summary>
	public void CreatMainUITimeBar(int maxLength,BarInfo bar)
	{
		// Main-UI bars are self-timed: InitBarInfo(true) makes the countdown advance PassSeds
		// itself. The GameObject is renamed to the queue type, and the type picks the set-up
		// method and type icon.
		InitBarInfo(true,maxLength,bar);
		bool haveEffect = false;
		bool needBar = false;
		gameObject.name = bar.Type.ToString();
		switch (bar.Type)
		{
			case TimeQueueType.Building:
			case TimeQueueType.Delete_Build:
				SetMainUI_Building();
				break;
			case TimeQueueType.Develop:
				SetMainUI_Develop();
				Bar_TypePic.spriteName = "Progressbar_Icon_front_2";
				break;
			case TimeQueueType.Troop:
			case TimeQueueType.Trap:
			case TimeQueueType.Equip:
            case TimeQueueType.Daily_Task_Speed_Up:
            case TimeQueueType.League_Task_Speed_Up:
            case TimeQueueType.Vip_Task_Speed_Up:
                SetMainUI_TroopTrap();
				break;
			case TimeQueueType.UnlockLand:
				SetMainUI_UnlockLand();
				Bar_TypePic.spriteName = "Progressbar_Icon_front_111";
				haveEffect = true;
				needBar = true;
				break;
			case TimeQueueType.Population:
				SetMainUI_Population();
				needBar = true;
				Bar_TypePic.spriteName = "Progressbar_Icon_front_8";
				break;
			case TimeQueueType.Policy:
				break;
			case TimeQueueType.Follow_System:
				SetMainUI_FollowSystem();
				needBar = true;
				Bar_TypePic.spriteName = "Progressbar_Icon_front_14";
				break;
			case TimeQueueType.Recruit_Army:
				SetMainUI_RecruitArmy();
				Bar_TypePic.spriteName = "Progressbar_Icon_front_3";
				break;
            case TimeQueueType.Recover_Troop:
            case TimeQueueType.Recover_Trap:
                SetMainUI_TroopTrap();
                break;
			case TimeQueueType.Recover_Popu:
				SetMainUI_RecoverPopu();
				Bar_TypePic.spriteName = "Progressbar_Icon_front_8";
				break;
            case TimeQueueType.March:
                SetMainUI_March();
                break;
		}
		// needBar is true for UnlockLand, Population and Follow_System, which keep the effect
		// state set during set-up; for every other type haveEffect stays false, so _effect is
		// hidden here after the set-up ran.
		if(_effect && !needBar)
		{
			_effect.gameObject.SetActive(haveEffect);
		}
	}

    /// <summary>
    /// 刷新焦点的坐标
    /// </summary>
    void Update_Popup_Position()
    {
        // Subscribed to camera moves for an unlocking land; does nothing until
        // CameraMoveToUnlockLand sets showHide, then places the guide hand at the land object's
        // screen position on each move.
        if (!showHide)
        {
            return;
        }
        CityLandInfo cInfo = Bar_Value.LandInfo;
        GameObject go = CitySceneMgr.Instance.GetCityLandObj(cInfo.LandID);
        if(go == null)
        {
            return;
        }
        TaskGuideMgr.Instance.Show_Hand(UIUsefulTool.GetScreenPos(CitySceneMgr.Instance.MainCamera,go.transform.position));
    }

    /// <summary>
    /// 镜头移动用手势触发关闭
    /// </summary>
    void FingerGesturesEventMsg()
    {
        // A finger gesture ends tracking and hides the hand.
        showHide = false;
        TaskGuideMgr.Instance.Hide_Land_Hand();
    }

	/// <summary>
	/// 设置主界面 征兵时 显示的进度条
	/// </summary>
	void SetMainUI_RecruitArmy()
	{
		// Order matters: the zero-time InitBarWidth places the bar at the elapsed share, and the
		// closing TimeBarMove tweens from there to full. With Seconds 100, PassSeds 40, no time
		// since creation and MaxLength 300, the bar starts at 120 px and grows to 300 px over 60
		// s.
		InitBarWidth(Bar_Value.Seconds,Bar_Value.PassSeds);
		Bar_SubText.text = string.Format(I18N.T("57"),Bar_Value.DraftCount);
		SetBarModeView(TimeBarMode.Speed,new EventDelegate(BtnEvent_GoToSpeedUp));
		InvokeRepeating("TimeFlowAndView",0,1);
		InvokeRepeating("SetFreeFinishState",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}

	/// <summary>
	/// 设置主界面 研发时 显示的进度条
	/// </summary>
	void SetMainUI_Develop()
	{
		// Research offers league help when the player is in a league and has not applied yet;
		// otherwise the button goes to speed-up. Button mode and sub text are set only when
		// TechInfo is present.
		InitBarWidth(Bar_Value.Seconds,Bar_Value.PassSeds);
		CityTechInfo tech = Bar_Value.TechInfo;
		EventDelegate btnEvent = null;
		if(tech != null)
		{
			bool useHelp = false;
			if(DataMgr.Instance.LeagueData.SelfLeagueID != 0 && !Bar_Value.isHelpApplyed)
			{
				useHelp = true;
			}
			if(useHelp)
			{
				int landID = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID;
				if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(landID) || UIMgr.Instance.Dic_Land_Effect[landID].Count <= 0)
				{
					GameObject go = UIMgr.Instance.Add_Build_FX(landID,"FXFreeAlliance",TimeQueueType.Develop);
					if(go)
					{
						go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
					}
				}
				btnEvent = new EventDelegate(BtnEvent_SnedLeagueHelp);
				SetBarModeView(TimeBarMode.Help,btnEvent);
			}
			else
			{
				btnEvent = new EventDelegate(BtnEvent_GoToSpeedUp);
				SetBarModeView(TimeBarMode.Speed,btnEvent);
			}
			string techname = I18N.T(ConfigMgr.Instance.getValue(tech.ID,"key_1","Research"));
			string mainString = string.Format(I18N.T("6"),techname,Bar_Value.BarCount);
			Bar_SubText.text = mainString;
		}
		InvokeRepeating("TimeFlowAndView",0,1);
		InvokeRepeating("SetFreeFinishState",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}
	
	/// <summary>
	/// 设置主界面 建造时 显示的进度条
	/// </summary>
	void SetMainUI_Building()
	{
		// Sub text depends on the building state and on whether the queue is Building or
		// Delete_Build; help is offered only while creating or updating. A destroy state only
		// changes the text, and other states leave it empty.
		InitBarWidth(Bar_Value.Seconds,Bar_Value.PassSeds);
		string mainString = string.Empty;
		EventDelegate btnEvent = null;
		CityBuildInfo cityBuild = Bar_Value.BuildInfo;
		if(cityBuild != null)
		{
			string cityname = I18N.T(ConfigMgr.Instance.getValue(cityBuild.BuildID,"key_name","city_building"));
			bool useHelp = false;
			//计时时长情况显示描述string
			if(cityBuild.State == buildState.creating || cityBuild.State == buildState.updating)
			{
				if(cityBuild.State == buildState.creating)
				{
					if(Bar_Value.Type == TimeQueueType.Building)
					{
						mainString = string.Format(I18N.T("1"),cityname,cityBuild.BuildLv);
					}
					else
					{
						mainString = string.Format(I18N.T("6"),cityname,cityBuild.BuildLv);
					}
				}
				else
				{
					if(Bar_Value.Type == TimeQueueType.Building)
					{
						mainString = string.Format(I18N.T("7"),cityname,cityBuild.BuildLv);
					}
					else
					{
						mainString = string.Format(I18N.T("56"),cityname,cityBuild.BuildLv);
					}
				}

				if(DataMgr.Instance.LeagueData.SelfLeagueID != 0 && !Bar_Value.isHelpApplyed)
				{
					useHelp = true;
				}
			}
			else if(cityBuild.State == buildState.destroy)
			{
				mainString = string.Format(I18N.T("2"),cityname,cityBuild.BuildLv);
			}
			//看是否启动联盟帮助的按钮
			if(useHelp)
			{
				// The free effect is removed and the alliance effect added without a
				// Dic_Land_Effect check.
				UIMgr.Instance.Remove_Build_FX(Bar_Value.BuildInfo.LandID,"FXFree");
				GameObject go = UIMgr.Instance.Add_Build_FX(Bar_Value.BuildInfo.LandID,"FXFreeAlliance",TimeQueueType.Building);
				if(go != null)
				{
					go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
				}
				btnEvent = new EventDelegate(BtnEvent_SnedLeagueHelp);
				SetBarModeView(TimeBarMode.Help,btnEvent);
			}
			else
			{
				btnEvent = new EventDelegate(BtnEvent_GoToSpeedUp);
				SetBarModeView(TimeBarMode.Speed,btnEvent);
			}

			Bar_SubText.text = mainString;
		}
		InvokeRepeating("TimeFlowAndView",0,1);
		InvokeRepeating("SetFreeFinishState",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}
	
	/// <summary>
	/// 设置主界面 解锁土地时 显示的进度条
	/// </summary>
	void SetMainUI_UnlockLand()
	{
		// An unlocking land subscribes to camera and gesture events, removed in OnDestroy, and its
		// button moves the camera; a land already waiting finishes at once with the reward button.
		// This set-up does not poll SetFreeFinishState.
		InitBarWidth(Bar_Value.Seconds,Bar_Value.PassSeds);
		EventDelegate btnEvent = null;
		CityLandInfo cInfo = Bar_Value.LandInfo;
		if(cInfo != null)
		{
			if(cInfo.State == landState.unlocking)
			{
                EventSysteam.MoveCamerMsg += Update_Popup_Position;
                EventSysteam.FingerGesturesMsg += FingerGesturesEventMsg;
				btnEvent = new EventDelegate(CameraMoveToUnlockLand);
				SetBarModeView(TimeBarMode.Check,btnEvent);
			}
			else if(cInfo.State == landState.wait)
			{
				BarFinished();
			}
			Bar_SubText.text = I18N.T("10");
		}
		InvokeRepeating("TimeFlowAndView",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds- Bar_Value.PassSeds);
	}

	/// <summary>
	/// 设置主界面 训练 或者建造 两类型  显示的进度条
	/// </summary>
	void SetMainUI_TroopTrap()
	{
		// Picks sub text and icon per type; _effect is turned on here for Troop and Recover_Troop.
		// Only Recover_Troop can offer league help, placing alliance effects on each hospital that
		// has no effects.
		InitBarWidth(Bar_Value.Seconds,Bar_Value.PassSeds);
		string mainString = string.Empty;
		bool haveEffect = false;;
		switch (Bar_Value.Type)
		{
			case TimeQueueType.Troop:
				mainString = I18N.T(ConfigMgr.Instance.getValue((int)Bar_Value.BarID,"key_name","fight_arms"));
				Bar_SubText.text = string.Format(I18N.T("3"), mainString,Bar_Value.BarCount);
				Bar_TypePic.spriteName = "Progressbar_Icon_front_3";
				haveEffect = true;
				break;
			case TimeQueueType.Trap:
				mainString = I18N.T(ConfigMgr.Instance.getValue((int)Bar_Value.BarID,"key_name","fight_arms"));
				Bar_SubText.text = string.Format(I18N.T("4"), mainString,Bar_Value.BarCount);
				Bar_TypePic.spriteName = "Progressbar_Icon_front_4";
				break;
			case TimeQueueType.Equip:
				Bar_SubText.text = string.Format(I18N.T("5"),I18N.T(ConfigMgr.Instance.getValue((int)Bar_Value.equip,"key_name","item_equipment")));
				Bar_TypePic.spriteName = "Progressbar_Icon_front_7";
				break;
            case TimeQueueType.Recover_Troop:
                Bar_SubText.text = string.Format(I18N.T("8"),Bar_Value.BarCount);
                Bar_TypePic.spriteName = "Progressbar_Icon_front_3";
                haveEffect = true;
                break;
            case TimeQueueType.Recover_Trap:
                Bar_SubText.text =  string.Format(I18N.T("9"),Bar_Value.BarCount);
                Bar_TypePic.spriteName = "Progressbar_Icon_front_4";
                break;
            case TimeQueueType.Daily_Task_Speed_Up:
                Bar_SubText.text = I18N.T("task_daily_1");
                Bar_TypePic.spriteName = "Progressbar_Icon_front_13";
                break;
            case TimeQueueType.League_Task_Speed_Up:
                Bar_SubText.text = I18N.T("task_daily_2");
                Bar_TypePic.spriteName = "Progressbar_Icon_front_13";
                break;
            case TimeQueueType.Vip_Task_Speed_Up:
                Bar_SubText.text = I18N.T("task_daily_3");
                Bar_TypePic.spriteName = "Progressbar_Icon_front_13";
                break;
		}
		if(_effect)
		{
			_effect.gameObject.SetActive(haveEffect);
		}

		bool useHelp = false;
		if(Bar_Value.Type == TimeQueueType.Recover_Troop 
			&& DataMgr.Instance.LeagueData.SelfLeagueID != 0 
			&& !Bar_Value.isHelpApplyed)
		{
			useHelp = true;
		}

		//判断是否需要使用联盟帮助
		if(useHelp)
		{
			List<CityBuildInfo> hospitalList = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,BuildingType.btype_hospital);
			for(int i = 0;i < hospitalList.Count;i++)
			{
				int landID = hospitalList[i].LandID;
				if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(landID) || UIMgr.Instance.Dic_Land_Effect[landID].Count <= 0)
				{
					GameObject go = UIMgr.Instance.Add_Build_FX(landID,"FXFreeAlliance",TimeQueueType.Recover_Troop);
					if(go != null)
					{
						go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
					}
				}
			}
			SetBarModeView(TimeBarMode.Help,new EventDelegate(BtnEvent_SnedLeagueHelp));
		}
		else
		{
			SetBarModeView(TimeBarMode.Speed,new EventDelegate(BtnEvent_GoToSpeedUp));
		}
		InvokeRepeating("TimeFlowAndView",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}
	
	/// <summary>
	/// 设置主界面 行军时 显示的进度条
	/// </summary>
	void SetMainUI_March()
	{
        // March bars take their starting width from the march's total and left time, while the
        // closing tween duration still uses Bar_Value.Seconds and PassSeds.
        minfo = Bar_Value.MarchBarInfo;
        InitBarWidth(minfo.total_time,minfo.total_time - minfo.left_time);

		string mainString = string.Empty;
		// Speed mode is the default; march_massing_go replaces it with a Check button, and the two
		// stay types swap the icon and click handler directly, leaving barMode as Speed.
		SetBarModeView(TimeBarMode.Speed,new EventDelegate(BtnEvent_GoToSpeedUp));

		Bar_TypePic.spriteName = "Progressbar_Icon_front_11";

		switch (minfo.MType)
		{
            case march_Type.attack_go:
            case march_Type.hero_go:
            case march_Type.tribeCastle_go:
            case march_Type.attack_league_go:
            case march_Type.zone_attack_go:
				mainString = string.Format(I18N.T("11"), minfo.TargetX,minfo.TargetY);
				break;
            case march_Type.station_go:
                mainString = string.Format(I18N.T("16"), minfo.TargetX, minfo.TargetY);
                break;
			case march_Type.resource_go:
				mainString = string.Format(I18N.T("13"), minfo.TargetX,minfo.TargetY);
				break;
			case march_Type.trade_go:
				mainString = string.Format(I18N.T("14"), minfo.TargetX,minfo.TargetY);
				break;
			case march_Type.resource_stay:	//驻扎在资源采集地
				mainString = string.Format(I18N.T("17"), minfo.TargetX,minfo.TargetY);
				UISprite zhusucontentICON = Bar_Btn.transform.Find("spr_type").GetComponent<UISprite>();
				zhusucontentICON.spriteName = "pro_gressbar_Icon_7";
				zhusucontentICON.MakePixelPerfect();
				Bar_Btn.onClick.Clear();
				EventDelegate btnEvent = new EventDelegate(resource_stay_Func);
				Bar_Btn.onClick.Add(btnEvent);
				break;
            case march_Type.excavate_relic_go:	//去往圣地挖掘
                mainString = string.Format(I18N.T("54"), minfo.TargetX, minfo.TargetY);
                break;
            case march_Type.excavate_relic_stay:	//圣地中
                mainString = string.Format(I18N.T("55"), minfo.TargetX, minfo.TargetY);
                UISprite holyPlace = Bar_Btn.transform.Find("spr_type").GetComponent<UISprite>();
                holyPlace.spriteName = "pro_gressbar_Icon_7";
                holyPlace.MakePixelPerfect();
                Bar_Btn.onClick.Clear();
                EventDelegate btnEventress = new EventDelegate(resource_stay_Func);
                Bar_Btn.onClick.Add(btnEventress);
                break;
            case march_Type.transport_res_go:
                mainString = I18N.T("btn_city_management_2");
                break;
            case march_Type.transport_army_go:
                mainString = I18N.T("btn_city_management_3");
                break;
            case march_Type.hire_tribe_back:	//雇用成功后---返回行军
                mainString = string.Format(I18N.T("53"), minfo.TargetX, minfo.TargetY);
                break;
            case march_Type.league_army_go:     //派兵去盟友地盘
                mainString = string.Format(I18N.T("51"), minfo.TargetX, minfo.TargetY);
                break;
            case march_Type.league_army_hire:     //雇用军队去盟友土地驻扎
                mainString = string.Format(I18N.T("52"), minfo.TargetX, minfo.TargetY);
                Bar_TypePic.spriteName = "Progressbar_Icon_front_12";
                break;
            case march_Type.league_donation_go:     //带上联盟捐赠的资源
                mainString = string.Format("{0} X:{1} Y:{2}", I18N.T("btn_world_19"), minfo.TargetX, minfo.TargetY);
                break;
            //----------侦察
            case march_Type.spy_go:
                mainString = string.Format("{0} X:{1} Y:{2}", I18N.T("btn_world_9"), minfo.TargetX, minfo.TargetY);
                break;

            case march_Type.march_massing_go:
                SetBarModeView(TimeBarMode.Check, new EventDelegate(MassBtnCheck));
                mainString = string.Format(I18N.T("12"), minfo.TargetX, minfo.TargetY);
                break;
            case march_Type.mass_go:
                mainString = string.Format(I18N.T("11"), minfo.TargetX, minfo.TargetY);
                break;
            case march_Type.aid_army_go: 
            case march_Type.zone_army_go:
                mainString = string.Format(I18N.T("15"), minfo.TargetX, minfo.TargetY);
                break;


			case march_Type.resource_back:
			case march_Type.station_back:
			case march_Type.attack_back:
			case march_Type.trade_back:
			case march_Type.mass_back:
			case march_Type.hero_back:
			case march_Type.tribeCastle_back:
			case march_Type.transport_res_back:
			case march_Type.transport_army_back:
			case march_Type.spy_back:
			case march_Type.league_donation_back:
			case march_Type.aid_army_back:
			case march_Type.attack_league_back:
            case march_Type.excavate_relic_back:
            case march_Type.hero_release_back:	//释放武将---返回
            case march_Type.zone_attack_back:
            case march_Type.zone_army_back:
				mainString = string.Format(I18N.T("18"), minfo.TargetX,minfo.TargetY);
				Bar_TypePic.spriteName = "Progressbar_Icon_front_12";
				break;
		}
		// March types not listed leave the sub text empty.
		Bar_SubText.text = mainString;
		InvokeRepeating("TimeFlowAndView",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}

	/// <summary>
	/// 资源点到达后 直接取消行军的操作域
	/// </summary>
	void resource_stay_Func()
	{
		// The dialog calls SendQuitMsg with the chosen result.
		UIMgr.Instance.PopupDialog(SendQuitMsg,new string[]{I18N.T("world_info_14"),I18N.T("research_17"),I18N.T("research_16"),I18N.T("world_info_15")});
	}
	/// <summary>
	/// Sends the quit message.
	/// </summary>
	void SendQuitMsg(int ret)
	{
		// Only result 1 sends the return request for the stored march id.
		if(ret == 1)
		{
			NetMgr.Instance.UINetKingdomMap.Sendmarch_ReturnRequest(minfo.marchID);
		}
	}
	
	/// <summary>
	/// 设置主界面 人口增长时 显示的进度条
	/// </summary>
	void SetMainUI_Population()
	{
		 // The population cap comes from config for the castle level, and int.Parse throws if that
		 // value is not a number. Below the cap the bar shows the current share, so 300 of 1200
		 // with MaxLength 400 is 100 px, and its button opens the population page. At or above the
		 // cap the bar is full with a level-up button. A cap of 0 or less finishes the bar,
		 // dropping its queue, and missing castle info leaves the bar untouched.
		 UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(Bar_Value.CGuID);
         if (info != null)
         {
             int maxPopu = int.Parse(ConfigMgr.Instance.getValue(info.Level, "reqpeople", "city_level"));
             if (maxPopu > 0)
             {
                 Bar_SubText.text = I18N.T("21");
                 Bar_MainText.text = string.Format("{0}/{1}", info.Res_popu.CurrentNum, maxPopu);
                 float jindu = 0;
                 if (info.Res_popu.CurrentNum < maxPopu)
                 {
                     jindu = ((float)info.Res_popu.CurrentNum / maxPopu) * MaxLength;
                     SetBarModeView(TimeBarMode.Check, new EventDelegate(PopuBtnCheck));
                 }
                 else
                 {
                     jindu = MaxLength;
                     SetBarModeView(TimeBarMode.Levelup, new EventDelegate(PopuBtnLvUp));
                 }
                 TimeBarMove(jindu, 0);
                 // Restores the button after PopuBtnLvUp's two-second wait may have locked it.
                 BtnChangeToNormal();
             }
             else
             {
                 BarFinished();
             }
         }
	}

    /// <summary>
    /// 系统发展BUFF信息更新协议回调
    /// </summary>
    void UpDateSystemBar(CoreEvent<int> e)
    {
        // Reached through BUFF_INFO_CHANGE; only Follow_System bars rebuild their view.
        if (Bar_Value == null || Bar_Value.Type != TimeQueueType.Follow_System)
        {
            return;
        }
     
        SetMainUI_FollowSystem();
    }

    /// <summary>
    /// 设置主界面 满人口后的进度条
    /// </summary>
    void SetMainUI_RecoverPopu()
    {
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(Bar_Value.CGuID);
        if (info != null)
        {
            // Seconds is the time to fill the remaining storage at the hourly output: storage
            // 1000, current 400 and output 1800 per hour give 600 / 0.5 = 1200 s. The countdown
            // restarts with nothing passed.
            Bar_Value.Type = TimeQueueType.Recover_Popu;
            Bar_SubText.text = I18N.T("23");
            Bar_Value.Seconds = (int)((info.Res_popu.StoreNum - info.Res_popu.CurrentNum) / (info.Res_popu.OutputNum / 3600f));
            Bar_Value.PassSeds = 0;
            InitBarWidth((int)(Bar_Value.Seconds), 0);
            SetBarModeView(TimeBarMode.Check, new EventDelegate(PopuBtnCheck));
            TimeBarMove(MaxLength, Bar_Value.Seconds);
            InvokeRepeating("TimeFlowAndView", 0, 1);
        }
    }

    /// <summary>
    /// 设置主界面 文化发展信息更新时 显示的进度条
    /// </summary>
    public void SetMainUI_FollowSystem()
    {
        // The goal is the protected amount plus the policy's culture points from config, shown
        // with grouped thousands. Below the goal the button opens the country page for interior
        // and military policies and requests research info otherwise. At the goal the bar is full,
        // and the Finish button opens country and study or requests system info. The bar is
        // redrawn in place with no tween.
        UserCastleInfo tarBaseAsset = DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid);

        int maxWelfare = tarBaseAsset.Res_culture.ProtectNum + int.Parse(ConfigMgr.Instance.getValue((int)Bar_Value.BarID, "culturepoint", "policies"));
        Bar_MainText.text = string.Format("{0:N0}/{1:N0}", tarBaseAsset.Res_culture.CurrentNum, maxWelfare);
        float jindu = 0;
        Bar_SubText.text = string.Format(I18N.T("policies_tips_7"), I18N.T(ConfigMgr.Instance.getValue((int)Bar_Value.BarID, "key_1", "policies")));
        EventDelegate btnEvent = null;
        int type = int.Parse(ConfigMgr.Instance.getValue((int)Bar_Value.BarID, "type", "policies"));
        if (tarBaseAsset.Res_culture.CurrentNum < maxWelfare)
        {
            jindu = ((float)tarBaseAsset.Res_culture.CurrentNum / maxWelfare) * MaxLength;
            if (type == (int)SystemType.system_type_interior || type == (int)SystemType.system_type_military)
            {
                btnEvent = new EventDelegate(SystemDataMgr.Instance.OpenSystemCountry);
            }
            else
            {
                btnEvent = new EventDelegate(() =>
                {
                    SystemDataMgr.Instance.System_Info_Request(OpenSystemType.Research);
                });
            }

            SetBarModeView(TimeBarMode.Check, btnEvent);
        }
        else
        {
            jindu = MaxLength;
            if (type == (int)SystemType.system_type_interior || type == (int)SystemType.system_type_military)
            {
                btnEvent = new EventDelegate(SystemDataMgr.Instance.OpenSystemCountryAndStudy);
            }
            else
            {
                btnEvent = new EventDelegate(SystemDataMgr.Instance.System_Info_Request);
            }
            SetBarModeView(TimeBarMode.Finish, btnEvent);
        }
        TimeBarMove(jindu, 0);
    }

	/// <summary>
	/// 创建一个计时条 随时间流动（有限制）
	/// </summary>
	/// <param name="maxLength">最大长度.</param>
	/// <param name="bInfo">数据.</param>
	/// <param name="useCalculate">True 自身计算时间信息False 需外部给予信息变更</param>
	public void CreatFlowTimeBar(float maxLength,BarInfo bInfo,bool useCalculate)
	{
		// A null bInfo is logged and nothing else changes.
		if(bInfo == null)
		{
			Log.E("创建一个精简的计时条失败");
			return;
		}

		Bar_Value = bInfo;
		InitBarInfo(useCalculate,maxLength,bInfo);

		// For self-timed bars PassSeds is rebuilt from CreatTime and InitBarWidth gets 0, because
		// InitBarWidth adds the elapsed time itself; passing PassSeds as well would count it
		// twice.
		if(useCalculate)
		{
		    bInfo.PassSeds = (int)(Time.time - bInfo.CreatTime);
		}
		InitBarWidth(bInfo.Seconds,useCalculate ? 0 : bInfo.PassSeds);
		// Cancelling first keeps a single once-a-second tick when the same bar is set up again.
		CancelInvoke("TimeFlowAndView");
		InvokeRepeating("TimeFlowAndView",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}

    public void CreatFlowTimeBarEx2(float maxLength, BarInfo bInfo)
    {
        if (bInfo == null)
        {
            Log.E("创建一个精简的计时条失败");
            return;
        }

        Bar_Value = bInfo;
        // Not self-timed, but PassSeds is set once from CreatTime; after that the countdown text
        // changes only when other code updates PassSeds.
        InitBarInfo(false, maxLength, bInfo);

        bInfo.PassSeds = (int)(Time.time - bInfo.CreatTime);
        InitBarWidth(Bar_Value.Seconds, Bar_Value.PassSeds);
        CancelInvoke("TimeFlowAndView");
        InvokeRepeating("TimeFlowAndView", 0, 1);
        TimeBarMove(MaxLength, Bar_Value.Seconds - Bar_Value.PassSeds);
    }

	public void CreatFlowTimeBarEx(float maxLength,BarInfo bInfo,bool useCalculate)
	{
		if(bInfo == null)
		{
			Log.E("创建一个精简的计时条失败");
			return;
		}
		
		Bar_Value = bInfo;
		// PassSeds is used as given; with useCalculate, the starting width, but not PassSeds, also
		// includes the time since CreatTime.
		InitBarInfo(useCalculate,maxLength,bInfo);
		
		InitBarWidth(bInfo.Seconds,bInfo.PassSeds);
		CancelInvoke("TimeFlowAndView");
		InvokeRepeating("TimeFlowAndView",0,1);
		TimeBarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}

	/// <summary>
	/// 创建一个计时条 随时间流动（无限制）
	/// </summary>
	/// <param name="maxLength">最大长度.</param>
	/// <param name="bInfo">数据.</param>
    public void CreatFlowTimeBar(float maxLength, BarInfo bInfo)
    {
        // bInfo must not be null here. Drawn with InitBar and BarMove, so the width tween has no
        // id and no completion callback.
        InitBarInfo(false, maxLength, bInfo);
        InitBar(bInfo.Seconds, bInfo.PassSeds);
        CancelInvoke("TimeFlowAndView");
        InvokeRepeating("TimeFlowAndView", 0, 1);
        BarMove(MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);

    }
	/// <summary>
	/// 创建一个文本数值随时间流动而改变的进度条
	/// </summary>
	/// <param name="maxLength">最大长度.</param>
	/// <param name="bInfo">数据.</param>
	/// <param name="maxValue">最高值.</param>
	public void CreatFlowNumBar(int maxLength,BarInfo bInfo,int maxValue,float speed)
	{
		InitBarInfo(false,maxLength,bInfo);
        InitBarWidth(bInfo.Seconds, bInfo.PassSeds);
        // The text counts values through ValueFlowAndView while the bar tweens to the share of
        // MarchBarInfo.Weight reached when time runs out: Seconds 100, speed 2, Weight 400 and
        // MaxLength 300 give 150 px. With InitBarInfo(false), this class advances neither PassSeds
        // nor movedone.
        StartCoroutine(ValueFlowAndView(maxValue, speed));
		TimeBarMove((Bar_Value.Seconds * speed/Bar_Value.MarchBarInfo.Weight)*MaxLength,Bar_Value.Seconds - Bar_Value.PassSeds);
	}

    public void CreatFlowNumBar_Relic(int maxLength, BarInfo bInfo, int maxValue, float speed)
    {
        InitBarInfo(false, maxLength, bInfo);
        // The amount already carried is turned into seconds at speed and added to the passed time,
        // and the tween target is the final amount over maxValue: Seconds 100, speed 2,
        // pre_guy_carry 50, maxValue 500 and MaxLength 300 give 150 px.
        InitBarWidth(bInfo.Seconds, bInfo.PassSeds + (int)(bInfo.MarchBarInfo.pre_guy_carry / speed));
        StartCoroutine(ValueFlowAndView_relic(maxValue, speed, bInfo.MarchBarInfo.pre_guy_carry));
        TimeBarMove((Bar_Value.Seconds * speed + bInfo.MarchBarInfo.pre_guy_carry)/maxValue * MaxLength, Bar_Value.Seconds - Bar_Value.PassSeds);
    }

    /// <summary>
    /// 数字类型的进度条
    /// </summary>
    public void CreatNumBar(float maxLength, int totalNum, int passNum)
    {
        // No BarInfo is passed, so Bar_Value keeps any earlier value. The width is passNum over
        // totalNum scaled and drawn at once: 3 of 12 with MaxLength 400 is 100 px.
        InitBarInfo(false, maxLength);
        InfoMaxNum = totalNum;
        InfoCurNum = passNum;
        TimeBarMove(((float)passNum / totalNum) * MaxLength, 0);
        if (Bar_MainText != null)
            Bar_MainText.text = string.Format("{0}/{1}", InfoCurNum, InfoMaxNum);
    }

	/// <summary>
	/// Public entry that redraws the population bar from current castle data.
	/// </summary>
	public void UpdataPopuBar()
	{
		SetMainUI_Population();
	}
	void PopuBtnCheck()
	{
        // Logs the current castle level and population, then opens the population page.
        Log.W("当前城池等级：{0}  人口数量：{1}", DataMgr.Instance.GetCurCastleInfo().Level,DataMgr.Instance.GetCurCastleInfo().Res_popu.CurrentNum);
		UIMgr.Instance.Open(EUIPage.UI_Population_Pop,null);
	}

    void MassBtnCheck()
    {
        // Without march data the click is logged and ignored; otherwise mass details are requested
        // by massId.
        if (Bar_Value == null || Bar_Value.MarchBarInfo == null)
        {
            Log.ETag("bar", "集结信息为空,bar_Value==null?{0}", Bar_Value == null);
            return;
        }
        BattleMassDataMgr.Instance.Get_Battle_Mass_Message((uint)Bar_Value.MarchBarInfo.massId);
    }

	void PopuBtnLvUp()
	{
		// At castle level 4 with no race chosen, the race selection page opens instead of the
		// upgrade; otherwise the button waits, restoring itself after 2 s, and the upgrade request
		// is sent.
		if(DataMgr.Instance.GetCurCastleInfo().Level == 4 && DataMgr.Instance.GetCurCastleInfo().Race == RaceType.none)
		{
			UIMgr.Instance.Open(EUIPage.UI_RaceSelect,true);
		}
		else
		{
			BtnChangeToWait(2);
			NetMgr.Instance.UINetCastleMsg.Send_Castle_upgrage_request(Bar_Value.CGuID,RaceType.none);
		}
	}

    /// <summary>
    /// 根据buff信息创建buff特效的条
    /// </summary>
    public void CreatEffectBar(TimeBarMode mode,int maxLength,Buffinfo buff,bool isFush = false)
    {
        // Earlier tween and countdown are stopped so a reused bar is not driven twice. Buff bars
        // are self-timed and build a fresh BarInfo from the buff.
        StopMoveBar();
        StopCalculateTime();

        barMode = mode;
        calcuTimeValue = true;
        isFushBuff = isFush;
        MaxLength = maxLength;
        Bar_Value = new BarInfo();
        Bar_Value.BuffInfo = buff;
        Bar_Value.BarID = buff.buff_id;
        Bar_Value.Seconds = buff.total_time;
        // gameRunTime is compared with Time.time, so time since the buff data was taken counts as
        // passed: total 3600, left 1800, taken 60 s ago gives PassSeds 1860 and a remaining share
        // of (1800 - 60) / 3600, about 0.48. A zero total gives share 0.
        Bar_Value.PassSeds = buff.total_time - buff.left_time + (int)(Time.time - buff.gameRunTime);

        float jindu = 0.0f;
        if (buff.total_time > 0)
            jindu = (buff.left_time - (Time.time - buff.gameRunTime)) / buff.total_time;

        SetBuffBarWidth(jindu);
        
        BuffBarMove();
    }

    public void SetBuffBarWidth(float value)
    {
        // Here value is the remaining share from 0 to 1, not a pixel length; it sets both the
        // sprite fill and the inner width. In Buff mode with BarEffect set, shares above
        // warningScale use style 0 and others style 1.
        if (barMode == TimeBarMode.Buff)
        {
            if (BarEffect != null)
            {
                if (value > warningScale)
                {
                    BuffBarSetEffect(0);
                }
                else
                {
                    BuffBarSetEffect(1);
                }
            }
        }

        Bar_Block.fillAmount = value;
        Bar_Inner.width = (int)(MaxLength * value);

    }

    public void BuffBarMove()
    {
        // The fill tweens linearly to 0 over the whole seconds left, running BuffUpdateMove on
        // each update and BuffFinish at the end, while TimeFlowAndView counts the text down. This
        // tween does not call ZeroTimeTodo, so it never sets movedone.
        int lastTime = Bar_Value.Seconds - Bar_Value.PassSeds;
        BarTween_main = DOTween.To(() => Bar_Block.fillAmount, x => Bar_Block.fillAmount = x, 0, lastTime).SetEase(Ease.Linear).OnUpdate(BuffUpdateMove).OnComplete(BuffFinish);
        BarTween_main.id = this;
        InvokeRepeating("TimeFlowAndView", 0, 1);

    }

    private void BuffBarSetEffect(int type)
    {
        // BarDrag is looked up again on every call. Style 0 uses the blue frame prefix and hides
        // Warning; style 1 uses the orange prefix and shows Warning.
        m_BarDrag = transform.Find("BarDrag");
        switch (type)
        {
            case 0:
                BarEffect.namePrefix = "blue_";
                m_BarDrag.GetComponent<UISprite>().color = new Color(193f/255f,217f/255f,1);
                transform.Find("Warning").gameObject.SetActive(false);
                break;
            case 1:
                BarEffect.namePrefix = "orange_";
                m_BarDrag.GetComponent<UISprite>().color = new Color(253f / 255f, 216f / 255f, 199f / 255f);
                transform.Find("Warning").gameObject.SetActive(true);
                break;

        }
    }

    void BuffUpdateMove()
    {
        if (m_BarDrag == null)
        {
            m_BarDrag = transform.Find("BarDrag");
        }

        // Inner width follows the fill on each update. The style changes only when the fill
        // crosses warningScale, checked against the current prefix so it is not reapplied every
        // frame.
        Bar_Inner.width = (int)(MaxLength * Bar_Block.fillAmount);
        if (barMode == TimeBarMode.Buff)
        {
            if (BarEffect != null)
            {
                if (Bar_Block.fillAmount > warningScale && BarEffect.namePrefix == "orange_")
                {
                    BuffBarSetEffect(0);
                }
                else if (Bar_Block.fillAmount <= warningScale && BarEffect.namePrefix == "blue_")
                {
                    BuffBarSetEffect(1);
                }
            }
        }
        // The drag handle hides above 0.98 and shows from 0.02 to 0.98. Between 0 and 0.02 it
        // keeps its last state, and at 0 or below it hides along with the whole bar object.
        if (Bar_Block.fillAmount > 0.98)
        {
            m_BarDrag.gameObject.SetActive(false);
        }
        else if (Bar_Block.fillAmount >= 0.02)
        {
            m_BarDrag.gameObject.SetActive(true);
        }
        else if (Bar_Block.fillAmount <= 0f)
        {
            m_BarDrag.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }
    }

	void OnDestroy()
	{
		// Handlers match those added in Start and SetMainUI_UnlockLand; removing the static event
		// handlers does nothing for bars that never added them. The main tween is paused by id
		// rather than killed.
		EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.ADVANCE_FINISH_SUCCESSFUL,ConnectLogic);
		EventMgr.Instance.RemoveEventListener<int>((int)ECoreEventType.BUFF_INFO_CHANGE, UpDateSystemBar);
        EventMgr.Instance.RemoveEventListener<BarInfo>((int)ECoreEventType.ON_BAR_FINISHED, OnTimeBarFinished);
		if(BarTween_main != null)
		{
			DOTween.Pause(BarTween_main.id);
		}
        EventSysteam.MoveCamerMsg -= Update_Popup_Position;
        EventSysteam.FingerGesturesMsg -= FingerGesturesEventMsg;
	}

    void BuffFinish()
    {
        // A refreshing Buff bar requests buff info for the current castle when its fill reaches 0;
        // a Magic bar only logs its id.
        if (barMode == TimeBarMode.Buff)
        {
            if (isFushBuff)
            {
                NetMgr.Instance.UINetCastleMsg.Send_Get_BuffInfo_Request(DataMgr.CCastleGuid, 0,0);
            }
        }
        if (barMode == TimeBarMode.Magic)
        {
            Log.W(Bar_Value.BarID.ToString());
        }
    }

	void RequestFreeFinash()
	{
		// The bar id is recorded in DataMgr's barList before the advance-finish request goes out
		// with m_type.
		Log.W("测试免CD无响应的问题==========点击请求");
		DataMgr.Instance.barList.Add(Bar_Value.BarID);
		DataMgr.Instance.c2s_AdvanceFinish_request(m_type);
	}

    private void OnTimeBarFinished(CoreEvent<BarInfo> e)
    {
        // Ignores null data, a destroyed component, a bar without data, and the bar whose own
        // finish raised the event.
        if(e.Data == null || !mTransform || Bar_Value == null)
        {
            return;
        }
		if(e.Data.BarID == Bar_Value.BarID)
		{
			return;
		}

		// Help counts only for a league member that has not applied yet. Building and
		// Recover_Troop bars put alliance effects back on their lands that have no effects.
		bool useHelp = false;
		if(DataMgr.Instance.LeagueData.SelfLeagueID != 0 && !Bar_Value.isHelpApplyed)
		{
			useHelp = true;
		}
		int landID = 0;

		switch(Bar_Value.Type)
		{
			case TimeQueueType.Building:
			if(useHelp)
			{
				landID = Bar_Value.BuildInfo.LandID;
				if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(landID) || UIMgr.Instance.Dic_Land_Effect[landID].Count <= 0)
				{
					GameObject go = UIMgr.Instance.Add_Build_FX(landID,"FXFreeAlliance",TimeQueueType.Building);
					if(go != null)
					{
						go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
					}
				}
			}
			break;
			case TimeQueueType.Recover_Troop:
			if(useHelp)
			{
				List<CityBuildInfo> hospitalList = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,BuildingType.btype_hospital);
				for(int i = 0;i < hospitalList.Count;i++)
				{
					landID = hospitalList[i].LandID;
					if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(landID) || UIMgr.Instance.Dic_Land_Effect[landID].Count <= 0)
					{
						GameObject go	 = UIMgr.Instance.Add_Build_FX(landID,"FXFreeAlliance",TimeQueueType.Recover_Troop);
						if(go != null)
						{
							go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
						}
					}
				}
			}
			break;
			case TimeQueueType.Develop:
			// For research, the institute land must have no effects. Once the free-finish state is
			// reached, a free effect with the technology type is shown and the method returns;
			// otherwise the alliance effect is added when help applies.
			landID = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID;
			if(!UIMgr.Instance.Dic_Land_Effect.ContainsKey(landID) || UIMgr.Instance.Dic_Land_Effect[landID].Count <= 0)
			{
				if(freetofinish)
				{
					UIMgr.Instance.Remove_Build_FX(landID,"FXFreeAlliance");
					GameObject go = UIMgr.Instance.Add_Build_FX(landID,"FXFree",TimeQueueType.Develop);
					if(go != null)
					{
						go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_technology);
					}
					return;
				}
				if(useHelp)
				{
					GameObject go = UIMgr.Instance.Add_Build_FX(landID,"FXFreeAlliance",TimeQueueType.Develop);
					if(go != null)
					{
						go.AddComponent<CityCommonIcon>().OnFreeInit(Bar_Value,internal_operate_type.internal_operate_type_none);
					}
				}
			}
			break;
		}
    }

    public void OnDeletTimeBarFinished()
    {
        // Removes both alliance and free effects from the lands tied to this bar's type; other
        // types, destroyed components and bars without data are left alone.
        if (!mTransform || Bar_Value == null)
        {
            return;
        }
		int landID = 0;

		switch(Bar_Value.Type)
		{
			case TimeQueueType.Building:
				landID = Bar_Value.BuildInfo.LandID;
				UIMgr.Instance.Remove_Build_FX(landID,"FXFreeAlliance");
				UIMgr.Instance.Remove_Build_FX(landID,"FXFree");
			break;
			case TimeQueueType.Recover_Troop:
				List<CityBuildInfo> hospitalList = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid,BuildingType.btype_hospital);
				for(int i = 0;i < hospitalList.Count;i++)
				{
					landID = hospitalList[i].LandID;
					UIMgr.Instance.Remove_Build_FX(landID,"FXFreeAlliance");
					UIMgr.Instance.Remove_Build_FX(landID,"FXFree");
				}
			break;
			case TimeQueueType.Develop:
				landID = DataMgr.Instance.GetHighestLvBuild(BuildingType.btype_institute).LandID;
				UIMgr.Instance.Remove_Build_FX(landID,"FXFreeAlliance");
				UIMgr.Instance.Remove_Build_FX(landID,"FXFree");
			break;
		}
    }
    #endregion
}
