/*
 * Runs a scripted tutorial story on the kingdom map as a numbered sequence of steps. Each step is
 * started by the GuideDramaStep event, which calls ExecuteStepProgress with the current value of
 * the shared static step counter. That method does the step's work and then increments the
 * counter, so whatever raises the event next (a coroutine, a timer, a map-update callback or a UI
 * event) carries the following step. Between steps it spawns and clears march models and effects,
 * drives the guide UI held by GuideMgr, and tells the game server when the story state changes.
 * The story ends when a city-load event arrives while the drama flag is still set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class GuideDramaMgr : MonoBehaviour
{
    public const string GuideDramaState = "GuideDramaState";
    /// <summary>
    /// Static, so the flag outlives the component; NetMsgChangeGuideDramaing and OnCityLoadDone
    /// both write it through ChangeIsGuideDramaing.
    /// </summary>
    public static bool IsGuideDramaing { get { return _isGuideDramaing; } }
    private static bool _isGuideDramaing = false;
    /// <summary>
    /// The step counter shared by every handler; Awake also resets it to Step1 each time an
    /// instance wakes.
    /// </summary>
    private static int _guideDramaStep = (int) eDramaStep.Step1;

    /// <summary>
    /// A true value is forced to false when GuideMgr.ISOpenGuide is off, so a server message can
    /// never start the story while the guide is disabled. The result is mirrored into
    /// GuideDramaAmendMgr before the local flag is set.
    /// </summary>
    public static void NetMsgChangeGuideDramaing(bool isGuideDramaing)
    {
        if (!GuideMgr.ISOpenGuide)
        {
            isGuideDramaing = false;
        }
        GuideDramaAmendMgr.Is_GuideDAing = isGuideDramaing;
        ChangeIsGuideDramaing(isGuideDramaing);
    }

    public static void ChangeIsGuideDramaing(bool isGuideDramaing)
    {
        _isGuideDramaing = isGuideDramaing;
    }

    public static int GuideDramaStep
    {
        get { return _guideDramaStep; }
        set { _guideDramaStep = value; }
    }

    /// <summary>
    /// Spawned march model roots; ClearModle destroys every entry and empties the list.
    /// </summary>
    public List<GameObject> ArmyGroup = new List<GameObject>();
    /// <summary>
    /// Floor effects grouped by world position, so several effects can share one tile; filled by
    /// SaveFoolEff.
    /// </summary>
    public Dictionary<Vector3, List<GameObject>> FoolrEffGroup = new Dictionary<Vector3, List<GameObject>>();
    public Dictionary<Vector3,GameObject> FireEffGroup =new Dictionary<Vector3, GameObject>(); 
    private string ResPath = "march/";

    /// <summary>
    /// Target city tile; it must be set before SetPos, which turns it into ATarget.
    /// </summary>
    public int CityX;
    public int CityY;

    public marchinfo minfo = new marchinfo();
    private string ModelGroupIsGo = "ModelGroupIsGo";
    private string TemplargeModelGroup = "TemplargeModelGroup";
    /// <summary>
    /// Army entries handed to each spawned ModelGroup through Init; CreatInfo and CreatMUInfo
    /// rebuild it before a march is created.
    /// </summary>
    public List<Army_Info> marchMgrAlist = new List<Army_Info>();

    public int ArmyBirthPoint_x;
    public int ArmyBirthPoint_y;

    private List<GameObject> RoadGroup = new List<GameObject>();
  
    
    public Transform Left;
    public Transform right;
    public Transform button;
    public Transform Left_moveRoot;
    public Transform right_moveRoot;
    public Transform Button_moveRoot;
    public Vector3 AStart;
    public Vector3 ATarget;
    private Transform RoadRoot_GuideDrama;


    /// <summary>
    /// Set in Awake and cleared in OnDestroy; DelayRemoveArmy reads minfo through it rather than
    /// through this.
    /// </summary>
    public static GuideDramaMgr Instance;
     
    /// <summary>
    /// Needs GuideMgr.Instance to exist already, with RoadRoot_GuideDrama holding left, right and
    /// button children and their move roots. Transform.Find returns null for a missing path, so the
    /// .transform calls below throw.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        RoadRoot_GuideDrama = GuideMgr.Instance.RoadRoot_GuideDrama;

        EventSysteam.GuideDramaStep += ExecuteStepProgress;
        EventSysteam.RaiseCard += RaiseCardFunc;
        EventSysteam.RecoverUI += RecoverUIFunc;

        // Registered once here and again in Step15; RefreshKindMapDoneBack removes itself on each
        // call, so each registration handles a single map update.
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.DataMapUpdate, RefreshKindMapDoneBack);
		EventMgr.Instance.AddEventListener<int>(ECoreEventType.EID_CityLoadDone, OnCityLoadDone); 

        this.Left = RoadRoot_GuideDrama.Find("left").transform;
        this.right = RoadRoot_GuideDrama.Find("right").transform;
        this.button = RoadRoot_GuideDrama.Find("button").transform;
        this.Left_moveRoot = RoadRoot_GuideDrama.Find("left/Left_moveRoot").transform;
        this.right_moveRoot = RoadRoot_GuideDrama.Find("right/right_moveRoot").transform;
        this.Button_moveRoot = RoadRoot_GuideDrama.Find("button/Button_moveRoot").transform;

       _guideDramaStep = (int) eDramaStep.Step1;
    }

    public void OnDestroy()
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.DataMapUpdate, RefreshKindMapDoneBack);
		EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.EID_CityLoadDone, OnCityLoadDone);
        Instance = null;
        EventSysteam.GuideDramaStep -= ExecuteStepProgress;
        EventSysteam.RaiseCard -= RaiseCardFunc;
        EventSysteam.RecoverUI -= RecoverUIFunc;
        Instance = null;
    }

    /// <summary>
    /// Plays one march: it waits delayTime, starts the attack, waits a further six seconds, clears
    /// the models and raises the next step. StartCoroutine runs this only up to the first yield, so
    /// the caller still creates the army in the same frame. The final raise reads GuideDramaStep
    /// when it fires, which is after ExecuteStepProgress has incremented it.
    /// </summary>
    private IEnumerator DelayRemoveArmy(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        EventSysteam.RaiseMarchStartAttack(Instance.minfo);
        DesRoad();
        yield return new WaitForSeconds(6f);
        ClearModle();
        EventSysteam.Raise_GuideDramaStep(GuideDramaStep);
    }

    private void ClearModle()
    {
        // Fire effects owned by GuideDramaAmendMgr are only removed when its DADesEFF flag is set;
        // this manager's own effects below are always removed.
        if (GuideDramaAmendMgr.Instance.DADesEFF)
        {
            foreach (KeyValuePair<Vector3, GameObject> item in GuideDramaAmendMgr.Instance.FireEffGroup)
            {
                Object.Destroy(item.Value);
            }
            GuideDramaAmendMgr.Instance.FireEffGroup.Clear();
        }
        

        foreach (KeyValuePair<Vector3, GameObject> item in FireEffGroup)
        {
           Object.Destroy(item.Value);
        }
        FireEffGroup.Clear();

        // Each position key holds a list, so every object in every list is destroyed before the
        // dictionary is cleared.
        foreach (KeyValuePair<Vector3, List<GameObject>> item in FoolrEffGroup)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                Object.Destroy(item.Value[i]);   
            }   
        }
        FoolrEffGroup.Clear();

        for (int i = 0; i < ArmyGroup.Count; i++)
        {
           Object.Destroy(ArmyGroup[i]);
        }
        ArmyGroup.Clear();
    }

    /// <summary>
    /// 保存脚下特效
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="eff"></param>
    public void SaveFoolEff(Vector3 pos, GameObject eff)
    {
        // Effects added at an existing position join that position's list; the same object can be
        // added twice, and ClearModle would then destroy it twice.
        if (FoolrEffGroup.ContainsKey(pos))
        {
            FoolrEffGroup[pos].Add(eff);
        }
        else
        {
            List<GameObject> listEff = new List<GameObject>();
            listEff.Add(eff);
            FoolrEffGroup.Add(pos, listEff);
        }
    }

    /// <summary>
    /// ATarget is computed from CityX and CityY as they are now, so setting the city after this
    /// call leaves ATarget stale.
    /// </summary>
    public void SetPos(int m_x, int m_y)
    {
        this.ArmyBirthPoint_x = m_x;
        this.ArmyBirthPoint_y = m_y;

        AStart = KindomSceneMgr.Instance.GetLandPositionByXY(ArmyBirthPoint_x, ArmyBirthPoint_y);
        ATarget = KindomSceneMgr.Instance.GetLandPositionByXY(CityX, CityY);
    }

    /// <summary>
    /// Every step first hides JuqingRoot if it is open and only logs when it is missing. Step
    /// values with no case fall to default and still increment the counter.
    /// </summary>
    public void ExecuteStepProgress(int step_Complate)
    {
        UmengGameAnalysis.CustomEvent.SendStoryStep(step_Complate);
        if (GuideMgr.Instance.JuqingRoot)
	    {
            if (GuideMgr.Instance.JuqingRoot.activeSelf)
	        {
                GuideMgr.Instance.JuqingRoot.SetActive(false);
	        }
	    }
	    else
	    {
            Log.ETag("assets", "找不到JuqingRoot");
	    }
        
        Log.W( string.Format( "velnetro 剧情引导开始第 == {0} 步" ,step_Complate ));
        // The cast lets any integer through; a value matching no named step does nothing here
        // except the increment below.
        switch ((eDramaStep)step_Complate)
        {
            case eDramaStep.Step1:
                UmengGameAnalysis.StartLevel("jqyd1");
                // Only the left attack button is made clickable and highlighted, so the popup
                // opened next can only be answered by that button.
                GuideMgr.Instance.Btn_Item_magic_right.transform.collider.enabled = false;
                GuideMgr.Instance.Btn_Item_attack_left.transform.collider.enabled = true;
                GuideMgr.Instance.right_HighBox.SetActive(false);
                GuideMgr.Instance.left_HighBox.SetActive(true);
                GuideMgr.Instance.OpenGuideDramaPOP( GuideDramaStep +1,  GuideMgr.Instance.Btn_Item_attack_left);
                break;
            
            case eDramaStep.Step2:
                UmengGameAnalysis.FinishLevel("jqyd1");
                UmengGameAnalysis.StartLevel("jqyd2");
                // The coroutine is started before the army exists; its first wait of two seconds
                // gives the frame time to finish CreatArmy below.
                StartCoroutine( DelayRemoveArmy( 2.0f ));
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                CreatInfo();
                // Direction 3 is the value passed for the bottom root; Step14 uses 1 for left and
                // 2 for right.
                CreatArmy(AStart, ATarget, button, Button_moveRoot, 3);
                CreatPath(AStart);
                break;

            case eDramaStep.Step3:
                UmengGameAnalysis.FinishLevel("jqyd2");
                UmengGameAnalysis.StartLevel("jqyd3");
                GuideMgr.Instance.StartGuideDrama_NPCTalk( GuideDramaStep + 1 );
                break;

            case eDramaStep.Step4:
                UmengGameAnalysis.FinishLevel("jqyd3");
                UmengGameAnalysis.StartLevel("jqyd4");
                GuideMgr.Instance.StartGuideDrama_NPCTalk( GuideDramaStep + 1 );
                break;

            case eDramaStep.Step5:
                UmengGameAnalysis.FinishLevel("jqyd4");
                UmengGameAnalysis.StartLevel("jqyd5");
                GuideMgr.Instance.Left_lbl_Name.text = I18N.T( "barbarian_6" );
                GuideMgr.Instance.Right_lbl_Name.text = I18N.T( "city_interior_16" );
                // Mirrors Step1 with the sides swapped: only the right magic button is live and
                // highlighted.
                GuideMgr.Instance.Btn_Item_attack_left.transform.collider.enabled = false;
                GuideMgr.Instance.Btn_Item_magic_right.transform.collider.enabled = true;
                GuideMgr.Instance.left_HighBox.SetActive(false);
                GuideMgr.Instance.right_HighBox.SetActive(true);
                GuideMgr.Instance.OpenGuideDramaPOP(GuideDramaStep + 1, GuideMgr.Instance.Btn_Item_magic_right);
                break;

            case eDramaStep.Step6:
                UmengGameAnalysis.FinishLevel("jqyd5");
                UmengGameAnalysis.StartLevel("jqyd6");
                OpeMagicCard();
                break;

            case eDramaStep.Step7:
                UmengGameAnalysis.FinishLevel("jqyd6");
                UmengGameAnalysis.StartLevel("jqyd7");
                // The effect duration comes from the "time" column of player_guide_plot for the
                // card chosen through RaiseCard. With no card (id 0) the timer waits zero seconds.
                // float.Parse throws if the configured text is not a number.
                var eff_continue_time = 0.0f;
                if ( CurrentRaiseCardID > 0)
                {
                    eff_continue_time = float.Parse( ConfigMgr.Instance.getValue( CurrentRaiseCardID, "time" ,"player_guide_plot"));
                }
                CreatCityEFF(CityX, CityY, CurrentRaiseCardID);
                UIMgr.Instance.BlockingScreenTouch( 0 );
                // The timer callback reads GuideDramaStep when it runs, after both the jump of
                // four below and the increment at the end of the method.
                TimerMgr.Instance.AddTimer(() =>
            	{
                	EventSysteam.Raise_GuideDramaStep(GuideDramaStep);
                 	return false;
              	},
              	eff_continue_time,
              	0
            	);
                GuideDramaStep = GuideDramaStep + 4;
                break;

            case eDramaStep.Step12:
                UmengGameAnalysis.FinishLevel("jqyd7");
                UmengGameAnalysis.StartLevel("jqyd12");
                CloseMagicUI();
                // The next step is raised on the next timer tick, after the increment at the end
                // of the method, so it reaches Step13.
                TimerMgr.Instance.AddTimer(() =>
                {
                    EventSysteam.Raise_GuideDramaStep(GuideDramaStep);
                    return false;
                },
                0f,
                0
                );
                break;

            case eDramaStep.Step13:
                UmengGameAnalysis.FinishLevel("jqyd12");
                UmengGameAnalysis.StartLevel("jqyd13");
                GuideMgr.Instance.Btn_Item_magic_right.transform.collider.enabled = false;
                GuideMgr.Instance.Btn_Item_attack_left.transform.collider.enabled = true;
                GuideMgr.Instance.left_HighBox.SetActive(true);
                GuideMgr.Instance.right_HighBox.SetActive(false);
                GuideMgr.Instance.OpenGuideDramaPOP( GuideDramaStep +1, GuideMgr.Instance.Btn_Item_attack_left);
                break;

            case eDramaStep.Step14:
                UmengGameAnalysis.FinishLevel("jqyd13");
                UmengGameAnalysis.StartLevel("jqyd14");
                Log.W("velnetro 创建攻击军团");
                StartCoroutine(DelayRemoveArmy(2.0f ));
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                
                // The two flanking marches start four tiles either side of the city and four tiles
                // further along Y. For a city at (10, 20) they start at (6, 24) and (14, 24),
                // while the third starts from AStart.
                int x_left = CityX - 4;
                int y_left = CityY + 4;
                int x_right = CityX + 4;
                int y_right = CityY + 4;
                Vector3 VEnd_left = KindomSceneMgr.Instance.GetLandPositionByXY(x_left, y_left);
                Vector3 VEnd_right = KindomSceneMgr.Instance.GetLandPositionByXY(x_right, y_right);
                // Two army entries are prepared here, against one in Step2.
                CreatMUInfo();
                CreatBag_Army(VEnd_left, ATarget, Left, Left_moveRoot, 1, new Vector3(0, 0, -7f));
                CreatBag_Army(VEnd_right, ATarget, right, right_moveRoot, 2, new Vector3(0, 0, -7f));
                CreatBag_Army(AStart, ATarget, button, Button_moveRoot, 3, new Vector3(0, 0, -7f));
                CreatPath(VEnd_left);
                CreatPath(VEnd_right);
                CreatPath(AStart);
                break;

            case eDramaStep.Step15:
                UmengGameAnalysis.FinishLevel("jqyd14");
                UmengGameAnalysis.StartLevel("jqyd15");
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                // The server is told with flag 1, map updates may stop, and one second later
                // UpdataMapValue requests the map around the city. The DataMapUpdate listener
                // added below then runs RefreshKindMapDoneBack, which raises the next step once
                // the map data arrives.
                SendCanLoadMap(1);
                EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(ECoreEventType.DataMapCanStop, true));
                Invoke("UpdataMapValue", 1.0f);

                EventMgr.Instance.AddEventListener<bool>(ECoreEventType.DataMapUpdate, RefreshKindMapDoneBack);
                
                break;

            case eDramaStep.Step16:
                UmengGameAnalysis.FinishLevel("jqyd15");
                UmengGameAnalysis.StartLevel("jqyd16");
                Log.W("velnetro 攻击军团攻击结束");
                // Models are cleared here only when the left move root still holds children, that
                // is when the Step14 march is still in the scene.
                if (RoadRoot_GuideDrama.Find("left/Left_moveRoot").transform.GetChildCount() != 0)
                {
                    ClearModle();
                }
                GuideMgr.Instance.StartGuideDrama_NPCTalk((GuideDramaStep + 1));
                break;

            case eDramaStep.Step17:
                UmengGameAnalysis.FinishLevel("jqyd16");
                UmengGameAnalysis.StartLevel("jqyd17");
                GuideMgr.Instance.StartGuideDrama_NPCTalk((GuideDramaStep + 1));
                break;
            
            case  eDramaStep.Step18: 
                UmengGameAnalysis.FinishLevel("jqyd17");
                UmengGameAnalysis.StartLevel("jqyd18");
                // The main menu is replaced by the kingdom UI, and ShowHand_Button then points at
                // the map button; RecoverUIFunc raises the next step once that flow reports back.
                UIMgr.Instance.Offset( EUIPage.UI_MainMenu );
                UIMgr.Instance.Open(EUIPage.UI_Kingdom);
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
                ShowHand_Button();
            break;

            case eDramaStep.Step19:
                UmengGameAnalysis.FinishLevel("jqyd18");
                UmengGameAnalysis.StartLevel("jqyd19");
                // If the hand is still showing, ChangeMap both switches to the castle scene and
                // undoes ShowHand_Button, so the map button gets back its parent, layer and
                // collider size.
                if ( IsShowHandUI ){
                    Log.W( "velnetro HideHandUI 异常出现 切换主场景并隐藏掉btn_map按钮" + IsShowHandUI);
                    ChangeMap();
                }
                GuideMgr.Instance.GuideBlock.gameObject.SetActive(true);
                UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);

                GuideMgr.Instance.IsGuideing = true;
                break;

            default:

                break;
        }

        // Every case assumes this increment runs after it: the case that jumps ahead (Step7 adds 4)
        // lands one past its sum, and handlers that raise the next step inside the
        // switch see the value before this increment.
        GuideDramaStep ++;
    }

	/// <summary>
	/// A finished city load while the drama flag is set ends the story. The flag is cleared first,
	/// so SendSeverGuiDramaState reports story id 2, and StartLesson then hands control to the
	/// normal guide.
	/// </summary>
	private void OnCityLoadDone(CoreEvent<int> e) {
		Log.W("GuildDramaMgr  CityLoadDone succeed! ");
		if (GuideDramaMgr.IsGuideDramaing) {
			GuideDramaMgr.ChangeIsGuideDramaing(false);
			Log.W("velnetro 剧情引导结束 向服务器发送切换剧情引导状态的消息");
			SendSeverGuiDramaState();
			StartLesson();
		}
	}
    /// <summary>
    /// The listener is removed before any check, so an update that arrives while the story is off
    /// still consumes the registration.
    /// </summary>
    private void RefreshKindMapDoneBack(CoreEvent<bool> e)
    {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.DataMapUpdate, RefreshKindMapDoneBack);
        if (!IsGuideDramaing)
        {
            return;
        }
        // The counter is compared as a plain number: low values set up wild-map enemies, high
        // values load wild-map info, and anything in between raises no step.
        if (GuideDramaStep <= 4)
        {
            KindomSceneMgr.Instance.InitWildMapEnemy();
            EventSysteam.Raise_GuideDramaStep(GuideDramaStep);
        }
        else if (GuideDramaStep >= 16)
        {
            KindomSceneMgr.Instance.InitWildMapInfo();
            EventSysteam.Raise_GuideDramaStep(GuideDramaStep);
        }
    }

    /// <summary>
    /// HideHandUI runs even when no castle info is found, so the hand UI is always removed.
    /// </summary>
    public void ChangeMap()
    {
        UserCastleInfo ucastInfo = DataMgr.Instance.GetCurCastleInfo();
        if (ucastInfo != null)
        {
            UIMainMenu.Instance.vec_tiaozhuan = new Vctor2(ucastInfo.PosX, ucastInfo.PosY);
            UIMainMenu.Instance.ChangeScence();
        }
        HideHandUI();
    }

    /// <summary>
    /// Hides the guide blocker, gives input back to the main UI camera and raises StartGuide. It
    /// then destroys the scene object named GuideDrama and unloads unused assets.
    /// </summary>
    private void StartLesson()
    {
        UmengGameAnalysis.FinishLevel("jqyd19");
        GuideMgr.Instance.GuideBlock.gameObject.SetActive(false);
        GuideMgr.Instance.IsGuideing = false;
        UIMgr.Instance.SetUIEventSystem(EventCamera.MainUICamera);
        EventSysteam.Raise_StartGuide();
        Object.Destroy(GameObject.Find("GuideDrama"));

        UnityEngineExtends.ResourcesUnloadUnusedAssets();
    }

    private void UpdataMapValue()
    {
        NetMgr.Instance.UINetKingdomMap.EnterMapInfoRequest(CityX, CityY, DataMgr.CKingID, DataMgr.Instance.UserData.UserID);
    }

    /// <summary>
    /// Run before CreatArmy, because CreatArmy passes marchMgrAlist to ModelGroup.Init.
    /// </summary>
    private void CreatInfo()
    {
        marchMgrAlist.Clear();
        Army_Info march_info = new Army_Info();
        march_info.AID = 1031;
        march_info.ACount = 1;
        marchMgrAlist.Add(march_info);
    }

    private void CreatMUInfo()
    {
        marchMgrAlist.Clear();
        Army_Info march_info = new Army_Info();
        march_info.AID = 1031;
        march_info.ACount = 1;

        Army_Info march_info1 = new Army_Info();
        march_info1.AID = 1041;
        march_info1.ACount = 1;

        marchMgrAlist.Add(march_info);
        marchMgrAlist.Add(march_info1);
    }
    /// <summary>
    /// 创建军团
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="POS"></param>
    /// <param name="m_Parent"></param>
    private void CreatArmy(Vector3 startPos, Vector3 endPos, Transform POS, Transform m_Parent, int direction)
    {

        GameObject ModelGroup = null;
        ModelGroup = Instantiate(Resources.Load(ResPath + ModelGroupIsGo)) as GameObject;
        POS.localPosition = new Vector3(startPos.x, 151, startPos.z);
        m_Parent.localPosition = Vector3.zero;

        ModelGroup.transform.parent = m_Parent;
        ModelGroup.transform.localPosition = new Vector3(0, 0, -7f);
        ModelGroup.transform.localScale = Vector3.one;
        ModelGroup.transform.localRotation = new Quaternion();
        ModelGroup.GetComponent<ModelGroup>().AttackTarget = ATarget;
        ModelGroup.GetComponent<ModelGroup>().Init(minfo, marchMgrAlist);
        m_Parent.GetComponent<DramaArmyMove>().direction = direction;
        m_Parent.GetComponent<DramaArmyMove>().IsMove = true;
        ArmyGroup.Add(ModelGroup);
    }

    /// <summary>
    /// Works like CreatArmy with the TemplargeModelGroup prefab. The caller supplies the model
    /// offset, and the component receives minfo directly instead of an Init call with the army
    /// list.
    /// </summary>
    private void CreatBag_Army(Vector3 startPos, Vector3 endPos, Transform POS, Transform m_Parent, int direction, Vector3 offset)
    {
        GameObject ModelGroup = null;
        ModelGroup = Instantiate(Resources.Load(ResPath + TemplargeModelGroup)) as GameObject;
        POS.localPosition = new Vector3(startPos.x, 151, startPos.z);
        m_Parent.localPosition = Vector3.zero;
        ModelGroup.transform.parent = m_Parent;
        ModelGroup.transform.localPosition = Vector3.zero + offset;
        ModelGroup.transform.localScale = Vector3.one;
        ModelGroup.transform.localRotation = new Quaternion();
        ModelGroup.GetComponent<TemplargeModelGroup>().AttackTarget = ATarget;
        ModelGroup.GetComponent<TemplargeModelGroup>().my_minfo = minfo;
        m_Parent.GetComponent<DramaArmyMove>().direction = direction;
        m_Parent.GetComponent<DramaArmyMove>().IsMove = true;
        ArmyGroup.Add(ModelGroup);
    }

    /// <summary>
    /// The skill-range effect is turned on before the magic UI opens; CloseMagicUI in Step12 turns
    /// both off.
    /// </summary>
    private void OpeMagicCard()
    {
        KindomSceneMgr.Instance.SetSkillCasting_distance_effect();
        openMagicUI();
        GuideMgr.Instance.GuideUseMagicUI.GetComponent<GuideUseMagicUI>().StartInst();
    }

    private void openMagicUI(){
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
        GuideMgr.Instance.GuideUseMagicUI.SetActive(true);
    }

    private void CloseMagicUI(){
        KindomSceneMgr.Instance.Remove_SkillCasting_distance_effect();
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(false); 
        GuideMgr.Instance.GuideUseMagicUI.SetActive(false);
    }

    /// <summary>
    /// Zero means no card has been raised yet; Step7 and the talk text for steps 8, 10 and 12 read
    /// it.
    /// </summary>
    public uint CurrentRaiseCardID;
    private void RaiseCardFunc(uint cardId)
    {
        CurrentRaiseCardID = cardId;     
    } 

    /// <summary>
    /// Picks the NPC portrait for a talk step; steps not listed keep whichever sprite was set
    /// before. The first child of NpcPic is taken as the portrait effect and must exist. Step 5
    /// also shows the effect and the magic-card panel, drawn at render queue 4500 so they sit in
    /// front.
    /// </summary>
    public void NpcPicChange(int step){
        GuideMgr.Instance.GuideMagicCard.SetActive(false);

        UISprite changeNpcPic = GuideMgr.Instance.NpcPic.GetComponent<UISprite>();
        GameObject changeNpcEFF = changeNpcPic.transform.GetChild(0).gameObject;
        changeNpcEFF.SetActive( false );
        if( step == 1 ||  step == 4 ){
            changeNpcPic.spriteName = "newplayer_npc_01";
        }
        if( step == 5 ){
            changeNpcPic.spriteName = "newplayer_npc_02";
            changeNpcEFF.SetActive( true );
            
            changeNpcEFF.transform.SetMaterialRenderQueue( 4500 );
            ShowMagicCard();
        }
        if( step == 8 || step == 10 || step == 12 ){
            changeNpcPic.spriteName = "newplayer_npc_03";
        }
        if( step == 13 || step == 16 || step == 17 || step == 18 ){
            changeNpcPic.spriteName =  "newplayer_npc_01";
        }
    } 

    private void ShowMagicCard(){
        // The ball is first put back at its tween start before the card is shown. The tween start
        // and the ball are then both moved to the anchor, so the next tween begins from there.
        Transform magicBallTri =  GuideMgr.Instance.GuideMagicCard.transform.Find("FX_UIMagicBall2");
        magicBallTri.localPosition = magicBallTri.GetComponent<TweenPosition>().from;

        GuideMgr.Instance.GuideMagicCard.SetActive(true);

        magicBallTri.GetComponent<TweenPosition>().from = GuideMgr.Instance.GuideAnchorCard.transform.Find("anchor").localPosition;
        magicBallTri.localPosition = GuideMgr.Instance.GuideAnchorCard.transform.Find("anchor").localPosition;
        
        Dictionary<string ,UILabel> magic_describe = new Dictionary<string, UILabel>();
        Dictionary<string ,UILabel> magic_name = new Dictionary<string, UILabel>();
        Dictionary<string ,UILabel> magic_Cost = new Dictionary<string, UILabel>();
        Dictionary<string ,UILabel> magic_Class = new Dictionary<string, UILabel>();

        // Each sprite named "1" is a card background; its sprite name is the key that links it to
        // the sibling labels des, name, Label and type. Two backgrounds with the same sprite name
        // leave only the last one's labels in the maps.
        UISprite[] magicbacks = GuideMgr.Instance.GuideMagicCard.GetComponentsInChildren<UISprite>(true);
        for(int i = 0; i<magicbacks.Length; i++){
            if( magicbacks[i].name == "1" ){
                (magic_describe)[magicbacks[i].spriteName] = magicbacks[i].transform.parent.Find("des").GetComponent<UILabel>();
                (magic_name)[magicbacks[i].spriteName] = magicbacks[i].transform.parent.Find("name").GetComponent<UILabel>();
                (magic_Cost)[magicbacks[i].spriteName] = magicbacks[i].transform.parent.Find("Label").GetComponent<UILabel>();
                (magic_Class)[magicbacks[i].spriteName] = magicbacks[i].transform.parent.Find("type").GetComponent<UILabel>();
                
            }
        }
        // Every key in player_guide_plot is a magic id. A card is filled only when that skill's
        // icon matches a background sprite found above, and ids with no matching card are skipped.
        List<int> magicIds = ConfigMgr.Instance.get_All_key( "player_guide_plot");       
        string spiritName = string.Empty; 
        for(var i = 0; i < magicIds.Count; i++ ){
            spiritName = UnityEngine.FGetTableValue.Get_magic_skill_Str( (uint)magicIds[i] , "icon" );
            string magicName =  ConfigMgr.Instance.getTable( "magic_skill" )[ magicIds[i].ToString()]["key_name"];
            magicName = I18N.T( magicName );
            if (  magic_describe.ContainsKey( spiritName ) ){
                string miscription = ConfigMgr.Instance.getTable( "player_guide_plot" )[ magicIds[i].ToString()]["key_description"];
                miscription = I18N.T( miscription ); 
                magic_describe[spiritName].text = string.Format( "[000000]{0}[-]", miscription ); 
                magic_name[spiritName].text = magicName;
                List<int> mCon = UnityEngine.FGetTableValue.Get_magic_skill_Color( (uint)magicIds[i] , "colour_top" );         
                List<int> MCon = UnityEngine.FGetTableValue.Get_magic_skill_Color( (uint)magicIds[i] , "colour_bottom" );
                
                // The colour lists hold 0–255 channels scaled to 0–1: [255, 128, 0] becomes (1,
                // about 0.502, 0). Each list needs at least three entries.
                magic_name[spiritName].gradientTop = new Color( mCon[0]/ 255f ,mCon[1]/ 255f ,mCon[2]/ 255f  );
                magic_name[spiritName].gradientBottom = new Color( MCon[0]/ 255f ,MCon[1]/ 255f ,MCon[2]/ 255f  );

                string text_cost = ConfigMgr.Instance.getTable( "player_guide_plot" )[ magicIds[i].ToString()]["mana"];
                magic_Cost[spiritName].text = text_cost;
                // The class label key is built from the buff target plus seven: a target of 1
                // gives "magic_name_guide_8".
                magic_Class[spiritName].text = I18N.T( "magic_name_guide_" + ((int.Parse( ConfigMgr.Instance.getTable( "buff_effect" )[ magicIds[i].ToString()]["target"] ))+7) );
            } 
        }
		UIMgr.Instance.BlockingScreenTouch( 5.5f );
		GuideMgr.Instance.GuideMagicCard.transform.SetMaterialRenderQueue( 4500 );
    }

    /// <summary>
    /// Each talk step maps to one text key. Steps 8, 10 and 12 take the key from player_guide_plot
    /// for the raised card, and with no card the key stays string.Empty.
    /// </summary>
    public void ShowNpcTalkInfo(int step)
    {
        UILabel npcInfoLable = GuideMgr.Instance.GuideDramaTalkLable.GetComponent<UILabel>();
        string key = string.Empty;
        if( step == 1 ){
            npcInfoLable.text = I18N.T("newplayer_guide_1");
        }
        if( step == 4 ){
            npcInfoLable.text = I18N.T("newplayer_guide_4");
        }
        if( step == 5 ){
            npcInfoLable.text = I18N.T("newplayer_guide_5");
        }   
        if( step == 8 ){
            if ( CurrentRaiseCardID != 0 )
            {
                key = ConfigMgr.Instance.getTable("player_guide_plot")[CurrentRaiseCardID.ToString()]["key"]; 
            }        
            npcInfoLable.text = I18N.T(key);
        }
        if( step == 10 ){
            if ( CurrentRaiseCardID != 0 )
            {
                key = ConfigMgr.Instance.getTable("player_guide_plot")[CurrentRaiseCardID.ToString()]["key"]; 
            }    
            npcInfoLable.text = I18N.T(key);
        }
        if( step == 12 ){
            if ( CurrentRaiseCardID != 0 )
            {
                key = ConfigMgr.Instance.getTable("player_guide_plot")[CurrentRaiseCardID.ToString()]["key"]; 
            }
            npcInfoLable.text = I18N.T(key);
        }
        if( step == 13 ){
            npcInfoLable.text = I18N.T("newplayer_guide_10");
        }   
        if( step == 16 ){
            npcInfoLable.text = I18N.T("newplayer_guide_14");
        }
        if( step == 17 ){
            npcInfoLable.text = I18N.T("newplayer_guide_15" );
        }
        if( step == 18 ){
            npcInfoLable.text = I18N.T("newplayer_guide_16" );
        }    
    }

    /// <summary>
    /// Lifts the map button above the mask by moving it under GuideRoot, keeping its old parent for
    /// HideHandUI. The hand is placed on the button, the layer is changed and the guide blocker is
    /// turned off so the button can be pressed. The collider is widened so a press anywhere near it
    /// counts.
    /// </summary>
    private void ShowHand_Button()
    {
        var mask = GuideMgr.Instance.GuideRoot.FindChild("Sprite_mask").gameObject;
        mask.SetActive(true);

        Temp_CurrentUIwidget = GuideMgr.Instance.Root.Find("UIMainMenu/Bottom/Btns/btn_Map");
        widgetOldParent = Temp_CurrentUIwidget.parent;
        Temp_CurrentUIwidget.SetParent(GuideMgr.Instance.GuideRoot);

        GuideMgr.Instance.GuideDramaHand.transform.SetParent(Temp_CurrentUIwidget.transform);
        GuideMgr.Instance.GuideDramaHand.transform.localPosition = Vector3.zero;
        Temp_CurrentUIwidget.gameObject.SetLayer(9);
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
        GuideMgr.Instance.GuideBlock.SetActive(false);
        
        GuideMgr.Instance.GuideDramaHand.SetActive(true);
        IsShowHandUI = true;
        Log.W( "velnetro ShowHand_Button 显示btn_map按钮 IsShowHandUI = "+IsShowHandUI );

        BoxCollider collider = Temp_CurrentUIwidget.GetComponent<BoxCollider>();
        if (collider)
        {
            Vector3 originalSize = collider.size;
            // Scaling by 100 turns a 2 by 1 collider into 200 by 100; HideHandUI divides by 100 to
            // restore it.
            collider.size = new Vector3(originalSize.x * 100f, collider.size.y * 100f, 0f);
        }
    }

    private Transform Temp_CurrentUIwidget;
    private Transform widgetOldParent;
    /// <summary>
    /// Guards HideHandUI so the reparenting and collider shrink are undone only once for each
    /// ShowHand_Button call.
    /// </summary>
    public bool IsShowHandUI = false;

    private void RecoverUIFunc(){  //恢复主场景 点击 动画
        Log.W("velnetro RecoverUIFunc 正常流程 隐藏btn_map按钮 IsShowHandUI = "+IsShowHandUI );
        // The next step is raised only when the hand was actually shown, so this event does
        // nothing outside Step18's flow.
        if (IsShowHandUI)
        {
            HideHandUI();
            EventSysteam.Raise_GuideDramaStep(GuideDramaStep);

        }   
    }

    /// <summary>
    /// Restores everything ShowHand_Button changed: the mask, the hand's parent, the guide root,
    /// the blocker, the button's parent, its layer 5 and its collider size. The flag is cleared
    /// first so a second call does nothing.
    /// </summary>
    private void HideHandUI()
    {
        Log.W("velnetro HideHandUI IsShowHandUI = "+IsShowHandUI);
        if (IsShowHandUI)
        {
            IsShowHandUI = false;
            var mask = GuideMgr.Instance.GuideRoot.FindChild("Sprite_mask").gameObject;
            mask.SetActive(false);

            GuideMgr.Instance.GuideDramaHand.transform.parent = GuideMgr.Instance.GuideRoot;
            GuideMgr.Instance.GuideDramaHand.SetActive(false);
            GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
            GuideMgr.Instance.GuideBlock.SetActive(true);

            Temp_CurrentUIwidget.parent = widgetOldParent;
            Temp_CurrentUIwidget.gameObject.SetLayer(5);
            BoxCollider collider = Temp_CurrentUIwidget.GetComponent<BoxCollider>();
            if (collider)
            {
                Vector3 originalSize = collider.size;
                collider.size = new Vector3(originalSize.x / 100f, collider.size.y / 100f, 0f);
            }
        }
    }

    private void CreatPath(Vector3 m_StartPOS)
    {
    }

    private void DesRoad()
    {
    }

    /// <summary>
    /// The last argument is passed as true; its meaning belongs to ShowMagicEffect.
    /// </summary>
    private void CreatCityEFF(int x,int y,uint id)
    {
        KindomSceneMgr.Instance.ShowMagicEffect(x, y, id, true);
    }

    /// <summary>
    /// Static and sent without a response handler; Step15 sends it with flag 1.
    /// </summary>
    public
    static void SendCanLoadMap(uint flag)
    {
        proto.new_message.c2s_currentguide_flag_request data = new proto.new_message.c2s_currentguide_flag_request();
        data.flag = flag;

        byte[] protof = Serialize.GetProtocolBuffer<proto.new_message.c2s_currentguide_flag_request>(data);
        NetMgr.Instance.SendMessageToGameSvr((int)proto.new_message.message_id.c2s_currentguide_flag_request, protof);
    }

    public void SendSeverGuiDramaState()
    {
        // Reports 1 while the story is running and 2 once it has ended; the value is read when
        // this method runs.
        uint storyId =  IsGuideDramaing ? 1u : 2u;
        
        Log.W( "velnetro SetGuideDramaState SetGuideDramaState = "+ storyId );

        byte[] protof = null;
        proto.new_message.c2s_save_story_request data = new proto.new_message.c2s_save_story_request();
        data.story_id = storyId;   
        protof = Serialize.GetProtocolBuffer<proto.new_message.c2s_save_story_request>( data );

        NetMgr.Instance.SendMessageToGameSvr( (int)proto.new_message.message_id.c2s_save_story_request,
            protof,
            ( a_msgReceive ) => {
                proto.new_message.s2c_save_story_response retmsg =  Serialize.Gamelogic_Deserialize< proto.new_message.s2c_save_story_response >( a_msgReceive );
               if (retmsg.error_id != 0) {
      	          Debug.LogError( "error_id:" + retmsg.error_id);
                }
            }
        );
    }
}
