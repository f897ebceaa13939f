/*
 * Shows the player's alliance panel: it loads its UI asset, fills labels from the league data, and
 * tracks population against the amount the next level needs. InitFields builds the view once, then
 * Update_Info reads the population snapshot and starts a one-second repeating Update_Slider.
 * Update_Slider projects growth from the recovery rate, fills the slider and enables upgrading
 * once the requirement is met. A castle-level event resets the timer and recomputes everything,
 * and the upgrade button sends a network request.
 */
using UnityEngine;

using System.Collections.Generic;

public class UIAlliance_strengthPOP : UIBase{
	private readonly string UIAssetName = "Alliance_strengthPOP";

	UserLeague l_Info;

	/// <summary>
	/// Population snapshot taken in Update_Info; Update_Slider adds projected growth on top of it
	/// rather than changing it.
	/// </summary>
	long m_cur_People = 0;

	long m_LevelUp_Need_People;

	float m_people_recover = 0;
	float m_Add_Num = 0;
	/// <summary>
	/// Seconds counted by Update_Slider since the last snapshot; it must be zeroed whenever the
	/// snapshot is retaken, or old elapsed time would be added to the new base.
	/// </summary>
	int m_Add_Time = 0;
	int m_Recover_Need_Time = 0;
	
	long m_Recover_Max;

	#region UI Grid


	UILabel m_lbl_Level,m_lbl_Strength;				//等级、战功
	UILabel m_Time;									//升级时间

	UISlider m_sld_People;							//人口进度条
	UIButton m_Btn_Need_People_Tips;					//人数提示
	UILabel m_lbl_People;							//人口上限
	
	UIButton m_Bnt_Upgrade;							//升级按钮

	UIButton helpTips;								//升级说明
	UIButton btn_close;								//关闭页面

	LeagueFlag_Item flagItem;

	#endregion
	
	/**
	 * 页面的打开入口
	 **/
	public override void Open (UIData uidata, object data = null){
		base.Open (uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName});
	}
	
	protected override void onLoadRes(List<GameObject> gos)
	{
		base.onLoadRes(gos);
	}

	//监听游戏事件
	protected override void addEventListener(){
		// Registers the same handler that removeEventListener unregisters, so the two must stay
		// paired.
		EventMgr.Instance.AddEventListener<bool>(ECoreEventType.AlliacneCastleLvChange, Update_Alliance_strengthPOP);
	}

	protected override void fillContent(){
		InitFields();
	}
	
	protected override void handleLanguage(){
	}

	protected override void removeEventListener(){
		EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.AlliacneCastleLvChange, Update_Alliance_strengthPOP);
	}

	protected override void afterFillContent(){
		// The flag is drawn three render-queue steps above the logo sprite, which uses flagItem
		// created in InitFields; fillContent must therefore have run first.
		int Depth = this.getElement<UISprite>("Top_Info/Icon_Flag/FlagItem/logo").drawCall.renderQueue + 3;
		flagItem.InitFields(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag, Depth);			//设置旗帜外形
		flagItem.Update_Flag_All(DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueFlag);
	}

	public override void Dispose(){
		base.Dispose();
	}

	/*========================================================================
	**	界面功能函数
	========================================================================*/
	//返回按键处理
	public override void ClickReturnBack(){
		// The return key reuses the background button's click delegates, so it closes the panel
		// the same way a tap does.
		EventDelegate.Execute(btn_close.onClick);
	}

	#region 辅助功能
	void InitFields(){
		l_Info = DataMgr.Instance.LeagueData.UserLeagueInfo;				//联盟本身信息


		this.getElement<UILabel>("lbl_Title").text = I18N.T("union_71");		//提升战功

		flagItem = ((UnityEngine.Transform)getChild("Top_Info/Icon_Flag/FlagItem")).gameObject.AddComponent<LeagueFlag_Item>();	//联盟本身旗帜

		this.getElement<UILabel>("Top_Info/Lbl_people").text = string.Format("{0}{1}/{2}", I18N.T("union_72"),l_Info.LeagueMebCount,l_Info.MaxMemeber);						//联盟人数
		this.getElement<UILabel>("Top_Info/Lbl_name").text = string.Format("({0}){1}",l_Info.LeagueTag, l_Info.LeagueName);			//联盟简称和联盟名称
		
		this.getElement<UILabel>("Top_Info/PRO_bg/Lbl_Des").text = I18N.T("union_59");									//人口上限

		// States 1 and 3 share one text; any other value leaves the label as it was.
		switch (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State) {
			case 0:
				this.getElement<UILabel>("Mid_Info/Lbl_state").text = I18N.T("union_74_2");		//堡垒正在建造中
				break;
			case 1:
			case 3:
				this.getElement<UILabel>("Mid_Info/Lbl_state").text = I18N.T("union_74_1");		//堡垒已经建造完成
				break;
			case 2:
				this.getElement<UILabel>("Mid_Info/Lbl_state").text = I18N.T("union_74_3");		//堡垒正在升级中
				break;
		}

		this.getElement<UILabel>("Mid_Info/Lbl_boom").text = I18N.T("union_75");						//人口上限

		this.getElement<UILabel>("Mid_Info/Lbl_boom/Lbl_num").text = l_Info.Max_leaguePeople.ToString("N0");	//最大人数
		this.getElement<UILabel>("lBL_TOP").text = I18N.T("population_tips_2");
		this.getElement<UILabel>("Mid_Info/Lbl_time").text = I18N.T("union_76");							//恢复速度

		m_sld_People = this.getElement<UISlider>("Top_Info/PRO_bg");										//人口进度条
		m_Btn_Need_People_Tips = this.getElement<UIButton > ("Top_Info/PRO_bg/Foreground");
		UIEventListener.Get (m_Btn_Need_People_Tips.gameObject).onPress = 
			(GameObject go, bool pressed) =>{
			// The requirement is read at press time, so the tip shows the value from the latest
			// refresh.
			UIMgr.Instance.ExplainTips(I18N.T("help_btn_tips_006") + m_LevelUp_Need_People,pressed,new Vector2(210,180));
		};

		m_lbl_People = this.getElement<UILabel>("Top_Info/PRO_bg/Lbl_num");									//人口文字
		m_lbl_Strength = this.getElement<UILabel>("Top_Info/Lbl_strength");									//战功
		m_lbl_Level = this.getElement<UILabel>("Top_Info/Lbl_Grade");											//等级

		m_Bnt_Upgrade = this.getElement<UIButton>("Top_Info/Btn_upgrade");									//升级按钮
		this.getElement<UILabel>(m_Bnt_Upgrade.transform, "Label").text = I18N.T("magic_btn_2");									//升级按钮

		m_Time = this.getElement<UILabel>("Mid_Info/Lbl_time/Lbl_num");										//升级按钮上方升级所需时间

		helpTips = this.getElement<UIButton>("Mid_Info/Btn_Help");										
		UIEventListener.Get (helpTips.gameObject).onPress = 
			(GameObject go, bool state) =>{
			UIMgr.Instance.ExplainTips(I18N.T("help_btn_tips_003"), state, new Vector2(137,30));
		};

		//堡垒战力
		this.getElement<UILabel>("Bottom_Info/Lbl_strength").text = I18N.T("union_77");									
		this.getElement<UILabel>("Bottom_Info/Lbl_strength/Lbl_num").text = DataMgr.Instance.LeagueData.UserLeagueInfo.League_City_Power.ToString("N0");									

		//部队人数
		this.getElement<UILabel>("Bottom_Info/Lbl_number").text = I18N.T("union_78");
		this.getElement<UILabel>("Bottom_Info/Lbl_number/Lbl_num").text = DataMgr.Instance.LeagueData.UserLeagueInfo.League_Army_Count.ToString("N0");
		
		//驻守战力
		this.getElement<UILabel>("Bottom_Info/Lbl_guard").text = I18N.T("union_79");										
		this.getElement<UILabel>("Bottom_Info/Lbl_guard/Lbl_num").text = DataMgr.Instance.LeagueData.UserLeagueInfo.League_Army_Power.ToString("N0");									

		setButtonClickEvent(m_Bnt_Upgrade, this, "Btn_Upgrade");
		btn_close = this.getElement<UIButton>("Bg_black");
		setButtonClickEvent(btn_close, this, "Btn_ClosePanel");

		Update_Info();
	}


	void Update_Info(){
		// Below level 21 the requirement comes from the next level's "boom" row (level 5 reads row
		// 6); at 21 or above it reads the current level's row. long.Parse throws if the table
		// value is not numeric.
		if (l_Info.LeagueLevel < 21) {										//下一级
			m_LevelUp_Need_People = long.Parse(FGetTableValue.Get_Alliance_Level_string (l_Info.LeagueLevel + 1,"boom"));
		} else {																								//等级21时 显示等级差距
			m_LevelUp_Need_People = long.Parse(FGetTableValue.Get_Alliance_Level_string (l_Info.LeagueLevel,"boom"));
		}
		m_lbl_Level.text = string.Format("Lv.{0}",l_Info.LeagueLevel);	//等级，战功
		m_lbl_Strength.text = string.Format("{0}{1:N0}",I18N.T("union_73"), l_Info.LeaguePower);

		// Runs before the population values below are read.
		DataMgr.Instance.LeagueData.UserLeagueInfo.Count_League_People ();			//计算联盟内部人口分布

		m_cur_People = l_Info.leaguePeople;		//联盟当前人口
		m_people_recover = DataMgr.Instance.LeagueData.UserLeagueInfo.People_Recove_H_TO_S;	//人口恢复速度
		m_Recover_Max = DataMgr.Instance.LeagueData.UserLeagueInfo.Max_leaguePeople;	//人口上限

		if (m_people_recover == 0) {												//未产生人口,人口已达已达上限
			m_Recover_Need_Time = 0;
			Update_Slider();
		} else {
			// The remaining time is the population gap divided by the per-second rate, truncated
			// toward zero: max 10000, current 7000, rate 0.5 gives 6000 seconds. If current
			// exceeds max the result is negative, and the first tick stops the timer.
			m_Recover_Need_Time = (int)((m_Recover_Max - m_cur_People)/m_people_recover);	//人口增加速度不为0 
			// The first call happens immediately, so the slider and labels are filled without
			// waiting a second.
			InvokeRepeating ("Update_Slider",0,1);											//开启计时器，并于1s刷新，时间用 seconds = m_Recover_Need_Time秒
		}

		if (l_Info.LeagueLevel >= 21) {				//21级为最高等级
			m_Bnt_Upgrade.gameObject.SetActive (false);
		} else {
			m_Bnt_Upgrade.gameObject.SetActive (true);
		}
	}

	void Update_Slider(){															//刷新进度条
		// The counter is incremented before use, so the first tick already adds one second of
		// growth. With rate 0.5 from 7000, it shows 7000 on the first tick (0.5 truncates to 0),
		// then 7001.
		m_Add_Time ++;																//记录的秒数
		m_Recover_Need_Time--;														//剩余时间
		m_Add_Num = m_people_recover * m_Add_Time;									//根据s记录数， 计算当前增加数量
		m_lbl_People.text = string.Format("{0:N0}", m_cur_People + (long)m_Add_Num);
		if (m_cur_People + (long)m_Add_Num >= m_LevelUp_Need_People) {					//达到人口要求
			m_sld_People.value = 1;													//进度条填满
			m_Bnt_Upgrade.isEnabled = true;											//升级按钮可用
			// Zeroing the remaining time makes the check below stop the timer and show 00:00:00
			// once the requirement is reached.
			m_Recover_Need_Time = 0;												//取消定时器
		} else {																	//增加后未达到人口要求
			// The fraction of the requirement reached: 7001 of 8000 gives 0.875.
			m_sld_People.value = (float)(m_cur_People + (long)m_Add_Num) / (float)m_LevelUp_Need_People;		

			m_Bnt_Upgrade.isEnabled = false;										//升级按钮不可用
		}
		// With a zero rate Update_Info calls this once; the count drops to -1, so this falls
		// through and stops at once.
		if (m_Recover_Need_Time > 0) {												//时间没有走完，继续计时
			m_Time.text = UIUsefulTool.FormatTimeStr(m_Recover_Need_Time);
		} else {																	//时间到，取消定时器，时间式设置为 00:00:00
			CancelInvoke("Update_Slider");

			m_Time.text = "00:00:00";
		}
	}
	
	void Update_Alliance_strengthPOP(CoreEvent<bool> e){				//若干数据发生改变需要刷新时的回调刷新方法
		l_Info = DataMgr.Instance.LeagueData.UserLeagueInfo;
		// The parameterless form cancels every pending invoke on this component; otherwise
		// Update_Info would add a second repeating timer and the projection would advance twice
		// per second.
		CancelInvoke ();
		m_Add_Time = 0;
		Update_Info ();
	}

	/*========================================================================
	**	按钮功能函数
	========================================================================*/

	void Btn_Upgrade(GameObject go){								//升级按钮回调

		// Only sends the request; the panel refreshes when the castle-level event arrives.
		NetMgr.Instance.NetMsgAllianceCastle.League_Upgrade_Request();						// 联盟市正式升级按钮点击请求

	}
	
	void Btn_ClosePanel(GameObject go){								//关闭按钮回调
		this.Close();
	}

	#endregion
}
