/*
 * Plays a scripted first-attack sequence on the kingdom map. Awake registers the singleton, looks
 * up the relic and camp transforms under the guide map root, and subscribes to the RemoveALL
 * event. InitWildMapEnemy builds the relic, then places six large army groups in a ring around the
 * target tile, each aimed at it. It also raises the march-start event and starts the looping
 * sound, the camera sweep and a delayed camera pull-back. When RemoveALL fires, RemoveALLFuncl
 * destroys the spawned armies and fire effects, then moves to the kingdom scene at the player's
 * current castle. ATarget, vec_tiaozhuan, relic_trans and ArmyGroup are the state these steps
 * share.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideDramaAmendMgr : MonoBehaviour {



    /// <summary>
    /// Cleared in startGuideDrama when the sequence ends.
    /// </summary>
    public static bool Is_GuideDAing = false;
    string ResPath = "march/";
    string TemplargeModelGroup = "TemplargeModelGroup";
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake or after the object
    /// is destroyed.
    /// </summary>
    private static GuideDramaAmendMgr Inst;
    public static GuideDramaAmendMgr Instance
    {
        get
        {
            return Inst;
        }
    }
    /// <summary>
    /// Default target tile; Awake copies it into vec_tiaozhuan, and startGuideDrama later
    /// overwrites vec_tiaozhuan with the castle position.
    /// </summary>
    public static Vctor2 vec_tiaozhuan_pot = new Vctor2(256,49);    //第1个村寨坐标
    public Vctor2 vec_tiaozhuan;    //第1个村寨坐标
    public Vctor2 other_POS_a;   //第2个村寨坐标
    public Vctor2 other_POS_b;   //第3个村寨坐标
    public Vctor2 other_POS_c;   //第4个村寨坐标

    /// <summary>
    /// 引导进入野地时的初始化处理
    /// </summary>
    public static bool FirstEntry = true;


    Vector3 AstartPos_a;
    Vector3 AstartPos_b;
    Vector3 AstartPos_c;

    Vector3 BstartPos_a;
    Vector3 BstartPos_b;
    Vector3 BstartPos_c;

    Vector3 CstartPos_a;
    Vector3 CstartPos_b;
    Vector3 CstartPos_c;

    Vector3 DstartPos_a;
    Vector3 DstartPos_b;
    Vector3 DstartPos_c;

    Vector3 ATarget;
    Vector3 BTarget;
    Vector3 CTarget;
    Vector3 DTarget;

    /// <summary>
    /// Handed to RaiseMarchStartAttack in InitWildMapEnemy.
    /// </summary>
    public marchinfo minfo = new marchinfo();
    const int ArmyCount = 6;
    /// <summary>
    /// Distance, in the map's local x-z units, from the target to each of the six ringed army
    /// groups.
    /// </summary>
    const float Radius = 20f;

    void Awake()
    {
        Inst = this;
        vec_tiaozhuan = vec_tiaozhuan_pot;
        Transform MapRootPos = GuideMgr.Instance.RoadRoot_GuideDrama;     

        // The first half of relic_trans holds the anchors "Relic/0" to "Relic/300" in steps of 60,
        // and the second half holds each anchor's moveRoot child. For example, i = 2 gives
        // relic_trans[2] = Relic/120 and relic_trans[8] = its 120_moveRoot child. If an anchor is
        // not found, the child lookup on it throws.
        for (int i = 0, length = relic_trans.Length / 2; i < length; i++)
        {
            relic_trans[i] = MapRootPos.Find("Relic/" + i * 60);
            relic_trans[i + length] = relic_trans[i].Find(i * 60 + "_moveRoot");
        }

        // These three tiles, together with vec_tiaozhuan, are the four targets that CreatTargetPos
        // resolves.
        other_POS_a = new Vctor2(258,44);
        other_POS_b = new Vctor2(253,43);
        other_POS_c = new Vctor2(257,55);

        // Each of the four camps has a left, right and button anchor, and each anchor has a
        // moveRoot child. Creat_BigArmy moves the anchor and parents the army under its moveRoot.
        city_a_Left = MapRootPos.Find("AmentCity_a/left").transform;
        city_a_right = MapRootPos.Find("AmentCity_a/right").transform;
        city_a_button = MapRootPos.Find("AmentCity_a/button").transform;

        city_a_Left_moveRoot = MapRootPos.Find("AmentCity_a/left/Left_moveRoot").transform;
        city_a_right_moveRoot = MapRootPos.Find("AmentCity_a/right/right_moveRoot").transform;
        city_a_Button_moveRoot = MapRootPos.Find("AmentCity_a/button/Button_moveRoot").transform;

        city_b_Left = MapRootPos.Find("AmentCity_b/left").transform;
        city_b_right = MapRootPos.Find("AmentCity_b/right").transform;
        city_b_button = MapRootPos.Find("AmentCity_b/button").transform;

        city_b_Left_moveRoot = MapRootPos.Find("AmentCity_b/left/Left_moveRoot").transform;
        city_b_right_moveRoot = MapRootPos.Find("AmentCity_b/right/right_moveRoot").transform;
        city_b_Button_moveRoot = MapRootPos.Find("AmentCity_b/button/Button_moveRoot").transform;


        city_c_Left = MapRootPos.Find("AmentCity_c/left").transform;
        city_c_right = MapRootPos.Find("AmentCity_c/right").transform;
        city_c_button = MapRootPos.Find("AmentCity_c/button").transform;

        city_c_Left_moveRoot = MapRootPos.Find("AmentCity_c/left/Left_moveRoot").transform;
        city_c_right_moveRoot = MapRootPos.Find("AmentCity_c/right/right_moveRoot").transform;
        city_c_Button_moveRoot = MapRootPos.Find("AmentCity_c/button/Button_moveRoot").transform;

        city_d_Left = MapRootPos.Find("AmentCity_d/left").transform;
        city_d_right = MapRootPos.Find("AmentCity_d/right").transform;
        city_d_button = MapRootPos.Find("AmentCity_d/button").transform;

        city_d_Left_moveRoot = MapRootPos.Find("AmentCity_d/left/Left_moveRoot").transform;
        city_d_right_moveRoot = MapRootPos.Find("AmentCity_d/right/right_moveRoot").transform;
        city_d_Button_moveRoot = MapRootPos.Find("AmentCity_d/button/Button_moveRoot").transform;

        

        // Cleanup runs only through this event. OnDestroy detaches the handler so the static event
        // no longer calls a destroyed instance.
        EventSysteam.RemoveALL += RemoveALLFuncl;
    }

    public void OnDestroy()
    {
        Inst = null;
        EventSysteam.RemoveALL -= RemoveALLFuncl;
		Inst = null;
    }

    public bool DADesEFF = false;
    /// <summary>
    /// Destroys every spawned army and fire effect. It clears both collections so that a second
    /// RemoveALL does not destroy them again, then leaves the sequence.
    /// </summary>
    private void RemoveALLFuncl()
    {
        DADesEFF = true;
        for (int i = 0; i < ArmyGroup.Count; i++)
        {
            Destroy(ArmyGroup[i]);
        }

        foreach (var item in FireEffGroup)
        {            
                Destroy(item.Value);           
        }
        ArmyGroup.Clear();
        FireEffGroup.Clear();
        startGuideDrama();
    }

    /// <summary>
    /// Stops the loop started in InitWildMapEnemy. If there is no current castle info, no scene
    /// change happens and vec_tiaozhuan keeps its old value.
    /// </summary>
    private void startGuideDrama()
    {
        GameMgr.Instance.mAudioMgr.StopEffectSound("attackm");
        Is_GuideDAing = false;
        UserCastleInfo castleinfo = DataMgr.Instance.GetCurCastleInfo();
        if (castleinfo != null)
        {
            vec_tiaozhuan = new Vctor2(castleinfo.PosX, castleinfo.PosY);
            SceneMgr.Instance.Change_Scene(Scene_Type.Scene_KingDom, vec_tiaozhuan);
        }
    }

    /// <summary>
    /// Rebuilt from scratch by CreateRelicMUInfo or CreatMUInfo; both clear it first, so repeated
    /// calls do not accumulate entries.
    /// </summary>
    public System.Collections.Generic.List<Army_Info> marchMgrAlist= new System.Collections.Generic.List<Army_Info>();
    public List<GameObject> ArmyGroup = new List<GameObject>();

    public Transform[] relic_trans = new Transform[12];

    /// <summary>
    /// InitRelic builds the relic at this tile, while the army ring is centred on vec_tiaozhuan.
    /// </summary>
    public int targetPositionx;    //目标村寨
    public int targetPositiony;    //目标村寨

    /// <summary>
    /// Static and created only once, so every call schedules the same delegate.
    /// </summary>
    private static TimerUtil.TimeoutDelegate vo;

    //内存中引导的野城的敌人
    public void InitWildMapEnemy()
    {
         UIMgr.Instance.SetUIEventSystem(EventCamera.MostFrontUICamera);
         UIMgr.Instance.Offset(EUIPage.UI_MainMenu);
         UIMgr.Instance.Close(EUIPage.UI_Kingdom);

        // Order matters here: CreateRelicTargetPos must run before Start_CreateRelicArmy, because
        // CreateBigArmy reads ATarget when it aims each group.
        InitRelic(targetPositionx, targetPositiony);
        FirstEntry = false;
        //这里开始创建圆圈状目标点位置和部队信息目标选择
        CreateRelicTargetPos();
        CreateRelicMUInfo();
        Start_CreateRelicArmy();
        Log.W("devuser InitWildMapEnemy");
        EventSysteam.RaiseMarchStartAttack(minfo);
        // Starts the camera sweep, which raises RemoveALL about 8.5 s after this call (2.5 s delay
        // plus 6 s) and so ends the sequence.
        KindomSceneMgr.Instance.m_CameraDrag.gameObject.GetComponent<GuideDACamove>().Inst();
        GameMgr.Instance.mAudioMgr.PlayEffectSound("attackm", true, 0.2f);      //播放声效
        // After 1.2 s, the camera is switched to its far guide distance.
        float timedelay = 1.2f;
        if(vo == null)
        {
            vo = delegate ()
            {
                KindomSceneMgr.Instance.m_CameraDrag.Set_Guide_distance_DA_far();
            };
        }
        TimerUtil.SetCountdown(timedelay, vo);
        
               
     
        
    }
    //野城地图 野城生成
    private void InitRelic(int cityPosX,int cityPosY)
    {
        Vctor2 v2 = new Vctor2(cityPosX, cityPosY);       
            // A level-20 relic point; its grid coordinates come from the target fields, not from
            // the parameters.
            PointInfo p_info = new PointInfo();
            p_info.Ptype = PointType.type_Relic;
            p_info.grid_name = string.Empty;
            p_info.GridX = targetPositionx;
            p_info.GridY = targetPositiony;
            p_info.grid_level = 20;            
            CreateRelicBuild(cityPosX, cityPosY, p_info);

    }

    private void CreateRelicBuild(int x, int y, PointInfo pInfo)
    {
        Vctor2 v2 = new Vctor2(x, y);
        // Nothing is created if the land tile is not loaded; there is no error.
        if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(v2))
        {
            KindomSceneMgr.Instance.CreateGuideDramaRelic(x, y, pInfo);
        }
    }

    //城主府地图敌人UI
    private void InitEnemy(int cityPosX, int cityPosY)
    {
        // Same pattern as InitRelic, but for a tribe castle, and it routes to the sprite setter
        // instead of a 3D build.
        Vctor2 v2 = new Vctor2(cityPosX,cityPosY);
        PointInfo p_info = new PointInfo();
        p_info.Ptype = PointType.type_tribecastle;
        p_info.grid_name = string.Empty;
        p_info.GridX = targetPositionx;
        p_info.GridY = targetPositiony;
        p_info.grid_level = 20;
        Set_Kingdom_Castle(cityPosX, cityPosY, p_info);
    }

  

    private void Set_Kingdom_Castle(int _landx, int _landy, PointInfo _info)
    {
        Vctor2 v2 = new Vctor2(_landx, _landy);
        if (KindomSceneMgr.Instance.LandMgr_Dic_ContainKey(v2))
        {
            Set_Build_Pic(KindomSceneMgr.Instance.m_Kland_Dic[v2], _info, _info.grid_level, string.Empty, 0);
        }
    }

    private void Set_Build_Pic(KLandMgr _kLand, PointInfo _info, int _Newlevel,string _tag_SpriteName,uint _Army_id)
    {
        Vctor2 v2 = new Vctor2(_info.GridX, _info.GridY);
        // Always uses the fixed sprite "City_3", whatever the point's level.
        string pic_name = "City_3";
        UIKingdomSpriteMgr Mgr = new UIKingdomSpriteMgr(_kLand.gameObject, pic_name,_tag_SpriteName, v2, _Army_id, _info);
        if (Mgr != null)
        {
            UIMgr.Instance.Set_build_sprite(Mgr);
        }
    }
    /// <summary>
    /// 创建引导时的大型获取兵
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="m_Parent"></param>
    public void Creat_BigArmy(Vector3 startPos, Transform POS, Transform m_Parent, int direction, Vector3 Target)
    {
        GameObject TMG = null;
        // Loads the prefab from "march/TemplargeModelGroup". The anchor goes to the start tile's
        // x-z at height 151, and the moveRoot is zeroed so the army sits exactly on the anchor.
        TMG = Instantiate(Resources.Load(ResPath + TemplargeModelGroup)) as GameObject;
        POS.localPosition = new Vector3(startPos.x, 151, startPos.z);
        m_Parent.localPosition = Vector3.zero;
        TMG.transform.parent = m_Parent;
        TMG.transform.localPosition = Vector3.zero;
        TMG.transform.localScale = Vector3.one;
        TMG.transform.localRotation = new Quaternion();
        TMG.GetComponent<TemplargeModelGroup>().AttackTarget = Target;
        ArmyGroup.Add(TMG);
    }

    private void CreateRelicTargetPos()
    {
        // World position of the target tile; every ring army attacks this point.
        ATarget = KindomSceneMgr.Instance.GetLandPositionByXY(vec_tiaozhuan.x, vec_tiaozhuan.y);
    }
    private void CreateRelicMUInfo()
    {
        // A single entry: AID 1041, count 1.
        marchMgrAlist.Clear();
        Army_Info aInfo = new Army_Info();
        aInfo.AID = 1041;
        aInfo.ACount = 1;
        marchMgrAlist.Add(aInfo);
    }
    private void Start_CreateRelicArmy()
    {
        // Builds six unit directions 60 degrees apart: (±1.732, ±1) normalised, with 1.732 being
        // about √3, gives the four diagonals at 30 degrees, plus (0, ±1). Example: a target at x =
        // 100, z = 200 puts slot 0 at (117.32, 190) and slot 2 at (100, 220).
        Vector3 Rbasepos = KindomSceneMgr.Instance.GetLandPositionByXY(vec_tiaozhuan.x, vec_tiaozhuan.y);
        Vector2 basepos = new Vector2(Rbasepos.x, Rbasepos.z);
        Vector2 dir;
        Vector2[] relicMPos = new Vector2[6];

        //左上角
        dir = (new Vector2(1.732f, -1)).normalized;
        relicMPos[0] = basepos + dir * Radius;
        //右上角
        dir = (new Vector2(1.732f, 1)).normalized;
        relicMPos[1] = basepos + dir * Radius;
        //右
        dir = (new Vector2(0, 1)).normalized;
        relicMPos[2] = basepos + dir * Radius;
        //右下
        dir = (new Vector2(-1.732f, 1)).normalized;
        relicMPos[3] = basepos + dir * Radius;
        //左下
        dir = (new Vector2(-1.732f, -1)).normalized;
        relicMPos[4] = basepos + dir * Radius;
        //左
        dir = (new Vector2(0, -1)).normalized;
        relicMPos[5] = basepos + dir * Radius;

        // Yaw in degrees for each slot's moveRoot; the index matches relicMPos.
        float[] dirdovalue = { -60, -120, 180, 120, 60, 0 };
        int length = relicMPos.Length;
        for (int i = 0; i < length; i++)
        {
            // The anchor takes the ring point at height 151, and its moveRoot takes the slot's yaw
            // before the army is parented under it.
            relic_trans[i].localPosition = new Vector3(relicMPos[i].x, 151, relicMPos[i].y);
            relic_trans[i + length].localRotation = Quaternion.Euler(0, dirdovalue[i], 0);
            CreateBigArmy(relic_trans[i + length]);
        }
    }
    /// <summary>
    /// Like Creat_BigArmy, but it leaves the anchor where it is and always aims at ATarget.
    /// </summary>
    public void CreateBigArmy(Transform m_Parent)
    {
        GameObject TMG = null;
        TMG = Instantiate(Resources.Load(ResPath + TemplargeModelGroup)) as GameObject;
        m_Parent.localPosition = Vector3.zero;
        TMG.transform.parent = m_Parent;
        TMG.transform.localPosition = Vector3.zero;
        TMG.transform.localScale = Vector3.one;
        TMG.transform.localRotation = new Quaternion();
        TMG.GetComponent<TemplargeModelGroup>().AttackTarget = ATarget;
        ArmyGroup.Add(TMG);
    }


    private void CreatTargetPos()
    {

        // Resolves four target tiles and three start tiles around each. A's start tiles are offset
        // by 2 tiles and the others' by 1. For example, (256,49) gives A start tiles (256,47),
        // (254,50) and (258,50).
        ATarget = KindomSceneMgr.Instance.GetLandPositionByXY(vec_tiaozhuan.x, vec_tiaozhuan.y);
        BTarget = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_a.x, other_POS_a.y);        
        CTarget = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_b.x, other_POS_b.y);
        DTarget = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_c.x, other_POS_c.y);

        AstartPos_a = KindomSceneMgr.Instance.GetLandPositionByXY(vec_tiaozhuan.x, vec_tiaozhuan.y - 2);
        AstartPos_b = KindomSceneMgr.Instance.GetLandPositionByXY(vec_tiaozhuan.x - 2, vec_tiaozhuan.y + 1);
        AstartPos_c = KindomSceneMgr.Instance.GetLandPositionByXY(vec_tiaozhuan.x + 2, vec_tiaozhuan.y + 1);

        BstartPos_a = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_a.x, other_POS_a.y - 1);
        BstartPos_b = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_a.x - 1, other_POS_a.y + 1);
        BstartPos_c = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_a.x + 1, other_POS_a.y + 1);

        CstartPos_a = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_b.x, other_POS_b.y - 1);
        CstartPos_b = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_b.x - 1, other_POS_b.y + 1);
        CstartPos_c = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_b.x + 1, other_POS_b.y + 1);

        DstartPos_a = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_c.x, other_POS_c.y - 1);
        DstartPos_b = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_c.x - 1, other_POS_c.y + 1);
        DstartPos_c = KindomSceneMgr.Instance.GetLandPositionByXY(other_POS_c.x + 1, other_POS_c.y + 1);
    }
    /// <summary>
    /// 创建 引导时的12个兵的组合
    /// </summary>
    private void Start_CreatAll()
    {
        //左下
        Creat_BigArmy(AstartPos_b, city_a_Left, city_a_Left_moveRoot, 1, ATarget);

        //右下
        Creat_BigArmy(AstartPos_c, city_a_right, city_a_right_moveRoot, 2, ATarget);

        //右
        Creat_BigArmy(AstartPos_a, city_a_button, city_a_Button_moveRoot, 3, ATarget);

        //右下
        Creat_BigArmy(BstartPos_c, city_b_right, city_b_right_moveRoot, 2, BTarget);

        //右
        Creat_BigArmy(BstartPos_a, city_b_button, city_b_Button_moveRoot, 3, BTarget);

        //右下
        Creat_BigArmy(CstartPos_c, city_c_right, city_c_right_moveRoot, 2, CTarget);

        //右
        Creat_BigArmy(CstartPos_a, city_c_button, city_c_Button_moveRoot, 3, CTarget);

        //左下
        Creat_BigArmy(DstartPos_b, city_d_Left, city_d_Left_moveRoot, 1, DTarget);

        //右下
        Creat_BigArmy(DstartPos_c, city_d_right, city_d_right_moveRoot, 2, DTarget);

        //右
        Creat_BigArmy(DstartPos_a, city_d_button, city_d_Button_moveRoot, 3, DTarget);
    }

    private void CreatMUInfo()
    {
        // Two entries, AID 1011 and AID 1041, each with count 1.
        marchMgrAlist.Clear();
        Army_Info aInfo = new Army_Info();
        aInfo.AID = 1011;
        aInfo.ACount = 1;
        Army_Info aInfo1 = new Army_Info();
        aInfo1.AID = 1041;
        aInfo1.ACount = 1;
        marchMgrAlist.Add(aInfo);
        marchMgrAlist.Add(aInfo1);
    }

    public void OpenMask()
    {      
        // Shows the root and the mask without touching the bar tweens, so they keep whatever state
        // they were in.
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
        GuideMgr.Instance.GuiideMask.SetActive(true);
    }

    public void ShowMask()
    {
        // FindChild returns null if a bar is missing, and the GetComponent call after it then
        // throws.
        Transform bgTop = GuideMgr.Instance.GuiideMask.transform.FindChild("bg1");
        Transform bgBottom = GuideMgr.Instance.GuiideMask.transform.FindChild("bg2");
        var topTren = bgTop.GetComponent<TweenPosition>();
        var BottomTren = bgBottom.GetComponent<TweenPosition>();
        // Freezes the top and bottom bars in place while the mask is shown.
        topTren.SetSafeEnable(false);
        BottomTren.SetSafeEnable(false);
        GuideMgr.Instance.GuideRoot.gameObject.SetActive(true);
        GuideMgr.Instance.GuiideMask.SetActive(true);       
    }
    public void CloseMask()
    {
        // GuideDACamove calls this 8 s after its sweep begins.
        Transform bgTop = GuideMgr.Instance.GuiideMask.transform.FindChild("bg1");
        Transform bgBottom = GuideMgr.Instance.GuiideMask.transform.FindChild("bg2");
        var topTren = bgTop.GetComponent<TweenPosition>();
        var BottomTren = bgBottom.GetComponent<TweenPosition>();
        topTren.SetSafeEnable(true);
        BottomTren.SetSafeEnable(true);
        // Rewinds both tweens so the next time the mask is shown the bars start from their first
        // pose. GuideRoot is left active.
        topTren.ResetToBeginning();
        BottomTren.ResetToBeginning();
        GuideMgr.Instance.GuiideMask.SetActive(false);
    }


    public Transform city_a_Left;    //对应为camp1 
    public Transform city_a_right;   //对应为camp2
    public Transform city_a_button;  //对应为camp3 

    public Transform city_a_Left_moveRoot;    //对应为camp1 的child
    public Transform city_a_right_moveRoot;   //对应为camp2 的child
    public Transform city_a_Button_moveRoot;  //对应为camp3 的child

    public Transform city_b_Left;
    public Transform city_b_right;
    public Transform city_b_button;

    public Transform city_b_Left_moveRoot;
    public Transform city_b_right_moveRoot;
    public Transform city_b_Button_moveRoot;

    public Transform city_c_Left;
    public Transform city_c_right;
    public Transform city_c_button;

    public Transform city_c_Left_moveRoot;
    public Transform city_c_right_moveRoot;
    public Transform city_c_Button_moveRoot;

    public Transform city_d_Left;
    public Transform city_d_right;
    public Transform city_d_button;

    public Transform city_d_Left_moveRoot;
    public Transform city_d_right_moveRoot;
    public Transform city_d_Button_moveRoot;

    /// <summary>
    /// Keyed by world position; emptied, with each effect destroyed, in RemoveALLFuncl.
    /// </summary>
    public Dictionary<Vector3, GameObject> FireEffGroup = new Dictionary<Vector3, GameObject>();

    //重置
    public void restart()
    {
        // Does nothing unless GuideDramaMgr reports a drama in progress. Otherwise it closes the
        // mask and guide UI, hides the root and clears that flag.
        if (GuideDramaMgr.IsGuideDramaing == true)
        {
            CloseMask();
            GuideMgr.Instance.CloseGuideUI();
            GuideMgr.Instance.GuideRoot.gameObject.SetActive(false);
            GuideDramaMgr.ChangeIsGuideDramaing(false);
        }
    }
}
