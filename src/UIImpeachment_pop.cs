/*
 * Shows the confirmation popup for impeaching the alliance leader, built from an impeach-info
 * response passed as the window data. The confirm button is enabled only while the leader's last
 * logout is older than the delate_time configured for the player's rank. A once-a-second Tick,
 * started in handleLanguage and cancelled in Dispose, refreshes the offline notice and flips the
 * button as that condition changes. Confirming sends the impeach request; on success the player is
 * recorded as leader, the member list is requested again and the popup closes.
 */
using UnityEngine;
using proto.new_message;

public class UIImpeachment_pop : UIBase 
{
	readonly string UIAssetName = "Impeachment_pop";
	UILabel lblTitle;

	UILabel lblMsg1;
	UILabel lblMsg2;
	UILabel lblMsg3;

	UILabel lblNotice;
	UILabel lblTime;
	
	UILabel lblCancel;
	UILabel lblOk;
	UILabel lblGold;

	UIButton btnCancel;
	UIButton btnOk;

    long offLine;
    s2c_league_impeach_info_response resp;
    bool enable;

	public override void ClickReturnBack ()
	{
		// The back key cancels only when IsMax() holds; otherwise it is ignored.
		if(!IsMax())
			return;

		ClickCancel();
	}

	protected override void addEventListener ()
	{
		
	}

	protected override void fillContent ()
	{
		lblTitle = getElement<UILabel>("BGpop/Lbl_Title");

		lblMsg1 = getElement<UILabel>("Lbl_info/Icon_1/Lbl");
		lblMsg2 = getElement<UILabel>("Lbl_info/Icon_2/Lbl");
		lblMsg3 = getElement<UILabel>("Lbl_info/Icon_3/Lbl");

		lblNotice = getElement<UILabel>("Lbl_zhu");
		lblTime = getElement<UILabel>("Lbl_zhu/Lbl_time");
		lblTime.gameObject.SetActive(false);

		lblCancel = getElement<UILabel>("Btn_all/Btn_Cancel/Label");
		lblOk = getElement<UILabel>("Btn_all/Btn_Ok/Label");
		lblGold = getElement<UILabel>("Btn_all/Btn_Ok/lbl_GoldNum");

		btnCancel = getElement<UIButton>("Btn_all/Btn_Cancel");
		btnOk = getElement<UIButton>("Btn_all/Btn_Ok");

		setButtonClickEvent (btnCancel,this,"ClickCancel");

		UIEventListener.Get (getChild ("mask").gameObject).onClick = (go)=>{
			ClickCancel();
		};

		// The window data must be this response type, or the cast throws.
		resp = (s2c_league_impeach_info_response)m_Data;
		if(JudgeCanAcc(resp.last_logout_time))
		{
			setButtonClickEvent (btnOk,this,"ClickOk");
			setButtonEnable (btnOk);
		}
		else
		{
			btnOk.onClick.Clear();
			setButtonDisable (btnOk);
		}

	}

	void ClickOk()
	{
	    c2s_league_impeach_request protoBuf = new c2s_league_impeach_request();
	    var data = Serialize.GetProtocolBuffer(protoBuf);
	    NetMgr.Instance.SendMessageToGameSvr(2537, data, RespAccUse);
	}

	void RespAccUse(byte[] msg)
	{
	    var resp = Serialize.Gamelogic_Deserialize <s2c_eague_impeach_response>(msg);
	    if(resp.error_code == 0)
	    {
	        // On success the local league data is updated first: rank set to 5 and leader id set
	        // to the player's own id.
	        UIMgr.Instance.AddMainUINotify(I18N.T("alliance_administration_15"));
			DataMgr.Instance.UpdateUserLeagueRank(5);
			DataMgr.Instance.LeagueData.UserLeagueInfo.LeaderUserID = DataMgr.Instance.UserData.UserID;
			NetMgr.Instance.UINetAlliaceMsg.Get_LeagueMember_List_Request(DataMgr.Instance.LeagueData.SelfLeagueID, 1);
			EventSysteam.RaiseCloseMemberPop ();
	        Close();
	    }
	    else
	    {
	        UIMgr.Instance.PopupDialog(null, resp.error_code);
	    }
	}

	void ClickCancel()
	{
		Close ();
	}



	protected override void handleLanguage ()
	{
		lblTitle.text = I18N.T ("alliance_20");
		offLine = resp.last_logout_time;
		lblMsg1.text = string.Format(I18N.T ("alliance_21"),GetOffLineDay());
		lblMsg2.text = string.Format(I18N.T ("alliance_23"),resp.impeach_cost);
		lblMsg3.text = string.Format(I18N.T ("alliance_24"));
		lblNotice.color = Color.white;

		// The first Format swaps the template's {0} for a white "{0}" that ends the brown colour,
		// and the second fills in the offline time; for example "Offline {0}" becomes
		// "[381600]Offline [-][ffffff]{0}[-]" and then shows the time in white.
		string str = "[381600]" + I18N.T("alliance_22");
		str = string.Format(str, "[-][ffffff]{0}[-]");
		str = string.Format(str,GetOffLineTime(offLine));
		lblNotice.text = str;

		lblCancel.text = I18N.T ("research_btn_2");

		// The cost is green when the player's gold covers it and red otherwise; whether the button
		// works is still decided by JudgeCanAcc.
		if(resp.impeach_cost <= DataMgr.Instance.UserData.Gold)
		{
			lblOk.text = string.Format("[{0}]{1}[-]","00F600",I18N.T ("prompt_info_44"));
			lblGold.text = string.Format("[{0}]{1}[-]","00F600",resp.impeach_cost.ToPermil());
		}
		else
		{
			lblOk.text = string.Format("[{0}]{1}[-]","FF2200",I18N.T ("prompt_info_44"));
			lblGold.text = string.Format("[{0}]{1}[-]","FF2200",resp.impeach_cost.ToPermil());
		}

		// Tick first runs one second from now and then every second until Dispose cancels it.
		InvokeRepeating ("Tick", 1, 1);
	}

	protected override void removeEventListener ()
	{
		
	}

	void Tick()
	{
		string str = "[381600]" + I18N.T("alliance_22");
		str = string.Format(str, "[-][ffffff]{0}[-]");
		str = string.Format(str,GetOffLineTime(offLine));
		lblNotice.text = str;

        if (JudgeCanAcc(resp.last_logout_time))
        {
            // enable holds the state Tick last applied, so handlers are rebound or cleared only
            // when eligibility flips.
            if (!enable)
            {
                setButtonClickEvent(btnOk, this, "ClickOk");
                setButtonEnable(btnOk);
                enable = true;
            }
        }
        else
        {
            if (enable)
            {
                btnOk.onClick.Clear();
                setButtonDisable(btnOk);
                enable = false;
            }
        }
	}

	public override void Dispose ()
	{
		base.Dispose ();
		CancelInvoke ("Tick");
	}

	protected override void afterFillContent ()
	{
		
	}

	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset (new GameObjectLoadedCallback (onLoadRes), "ui.ab", new string[]{ UIAssetName });
	}

	bool JudgeCanAcc(long lastTime)
	{
		// A zero logout time never qualifies.
		if(lastTime == 0)
			return false;

        // Seconds elapsed since the logout, measured against the server's clock.
        double time = NetMgr.Instance.GetCurrentServerUTCTime().Subtract(DateTimeUtil.GetServerTime(lastTime.ToString())).TotalSeconds;

		int grade = DataMgr.Instance.UserData.LeagueRank;
		string checkStrss = ConfigMgr.Instance.getValue(grade, "delate_time", "delate");
		
		// A rank with no delate_time entry never qualifies.
		if(string.IsNullOrEmpty(checkStrss))
			return false;

		long sss = long.Parse(checkStrss);
		return time >= sss;
	}

	int GetOffLineDay()
	{
		int grade = DataMgr.Instance.UserData.LeagueRank;
		string checkStrss = ConfigMgr.Instance.getValue(grade, "delate_time", "delate");
		// Converts the configured seconds to whole days, e.g. 259200 gives 3.
		return (int)(long.Parse(checkStrss) / 24 / 3600);
	}

	string GetOffLineTime(long lastTime)
	{
		// A zero time is shown as 00:00:00.
		if(lastTime == 0)
			return "00:00:00";

		long time = lastTime;

		return DateTimeUtil.GetTimeSpan(time);
	}


}
