/*
 * Drives the personal settings panel, whose six switches are stored in DataMgr.RoleConfigStr as a
 * six-character string of '0' and '1', one character per switch in the order of the ID constants.
 * Open loads the UI asset. fillContent fills labels and icons from rows 1 to 5 of the "player_set"
 * table, restores switch states from the saved string or from table defaults, and binds each
 * switch to OnClickSwitchBtn. Toggles update the values list, and music and sound take effect at
 * once; leaving sends the whole string to the game server and closes without waiting for the
 * reply.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.new_message;

public class UISysteamSet : UIBase
{
	/// <summary>
	/// IDs double as 1-based positions in values and in the config string.
	/// </summary>
	public const int IDMusic = 1;
	public const int IDSound = 2;
	public const int IDTaskTip = 3;
	public const int IDAutoTranslate = 4;
	public const int IDAutoFollow = 5;
	public const int IDUploadLog = 6;

	UILabel TopTitle;

	private GameObject Btn_return;

	private mSwitchButton SwitchPanel_voiceM;
	private mSwitchButton SwitchPanel_voiceE;
	private UISprite sprMusic;
	private UISprite sprSound;
	private mSwitchButton btnMusic;
	private mSwitchButton btnSound;
	private mSwitchButton btnTaskTip;
	private mSwitchButton btnAutoTrans;
	private mSwitchButton btnAutoFollow;
	private mSwitchButton btnUploadLog;

	private UILabel lblMusic;
	private UILabel lblSound;
	private UILabel lblTaskTip;
	private UILabel lblAutoTrans;
	private UILabel lblAutoFollow;
	private UILabel lblUploadLog;

	private UILabel titleSet;
	private UILabel titleTip;
	private UILabel titleTranslate;
	private UILabel titleFollow;
	private UILabel titleUploadLog;

	private bool blMusic = false;
	private bool blSound = false;
	private bool blTaskTip = false;
	private bool blAutoTrans = false;
	private bool blAutoFollow = false;
	private bool blUploadLog = false;

	private readonly string UIAssetName = "Personal_settingsUI";

	/// <summary>
	/// One '0' or '1' per switch at index ID minus one, so the Adds in fillContent must follow the
	/// ID order.
	/// </summary>
	private readonly List<string> values = new List<string>();

	public override void Open (UIData uidata, object data = null)
	{
		base.Open (uidata, data);
		AssetsMgr.Instance.GetAsset (this.onLoadRes, "ui.ab", this.UIAssetName);
	}

	public override void ClickReturnBack()
	{
		// Takes the same path as the return button, so the settings are sent either way.
		Btn_returnFunc (null);
	}

	protected override void fillContent ()
	{
		TopTitle = getElement<UILabel>("Top/lbl_Title");
		TopTitle.text = I18N.T("player_set_name_6");
		Btn_return = getChild ("Top/Btn_Return").gameObject;
		UIEventListener.Get (Btn_return).onClick = this.Btn_returnFunc;

		string me = DataMgr.Instance.RoleConfigStr;
		UnityEngine.Debug.LogError (me);
		Transform DragPanel = getChild ("DragPanel/Panel");

		// Rows "1" to "5" are indexed directly below; a missing row or column throws
		// KeyNotFoundException.
		Dictionary<string, Dictionary<string, string>>  dic= ConfigMgr.Instance.getTable ("player_set");



		sprMusic = getElement<UISprite> (DragPanel, "Item1/Item1/Icon");
		sprSound = getElement<UISprite> (DragPanel, "Item1/Item2/Icon");

		lblMusic = getElement<UILabel> (DragPanel, "Item1/Item1/lbl_Exp");
		lblSound= getElement<UILabel> (DragPanel, "Item1/Item2/lbl_Exp");
		lblTaskTip= getElement<UILabel> (DragPanel, "Item2/Item3/lbl_Exp");
		lblAutoTrans= getElement<UILabel> (DragPanel, "Item3/Item3/lbl_Exp");
		lblAutoFollow= getElement<UILabel> (DragPanel, "Item4/Item3/lbl_Exp");
		lblUploadLog = getElement<UILabel> (DragPanel, "Item5/Item3/lbl_Exp");

		titleSet = getElement<UILabel>(DragPanel,"Item1/Titel_bg/Label");
		titleTip = getElement<UILabel>(DragPanel,"Item2/Titel_bg/Label");
		titleTranslate = getElement<UILabel>(DragPanel,"Item3/Titel_bg/Label");
		titleFollow = getElement<UILabel>(DragPanel,"Item4/Titel_bg/Label");
		titleUploadLog = getElement<UILabel>(DragPanel,"Item5/Titel_bg/Label");

		btnMusic = getElement<mSwitchButton> (DragPanel, "Item1/Item1/SwitchBtn");
		btnSound = getElement<mSwitchButton> (DragPanel, "Item1/Item2/SwitchBtn");
		btnTaskTip = getElement<mSwitchButton> (DragPanel, "Item2/Item3/SwitchBtn");
		btnAutoTrans = getElement<mSwitchButton> (DragPanel, "Item3/Item3/SwitchBtn");
		btnAutoFollow = getElement<mSwitchButton> (DragPanel, "Item4/Item3/SwitchBtn");
		btnUploadLog = getElement<mSwitchButton> (DragPanel, "Item5/Item3/SwitchBtn");

		sprMusic.spriteName = dic [1.ToString()] ["icon"];
		sprSound.spriteName = dic [2.ToString()] ["icon"];

		lblMusic.text = I18N.T(dic [1.ToString()] ["key_name"]);
		lblSound.text = I18N.T(dic [2.ToString()] ["key_name"]);
		lblTaskTip.text = I18N.T(dic [3.ToString()] ["key_name"]);
		lblAutoTrans.text = I18N.T(dic [4.ToString()] ["key_name"]);
		lblAutoFollow.text = I18N.T(dic [5.ToString()] ["key_name"]);
		lblUploadLog.text = "这个功能可以将本地的日志文件上传到服务器端";


		titleSet.text = I18N.T(dic [1.ToString()] ["key_type_name"]);
		titleTip.text = I18N.T(dic [3.ToString()] ["key_type_name"]);
		titleTranslate.text = I18N.T(dic [4.ToString()] ["key_type_name"]);
		titleFollow.text = I18N.T(dic [5.ToString()] ["key_type_name"]);
		titleUploadLog.text = "日志上传" ;

		// A saved string of exactly six characters takes priority; each character must be a digit,
		// and any nonzero digit means on. For example, "101100" turns music, task tip and auto
		// translate on and the rest off.
		if(me.Length == 6)
		{
			//音乐
			if(int.Parse(me[0].ToString()) == 0)
			{
				blMusic = false;
			}else
			{
				blMusic = true;
			}

			//音效
			if(int.Parse(me[1].ToString()) == 0)
			{
				blSound = false;
			}else
			{
				blSound = true;
			}

			//任务提示
			if(int.Parse(me[2].ToString()) == 0)
			{
				blTaskTip = false;
			}else
			{
				blTaskTip = true;
			}

			//自动翻译
			if(int.Parse(me[3].ToString()) == 0)
			{
				blAutoTrans = false;
			}else
			{
				blAutoTrans = true;
			}

			if(int.Parse(me[4].ToString()) == 0)
			{
				blAutoFollow = false;
			}else
			{
				blAutoFollow = true;
			}

			if(int.Parse(me[5].ToString()) == 0)
			{
				blUploadLog = false;
			}else
			{
				blUploadLog = true;
			}
		}
		else
		{
			// Without a six-character saved string, a table initial of 2 means off and any other
			// number means on; log upload always starts off.
			if(int.Parse(dic[1.ToString()]["initial"]) == 2)
			{
				this.blMusic = false;
			}
			else
			{
				this.blMusic = true;
			}

			if(int.Parse(dic[2.ToString()]["initial"]) == 2)
			{
				this.blSound = false;
			}
			else
			{
				this.blSound = true;
			}

			//任务提示
			if(int.Parse(dic[3.ToString()]["initial"]) == 2)
			{
				this.blTaskTip = false;
			}else
			{
				this.blTaskTip = true;
			}

			//自动翻译
			if(int.Parse(dic[4.ToString()]["initial"]) == 2)
			{
				this.blAutoTrans = false;
			}else
			{
				this.blAutoTrans = true;
			}

			if(int.Parse(dic[5.ToString()]["initial"]) == 2)
			{
				this.blAutoFollow = false;
			}else
			{
				this.blAutoFollow = true;
			}

			//日志上传
			this.blUploadLog = false;
		}

		this.values.Add(blMusic == true ? "1" : "0");
		this.values.Add(blSound == true ? "1" : "0");
		this.values.Add(blTaskTip == true ? "1" : "0");
		this.values.Add(blAutoTrans == true ? "1" : "0");
		this.values.Add(blAutoFollow == true ? "1" : "0");
		this.values.Add(blUploadLog == true ? "1" : "0");

		btnMusic.value = blMusic;
		btnSound.value = blSound;
		btnTaskTip.value = blTaskTip;
		btnAutoTrans.value = blAutoTrans;
		btnAutoFollow.value = blAutoFollow;
		btnUploadLog.value = blUploadLog;

		// EventDelegate binds OnClickSwitchBtn by name, so renaming that method breaks these
		// bindings; parameter 0 is the switch ID and parameter 1 the switch itself.
		EventDelegate eventDelegate = new EventDelegate(this, "OnClickSwitchBtn");
		eventDelegate.parameters[0] = new EventDelegate.Parameter(1);
		eventDelegate.parameters[1] = new EventDelegate.Parameter(btnMusic);
		btnMusic.onSwich.Add(eventDelegate);

		EventDelegate eventDelegate2 = new EventDelegate(this, "OnClickSwitchBtn");
		eventDelegate2.parameters[0] = new EventDelegate.Parameter(2);
		eventDelegate2.parameters[1] = new EventDelegate.Parameter(btnSound);

		btnSound.onSwich.Add(eventDelegate2);

		EventDelegate eventDelegate3 = new EventDelegate(this, "OnClickSwitchBtn");
		eventDelegate3.parameters[0] = new EventDelegate.Parameter(3);
		eventDelegate3.parameters[1] = new EventDelegate.Parameter(btnTaskTip);

		btnTaskTip.onSwich.Add(eventDelegate3);

		EventDelegate eventDelegate4 = new EventDelegate(this, "OnClickSwitchBtn");
		eventDelegate4.parameters[0] = new EventDelegate.Parameter(4);
		eventDelegate4.parameters[1] = new EventDelegate.Parameter(btnAutoTrans);

		btnAutoTrans.onSwich.Add(eventDelegate4);

		EventDelegate eventDelegate5 = new EventDelegate(this, "OnClickSwitchBtn");
		eventDelegate5.parameters[0] = new EventDelegate.Parameter(5);
		eventDelegate5.parameters[1] = new EventDelegate.Parameter(btnAutoFollow);

		btnAutoFollow.onSwich.Add(eventDelegate5);

		EventDelegate eventDelegate6 = new EventDelegate(this, "OnClickSwitchBtn");
		eventDelegate6.parameters[0] = new EventDelegate.Parameter(6);
		eventDelegate6.parameters[1] = new EventDelegate.Parameter(btnUploadLog);

		btnUploadLog.onSwich.Add(eventDelegate6);

		// Writes the rebuilt six-character string back, so a saved string of any other length is
		// replaced by the one built here.
		DataMgr.Instance.RoleConfigStr = GetConfigString ();
	}

	private string GetConfigString()
	{
		return string.Join(string.Empty,values.ToArray());
	}

	/// <summary>
	/// Records the new state first, so values matches the switch for every ID; IDs 3 to 5 do
	/// nothing else here and reach the server only on return.
	/// </summary>
	void OnClickSwitchBtn(int id,object bar)
	{
		mSwitchButton mbutton = bar as mSwitchButton;
		bool isOn = mbutton.value;
		values[id-1] = isOn == true ? "1" : "0";

		if(id == IDMusic)
		{
			// RoleConfigStr is updated before DataMgr.GetConfig is queried, and its answer decides
			// the branch; PlayerPrefs stores 1 for on and 2 for off.
			DataMgr.Instance.RoleConfigStr = GetConfigString ();

			bool config = DataMgr.Instance.GetConfig (RoleConfigType.Music);

			if (config == true) 
			{
				PlayerPrefs.SetInt ("Voice_M_str", 1);
				GameMgr.Instance.mAudioMgr.SetCanPlayBgMusic (true);

				if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City) {
					Log.D ("OnClickSwitchBtn city_BGMusic");
					GameMgr.Instance.mAudioMgr.PlayBGMusic ("city_BGMusic");
				}
				if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_KingDom) {
					Log.D ("OnClickSwitchBtn Kingdom_BGMusic");
					GameMgr.Instance.mAudioMgr.PlayBGMusic ("Kingdom_BGMusic");
				}
				// The alliance scene plays the city background music.
				if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_Alliance) 
				{
					Log.D ("OnClickSwitchBtn city_BGMusic");
					GameMgr.Instance.mAudioMgr.PlayBGMusic ("city_BGMusic");
				}
			} else 
			{
				PlayerPrefs.SetInt ("Voice_M_str", 2);
				GameMgr.Instance.mAudioMgr.SetCanPlayBgMusic (false);
			}
		}else if(id == IDSound)
		{
			DataMgr.Instance.RoleConfigStr = GetConfigString ();

			bool config = DataMgr.Instance.GetConfig (RoleConfigType.Sound);  

			UnityEngine.Debug.LogError (config);

			if (config == true) {
				PlayerPrefs.SetInt ("Voice_E_str", 1);
				GameMgr.Instance.mAudioMgr.SetCanPlayEffectSound (true);
			} else {
				PlayerPrefs.SetInt ("Voice_E_str", 2);
				GameMgr.Instance.mAudioMgr.SetCanPlayEffectSound (false);
			}
		}else if(id == IDUploadLog)
		{
			// Starts an upload on every change of this switch, whether it was turned on or off.
			GameMgr.Instance.StartUpLoadLogFile ();
		}
	}

	//收到发送设置的回复
	private void OnSetOptionsResponse(byte[] msg)
	{
		s2c_set_config_response s2c_response = Serialize.Gamelogic_Deserialize<s2c_set_config_response>(msg);

		// Only error_code 0 stores the string again; any other code is just logged, and
		// RoleConfigStr keeps what the switches last wrote.
		if(s2c_response.error_code == 0)
		{
			DataMgr.Instance.RoleConfigStr = GetConfigString ();
			Debug.LogError ("设置成功");

		}else
		{
			Debug.LogError ("设置失败");
		}

	}

	void Btn_returnFunc(GameObject ob)
	{
		// Sends the whole string as a "role_cfg" config request with OnSetOptionsResponse as the
		// reply handler, then closes without waiting for the reply.
		string config = GetConfigString();

		Debug.LogError (config);

		c2s_set_config_request request = new c2s_set_config_request();
		request.type = "role_cfg";
		request.config = config;

		byte[] message = Serialize.GetProtocolBuffer<c2s_set_config_request>(request);

		NetMgr.Instance.SendMessageToGameSvr(2664, message, OnSetOptionsResponse);

		this.Close();
	}
}
