/*
 * Constructing compares the stored version with the built-in one; on a mismatch it deletes all
 * keys, writes defaults and stores the new version. InitCfg then loads the stored values.
 */
using UnityEngine;

namespace Galvenia
{
	public class PrefsCfgEx : PrefsCfg 
	{
		public string ServerIp;

		public PrefsCfgEx() : base()
		{
			_Version = 10108;
		}
		
		
		private int _Version
		{
			set {
				int preVer = PlayerPrefs.GetInt("PrefsCfgEx._Version", 0);
				if(preVer != value)
				{
					DeleteAll();
					SetDefaultValue();
					PlayerPrefs.SetInt("PrefsCfgEx._Version", value);
				}
			}
		}
		
		private void SetDefaultValue()
		{
			debugMenu = 1;
			// The field is already 0 here, so no showLogin key gets written.
			showLogin = 0;
			debuglevel = 3;
            Log.DebugLevel = 3;
			LoginServerIp = "login.game.example";
			LoginPort = 27003;
            HideHeartBeat = 1;
			
			upload_file_length = 1024*1024*10;
			showfps = 1;
		}
		
		public void InitCfg()
		{
            ReadPrefs();
		}
	}
}
