/*
 * Guides the player to tap one land in the city. StartGuide subscribes to floor touches and
 * focuses the camera on the land named by the guide's player_guide row, then frames it with mask
 * pieces once the camera move finishes. A touch on that land either completes the step and opens
 * the next one, or keeps the guide locked and waits when the step's completion group names an
 * event. Clicks on the mask pieces are forwarded to the target land. One cached instance is
 * shared; every Instance access refreshes its guide ID from GuideMgr, and Dispose drops it.
 */
using UnityEngine;

  public class LandGuider : BaseGuider {
      /// <summary>
      /// Land size read from land_info in FocusLandByID and applied to the mask after the camera
      /// arrives; 0 means no resize.
      /// </summary>
      private int CreatMaskSize = 0;
      int _guiderId;
      public GameObject LargeMask;//遮罩大区域
      public GameObject SmallMask;//遮罩小区域
      GameObject MaskLeft_part;
      GameObject MaskRight_part;
      GameObject MaskTob_part;
      GameObject MaskBottom_part ;
      GameObject Center_part;
      /// <summary>
      /// Land ID the current step expects to be touched, or -1 when no touch is pending.
      /// </summary>
      internal int CurGuidefloorBoxID = -1;
      private static LandGuider _ins;
  
      /// <summary>
      /// Runs once per cached instance. It finds the mask pieces under GuideCityMask and routes
      /// clicks on each of the five pieces to OnGuideCityMaskEvent.
      /// </summary>
      private LandGuider()
      {
          _guiderId = GuideMgr.Instance.CurrentGuideID;
  
          LargeMask = GuideMgr.Instance.GuideCityMask.transform.FindChild("largemask").gameObject;
          SmallMask = GuideMgr.Instance.GuideCityMask.transform.FindChild("smallmask").gameObject;
          MaskLeft_part = GuideMgr.Instance.GuideCityMask.transform.FindChild("left").gameObject;
          MaskRight_part = GuideMgr.Instance.GuideCityMask.transform.FindChild("right").gameObject;
          MaskTob_part = GuideMgr.Instance.GuideCityMask.transform.FindChild("top").gameObject;
          MaskBottom_part = GuideMgr.Instance.GuideCityMask.transform.FindChild("bottom").gameObject;
          Center_part = GuideMgr.Instance.GuideCityMask.transform.FindChild("center").gameObject;
          Center_part.gameObject.SetActive(true);
  
          MaskLeft_part.AddComponent<UIEventListener>();
          MaskRight_part.AddComponent<UIEventListener>();
          MaskTob_part.AddComponent<UIEventListener>();
          MaskBottom_part.AddComponent<UIEventListener>();
          Center_part.AddComponent<UIEventListener>();
  
          UIEventListener.Get(MaskLeft_part).onClick += OnGuideCityMaskEvent;
          UIEventListener.Get(MaskRight_part).onClick += OnGuideCityMaskEvent;
          UIEventListener.Get(MaskTob_part).onClick += OnGuideCityMaskEvent;
          UIEventListener.Get(MaskBottom_part).onClick += OnGuideCityMaskEvent;
          UIEventListener.Get(Center_part).onClick += OnGuideCityMaskEvent;
      }
  
      public static void Dispose()
      {
          _ins = null;
      }
      /// <summary>
      /// Shows the mask root and collapses the four frame pieces to the centre; the centre piece
      /// and the size masks are left as they are.
      /// </summary>
      internal void Lock()
      {
          GuideMgr.Instance.GuideCityMask.SetActive(true);
          MaskLeft_part.transform.localPosition = new Vector3(0, 0, 0);
          MaskRight_part.transform.localPosition = new Vector3(0, 0, 0);
          MaskTob_part.transform.localPosition = new Vector3(0, 0, 0);
          MaskBottom_part.transform.localPosition = new Vector3(0, 0, 0);
  
          if (MaskLeft_part)
              MaskLeft_part.SetActive(true);
          if (MaskRight_part)
              MaskRight_part.SetActive(true);
          if (MaskTob_part)
              MaskTob_part.SetActive(true);
          if (MaskBottom_part)
              MaskBottom_part.SetActive(true);
      }
      /// <summary>
      /// Unlike Lock, this also hides the centre piece.
      /// </summary>
      internal void UnLock()
      {
          GuideMgr.Instance.GuideCityMask.SetActive(false);
          if (MaskLeft_part)
              MaskLeft_part.SetActive(false);
          if (MaskRight_part)
              MaskRight_part.SetActive(false);
          if (MaskTob_part)
              MaskTob_part.SetActive(false);
          if (MaskBottom_part)
              MaskBottom_part.SetActive(false);
  
          if(Center_part)
              Center_part.SetActive(false);
      }
      void TouchfloorFunc(int landID)
      {
          if (!GuideMgr.ISOpenGuide)
          {
              return;
          }
          Log.W("TouchfloorFunc()   CurrentGuideID=============================" + _guiderId);
          Log.W("TouchfloorFunc()   landID:{0}, CurGuidefloorBoxID:{1}", landID, CurGuidefloorBoxID);
          Log.G("TouchfloorFunc 引导地格响应事件landID:{0}, CurGuidefloorBoxID:{1}", landID, CurGuidefloorBoxID);
          // Only a touch on the expected land proceeds. Resetting CurGuidefloorBoxID to -1 keeps a
          // second touch from acting again.
          if (landID == CurGuidefloorBoxID)
          {
              Log.W("TouchfloorFunc()   landID=============================" + landID);
              GuideMgr.Instance.IsCanToGet = false;
              CurGuidefloorBoxID = -1;
              GuideMgr.Instance.CurrentGuideTime = System.DateTime.Now.Ticks;
              Log.G("TouchfloorFunc CurrentGuideTime={0}", GuideMgr.Instance.CurrentGuideTime);
              //点击建筑顶层碰撞
              string eventid;
              // The event_id is read from the player_guide row of the step's completion group, not
              // from the step's own row. A value other than empty or "0" means the next step is
              // triggered by an event. In that case the guide stays active with UI events on
              // MostFrontUICamera and the mask locked again.
              int t = GuideMgr.Instance.GuideComplete_typeGroup[GuideMgr.Instance.CurrentGuideID];
              var data = ConfigMgr.Instance.getTable("player_guide");
              eventid = data[t.ToString()]["event_id"];
              if (eventid != "0" && !string.IsNullOrEmpty(eventid))
              {
                  //is the next step trigger
                  Log.G("TouchfloorFunc 下一步是触发式的，等待建筑完成消息");
                  //引导继续
                  GuideMgr.Instance.IsGuideing = true;
                  UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                  GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
                  Instance.Lock();
              }
              else
              {
                  // Otherwise CompleteGuide cleans up and saves this step before OpenRechange is
                  // called with a GuideComplete condition.
                  CompleteGuide();
                  Log.G("TouchfloorFunc 开启下一步引导");
                  GuideMgr.Instance.OpenRechange(_guiderId, GuideMgr.condition_type.GuideComplete);
              }
          }
      }
      /// <summary>
      /// Acts only when the step's click_type is 1. The target land is resolved as in
      /// FocusLandByID, and the click is handed to that land's SelectLand.ProclandId if the land
      /// object and component exist.
      /// </summary>
      void OnGuideCityMaskEvent(GameObject ob)
      {
          int t = int.Parse(ConfigMgr.Instance.getTable("player_guide")[_guiderId.ToString()]["click_type"]);
          if (t == 1)
          {
              string s = ConfigMgr.Instance.getTable("player_guide")[_guiderId.ToString()]["click_region"];
              int m = int.Parse(s);
              if (m > 10000)
              {
                  int btype = int.Parse(ConfigMgr.Instance.getTable("city_building")[s]["buildingtype"]);
                  var b = DataMgr.Instance.GetHighestLvBuild((BuildingType)btype);
                  if (b!=null)
                  {
                      m = b.LandID;
                  }
              }
              GameObject land = CitySceneMgr.Instance.GetCityLandObj(m);
              if (land)
              {
                  SelectLand js = land.GetComponent<SelectLand>();
                  if (js)
                  {
                      js.ProclandId(m);
                  }
              }
          }
      }
      /// <summary>
      /// A reused instance gets _guiderId refreshed to the current guide on each access, so its
      /// methods use GuideMgr.CurrentGuideID as of the last access.
      /// </summary>
      public static LandGuider Instance
      {
          get
          {
              if (_ins != null)
              {
                  _ins._guiderId = GuideMgr.Instance.CurrentGuideID;
                  return _ins;
              }
              _ins = new LandGuider();
              return _ins;
          }
      }
  
      enum maskType
      {
          small = 1,
          middle = 2,
          large = 3
      }
      /// <summary>
      /// Local offsets of the four frame pieces. A wider mask pushes them further out: small uses
      /// ±350 horizontally and middle uses ±370.
      /// </summary>
      void SetMaskPartPos(maskType type)
      {
  
          if (type == maskType.small)
          {
              MaskLeft_part.transform.localPosition = new Vector3(-350, 0, 0);
              MaskRight_part.transform.localPosition = new Vector3(350, 0, 0);
              MaskTob_part.transform.localPosition = new Vector3(0, 645, 0);
              MaskBottom_part.transform.localPosition = new Vector3(0, -555, 0);
  
          }
          if (type == maskType.middle)
          {
              MaskLeft_part.transform.localPosition = new Vector3(-370, 0, 0);
              MaskRight_part.transform.localPosition = new Vector3(370, 0, 0);
              MaskTob_part.transform.localPosition = new Vector3(0, 645, 0);
              MaskBottom_part.transform.localPosition = new Vector3(0, -595, 0);
          }
          if (type == maskType.large)
          {
              MaskLeft_part.transform.localPosition = new Vector3(-390, 0, 0);
              MaskRight_part.transform.localPosition = new Vector3(390, 0, 0);
              MaskTob_part.transform.localPosition = new Vector3(0, 685, 0);
              MaskBottom_part.transform.localPosition = new Vector3(0, -595, 0);
          }
  
  
      }
      /// <summary>
      /// Both masks are hidden first. Size 1 shows the small mask with small offsets, and every
      /// other size shows the large mask with middle offsets.
      /// </summary>
      void SetMaskSize(int size)
      {
          LargeMask.SetActive(false);
          SmallMask.SetActive(false);
          if (size == 1)
          {
              SmallMask.SetActive(true);
              SetMaskPartPos(maskType.small);
          }
          else if (size == 2)
          {
              LargeMask.SetActive(true);
              SetMaskPartPos(maskType.middle);
          }
          else if (size == 3)
          {
              LargeMask.SetActive(true);
              SetMaskPartPos(maskType.middle);
          }
          else
          {
              LargeMask.SetActive(true);
              SetMaskPartPos(maskType.middle);
          }
  
      }
      /// <summary>
      /// click_region values above 10000 are city_building keys, resolved to the land of the
      /// highest-level building of that type; smaller values are land IDs. When no such building
      /// exists, landID stays -1 and the camera does not move.
      /// </summary>
      void FocusLandByID(int GuideID)
      {
          Log.W("FocusLandByID()   GuideID=============================" + GuideID);
          GuideMgr.Instance.GuideCityMask.SetActive(true);
          ChangerGuideCityMaskView(true);
          string s = ConfigMgr.Instance.getTable("player_guide")[GuideID.ToString()]["click_region"];
          int region = int.Parse(s);
          int landID = -1;
          if(region>10000)
          {
              int btype = int.Parse(ConfigMgr.Instance.getTable("city_building")[s]["buildingtype"]);
              var b = DataMgr.Instance.GetHighestLvBuild((BuildingType)btype);
              if (b!=null)
              {
                  landID = b.LandID;
                  CreatMaskSize = int.Parse(ConfigMgr.Instance.getTable("land_info")[landID.ToString()]["size"]);
              }
          }
          else
          {
              landID = region;
              CreatMaskSize = int.Parse(ConfigMgr.Instance.getTable("land_info")[landID.ToString()]["size"]);
          }
          // The size masks stay hidden until OnMoveCameraComplete applies CreatMaskSize.
          LargeMask.gameObject.SetActive(false);
          SmallMask.gameObject.SetActive(false);
          Lock();
          if (landID != -1)
          {
              EventSysteam.MoveCamerMsg += OnMoveCameraComplete;
              Log.W("FocusLandByID()   LandID=============================" + landID);
              CitySceneMgr.Instance.MainCamMoveToLand(landID, 4f);
              CurGuidefloorBoxID = landID;
              GameObject land = CitySceneMgr.Instance.mCityLandRoot.FindChild("land" + landID).gameObject;
          }
          else
          {
              Log.W("FocusLandByID()   LandID == -1=============================" + landID);
          }
      }
      /// <summary>
      /// One-shot handler: it unsubscribes itself, hands UI events to MainUICamera, and sizes the
      /// mask if a size was read.
      /// </summary>
      void OnMoveCameraComplete()
      {
          //设置碰撞
          EventSysteam.MoveCamerMsg -= OnMoveCameraComplete;
          ChangerGuideCityCollider(false);
          if (CreatMaskSize != 0)
          {
              SetMaskSize(CreatMaskSize);
          }
      }
      void ChangerGuideCityCollider(bool isCollider)
      {
          GuideMgr.Instance.IsMaskCenter = isCollider;
          if (isCollider)
          {
              UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
              Log.W("ChangerGuideCityCollider EventCamera.MostFrontUICamera true");
          }
          else
          {
              UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
              Log.W("ChangerGuideCityCollider EventCamera.MainUICamera true");
          }
      }
      /// <summary>
      /// Closing also hides both size masks, while opening leaves them untouched; that is why
      /// FocusLandByID hides them itself.
      /// </summary>
      void ChangerGuideCityMaskView(bool isOpen)
      {
          if (!isOpen)
          {
              if (LargeMask)
              {
                  LargeMask.SetActive(isOpen);
              }
              if (SmallMask)
                  SmallMask.SetActive(isOpen);
          }
          if (MaskLeft_part)
              MaskLeft_part.SetActive(isOpen);
          if (MaskRight_part)
              MaskRight_part.SetActive(isOpen);
          if (MaskTob_part)
              MaskTob_part.SetActive(isOpen);
          if (MaskBottom_part)
              MaskBottom_part.SetActive(isOpen);
          if(Center_part)
              Center_part.SetActive(isOpen);
      }
  
      public override void StartGuide()
      {
          // Removing the handler before adding it keeps a repeated StartGuide from subscribing
          // TouchfloorFunc twice.
          EventSysteam.Touchfloor -= TouchfloorFunc;
          EventSysteam.Touchfloor += TouchfloorFunc;
          Log.G("OpenGuide 引导类型为：地格：{0}", _guiderId);
          FocusLandByID(_guiderId);
      }
  
      /// <summary>
      /// Reverses StartGuide: it stops listening for touches, puts UI events back on
      /// MostFrontUICamera, hides the whole mask, re-enables main camera movement and asks the
      /// server to save this step.
      /// </summary>
      public override void CompleteGuide()
      {
          EventSysteam.Touchfloor -= TouchfloorFunc;
          Log.G("CompleteRechange 点击类型为:地格");
          //因为下一步引导去掉了地格碰撞的引导
          ChangerGuideCityCollider(true);
          GuideMgr.Instance.GuideCityMask.SetActive(false);
          ChangerGuideCityMaskView(false);
          CitySceneMgr.Instance.OpenMainCameraMove();
          GuideMgr.Instance.Send_SaveGuideStep_Request(_guiderId);
      }
  }
