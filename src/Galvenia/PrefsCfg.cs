/*
 * Caches a fixed set of integer and string settings in fields and mirrors them to Unity
 * PlayerPrefs under keys equal to the property names. Each setter writes the field and its key
 * only when the value changed, ReadPrefs pulls stored values into the fields, and DeleteAll
 * removes the keys. Getters never touch PlayerPrefs, so they return 0 or an empty string until
 * ReadPrefs or a setter runs.
 */
using System.Text;
using UnityEngine;

namespace Galvenia
{
	public class PrefsCfg 
	{
		protected int _debuglevel;
		protected int _upload_file_length;
		protected int _showfps;
		protected int _debugMenu;
		protected int _showLogin;
		protected int _hasLoadCity;
		

		/// <summary>
		/// Starts empty rather than null, so LoginServerIp reads as an empty string before any
		/// load.
		/// </summary>
		protected string _LoginServerIp = string.Empty;
		protected int  _LoginPort;

		protected int _HideHeartBeat;

		
		public PrefsCfg(){}
		
		public int debuglevel
		{
			get { 
				return _debuglevel;
			}
			set {
				// Comparing with the cached field rather than the stored key means that assigning
				// the value already held writes nothing, even if the key is absent from
				// PlayerPrefs.
				if (_debuglevel == value) {
					return;
				}
				_debuglevel = value;
				// This key string must match the one in ReadPrefs and DeleteAll, so a new setting
				// needs all three places.
				PlayerPrefs.SetInt("debuglevel", value);
			}
			
		}	

		public int upload_file_length
		{
			get { 
				return _upload_file_length;
			}
			set {
				if (_upload_file_length == value) {
					return;
				}
				_upload_file_length = value;
				PlayerPrefs.SetInt("upload_file_length", value);
			}
			
		}	

		public int showfps
		{
			get { 
				return _showfps;
			}
			set {
				if (_showfps == value) {
					return;
				}
				_showfps = value;
				PlayerPrefs.SetInt("showfps", value);
			}
			
		}

		public int debugMenu
		{
			get { 
				return _debugMenu;
			}
			set {
				if (_debugMenu == value) {
					return;
				}
				_debugMenu = value;
				PlayerPrefs.SetInt("debugMenu", value);
			}
			
		}	
		public int showLogin
		{
			get { 
				return _showLogin;
			}
			set {
				if (_showLogin == value) {
					return;
				}
				_showLogin = value;
				PlayerPrefs.SetInt("showLogin", value);
			}
			
		}	
		
		public int hasLoadCity {
			get { 
				return _hasLoadCity;
			}
			set {
				if (_hasLoadCity == value) {
					return;
				}
				_hasLoadCity = value;
				PlayerPrefs.SetInt("hasLoadCity", value);
			}
		}
		
		public string LoginServerIp
		{
			get { 
				return _LoginServerIp;
			}
			set {
				// String == compares contents, so assigning an equal string writes nothing.
				if (_LoginServerIp == value) {
					return;
				}
				_LoginServerIp = value;
				PlayerPrefs.SetString("LoginServerIp", value);
			}
			
		}
		
		
		public int LoginPort
		{
			get { return _LoginPort;}
			set {
				if (_LoginPort == value) {
					return;
				}
				_LoginPort = value;
				PlayerPrefs.SetInt("LoginPort", value);
			}
		}

		public int HideHeartBeat {
			get {
				return _HideHeartBeat;
			}
			set {
				if (_HideHeartBeat == value) {
					return;
				}
				_HideHeartBeat = value;
				PlayerPrefs.SetInt ("HideHeartBeat", value);
			}
		}
	
		/// <summary>
		/// Assigns the fields directly instead of through the setters, so loading never writes back
		/// to PlayerPrefs; a missing key leaves that field at its current value.
		/// </summary>
		public void ReadPrefs ()
		{
			if (PlayerPrefs.HasKey("debuglevel")) {
				_debuglevel = PlayerPrefs.GetInt("debuglevel");
			}
			if (PlayerPrefs.HasKey("upload_file_length")) {
				_upload_file_length = PlayerPrefs.GetInt("upload_file_length");
			}
			if (PlayerPrefs.HasKey("showfps")) {
				_showfps = PlayerPrefs.GetInt("showfps");
			}
			if (PlayerPrefs.HasKey("debugMenu")) {
				_debugMenu = PlayerPrefs.GetInt("debugMenu");
			}
			if (PlayerPrefs.HasKey("showLogin")) {
				_showLogin = PlayerPrefs.GetInt("showLogin");
			}
			if (PlayerPrefs.HasKey("hasLoadCity")) {
				_hasLoadCity = PlayerPrefs.GetInt("hasLoadCity");
			}
			if (PlayerPrefs.HasKey("LoginServerIp")) {
				_LoginServerIp = PlayerPrefs.GetString("LoginServerIp");
			}
			if (PlayerPrefs.HasKey("LoginPort")) {
				_LoginPort = PlayerPrefs.GetInt("LoginPort");
			}
            if (PlayerPrefs.HasKey("HideHeartBeat"))
            {
                _HideHeartBeat= PlayerPrefs.GetInt("HideHeartBeat");
            }

		}
		
		/// <summary>
		/// Only removes keys and leaves the cached fields holding their values, so a later setter
		/// call with one of those values is skipped and its key stays missing.
		/// </summary>
		protected void DeleteAll (){
			if (PlayerPrefs.HasKey("debuglevel")) {
				PlayerPrefs.DeleteKey ("debuglevel");
			}
			if (PlayerPrefs.HasKey("upload_file_length")) {
				PlayerPrefs.DeleteKey("upload_file_length");
			}
			if (PlayerPrefs.HasKey("showfps")) {
				PlayerPrefs.DeleteKey("showfps");
			}
			if (PlayerPrefs.HasKey("debugMenu")) {
				PlayerPrefs.DeleteKey("debugMenu");
			}
			if (PlayerPrefs.HasKey("showLogin")) {
				PlayerPrefs.DeleteKey("showLogin");
			}
			if (PlayerPrefs.HasKey("hasLoadCity")) {
				PlayerPrefs.DeleteKey("hasLoadCity");
			}
			if (PlayerPrefs.HasKey("LoginServerIp")) {
				PlayerPrefs.DeleteKey("LoginServerIp");
			}
			if (PlayerPrefs.HasKey("LoginPort")) {
				PlayerPrefs.DeleteKey("LoginPort");
			}
            if (PlayerPrefs.HasKey("HideHeartBeat"))
            {
                PlayerPrefs.DeleteKey("HideHeartBeat");
            }
		}
	}
}
