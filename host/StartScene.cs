// The host's start scene: the objects the client looks up at start, its data folder and its server settings.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class StartScene
	{
		// The data files shipped with the host (asset folders such as config.ab), copied beside the program.
		public static string DataFolder { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }

		// Points the engine at root and puts the shipped data files in its Data folder.
		public static void UseData(string root)
		{
			PlayerLoop.DataRoot = root;
			string target = Application.dataPath;
			foreach (string file in Directory.GetFiles(DataFolder, "*", SearchOption.AllDirectories))
			{
				string to = Path.Combine(target, Path.GetRelativePath(DataFolder, file));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(file, to, true);
			}
		}

		// Writes the login server's address into the client's own settings before GameMgr reads them.
		public static void PointAt(string ip, int port)
		{
			Galvenia.PrefsCfgEx cfg = new Galvenia.PrefsCfgEx();
			cfg.InitCfg();
			cfg.LoginServerIp = ip;
			cfg.LoginPort = port;
			PlayerPrefs.Save();
		}

		static GameObject Add(string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		static void Wire(Component c, string field, object value)
		{
			c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(c, value);
		}

		static Transform Child(Transform root, string path, params Type[] components)
		{
			Transform t = root;
			foreach (string part in path.Split('/'))
				t = t.Find(part) ?? Add(part, t).transform;
			foreach (Type c in components) t.gameObject.AddComponent(c);
			return t;
		}

		// The player's press on the login button, once the login screen shows it; false until then.
		public static bool PressLogin()
		{
			GameObject button = GameObject.Find("MainUICamera/UIRoot/OpeningView/Btn_Login");
			return button != null && button.transform.parent.GetComponent<UILogin>() != null && UICamera.Click(button);
		}

		// Lays out the start scene and adds GameMgr to its object, which is returned.
		public static GameObject Build()
		{
			// A level load lays out its scene again: the switch scene (TurnScene, which then loads the game), or this one.
			PlayerLoop.LayOutScene = level => { if (level == "gameSwitch") Add(level, null, typeof(TurnScene)); else Build(); };
			// The city camera runs along a camera path; its references are set as a scene file would, before it wakes.
			GameObject path = Add("CameraPath", null, typeof(CameraPathBezierAnimator));
			GameObject main = new GameObject("Main Camera");
			main.tag = "MainCamera";
			main.SetActive(false);
			Camera camera = main.AddComponent<Camera>();
			CameraPath cameraPath = main.AddComponent<CameraPath>();
			Wire(cameraPath, "pathAnimator", path.GetComponent<CameraPathBezierAnimator>());
			Wire(cameraPath, "mCamera", camera);
			main.SetActive(true);
			// The kingdom camera stands 127 above the map, looking down at 45 degrees (CameraDrag.cameraOffSet): the map's code
			// puts it 127 short of the cell it looks at, and reads the cell from a ray through the middle of the view. Its
			// tween is off until the map shakes it.
			Transform kingdom = Add("KingdomCamera", null, typeof(Camera), typeof(TweenPosition)).transform;
			kingdom.position = new Vector3(0f, 127f, 0f);
			kingdom.rotation = Quaternion.Euler(45f, 0f, 0f);
			kingdom.GetComponent<TweenPosition>().enabled = false;
			Add("WorldMapCamera", null, typeof(Camera), typeof(CameraWorldMap));
			// The kingdom's thumbnail and the world map: their managers and the thumbnail's camera, each hiding itself at start
			// (the thumbnail's list of members empty, as the scene holds it).
			Add("ThumbnailCamera", null, typeof(Camera), typeof(Drag_Zoommap));
			Wire(Add("ThumbnailMgr", null, typeof(ThumbnailMgr)).GetComponent<ThumbnailMgr>(), "m_Member_list", new System.Collections.Generic.List<GameObject>());
			Add("WorldSceneMgr", null, typeof(WorldSceneMgr));
			// The alliance scene's manager on its camera, with the camera's drag; the manager hides them at start.
			AllianceSceneMgr alliance = Add("AllianceCamera", null, typeof(Camera), typeof(Drag_Alliance), typeof(AllianceSceneMgr)).GetComponent<AllianceSceneMgr>();
			Wire(alliance, "m_AllianCamera", alliance.GetComponent<Camera>());
			Wire(alliance, "m_Drag_Alliance", alliance.GetComponent<Drag_Alliance>());
			foreach (string name in new[] { "HUDObj", "EffectRoot", "LandRoot", "TreeRoot", "RoadRoot" }) Add(name, null);
			Child(Add("AreaRoot", null).transform, "land_light");

			Transform ui = Add("MainUICamera", null, typeof(Camera), typeof(UICamera)).transform;
			// NGUI's interface camera: orthographic, one unit above and below its middle (the UI root's scale), from 10 before it to 10 behind.
			Camera uiCamera = ui.GetComponent<Camera>();
			uiCamera.orthographic = true;
			uiCamera.orthographicSize = 1f;
			uiCamera.nearClipPlane = -10f;
			uiCamera.farClipPlane = 10f;
			Add("MostFrontUICamera", ui, typeof(Camera), typeof(UICamera));
			Transform root = Add("UIRoot", ui, typeof(UIRoot)).transform;
			Add("ExtendCamera", root, typeof(Camera), typeof(UICamera), typeof(UIDraggableCamera), typeof(UIViewport));
			Transform opening = Add("OpeningView", root).transform;
			Child(opening, "Btn_Login");
			Child(opening, "Input_IP", typeof(UIInput));

			// The guide's skip buttons, hidden until a guide step has waited (GuideMgr.JudgeShowSkip).
			Child(root, "GuideRoot/SkipPanel/BtnSkip/Text", typeof(UILabel)).parent.gameObject.SetActive(false);
			foreach (string name in new[] { "GuideBlock", "GuideUseAnchorUI" }) Child(root, "GuideRoot/" + name);
			// The guide's dimming mask, and its highlight box with the arrow (UIGuider); the city mask's parts (LandGuider).
			Child(root, "GuideRoot/Sprite_mask", typeof(UISprite));
			Child(Child(root, "GuideRoot/HighBox", typeof(UISprite)), "Sprite", typeof(UISprite));
			Child(root, "GuideCityMask/SkipPanel/BtnSkip/Text", typeof(UILabel)).parent.gameObject.SetActive(false);
			foreach (string name in new[] { "largemask", "smallmask", "left", "right", "top", "bottom", "center" }) Child(root, "GuideCityMask/" + name);
			Child(root, "FrontRoot");
			Child(root, "Root");
			Child(root, "Mask/bg1");
			Child(root, "Mask/bg2");
			Child(root, "Mask/lblTips", typeof(UILabel));
			Child(root, "ScreenBlock", typeof(UIPanel));
			Child(root, "ScreenBlock/Block", typeof(UIWidget));
			foreach (string name in new[] { "ThumbnailLabel", "ThumbnailArea", "AllianceCityLabel/NAME", "AllianceCityLabel/LV", "CityName/NAME",
				"CityUnlockLand", "CityLvTag", "CityArmy", "lvInfotags", "WorldMapLabel", "KindomMapLabel" }) Child(root, "SceneTag/" + name);
			Child(root, "SceneTag/HUDText", typeof(HUDText), typeof(UIFollowTarget));

			// The recommended-task guide's hands and circles, which TaskGuideMgr and LargeGuideHandler look up; hidden until shown.
			Transform guide = Add("TaskGuideMgr", root).transform;
			foreach (string name in new[] { "Small_Hand", "Small_Circle", "Large_Circle" }) Add(name, guide).SetActive(false);
			Transform large = Add("Large_Hand", guide, typeof(UISprite)).transform;
			Child(large, "Sprite", typeof(UISprite), typeof(TweenPosition));
			large.gameObject.SetActive(false);
			guide.gameObject.AddComponent<TaskGuideMgr>();

			GameObject game = Add("GameMgr", null);
			game.AddComponent<GameMgr>();
			// Writes the log file (Persistent/Log/all.log) that the log upload sends, in the folder GameMgr sets (FileMgr.Init).
			Add("FPSDisplay", null, typeof(FPSDisplay));
			return game;
		}
	}
}
