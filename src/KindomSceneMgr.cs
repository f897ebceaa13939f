using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using proto.new_message;

public class KindomSceneMgr : MonoBehaviour
{
    /// <summary>
    /// 为多了显示特效，地块Y轴需要抬高的高度。
    /// </summary>
    public const float land_offset = 150f;

    #region 单例
    private static KindomSceneMgr m_Instance;
    public static KindomSceneMgr Instance
    {
        get
        {
            return m_Instance;
        }
    }
    #endregion

    /// <summary>
    /// 当前场景初始化的标志位
    /// </summary>
    public bool Scene_AlReady = false;
    private readonly string lightMap1 = "LightmapFar-0";
    private readonly string lightMap2 = "LightmapFar-1";

    private bool isLoading = false;
    public bool KingdomCamera_Following = false;
    public bool KingdomAssetsLoadDone = false;
    private bool isEnterKingdomScene = false;

    private GameObject mKingdomCamera;
    public CameraDrag m_CameraDrag;
    private TweenPosition KingdomCamera_TP;
    public bool isCamerashutdown;

    #region 资源加载

    #region 预制模型加载字符串
    #region 模型字符串

    //=======王国地形页========
    string AssetName1 = "cont01";//王国地形页1

    string AssetName2 = "land0"; //王国区域mesh1
    string AssetName3 = "Monster_Root";//王国野怪1
    string AssetName4 = "walkroad1"; //王国行军路线1
    string AssetName11 = "buffroad"; //法术建筑连线1

    string AssetName5 = "LianMengChengBao_01";//联盟城堡1

    string AssetName6 = "cont02";//王国地形页2

    string AssetName7 = "land1"; //王国区域mesh2

    string CardsItem1 = "CardsItem"; //UI上的卡牌2D UI界面UI/CardsItem

    public string AssetName9 { get { return "Card_Dissolve_new"; } }
    public string AssetName10 { get { return "Card_Selected"; } }
    public string AssetName12 { get { return "FX_UI026"; } }
    public string AssetName13 { get { return "FX_UI025"; } }
    public string AssetName14 { get { return "FX_UpLvUI"; } }

    public string AssetName15 { get { return "landGreen"; } }
    public string AssetName16 { get { return "landRed"; } }
    public string AssetName17 { get { return "ShengWuBuild"; } }
    public string AssetName18 { get { return "FengYinJiTan1"; } }
    public string AssetName19 { get { return "ZhiXuZhiTa1"; } }
    public string AssetName20 { get { return "WangGuoShengDi2"; } }

    #endregion
    #region 模型变量
    //=======王国地形页========
    public GameObject mKingdom01;//王国地形页1

    public GameObject mKingdom02;//王国地形页2

    public GameObject mMeshLand;//王国区域mesh1

    public GameObject mMeshLand1;//王国区域mesh2

    public Transform mMeshLandGreen;	//可以行军的地格
    public Transform mMeshLandRed;		//不可行军的地格

    GameObject mTree_Monster_Boot;//王国野怪1
    GameObject m_Alliance_Root; //联盟城堡1

    GameObject m_Relic_Build;       //遗迹模型
    public GameObject m_SealAltar;      //封印祭坛模型（1级）
    public GameObject m_OrdTower;       //秩序之塔模型（2级）
    public GameObject m_HolyPlace;      //王国圣地模型（3级）

    public GameObject mroadpath;//王国行军路线1

    GameObject mbuffpath;  //法术建筑连线1

    public GameObject mCardsItem; //UI上的卡牌2D WWW界面CardsItem

    int loadCont = 0;

    /**王国光效加载的特效列表*/
    public Dictionary<string, GameObject> mUI_effect = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> mScene_effect = new Dictionary<string, GameObject>();

    public Transform m_EffectRoot; //加载的场景特效放置在这里
    private Transform m_EffectLand; //地块光特效放置在这里。

    GameObject landRoot;
    public GameObject areaRoot;
    GameObject roadRoot;
    GameObject treeRoot;

    private Material tm;
    private GameObject LandLightObj;
    #endregion
    #endregion
    #region 对象缓存
    public Transform LandRoot
    {
        get
        {
            if (landRoot == null)
            {
                landRoot = GameObject.Find("LandRoot");
            }
            return landRoot.transform;
        }
    }
    public Transform AreaRoot
    {
        get
        {
            if (areaRoot == null)
            {
                areaRoot = GameObject.Find("AreaRoot");
            }
            return areaRoot.transform;
        }
    }
    public Transform TreeRoot
    {
        get
        {
            if (treeRoot == null)
            {
                treeRoot = GameObject.Find("TreeRoot");
            }
            return treeRoot.transform;
        }
    }

    public Transform RoadRoot
    {
        get
        {
            if (roadRoot == null)
            {
                roadRoot = GameObject.Find("RoadRoot");
            }
            return roadRoot.transform;
        }
    }
    #endregion

    public Camera KingdomCamera
    {
        get
        {
            return mKingdomCamera.GetComponent<Camera>();
        }
    }
    /// <summary>
    /// 王国光照图
    /// </summary>
    public LightmapData[] KingdomLightMap = new LightmapData[1];

    #region 自定义参数
    public float m_CameraInitPositionX = -1;
    public float m_cameraInitPositionZ = -1;

    public List<Transform> mLiuBianXing = new List<Transform>();

    /// <summary>
    /// 表示某个区域，32*32的地块，和这个区域的类型。Value类型为region_type
    /// </summary>
    public Dictionary<Vctor2, int> m_contType = new Dictionary<Vctor2, int>();


    /// <summary>
    /// 用来存放所有的区域1的信息
    /// </summary>
    private Dictionary<Vctor2, contMapInfo> m_ContGameObject01 = new Dictionary<Vctor2, contMapInfo>();
    /// <summary>
    /// 用来存放所有的区域2的信息
    /// </summary>
    private Dictionary<Vctor2, contMapInfo> m_ContGameObject02 = new Dictionary<Vctor2, contMapInfo>();


    /// <summary>
    /// 存放地格中的信息的物体
    /// </summary>
    public Dictionary<Vctor2, KLandMgr> m_Kland_Dic = new Dictionary<Vctor2, KLandMgr>();


    /// <summary>
    /// key为行军ID，Value行军队列信息
    /// </summary>
    public Dictionary<uint, walkInfo> RoadArmyInfo_GO = new Dictionary<uint, walkInfo>();
    public Dictionary<uint, walkInfo> RoadArmyInfo_Back = new Dictionary<uint, walkInfo>();

    /// <summary>
    /// 特效调整
    /// </summary>
    private Vctor2 m_Vec_TiaoZhuang = new Vctor2(50, 50);

    #region 大地图的连线

    public bool Show_Magic_Buff = false; //是否打开了buff显示状态

    /// <summary>
    /// 存放法术路径
    /// </summary>
    public List<GameObject> m_Magic_path_show;
    /// <summary>
    /// 显示中有buff的城堡
    /// </summary>
    public Dictionary<Vctor2, uint> m_Magic_buff_show;


    #endregion

    /// <summary>
    /// 跳转到的目标点
    /// </summary>
    public Vctor2 m_GoToTar_Vec = new Vctor2(0, 0);
    /// <summary>
    /// 需要跟着的行军队列的ID
    /// </summary>
    public uint m_Need_Follow_Army_Id = 0;

    private int targetPositionx;
    private int targetPositiony;

    #region 城堡迁移相关

    /// <summary>
    /// 迁城状态。0没有迁城，1城堡迁移，2领地迁移,3王都迁移。
    /// 4联盟令牌迁移,5领土迁移,6元素混沌迁移,7虚空令牌迁移
    /// </summary>
    public int Move_Castle_Model = 0;

    public bool can_move_castle = true;

    /// <summary>
    /// 是否选中了联盟大本服的迁城服
    /// </summary>
    public int m_State_Move_Mass = 0;

    /// <summary>
    /// 需要迁移地块的字典
    /// </summary>
    public Dictionary<Vctor2, int> m_Move_Land_Dic = new Dictionary<Vctor2, int>();

    /// <summary>
    /// 迁城联盟模型
    /// </summary>
    private GameObject m_Alliance_Castel_Model;

    /// <summary>
    /// 大本选中的跳转目标
    /// </summary>
    public int m_Mass_Need_Target = 0;

    #endregion

    #endregion

    #endregion

    #region 系统参数

    private float zoom = 1f;

    public static float RawSensitivity = 4.2f;

    #endregion

    void Awake()
    {
        isLoading = true;
        m_Instance = this;
    }

    public void OnDestroy()
    {
        EventMgr.Instance.RemoveEventListener<int>(750, OnConfigFileLoadDone);
        m_Instance = null;
    }

    #region 王国刷新动态更新

    void Start()
    {
        m_EffectRoot = GameObject.Find("EffectRoot").transform;
        mKingdomCamera = GameObject.Find("KingdomCamera");
        m_CameraDrag = mKingdomCamera.GetComponent<CameraDrag>();
        KingdomCamera_TP = KingdomCamera.GetComponent<TweenPosition>();
        Close_KingDom_Scene();
        LoadUIEffect();
        EventMgr.Instance.AddEventListener<int>(750, OnConfigFileLoadDone);
    }

    private void OnConfigFileLoadDone(CoreEvent<int> e)
    {
        if (AssetsMgr.firstRun)
        {
            LoadKingdomAssets();
        }
        else
        {
            UIMgr.Instance.SetLodingPlayStart(lodingState.KingdomLoadDone);
        }
        LoadCardsItems();
        return;
    }

    public void Open_KingDom_Scene()
    {
        KingdomCamera.enabled = true;
        m_CameraDrag.enabled = true;
    }

    public void Close_KingDom_Scene()
    {
        KingdomCamera.enabled = false;
        m_CameraDrag.enabled = false;
    }

    /// <summary>
    /// 切换材质球时代码是不含shader关键字，所以要判断是Mobile还是 Texture  http://forum.unity3d.com/threads/enable-vertex-lighting-on-diffuse-bumped-shader-for-android.111454/
    /// </summary>
    /// <param name="g"></param>
    void LoadTMShader(GameObject g)
    {
#if UNITY_IPHONE
        return;
#else
        LoadShader<MeshRenderer>(g);
#endif
    }

    public void LoadShader<T>(GameObject go) where T:Renderer
    {
    }


    void LoadMat(Renderer render)
    {
        Material[] materials = render.materials;
        foreach (Material mate in materials)
        {
            Shader shader = mate.shader;
            if (shader)
            {
                mate.shader = Shader.Find(shader.name);
            }
        }
    }


    void LoadTextureShader(GameObject g)
    {
#if UNITY_IPHONE
        return;
#endif
    }


    #endregion

    #region 预制模型加载
    /// <summary>
    /// 加载王国所需的图片，预制，模型
    /// </summary>
    public void LoadKingdomAssets()
    {
        Log.DTag("logic", "开始下载王国地图所需资源");

        Load_Scene_Effect();
        AssetsMgr.Instance.GetAsset(onLoadLightMapRes, "kingdomlightmap.ab", lightMap1);
    }

    public void LoadCardsItems()
    {
        AssetsMgr.Instance.GetAsset(onLoadCardsItem, "ui.ab", CardsItem1);
    }

    public void LoadUIEffect()
    {
        AssetsMgr.Instance.GetAsset(onLoadUIEffect, "kingdomprefabs.ab", AssetName9, AssetName10, AssetName12, AssetName13, AssetName14);
    }

    void onLoadUIEffect(List<GameObject> gos)
    {
        mUI_effect.Add(AssetName9, gos[0]);
        gos[0].SetSafeActive_Parent(false, m_EffectRoot);
        mUI_effect.Add(AssetName10, gos[1]);
        gos[1].transform.FindChild("up").SetMaterialRenderQueue(4500);
        gos[1].SetSafeActive_Parent(false, m_EffectRoot);
        mUI_effect.Add(AssetName12, gos[2]);
        gos[2].transform.SetMaterialRenderQueue(4500);
        gos[2].SetSafeActive_Parent(false, m_EffectRoot);
        mUI_effect.Add(AssetName13, gos[3]);
        gos[3].transform.SetMaterialRenderQueue(4500);
        gos[3].SetSafeActive_Parent(false, m_EffectRoot);
        mUI_effect.Add(AssetName14, gos[4]);
        gos[4].transform.SetMaterialRenderQueue(4500);
        gos[4].SetSafeActive_Parent(false, m_EffectRoot);
    }

    protected void onLoadkingdomRes(List<GameObject> gos)
    {
        if (gos.Count < 4)
        {
            Log.ETag("logic", "onLoadkingdomRes Error");
            return;
        }
        mKingdom01 = gos[0];
        LoadTMShader(mKingdom01);
        mKingdom01.transform.FindChild("ShowParent/Mountain").gameObject.AddComponent<combineMesh>().Init(land_offset);
        mKingdom01.transform.FindChild("ShowParent/Tree").gameObject.AddComponent<combineTree>();
        mKingdom01.SetSafeActive_Parent(false, m_EffectRoot);
        mMeshLand = gos[1];
        mMeshLand.SetSafeActive_Parent(false, m_EffectRoot);
        mTree_Monster_Boot = gos[2];
        mTree_Monster_Boot.SetSafeActive_Parent(false, m_EffectRoot);
        mTree_Monster_Boot.AddComponent<Sprites_alatls>().Init();
        mroadpath = gos[3];
        mroadpath.SetSafeActive_Parent(false, m_EffectRoot);
        m_Alliance_Root = gos[4];
        m_Alliance_Root.SetSafeActive_Parent(false, m_EffectRoot);
        mKingdom02 = gos[5];
        LoadTMShader(mKingdom02);
        mKingdom02.transform.FindChild("ShowParent/Mountain").gameObject.AddComponent<combineMesh>().Init(land_offset);
        mKingdom02.transform.FindChild("ShowParent/Tree").gameObject.AddComponent<combineTree>();
        mKingdom02.SetSafeActive_Parent(false, m_EffectRoot);
        mMeshLand1 = gos[6];
        mMeshLand1.SetSafeActive_Parent(false, m_EffectRoot);
        mbuffpath = gos[7];
        mbuffpath.SetSafeActive_Parent(false, m_EffectRoot);

        mMeshLandGreen = gos[8].transform;
        gos[8].SetSafeActive_Parent(false, m_EffectRoot);
        mMeshLandRed = gos[9].transform;
        gos[9].SetSafeActive_Parent(false, m_EffectRoot);

        m_Relic_Build = gos[10];
        m_Relic_Build.SetSafeActive_Parent(false, m_EffectRoot);
        m_SealAltar = gos[11];
        m_SealAltar.SetSafeActive_Parent(false, m_EffectRoot);
        m_OrdTower = gos[12];
        m_OrdTower.SetSafeActive_Parent(false, m_EffectRoot);
        m_HolyPlace = gos[13];
        m_HolyPlace.SetSafeActive_Parent(false, m_EffectRoot);

        InitKingDomView();
    }

    void onLoadLightMapRes(List<Texture2D> gos)
    {
        if (gos.Count < 1)
        {
            return;
        }
        for (int i = 0; i < gos.Count; i++)
        {
            var _LightmapData = new LightmapData();
            _LightmapData.lightmapFar = gos[i];
            KingdomLightMap[i] = _LightmapData;
        }
        Log.DTag("assets", "王国灯光Litmap加载成功,计数:{0}", loadCont);
        ScenseIsReady();
    }

    void onLoadCardsItem(List<GameObject> gos)
    {
        if (gos.Count < 1)
        {
            return;
        }
        mCardsItem = gos[0];
        mCardsItem.SetSafeActive_Parent(false, m_EffectRoot);
    }

    /// <summary>
    /// 加载王国所需的特效
    /// </summary>
    public void Load_Scene_Effect()
    {
        Log.DTag("assets", "加载王国中所需的特效");
        Dictionary<string, Dictionary<string, string>> tables = ConfigMgr.Instance.getTable("magic_skill");
        int j = 18;
        string[] effect_name = new string[j + tables.Count];
        effect_name[0] = "ShiFaQuYuY";
        effect_name[1] = "FX_Debuff";
        effect_name[2] = "FX_GainBuff";
        effect_name[3] = "FX_Burning";
        effect_name[4] = "FX_City_Smoke";
        effect_name[5] = "FX_LMBurning";
        effect_name[6] = "FX_LMSmoking";
        effect_name[7] = "FX_wordmapBorder_L";
        effect_name[8] = "Fx_wordmapBorder_B0";
        effect_name[9] = "Fx_wordmapBorder_B1";
        effect_name[10] = "FX_HePingBuff";
        effect_name[11] = "Effect_LairCreate";
        effect_name[12] = "BuildEffect_ManzhuCreate";
        effect_name[13] = "Magic_Effect_FireDragon_0";
        effect_name[14] = "Magic_Effect_IceDragon_0";
        effect_name[15] = "FX_JDBreak";
        effect_name[16] = "Magic_Effect_10017_2";
        effect_name[17] = "Magic_Effect_10022_2";

        foreach (string key in tables.Keys)
        {
            effect_name[j] = ConfigMgr.Instance.getValue(key, "buffcom", "buff_effect", true);
            j++;
        }
        AssetsMgr.Instance.GetAsset(m_SceneEffect, "kingdomprefabs.ab", effect_name);
    }

    void m_SceneEffect(List<GameObject> gos)
    {
        if (gos.Count == 0)
        {
            Log.ETag("logic", "资源加载错误");
            return;
        }
        for (int i = 0; i < gos.Count; i++)
        {
            gos[i].tag = "Effect";
            if (!mScene_effect.ContainsKey(gos[i].name))
            {
                mScene_effect.Add(gos[i].name, gos[i]);
            }
            if (i <= 14)//法术区域光效的
            {
                gos[i].transform.SetMaterialRenderQueue(4500);
            }
            else //其他光效的
            {
                gos[i].transform.FindChild("bottom").SetMaterialRenderQueue(3000);
                gos[i].transform.FindChild("top").SetMaterialRenderQueue(4500);
            }
            gos[i].SetSafeActive_Parent(false, m_EffectRoot);
        }
        Log.DTag("logic", "王国特效加载完毕,计数:{0}", loadCont);
        ScenseIsReady();
        AssetsMgr.Instance.GetAsset(onLoadkingdomRes, "kingdomprefabs.ab",
            AssetName1,AssetName2,AssetName3,AssetName4,AssetName5,AssetName6,AssetName7,AssetName11,
            AssetName15,AssetName16,AssetName17,AssetName18,AssetName19,AssetName20);
    }

    #endregion

    void ScenseIsReady()
    {
        loadCont++;
        if (loadCont == 3)
        {
            PlayerPrefs.SetString("GameVersion", VersionMgr.VERSION);

            isLoading = false;
            KingdomAssetsLoadDone = true;
            UIMgr.Instance.SetLodingPlayStart(lodingState.KingdomLoadDone);
            loadCont = 0;
            if (isEnterKingdomScene)
            {
                EnterKindomScene();
            }
            else
            {
                EventMgr.Instance.DispatchEvent<int>(new CoreEvent<int>(700, 1));
            }
        }
    }

    public void InitKingDomView()
    {
        m_CameraDrag.ChangeCameraDrag();
        Init_ContGameObject();
        InitLand(m_Vec_TiaoZhuang);
        GetLandLightPrefab();
        Scene_AlReady = true;
        if (isLoading)
        {
            Log.DTag("assets", "王国所需的模型预制加载成功,计数:{0}", loadCont);
            ScenseIsReady();
        }
    }

    /// <summary>
    /// 进入前初始化场景蓝管
    /// </summary>
    private void Init_ContGameObject()
    {
        Log.DTag("logic", "初始化王国地块");

        if (m_ContGameObject01.Count > 0)
        {
            Log.ETag("kingdom", "m_ContGameObject01初始化个数竟然不为0");
            m_ContGameObject01.Clear();
        }
        if (m_ContGameObject02.Count > 0)
        {
            Log.ETag("kingdom", "m_ContGameObject02初始化个数竟然不为0");
            m_ContGameObject02.Clear();
        }
        for (int i = -7; i < -4; i++)
        {
            for (int j = -7; j < -4; j++)
            {
                contMapInfo _contMapInfo = new contMapInfo();
                _contMapInfo.contMap = (GameObject)GameObject.Instantiate(mKingdom01, transform.position, transform.rotation);
                if (_contMapInfo.contMap != null)
                {
                    _contMapInfo.m_ShowParent = _contMapInfo.contMap.transform.FindChild("ShowParent").gameObject;
                    _contMapInfo.isUsed = false;
                    m_ContGameObject01.Add(new Vctor2(i, j), _contMapInfo);
                    _contMapInfo.m_ShowParent.transform.FindChild("Plane_liubianxing").SetSafeActive(false);
                    mLiuBianXing.Add(_contMapInfo.m_ShowParent.transform.FindChild("Plane_liubianxing"));
                    _contMapInfo.contMap.SetGridChild(LandRoot, true);

                }
                else
                {
                    Log.ETag("kingdom", "地块克隆失败");
                }

                //===============================================================
                contMapInfo _contMapInfo2 = new contMapInfo();
                _contMapInfo2.contMap = (GameObject)GameObject.Instantiate(mKingdom02, transform.position, transform.rotation);
                if (_contMapInfo2.contMap != null)
                {
                    _contMapInfo2.m_ShowParent = _contMapInfo2.contMap.transform.FindChild("ShowParent").gameObject;
                    _contMapInfo2.isUsed = false;
                    m_ContGameObject02.Add(new Vctor2(i, j), _contMapInfo2);
                    _contMapInfo2.m_ShowParent.transform.FindChild("Plane_liubianxing").SetSafeActive(false);
                    mLiuBianXing.Add(_contMapInfo2.m_ShowParent.transform.FindChild("Plane_liubianxing"));
                    _contMapInfo2.contMap.SetGridChild(LandRoot, true);

                }
                else
                {
                    Log.ETag("kingdom", "地块克隆失败");
                }

            }
        }

    }

    /// <summary>
    /// 显示区块，顺便把联盟城堡给显示了
    /// </summary>
    /// <param name="cInfo"></param>
    private void InitLand(Vctor2 cInfo)
    {
        #region 切换地块
        for (int x_change = -1; x_change < 2; x_change++)
        {
            for (int y_change = -1; y_change < 2; y_change++)
            {
                int conId_x = cInfo.x / 32 + x_change;
                int conId_y = cInfo.y / 32 + y_change;
                GameObject m_contMap = GetContMap(conId_x, conId_y);
                if (m_contMap != null)
                {
                    m_contMap.name = "cont" + conId_x.ToString() + "_" + conId_y.ToString();
                    m_contMap.transform.position = GetContPositionByXY(conId_x, conId_y);
                }
                else
                {
                    Log.ETag("logic", "生成地块失败！ x:{0} y:{1}",conId_x, conId_y);
                }
            }
        }
        #endregion

        #region 切换地块中的Tile

        for (int x = -7; x < 7; x++)
        {
            for (int y = -10; y < 13; y++)
            {
                GameObject mLand = Init_Mesh_By_Pos(cInfo.x + x, cInfo.y + y);
                mLand.name = string.Format("land{0}_{1}", cInfo.x + x, cInfo.y + y);
                mLand.SetGridChild(AreaRoot, true);
                InitLandPosition(mLand, cInfo.x + x, cInfo.y + y);
                Add_To_LandMgrDic(new Vctor2(cInfo.x + x, cInfo.y + y), mLand.GetComponent<KLandMgr>());
            }
        }
        #endregion

        #region 存储城堡信息

        InitCameraPosition(cInfo.x, cInfo.y);

        #endregion
    }

    GameObject GetContMap(int x, int y)
    {
        Vctor2 t_vec = new Vctor2(x, y);
        GameObject m_contMap = null;
        if (m_contType.ContainsKey(t_vec))
        {
            if (m_contType[t_vec] == 2)
            {
                foreach (var value in m_ContGameObject02)
                {
                    if (!value.Value.isUsed)
                    {
                        Init_Land_State(value.Value, x, y);
                        m_contMap = value.Value.contMap;
                        m_ContGameObject02.Add(t_vec, value.Value);
                        m_ContGameObject02.Remove(value.Key);
                        break;
                    }
                }
            }
            else
            {
                foreach (var value in m_ContGameObject01)
                {
                    if (!value.Value.isUsed)
                    {
                        Init_Land_State(value.Value, x, y);
                        m_contMap = value.Value.contMap;
                        m_ContGameObject01.Add(t_vec, value.Value);
                        m_ContGameObject01.Remove(value.Key);
                        break;
                    }
                }
            }
        }
        else
        {
            string cont_x = "x" + (x + 1);
            int cont_y = y + 1;
            int type = int.Parse(ConfigMgr.Instance.getValue(cont_y, cont_x, "map_all"));
            m_contType.Add(new Vctor2(x, y), type);
            if (type == 2)
            {
                foreach (var value in m_ContGameObject02)
                {
                    if (!value.Value.isUsed)
                    {
                        Init_Land_State(value.Value, x, y);
                        m_contMap = value.Value.contMap;
                        m_ContGameObject02.Add(t_vec, value.Value);
                        m_ContGameObject02.Remove(value.Key);
                        break;
                    }
                }
            }
            else
            {
                foreach (var value in m_ContGameObject01)
                {
                    if (!value.Value.isUsed)
                    {
                        Init_Land_State(value.Value, x, y);
                        m_contMap = value.Value.contMap;
                        m_ContGameObject01.Add(t_vec, value.Value);
                        m_ContGameObject01.Remove(value.Key);
                        break;
                    }
                }
            }
        }
        return m_contMap;
    }

    public Vector3 GetContPositionByXY(int x, int y)
    {
        return new Vector3(x * 216f + 104.625f, land_offset, y * 249.28f + 124.64f);
    }

    private void InitLandPosition(GameObject obj, int x, int y)
    {
        if (x % 2 == 0)
        {
            obj.transform.localPosition = new Vector3(13.5f * (x / 2), 0.5f, 7.79f * y);
        }
        else
        {
            obj.transform.localPosition = new Vector3(13.5f * ((x - 1) / 2) + 6.75f, 0.5f, 7.79f * y + 3.895f);
        }
    }

    public Vector3 GetLandPositionByXY(int x, int y)
    {
        if (x % 2 == 0)
        {
            return new Vector3(13.5f * (x / 2), land_offset+0.3f, 7.79f * y);
        }
        else
        {
            return new Vector3(13.5f * ((x - 1) / 2) + 6.75f, land_offset + 0.3f, 7.79f * y + 3.895f);
        }
    }

    /// <summary>
    /// 根据传入的转标算出该坐标对应的场景坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void Get_GridXY_ByPos(float x, float y)
    {
        Vctor2 temp = new Vctor2(0, 0);
        if ((x % 13.5) < 6.75)
        {
            temp.x = (int)(x / 13.5f) * 2;
            temp.y = (int)(y / 7.79f);
        }
        else
        {
            temp.x = (int)((x - 6.75f) / 13.5f) * 2 + 1;
            temp.y = (int)((y - 3.895) / 7.79f);
        }
        Log.E("需要前往的X：{0} Y:{1}", temp.x, temp.y);
        GotoTargetPosition(DataMgr.CCastleGuid, temp.x, temp.y, false);
    }

    /// <summary>
    /// 切换地块结束后，摄像机的朝向调整
    /// </summary>
    void InitCameraPosition(int landx, int landy)
    {
        float cameraOffSet = 90.0f - m_CameraDrag.cameraOffSet;
        if (landx % 2 == 0)
        {
            m_CameraInitPositionX = 13.5f * (landx / 2);
            if (landy % 32 >= 30)
            {
                m_cameraInitPositionZ = 7.79f * landy - 127f / UnityEngine.Mathf.Tan(cameraOffSet) - 50;
            }
            else if (landy % 32 <= 1)
            {
                m_cameraInitPositionZ = 7.79f * landy - 127f / UnityEngine.Mathf.Tan(cameraOffSet) - 48;
            }
            else
            {
                m_cameraInitPositionZ = 7.79f * landy - 127f / UnityEngine.Mathf.Tan(cameraOffSet) - 49.4f;
            }
        }
        else
        {
            m_CameraInitPositionX = 13.5f * ((landx - 1) / 2) + 6.75f;
            if (landy % 32 >= 30)
            {
                m_cameraInitPositionZ = 7.79f * landy + 3.895f - 127f / UnityEngine.Mathf.Tan(cameraOffSet) - 50;
            }
            else if (landy % 32 <= 1)
            {
                m_cameraInitPositionZ = 7.79f * landy + 3.895f - 127f / UnityEngine.Mathf.Tan(cameraOffSet) - 48;
            }
            else
            {
                m_cameraInitPositionZ = 7.79f * landy + 3.895f - 127f / UnityEngine.Mathf.Tan(cameraOffSet) - 49.4f;
            }
        }
    }

    /// <summary>
    /// 准备开始前往王国地图
    /// </summary>
    public void Goto_KingDom(Vctor2 target)
    {
        if (GuideDramaAmendMgr.Is_GuideDAing)
        {
            m_Vec_TiaoZhuang = GuideDramaAmendMgr.vec_tiaozhuan_pot;
        }
        else
        {
            m_Vec_TiaoZhuang = target;
        }
        this.Invoke("DelayEnter", 1.5f);
    }

    private void DelayEnter()
    {
        UnityEngineExtends.ReleaseMemory();
        isEnterKingdomScene = true;
        if (!KingdomAssetsLoadDone)
        {
            LoadKingdomAssets();
        }
        else
        {
            Log.W("DelayEnter() EnterKindomScene()");
            EnterKindomScene();
        }
    }

    /// <summary>
    /// 真正进入王国的方法
    /// </summary>
    private void EnterKindomScene()
    {
        isEnterKingdomScene = false;
        if (!Scene_AlReady)
        {
            Log.W("场景没有实例化好！！！！！！！！！！！！！！！！！");
            Init_ContGameObject();
            InitLand(m_Vec_TiaoZhuang);
            Scene_AlReady = true;
        }

        GameMgr.Instance.mAudioMgr.PlayBGMusic("Kingdom_BGMusic");
        if (!GuideDramaAmendMgr.Is_GuideDAing)
        {
            m_CameraDrag.InitFov(17);
            Invoke("Set_KingDom_Cam_Smooth", 1.3f);
        }
        Invoke("Invok_GoTo", 1f);
    }

    /// <summary>
    /// 延时操作类。进入界面中默认不干的事情，放到这里执行
    /// </summary>
    void Invok_GoTo()
    {
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_KingDom;
        SceneMgr.Instance.Scene_Changing = false;
        Open_KingDom_Scene();
        changeLightMap();
        /**向服务器发送(行军，侦察等)跳转到该地块消息*/
        if (GuideDramaAmendMgr.Is_GuideDAing)
        {
            Invoke("DelayLoadGuideDrama", 1f);
        }
        else
        {
            if (GuideDramaMgr.IsGuideDramaing && !GuideDramaAmendMgr.Is_GuideDAing)
            {
                //前往野蛮人
                if (GuideDramaMgr.GuideDramaStep < (int)GuideDramaStep.GuideConfirmRename)
                {
                    EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(394, true));
                    GuideGoToTargetPos(DataMgr.CKingID, m_Vec_TiaoZhuang.x, m_Vec_TiaoZhuang.y, true);
                }
            }
            else
            {
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(394, true));
                GotoTargetPosition(DataMgr.CKingID, m_Vec_TiaoZhuang.x, m_Vec_TiaoZhuang.y, true);
            }
        }
        Invoke("delay_ShowDisMark", 0.5f);//显示远距离
        /*如果有野蛮任务数据，处理*/
        if (TaskGuideMgr.Instance.TaskGuidWaited)
        {
            TaskGuideMgr.Instance.Task_Guide_Monster();
        }
        if (GameMgr.Instance.LiveNessController.TaskWaiting)
        {
            GameMgr.Instance.LiveNessController.Task_Guide_Monster(m_Vec_TiaoZhuang.x, m_Vec_TiaoZhuang.y);
        }

        /**创建联盟城堡*/
        if (DataMgr.Instance.CreateAllianceCity)
        {
            DataMgr.Instance.CreateAllianceCity = false;
            if (DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueGold >= DataMgr.Instance.AlliaCasDataMgr.Creat_Castle_Cost)
            {
                UIMgr.Instance.Open(EUIPage.UI_TouchPanel_Moved, 4);
            }
            else
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("union_4"));
            }
        }
    }

    private void DelayLoadGuideDrama()
    {
        GuideMgr.Instance.GuideDramaInstantiate(() =>
        {
            EventMgr.Instance.AddEventListener<bool>(450, RealStartGuide);
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(449, true));
        }
        );
    }

    private void RealStartGuide(CoreEvent<bool> arg)
    {
        GuideMgr.Instance.JuqingRoot.SetActive(true);
        EventMgr.Instance.RemoveEventListener<bool>(450, RealStartGuide);
        GameObject temp_GuideDrama = UIMgr.Instance.UIROOT.transform.Find("GuideDrama").gameObject;
        temp_GuideDrama.AddComponent<GuideDramaMgr>();
        temp_GuideDrama.AddComponent<GuideDramaAmendMgr>();
        GuideDramaMgr.Instance.SendSeverGuiDramaState();

        GuideGoToTargetPos(DataMgr.CKingID, m_Vec_TiaoZhuang.x, m_Vec_TiaoZhuang.y, false);
        GuideDramaAmendMgr.Instance.targetPositionx = m_Vec_TiaoZhuang.x;
        GuideDramaAmendMgr.Instance.targetPositiony = m_Vec_TiaoZhuang.y;
        GuideDramaAmendMgr.Instance.InitWildMapEnemy();
        Log.W("KindomSceneMgr  DelayLoadGuideDrama()  EID_Event_CorEvent_CloseMask ");
    }

    ///延迟显示距离标签
    void delay_ShowDisMark()
    {
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(315, true));
        UnityEngineExtends.ReleaseMemory();
    }
    /// <summary>
    /// 离开王国地图
    /// </summary>
    public void Leave_KingDom()
    {
        Scene_AlReady = false;//离开后就不生成地图块了，进来生成地图块
        Claer_kingdommap();
        NetMgr.Instance.UINetKingdomMap.LeaveMapInfoRequest(DataMgr.Instance.UserData.UserID);

        Invoke("Invok_Leave", 0.5f);//先删除地块信息，不让更新这些离开地图后删除的对象
    }

    void Invok_Leave()
    {
        Release_KingdomAssect();
        Close_KingDom_Scene();
        changeDisableLightMap();
        if (Scene_AlReady)
        {
            resetKingdomMap(DataMgr.Instance.GetCurCastleInfo().PosX, DataMgr.Instance.GetCurCastleInfo().PosY);
        }
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(315, false));
        UnityEngineExtends.ReleaseMemory();
    }

    /// <summary>
    /// 释放王国内存
    /// </summary>
    private void Release_KingdomAssect()
    {
        foreach (var val in m_ContGameObject01.Values)
        {
            if (val.contMap != null)
            {
                Destroy(val.contMap);
            }
        }
        m_ContGameObject01.Clear();
        foreach (var val in m_ContGameObject02.Values)
        {
            if (val.contMap != null)
            {
                Destroy(val.contMap);
            }
        }
        m_ContGameObject02.Clear();
        for (int i = 0; i < mLiuBianXing.Count; i++)
        {
            Destroy(mLiuBianXing[i].gameObject);
        }
        mLiuBianXing.Clear();

        foreach (var value in m_Kland_Dic.Values)
        {
            if (value.gameObject != null)
            {
                Destroy(value.gameObject);
            }
        }
        this.m_Kland_Dic.Clear();
    }

    #region 摄像机相关
    private void Set_KingDom_Cam_Smooth()
    {
        m_CameraDrag.Set_distance_Smooth();
    }

    public void GotoTargetPosition(uint kingid, int x, int y, bool isenterMap)
    {
        DataMgr.CKingID = kingid;
        targetPositionx = x;
        targetPositiony = y;
        if (GuideDramaMgr.IsGuideDramaing)
        {
            GuideDramaMgr.Instance.CityX = targetPositionx;
            GuideDramaMgr.Instance.CityY = targetPositiony;
        }
        resetKingdomMap(x, y);
        StartCoroutine(addLand(x, y));
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(512, kingid));
        if (isenterMap)
        {
            NetMgr.Instance.UINetKingdomMap.EnterMapInfoRequest(x, y, kingid, DataMgr.Instance.UserData.UserID);
        }
    }
    /// <summary>
    /// 新手引导中特有的，跳转到地图的玩家城
    /// </summary>
    public void GuideGoToTargetPos(uint kingid, int x, int y, bool isenterMap)
    {
        targetPositionx = x;
        targetPositiony = y;
        if (GuideDramaMgr.IsGuideDramaing)
        {
            GuideDramaMgr.Instance.CityX = targetPositionx;
            GuideDramaMgr.Instance.CityY = targetPositiony;
        }
        resetKingdomMap(x, y);
        StartCoroutine(addLand(x, y));
        if (isenterMap)
        {
            NetMgr.Instance.UINetKingdomMap.GuideEnterMapInfoRequest(x, y, kingid, DataMgr.Instance.UserData.UserID);
        }
    }

    /// <summary>
    /// 切换王国内光照贴图。光照对性能影响很小，可用
    /// </summary>
    void changeLightMap()
    {
        LightmapSettings.lightmaps = KingdomLightMap;
    }

    void changeDisableLightMap()
    {

    }

    /// <summary>
    /// 一次重新布置地块内容。
    /// </summary>
    private void resetKingdomMap(int areax, int areay)
    {
        foreach (var value in m_ContGameObject01)
        {
            value.Value.isUsed = false;
            value.Value.contMap.SetActive(false);
        }
        foreach (var value in m_ContGameObject02)
        {
            value.Value.isUsed = false;
            value.Value.contMap.SetActive(false);
        }
        for (int x = -1; x < 2; x++)
        {
            for (int y = -1; y < 2; y++)
            {
                int conx = areax / 32 + x;
                int cony = areay / 32 + y;

                Vctor2 t_vec = new Vctor2(conx, cony);
                if (m_ContGameObject01.ContainsKey(t_vec))
                {
                    Init_Land_State(m_ContGameObject01[t_vec], conx, cony);
                    continue;
                }
                if (m_ContGameObject02.ContainsKey(t_vec))
                {
                    Init_Land_State(m_ContGameObject02[t_vec], conx, cony);
                    continue;
                }
                GameObject m_contMap = GetContMap(conx, cony);
                if (m_contMap != null)
                {
                    m_contMap.name = "cont" + (areax / 32 + x).ToString() + "_" + (areay / 32 + y).ToString();
                    m_contMap.transform.position = GetContPositionByXY(areax / 32 + x, areay / 32 + y);
                }
                else
                {
                    Log.E("=====进入王国地图X:{0} Y:{1}  找不到地块contX{2} contY{3}", areax, areay, conx, cony);
                }
            }
        }
        #region 摄像机朝向重置
        InitCameraPosition(areax, areay);
        m_CameraDrag.InitCameraPosition();
        #endregion
    }

    /// <summary>
    /// 重置地图上一些区块的位置（离开上一块进入下一块时调用）
    /// </summary>
    /// <param name="newarearX"></param>
    /// <param name="newarearY"></param>
    /// <param name="oldarearX"></param>
    /// <param name="oldarearY"></param>
    public void UpdateContPoint(int newarearX, int newarearY, int oldarearX, int oldarearY)
    {
        int lightX = newarearX - oldarearX;
        int lightY = newarearY - oldarearY;
        if (Mathf.Abs(lightX) >= 2 || Mathf.Abs(lightY) >= 2) return;
        if (lightX == 0)
        {
            for (int i = -1; i < 2; i++)
            {
                int newIndexX = newarearX + i;
                int newIndexY = newarearY + lightY;
                int oldIndexX = oldarearX - i;
                int oldIndexY = oldarearY - lightY;
                changeContPosition(newIndexX, newIndexY, oldIndexX, oldIndexY);
            }
        }
        else if (lightY == 0)
        {
            for (int i = -1; i < 2; i++)
            {
                int newIndexX = newarearX + lightX;
                int newIndexY = newarearY + i;
                int oldIndexX = oldarearX - lightX;
                int oldIndexY = oldarearY - i;
                changeContPosition(newIndexX, newIndexY, oldIndexX, oldIndexY);
            }
        }
        else
        {
            for (int i = -1; i < 2; i++)
            {
                for (int j = -1; j < 2; j++)
                {
                    int newIndexX = newarearX + lightX * j;
                    int newIndexY = newarearY + lightY * i;
                    if (Mathf.Abs(newIndexX - oldarearX) <= 1 &&
                        Mathf.Abs(newIndexY - oldarearY) <= 1)
                    {
                        continue;
                    }
                    int oldIndexX = oldarearX - lightX * j;
                    int oldIndexY = oldarearY - lightY * i;
                    changeContPosition(newIndexX, newIndexY, oldIndexX, oldIndexY);
                }
            }
        }
    }

    private void changeContPosition(int new_positionX, int new_positionY, int old_positionX, int old_positionY)
    {
        Vctor2 t = new Vctor2(old_positionX, old_positionY);
        Vctor2 v = new Vctor2(new_positionX, new_positionY);
        if (m_ContGameObject01.ContainsKey(t))
        {
            m_ContGameObject01[t].contMap.SetActive(false);
            m_ContGameObject01[t].isUsed = false;
        }
        else if (m_ContGameObject02.ContainsKey(t))
        {
            m_ContGameObject02[t].contMap.SetActive(false);
            m_ContGameObject02[t].isUsed = false;
        }

        if (m_ContGameObject01.ContainsKey(v))
        {
            Init_Land_State(m_ContGameObject01[v], new_positionX, new_positionY);   
            return;
        }
        if (m_ContGameObject02.ContainsKey(v))
        {
            Init_Land_State(m_ContGameObject02[v], new_positionX, new_positionY);
            return;
        }
        GameObject m_contMap = GetContMap(new_positionX, new_positionY);
        m_contMap.transform.FindChild("ShowParent/Tree").GetComponent<combineTree>().Reset();
        m_contMap.name = "cont" + new_positionX.ToString() + "_" + new_positionY.ToString();
        m_contMap.transform.position = GetContPositionByXY(new_positionX, new_positionY);
    }
    #endregion

    #region 地块动态更新
    public void addNewLand(int newX, int newY)
    {
        StartCoroutine(addLand(newX, newY));
        targetPositionx = newX;
        targetPositiony = newY;
    }

    IEnumerator addLand(int newarearX, int newarearY)//拉动云更新具体的地块信息
    {
        for (int x = -7; x < 7; x++)
        {
            for (int y = -10; y < 13; y++)
            {
                int landx = newarearX + x;
                int landy = newarearY + y;
                Vctor2 _Vec = new Vctor2(landx, landy);
                //初始化脚本Dictionary
                if (!LandMgr_Dic_ContainKey(_Vec))
                {
                    GameObject mLand = Init_Mesh_By_Pos(landx, landy);
                    mLand.name = "land" + landx.ToString() + "_" + landy.ToString();
                    mLand.SetGridChild(AreaRoot, true);
                    InitLandPosition(mLand, landx, landy);
                    Add_To_LandMgrDic(_Vec, mLand.GetComponent<KLandMgr>());
                }
            }
        }
        yield return null;
        RemoveUnusedArea(newarearX, newarearY);
    }

    public void Add_Vctor(int _x, int _y, Dictionary<Vctor2, bool> _dic)
    {
        _dic.Clear();
        for (int x = -7; x < 7; x++)
        {
            for (int y = -9; y < 10; y++)
            {
                int x_change = _x + x;
                int y_change = _y + y;
                Vctor2 _Vec = new Vctor2(x_change, y_change);
                if (!_dic.ContainsKey(_Vec))
                {
                    _dic.Add(_Vec, true);
                }
            }
        }
    }

    /// <summary>
    /// 布置区块中该显示的模型,为了优化在这也不生成树了
    /// </summary>
    private GameObject Init_Mesh_By_Pos(int _X, int _Y)
    {
        GameObject temp_GO = null;
        if ((_X < 0) || (_Y < 0) || (_X > 1023) || (_Y > 1023))
        {
            temp_GO = GameObject.Instantiate(mMeshLand1, transform.position, transform.rotation) as GameObject;
        }
        else
        {
            temp_GO = GameObject.Instantiate(mMeshLand, transform.position, transform.rotation) as GameObject;
            GameObject child_GO = null;
            if (_X == 0)
            {
                if ((_Y < 1023) || (_Y > 0))
                {
                    child_GO = GameObject.Instantiate(mScene_effect["FX_wordmapBorder_L"]) as GameObject;
                    child_GO.SetGridChild(temp_GO.transform, true);
                    if (_Y == 0)
                    {
                        child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B1"]) as GameObject;
                        child_GO.SetGridChild(temp_GO.transform, true);
                    }
                    else if (_Y == 1023)
                    {
                        child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B0"]) as GameObject;
                        child_GO.SetGridChild(temp_GO.transform, 1f, Vector3.zero, Quaternion.Euler(0, 180, 0), true);
                    }
                }
            }
            else if (_X == 1023)
            {
                if ((_Y <= 1023) && (_Y >= 0))
                {
                    child_GO = GameObject.Instantiate(mScene_effect["FX_wordmapBorder_L"]) as GameObject;
                    child_GO.SetGridChild(temp_GO.transform, 1f, Vector3.zero, Quaternion.Euler(0, 180, 0), true);
                    if (_Y == 0)
                    {
                        child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B0"]) as GameObject;
                        child_GO.SetGridChild(temp_GO.transform, true);
                    }
                    else if (_Y == 1023)
                    {
                        child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B1"]) as GameObject;
                        child_GO.SetGridChild(temp_GO.transform, 1f, Vector3.zero, Quaternion.Euler(0, 180, 0), true);
                    }
                }
            }
            else
            {
                if (_Y == 0)
                {
                    if ((_X <= 1023) && (_X >= 0))
                    {
                        if (_X % 2 == 0)
                        {
                            child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B1"]) as GameObject;
                        }
                        else
                        {
                            child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B0"]) as GameObject;
                        }
                        child_GO.SetGridChild(temp_GO.transform, true);
                    }
                }
                else if (_Y == 1023)
                {
                    if ((_X <= 1023) && (_X >= 0))
                    {
                        if (_X % 2 == 0)
                        {
                            child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B0"]) as GameObject;
                        }
                        else
                        {
                            child_GO = GameObject.Instantiate(mScene_effect["Fx_wordmapBorder_B1"]) as GameObject;
                        }
                        child_GO.SetGridChild(temp_GO.transform, 1f, Vector3.zero, Quaternion.Euler(0, 180, 0), true);
                    }
                }
            }
        }
        return temp_GO;
    }

    private void Init_Land_State(contMapInfo _contmap, int _X, int _Y)
    {
        _contmap.contMap.SetActive(true);
        _contmap.isUsed = true;
        if ((_X < 0) || (_Y < 0) || (_X > 31) || (_Y > 31))
        {
            _contmap.m_ShowParent.SetActive(false);
        }
        else
        {
            _contmap.m_ShowParent.SetActive(true);
        }
    }

    /// <summary>
    /// 在野怪和野蛮人被攻击的时候不用重新更新
    /// </summary>
    /// <param name="vec"></param>
    /// <param name="isPlant"></param>
    /// <param name="isMoveMap"></param>
    public void Planet_DeleteTree(Vctor2 vec, bool isPlant, bool isMoveMap)
    {
        //部分地图块没申请的时候传过来的vec有些错误，造成无法种树
        if (Get_Cont_byVec(vec) != null)
        {
            Get_Cont_byVec(vec).FindChild("ShowParent/Tree").GetComponent<combineTree>().Set_Tree_State(vec, isPlant);
        }
    }

    /// <summary>
    /// 删除区域
    /// </summary>
    private void RemoveUnusedArea(int areaX, int areaY)
    {
        if (m_Kland_Dic.Count == 0)
        {
            return;
        }
        List<Vctor2> del_vec = new List<Vctor2>();
        foreach (var val in m_Kland_Dic)
        {
            if (val.Value.gameObject != null)
            {
                int new_X;
                int new_Y;
                new_X = val.Key.x;
                new_Y = val.Key.y;
                if (Mathf.Abs(new_X - areaX) >= 8 || new_Y - areaY >= 14 || new_Y - areaY <= -10)
                {
                    val.Value.Destory_All();
                    del_vec.Add(val.Key);
                }
            }
        }
        for (int i = 0; i < del_vec.Count; i++)
        {
            Delete_From_LandMgrDic(del_vec[i]);
        }
    }

    #endregion

    #region 切换王城

    public void ChangeCityPosView(uint cityId, float delayTime = 0)
    {
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(315, false));
        UserCastleInfo cInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (cInfo != null)
        {
            if (delayTime == 0)
            {
                GotoTargetPosition(cInfo.KingID, cInfo.PosX, cInfo.PosY, false);
            }
            else
            {
                StartCoroutine(ChangeCityPos(cInfo, delayTime));
            }
            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(315, true));
        }
    }

    IEnumerator ChangeCityPos(UserCastleInfo cInfo, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        GotoTargetPosition(cInfo.KingID, cInfo.PosX, cInfo.PosY, false);
        yield break;
    }
    #endregion

    #region 地图更新---------------

    /// <summary>
    /// 当地图数据发生变化时@1.（玩家进入(发出地图回应动作)，迁城，重进王国）@2.刷新地图上的建筑的类型类型
    /// </summary>
    public void InitWildMapInfo()
    {
        if (Move_Castle_Model > 0)
        {
            Update_After_Get_Data();
        }
        StartCoroutine(InitWildMap(targetPositionx, targetPositiony));
        StartCoroutine(InitmarchRoad());
    }

    public void Stop_InitWildMap()
    {
        this.CancelInvoke("Tick");
        StopCoroutine("InitWildMap");
        StopCoroutine("InitmarchRoad");
    }

    IEnumerator InitWildMap(int newarearX, int newarearY)
    {
        for (int x = -7; x < 7; x++)
        {
            for (int y = 8; y > -9; y--)
            {
                int landx = newarearX + x;
                int landy = newarearY + y;
                Vctor2 vec = new Vctor2(landx, landy);
                if (DataMgr.Instance.LandBuildingInfo.ContainsKey(vec))
                {
                    if (DataMgr.Instance.LandBuildingInfo[vec] != null)
                    {
                        switch (DataMgr.Instance.LandBuildingInfo[vec].Ptype)
                        {
                            case PointType.type_guildcastle://联盟城堡
                                SetAllianceCastle(landx, landy, DataMgr.Instance.LandBuildingInfo[vec]);
                                break;
                            case PointType.type_playercastle://玩家城堡
                                if (DataMgr.Instance.LandBuildingInfo[vec].MoveCastle_type > 0)
                                {
                                    Creat_Castle_OnMap(vec, 3.5f);
                                }
                                else
                                {
                                    Set_Kingdom_Castle(landx, landy, DataMgr.Instance.LandBuildingInfo[vec]);
                                }
                                break;
                            case PointType.type_monster://野怪
                                SetMonsterPic(landx, landy, DataMgr.Instance.LandBuildingInfo[vec].grid_level, DataMgr.Instance.LandBuildingInfo[vec].castle_Army_ID, DataMgr.Instance.LandBuildingInfo[vec].m_total_life, DataMgr.Instance.LandBuildingInfo[vec].m_cur_life, true);
                                break;
                            case PointType.type_resourcepoint://资源点
                                Set_Kingdom_Res(landx, landy, DataMgr.Instance.LandBuildingInfo[vec], false);
                                break;
                            case PointType.type_tribecastle://野蛮人
                                Set_Kingdom_Barbarian(landx, landy, DataMgr.Instance.LandBuildingInfo[vec]);
                                break;
                            case PointType.type_Relic://遗迹
                                SetRelicBuild(landx, landy, DataMgr.Instance.LandBuildingInfo[vec]);
                                break;
                            case PointType.type_MagicNet://魔法阵
                                SetMagicNetBuild(landx, landy, DataMgr.Instance.LandBuildingInfo[vec]);
                                break;
                        }
                    }
                }
                else
                {
                    if (m_Kland_Dic.ContainsKey(vec))
                    {
                        if (m_Kland_Dic[vec].land_State == 0)//遗迹占领后是有树的
                        {
                            Planet_DeleteTree(vec, true, true);
                        }
                    }
                }

                marchinfo markInfo = DataMgr.Instance.GetmarchInfoByTargetPos(vec, march_Type.station_stay);
                if (markInfo != null)
                {
                    Set_marching_Camp(landx, landy, markInfo.marchID, true);//玩家驻扎
                }
                else
                {
                    markInfo = DataMgr.Instance.GetmarchInfoByTargetPos(vec, march_Type.resource_stay);
                    if (markInfo != null)
                    {
                        if (DataMgr.Instance.LandBuildingInfo.ContainsKey(vec))
                        {
                            Set_Resource_Tag(landx, landy, markInfo.UserID, markInfo.league_id, markInfo.marchID);
                        }
                    }
                }
            }
        }
        InvokeRepeating("Tick", 0f, 5f);
        yield return null;
    }

    void Tick()
    {
        EventSysteam.RaiseFlagTick();
    }

    public void Set_Kingdom_Castle(int _landx, int _landy, PointInfo _info)
    {
        Vctor2 _v = new Vctor2(_landx, _landy);
        if (LandMgr_Dic_ContainKey(_v))
        {
            if (DataMgr.Instance.LandBuildingInfo[_v].Ptype == PointType.type_playercastle)
            {
                if (DataMgr.Instance.LandBuildingInfo[_v].gainBuff)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 0, 1);
                }
                if (DataMgr.Instance.LandBuildingInfo[_v].debuff)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 0, 2);
                }
                if (DataMgr.Instance.LandBuildingInfo[_v].protected_buff)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 0, 3);
                }
                else if (m_Kland_Dic[_v].m_Protect_Effect != null)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 1, 3);
                }
                //判断城堡是否着火
                int time = Judge_Castle_OnFire(DataMgr.Instance.LandBuildingInfo[_v].time_last_defence);
                if (_info.last_march_type == (int)march_Type.hero_go || _info.last_march_type == (int)march_Type.hero_back)
                {
                    time -= 3000;
                }
                if (time > 0)
                {
                    if (_info.last_defence_result == 0)
                    {
                        Add_FireBurning_Effect(m_Kland_Dic[_v], time, "FX_Burning");
                    }
                    else
                    {
                        Add_FireBurning_Effect(m_Kland_Dic[_v], time, "FX_City_Smoke");
                    }
                }
            }
            Set_Build_Pic(m_Kland_Dic[_v], _info, _info.grid_level, string.Empty, 0);
        }
    }

    public void Set_Kingdom_Castle_Demo(int _landx, int _landy, PointInfo _info)
    {
        Vctor2 _v = new Vctor2(_landx, _landy);
        if (LandMgr_Dic_ContainKey(_v))
        {
            if (DataMgr.Instance.LandBuildingInfo[_v].Ptype == PointType.type_playercastle)
            {
                if (DataMgr.Instance.LandBuildingInfo[_v].gainBuff)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 0, 1);
                }
                if (DataMgr.Instance.LandBuildingInfo[_v].debuff)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 0, 2);
                }
                if (DataMgr.Instance.LandBuildingInfo[_v].protected_buff)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 0, 3);
                }
                else if (m_Kland_Dic[_v].m_Protect_Effect != null)
                {
                    S_D_Castle_buff(m_Kland_Dic[_v], 1, 3);
                }
                //判断城堡是否着火
                int time = Judge_Castle_OnFire(DataMgr.Instance.LandBuildingInfo[_v].time_last_defence);
                if (time > 0)
                {
                    if (_info.last_defence_result == 0)
                    {
                        Add_FireBurning_Effect(m_Kland_Dic[_v], time, "FX_Burning");
                    }
                    else
                    {
                        Add_FireBurning_Effect(m_Kland_Dic[_v], time, "FX_City_Smoke");
                    }
                }
            }
            Set_Build_Pic(m_Kland_Dic[_v], _info, _info.grid_level, string.Empty, 0);
        }
    }

    public void Set_Kingdom_Res(int _landx, int _landy, PointInfo _info, bool need_effect = false)
    {
        Vctor2 _v = new Vctor2(_landx, _landy);
        if (LandMgr_Dic_ContainKey(_v))
        {
            int level = 0;
            string tagName = string.Empty;
            uint armyId = 0;
            if (_info.Ptype == PointType.type_resourcepoint)
            {
                level = (int)_info.castle_Army_ID;
                tagName = GetmarchTag(_landx, _landy);
                armyId = DataMgr.Instance.LandBuildingInfo[_v].ArmyOnRes_id;
            }
            Set_Build_Pic(m_Kland_Dic[_v], _info, level, tagName, armyId);

            //需要播放释放效果
            if (need_effect)
            {
                Show_Effect_OnGrid(m_Kland_Dic[_v], "Effect_LairCreate");
            }
        }
    }

    public void Set_Kingdom_Barbarian(int _landx, int _landy, PointInfo _info)
    {
        Vctor2 _v = new Vctor2(_landx, _landy);
        if (LandMgr_Dic_ContainKey(_v))
        {
            //野蛮人的可以直接显示
            Set_Build_Pic(m_Kland_Dic[_v], _info, (int)_info.castle_Army_ID, string.Empty, 0);
        }
    }

    /// <summary>
    /// 设置建筑（普通地图城堡，野蛮人城堡，普通资源点）图片，有着上下刷新的时候要小心资源点没有资源，区别
    /// </summary>
    private void Set_Build_Pic(KLandMgr _kLand, PointInfo _info, int _Newlevel, string _tag_SpriteName, uint _Army_id)
    {
        Vctor2 _tagVec = new Vctor2(_info.GridX, _info.GridY);
        if (_kLand.m_UI_GO != null)
        {
            _kLand.Destory_Target(_kLand.m_UI_GO.Go);
        }
        else
        {
            Planet_DeleteTree(_tagVec, false, true);
        }
        string _spriteName = FGetTableValue.Get_Kingdom_SpirteName(_Newlevel, FGetTableValue.GetKingdom_Build_tableName(_info.Ptype));
        UIKingdomSpriteMgr _UIKSM = new UIKingdomSpriteMgr(_kLand.gameObject, _spriteName, _tag_SpriteName, _tagVec, _Army_id, _info);
        if (_UIKSM != null)
        {
            UIMgr.Instance.Set_build_sprite(_UIKSM);
        }
    }

    #region 执政殿相关
    /// <summary>
    /// 设置联盟大本相关
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SetAllianceCastle(int x, int y, PointInfo _info)
    {
        Vctor2 vec = new Vctor2(x, y);
        if (LandMgr_Dic_ContainKey(vec))
        {
            //判断城堡是否着火
            int time = Judge_Castle_OnFire(DataMgr.Instance.LandBuildingInfo[vec].time_last_defence);
            if (time > 0)
            {
                if (_info.last_defence_result == 0)
                {
                    Add_FireBurning_Effect(m_Kland_Dic[vec], time, "FX_LMBurning");
                }
                else
                {
                    Add_FireBurning_Effect(m_Kland_Dic[vec], time, "FX_LMSmoking");
                }
            }
            int count;
            if (m_Kland_Dic[vec].m_AllianceBuild != null)
            {
                count = int.Parse(m_Kland_Dic[vec].m_AllianceBuild.name);
                if (_info.grid_level == count) return;
                m_Kland_Dic[vec].Destory_Target(m_Kland_Dic[vec].m_AllianceBuild);
                m_Kland_Dic[vec].Destory_Target(m_Kland_Dic[vec].m_UI_GO.Go);
            }
            Set_Land_To_Alliance(x, y, 1);

            GameObject build = GameObject.Instantiate(m_Alliance_Root, transform.position, transform.rotation) as GameObject;
            if (build != null)
            {
                build.name = _info.grid_level.ToString();
                build.SetGridChild(m_Kland_Dic[vec].transform, 1f, new Vector3(0, 0, 0), Quaternion.Euler(0, 140, 0), true);
                build.transform.SetMaterialRenderQueue(3002);
                build.transform.FindChild("light").SetMaterialRenderQueue(5500);
            }
            m_Kland_Dic[vec].m_AllianceBuild = build;
            Set_Build_Pic(m_Kland_Dic[vec], _info, _info.grid_level, string.Empty, 0);
        }
    }

    public void SetRelicBuild(int x, int y, PointInfo _info)
    {
        Vctor2 vec = new Vctor2(x, y);
        if (LandMgr_Dic_ContainKey(vec))
        {
            if (m_Kland_Dic[vec].m_RelicBuild != null) return;
            GameObject build = GameObject.Instantiate(m_Relic_Build, transform.position, transform.rotation) as GameObject;
            if (build != null)
            {
                build.SetGridChild(m_Kland_Dic[vec].transform, 1f, true);
                build.transform.SetMaterialRenderQueue(3002);
            }
            m_Kland_Dic[vec].m_RelicBuild = build;
            Set_Build_Pic(m_Kland_Dic[vec], _info, 0, string.Empty, 0);
        }
    }

    public void SetMagicNetBuild(int x, int y, PointInfo _info)
    {
        Vctor2 vec = new Vctor2(x, y);
        if (LandMgr_Dic_ContainKey(vec))
        {
            Set_Build_Pic(m_Kland_Dic[vec], _info, 0, string.Empty, 0);
            if (m_Kland_Dic[vec].m_MagicNetBuild != null) return;
            GameObject build = null;
            switch (_info.m_Relic_Level)
            {
                case 1://封印祭坛
                    build = GameObject.Instantiate(m_SealAltar, transform.position, transform.rotation) as GameObject;
                    break;
                case 2://秩序之塔
                    build = GameObject.Instantiate(m_OrdTower, transform.position, transform.rotation) as GameObject;
                    break;
                case 3://王国圣地
                    build = GameObject.Instantiate(m_HolyPlace, transform.position, transform.rotation) as GameObject;
                    break;
            }
            if (build != null)
            {
                build.SetGridChild(m_Kland_Dic[vec].transform, 1f, true);
                build.transform.SetMaterialRenderQueue(3002);
            }
            m_Kland_Dic[vec].m_MagicNetBuild = build;
            if (_info.m_Relic_Level == 3)
            {
                Set_Land_To_HolyPlace(x, y, 2);
            }
            else if (_info.m_Relic_Level == 2)
            {
                Set_Land_To_OrderTower(x, y, 3);
            }
            else if (_info.m_Relic_Level == 1)
            {
                Set_Land_To_OrderTower(x, y, 4);
            }
        }
    }

    /// <summary>
    /// 新手引导专用
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="pInfo"></param>
    public void CreateGuideDramaRelic(int x,int y, PointInfo pInfo)
    {
        GameObject build = GameObject.Instantiate(m_HolyPlace, transform.position, transform.rotation) as GameObject;
        if (build != null)
        {
            Vctor2 vec = new Vctor2(x,y);
            build.SetGridChild(m_Kland_Dic[vec].transform, 1f, true);
            build.transform.SetMaterialRenderQueue(3002);
        }
    }
    #endregion

    /// <summary>
    /// 设置野怪图片
    /// </summary>
    public void SetMonsterPic(int x, int y, int level, uint _id, int _total_life, int _cur_life, bool isMoveMap)
    {
        Vctor2 vec = new Vctor2(x, y);
        if (LandMgr_Dic_ContainKey(vec))
        {
            Planet_DeleteTree(vec, false, isMoveMap);
            if (m_Kland_Dic[vec].m_Monster != null)
            {
                //场景野怪跟据服务器更新血量
                m_Kland_Dic[vec].m_UI_GO.Go.Update_blood((float)_cur_life / (float)_total_life);
                int count = int.Parse(m_Kland_Dic[vec].m_Monster.name);
                if (level == count) return;
                m_Kland_Dic[vec].Destory_Target(m_Kland_Dic[vec].m_Monster);
                m_Kland_Dic[vec].Destory_Target(m_Kland_Dic[vec].m_UI_GO.Go);
            }
            string name = FGetTableValue.Get_Boss_Model(_id);
            GameObject build = GameObject.Instantiate(mTree_Monster_Boot.GetComponent<Sprites_alatls>().Spritealatls[name], transform.position, transform.rotation) as GameObject;
            if (build != null)
            {
                float _angle = FGetTableValue.Get_Boss_Model_C(_id);
                build.name = level.ToString();
                build.SetGridChild(m_Kland_Dic[vec].transform, 1.5f, new Vector3(0, 0, 0), Quaternion.Euler(0f, _angle, 0f), true);
                build.AddComponent<Monster_Control>().Init_star(_id,_angle);
                build.transform.SetMaterialRenderQueue(3002);
            }
            m_Kland_Dic[vec].m_Monster = build;

            UIKingdomSpriteMgr _UIspri = new UIKingdomSpriteMgr(m_Kland_Dic[vec].gameObject, FGetTableValue.Get_Boss_Name(_id),
                level, _total_life, _cur_life, PointType.type_monster, vec);
            UIMgr.Instance.Set_build_sprite(_UIspri);
        }
    }

    /// <summary>
    /// 加载Boss模型
    /// </summary>
    /// <param name="bossId"></param>
    /// <param name="parent"></param>
    /// <param name="bg"></param>
    public void LoadBoss(uint bossId, Transform parent,UISprite bg)
    {
        string name = ConfigMgr.Instance.getValue(bossId, "ui_model", "map_boss");
        GameObject build = GameObject.Instantiate(mTree_Monster_Boot.GetComponent<Sprites_alatls>().Spritealatls[name], transform.position, transform.rotation) as GameObject;
        if (build != null)
        {
            SetLayerRecursively(build.transform, "UIObj");
            float _angle = FGetTableValue.Get_Boss_Model_C(bossId);
            build.SetGridChild(parent, 1, Vector3.zero, Quaternion.Euler(0f, 0f, 0f), true);
            build.AddComponent<Monster_Control>().Init_star(bossId, _angle);
            build.transform.localRotation = Quaternion.Euler(0f, 0, 0f);
            TimerMgr.Instance.AddTimer(()=> {
                if (bg)
                {
                    build.transform.SetMaterialRenderQueue(bg.drawCall.renderQueue + 100);
                }
                return false;
            }, 0.1f, 0f, 0f);
        }
    }

    private void SetLayerRecursively(Transform parent, string layer)
    {
        parent.gameObject.layer = LayerMask.NameToLayer(layer);
        foreach (Transform child in parent)
        {
            SetLayerRecursively(child, layer);
        }
    }

    #region 行军帐篷相关

    /// <summary>
    /// 在当前地块放置行军的帐篷
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void Set_marching_Camp(int x, int y, uint mid, bool isMoveMap)
    {
        Log.DTag("march","放置行军帐篷,坐标:({0},{1}),marchId:{2}",x,y,mid);
        Vctor2 vec = new Vctor2(x, y);
        if (LandMgr_Dic_ContainKey(vec))
        {
            //不然地图数据不加载也显示了
            Planet_DeleteTree(new Vctor2(x, y), false, isMoveMap);
            if (m_Kland_Dic[vec].m_UI_GO != null)
            {
                Log.DTag("march","设置帐篷,({0},{1})已经放置了{2}",x,y,m_Kland_Dic[vec].m_UI_GO.ToString());
                m_Kland_Dic[vec].m_marchid = mid;
                m_Kland_Dic[vec].m_UI_GO.Go.name = mid.ToString();
                return;
            }
            UIKingdomSpriteMgr _UIspr = new UIKingdomSpriteMgr(m_Kland_Dic[vec].gameObject, mid.ToString(), 0, PointType.type_march, vec, mid);
            if (_UIspr != null)
            {
                UIMgr.Instance.Set_build_sprite(_UIspr);
            }
        }
        else
        {
            Log.ETag("march","LandMgr_Dic_ContainKey中不包含({0},{1})坐标点",x,y);
        }
    }

    public void Set_Resource_Tag(int x, int y, ulong userid, uint leagueid, uint marchid)
    {
        Vctor2 vec = new Vctor2(x, y);
        if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(vec)) return;
        DataMgr.Instance.LandBuildingInfo[vec].ArmyOnRes_id = marchid;
        if (LandMgr_Dic_ContainKey(vec))
        {
            if (m_Kland_Dic[vec].m_UI_GO != null)
            {
                m_Kland_Dic[vec].m_marchid = marchid;
                Transform temp = m_Kland_Dic[vec].m_UI_GO.Go.transform.FindChild("sprite_tag");
                if (temp != null)
                {
                    UISprite sprite_Tag = temp.GetComponent<UISprite>();
                    sprite_Tag.enabled = true;
                    if (userid == DataMgr.Instance.UserData.UserID)
                    {
                        sprite_Tag.spriteName = "Spr_Ditu_WanJian";
                    }
                    else
                    {
                        if (DataMgr.Instance.LeagueData.SelfLeagueID != 0 && leagueid == DataMgr.Instance.LeagueData.SelfLeagueID)
                        {
                            sprite_Tag.spriteName = "Spr_Ditu_MengYou";
                        }
                        else
                        {
                            sprite_Tag.spriteName = "Spr_Ditu_ZhanLing";
                        }
                    }
                }
            }
        }
    }


    public void Set_Relic_Icon(Vctor2 _Vec, GameObject _parent, marchinfo _info)
    {
        if (_parent != null)
        {
            DataMgr.Instance.LandBuildingInfo[_Vec].ArmyOnRes_id = _info.marchID;
            m_Kland_Dic[_Vec].m_marchid = _info.marchID;
            UISprite sprite_icon = _parent.transform.FindChild("icon").GetComponent<UISprite>();
            sprite_icon.enabled = true;
            sprite_icon.spriteName = "relic_carry";
            sprite_icon.transform.localPosition = new Vector3(-20, 193, -97);
        }
    }

    /// <summary>
    /// 获取行军之中的任务标签
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public string GetmarchTag(int x, int y)
    {
        string value = string.Empty;
        marchinfo temp = DataMgr.Instance.GetmarchInfoByTargetPos(new Vctor2(x, y), march_Type.station_stay);
        if (temp != null)
        {
            Vctor2 LandVec = new Vctor2(x, y);
            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(LandVec))
            {
                if (DataMgr.Instance.LandBuildingInfo[LandVec] != null)
                {
                    DataMgr.Instance.LandBuildingInfo[LandVec].ArmyOnRes_id = temp.marchID;
                }
            }
            if (temp.UserID == DataMgr.Instance.UserData.UserID)
            {
                value = "Spr_Ditu_WanJian";
            }
            else
            {
                //联盟和盟友，需要判断是否属于同一名的联盟，盟友不包括联盟成员
                if (DataMgr.Instance.LeagueData.SelfLeagueID != 0 && temp.league_id == DataMgr.Instance.LeagueData.SelfLeagueID)
                {
                    value = "Spr_Ditu_MengYou";
                }
                else
                {
                    value = "ZhanLing";
                }
            }
        }
        return value;
    }
    #endregion

    #region buff显示
    public void Show_Buff_line(List<MagicKeepinfo> keepinfo)
    {
        Show_Magic_Buff = true;
        if (m_Magic_buff_show == null)
        {
            m_Magic_buff_show = new Dictionary<Vctor2, uint>();
        }
        if (m_Magic_path_show == null)
        {
            m_Magic_path_show = new List<GameObject>();
        }

        Vctor2 _v = new Vctor2(DataMgr.Instance.CSPointInfo.GridX, DataMgr.Instance.CSPointInfo.GridY);

        if (LandMgr_Dic_ContainKey(_v))
        {
            if (m_Kland_Dic[_v].m_UI_GO != null)
            {
                m_Kland_Dic[_v].m_UI_GO.Go.transform.FindChild("sprite_tag").gameObject.SetActive(true);
                if (!m_Magic_buff_show.ContainsKey(_v))
                {
                    m_Magic_buff_show.Add(_v, 0);
                }
            }
        }
        for (int i = 0; i < keepinfo.Count; i++)
        {
            Vctor2 _vctor = new Vctor2(keepinfo[i].magic_from_x, keepinfo[i].magic_from_y);
            if (!m_Magic_buff_show.ContainsKey(_vctor))
            {
                m_Magic_buff_show.Add(_vctor, keepinfo[i].Buff_id);
            }
            else
            {
                m_Magic_buff_show[_vctor] = keepinfo[i].Buff_id;
            }

            if (LandMgr_Dic_ContainKey(_vctor))
            {
                if (m_Kland_Dic[_vctor].m_UI_GO != null)
                {
                    Show_Magic_Buff_OnGrid(m_Kland_Dic[_vctor].m_UI_GO.Go, _vctor, keepinfo[i].Buff_id);
                }
            }
            else
            {
                Log.ETag("kingdom","不包含地格信息或者地格信息为空,containsLand:{0},Vec:{1}",LandMgr_Dic_ContainKey(_vctor),_vctor);
            }


            if (keepinfo[i].magic_from_x != keepinfo[i].magic_targert_x || keepinfo[i].magic_from_y != keepinfo[i].magic_targert_y)
            {
                //在大地图上行军
                GameObject go = GameObject.Instantiate(mbuffpath) as GameObject;
                go.SetGridChild(RoadRoot, true);

                Vector2 _start = UIUsefulTool.GetGridPos(keepinfo[i].magic_from_x, keepinfo[i].magic_from_y);
                Vector2 _target = UIUsefulTool.GetGridPos(keepinfo[i].magic_targert_x, keepinfo[i].magic_targert_y);
                Vector3 aa = new Vector3(_start.x, land_offset+1, _start.y);
                Vector3 bb = new Vector3(_target.x, land_offset+1, _target.y);
                go.GetComponent<WalkRoad>().StartWalk(aa, bb, 2);
                go.transform.SetMaterialRenderQueue(4000);
                if (!m_Magic_path_show.Contains(go))
                {
                    m_Magic_path_show.Add(go);
                }

            }
        }
    }

    public void Show_Magic_Buff_OnGrid(GameObject _UI_GO, Vctor2 _Vec, uint _id)
    {
        if (_UI_GO == null)
        {
            return;
        }
        if (_id != 0)
        {
            UIUsefulTool.Set_Magic_Buff_Icon(_UI_GO.transform, _id);
        }
        if (_Vec.x == DataMgr.Instance.CSPointInfo.GridX && _Vec.y == DataMgr.Instance.CSPointInfo.GridY)
        {
            _UI_GO.transform.FindChild("sprite_tag").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 离开王国map界面删除法术链路
    /// </summary>
    public void Delete_Show_Buff_line()
    {
        //守卫泰坦和城堡连线太占内存了
        Show_Magic_Buff = false;
        if (m_Magic_buff_show != null)
        {
            if (m_Magic_buff_show.Count > 0)
            {
                foreach (var value in m_Magic_buff_show.Keys)
                {
                    if (LandMgr_Dic_ContainKey(value))
                    {
                        if (m_Kland_Dic[value].m_UI_GO != null)
                        {
                            Set_Castle_disEnable(m_Kland_Dic[value].m_UI_GO.Go);
                        }
                    }
                }
                m_Magic_buff_show.Clear();
            }
        }
        if (m_Magic_path_show != null)
        {
            if (m_Magic_path_show.Count > 0)
            {
                for (int i = 0; i < m_Magic_path_show.Count; i++)
                {
                    GameObject.Destroy(m_Magic_path_show[i]);
                }
                m_Magic_path_show.Clear();
            }
        }
    }

    void Set_Castle_disEnable(GameObject go)
    {
        go.transform.FindChild("sprite_tag").gameObject.SetActive(false);
        go.transform.FindChild("buff1").gameObject.SetActive(false);
        go.transform.FindChild("buff2").gameObject.SetActive(false);//法术buff结束
    }
    #endregion

    #region 行军队列
    IEnumerator InitmarchRoad()//执行这个操作还是造成卡顿，因为之前只调用else部分会引起DataMgr.Instance.marchingInfoDictionary长度变化，会引起这里影响程序效率
    {
        Delete_notShow_march();
        yield return null;
        Log.DTag("march", "InitmarchRoad");
        if (DataMgr.Instance.marchingInfoDictionary != null)
        {
            Log.DTag("march", "InitmarchRoad:{0}", DataMgr.Instance.marchingInfoDictionary.Count);
            foreach (uint marchId in DataMgr.Instance.marchingInfoDictionary.Keys)
            {
                marchinfo marchinfo = DataMgr.Instance.marchingInfoDictionary[marchId];
                if (marchinfo != null)
                {
                    if (marchinfo.IsRoadWayBack)
                    {
                        Log.ETag("march", "marchinfo.IsRoadWayBack");
                    }
                    else
                    {
                        switch (marchinfo.MType)
                        {
                            case march_Type.resource_stay:
                            case march_Type.station_stay:
                            case march_Type.excavate_relic_stay:
                                break;
                            case march_Type.resource_go:
                            case march_Type.station_go:
                            case march_Type.attack_go:
                            case march_Type.trade_go:
                            case march_Type.mass_go:
                            case march_Type.march_massing_go:
                            case march_Type.hero_go:
                            case march_Type.tribeCastle_go:
                            case march_Type.transport_res_go:
                            case march_Type.transport_army_go:
                            case march_Type.spy_go:
                            case march_Type.league_army_go:
                            case march_Type.league_donation_go:
                            case march_Type.aid_army_go:
                            case march_Type.attack_league_go:
                            case march_Type.excavate_relic_go:
                            case march_Type.zone_attack_go:
                            case march_Type.zone_army_go:
                            case march_Type.tribeAttackCastle_go:
                                if (marchinfo.IsDrawedRoadWay == false && !IsTooFarToPoint(marchinfo.marchID))
                                {
                                    CreateMarchGoMapView(marchinfo.marchID);
                                }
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
                            case march_Type.hire_tribe_back:
                            case march_Type.spy_back:
                            case march_Type.league_army_hire:
                            case march_Type.league_donation_back:
                            case march_Type.aid_army_back:
                            case march_Type.attack_league_back:
                            case march_Type.excavate_relic_back:
                            case march_Type.hero_release_back:
                            case march_Type.zone_attack_back:
                            case march_Type.zone_army_back:
                            case march_Type.tribeAttackCastle_back:
                                if (!IsTooFarToPoint(marchinfo.marchID))
                                {
                                    CreateMarchBackMapView(marchinfo.marchID, false);
                                }
                                break;
                        }
                    }
                }
                else
                {
                   Log.ETag("march", "marchInfo==null");
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        /*需要点击的对象*/
        if (m_GoToTar_Vec.x != 0 && m_GoToTar_Vec.y != 0 && m_Kland_Dic.ContainsKey(m_GoToTar_Vec) && m_Kland_Dic[m_GoToTar_Vec] != null)
        {
            m_Kland_Dic[m_GoToTar_Vec].OnGetLandInfo();
            m_GoToTar_Vec.x = 0;
            m_GoToTar_Vec.y = 0;
        }
        /*需要跟随的队列*/
        if (m_Need_Follow_Army_Id != 0)
        {
            if (RoadArmyInfo_GO.ContainsKey(m_Need_Follow_Army_Id) && RoadArmyInfo_GO[m_Need_Follow_Army_Id].Army != null)
            {
                if (RoadArmyInfo_GO[m_Need_Follow_Army_Id].Army.Touch != null)
                {
                    RoadArmyInfo_GO[m_Need_Follow_Army_Id].Army.Touch.OnClickGameObject();
                }
            }
            else if (RoadArmyInfo_Back.ContainsKey(m_Need_Follow_Army_Id) && RoadArmyInfo_Back[m_Need_Follow_Army_Id].Army != null)
            {
                if (RoadArmyInfo_Back[m_Need_Follow_Army_Id].Army.Touch != null)
                {
                    RoadArmyInfo_Back[m_Need_Follow_Army_Id].Army.Touch.OnClickGameObject();
                }
            }
            else
            {
                Log.E("行军队列{0}没有生成", m_Need_Follow_Army_Id);
            }
            m_Need_Follow_Army_Id = 0;
        }
    }
    /// <summary>
    /// 仅地图数据发生变化
    /// </summary>
    /// <param name="Id"></param>
    public void CreateMarchGoMapView(uint Id)
    {
        Log.DTag("march","CreateMarchGoMapView(uint marchId)");
        if (!DataMgr.Instance.marchingInfoDictionary.ContainsKey(Id))
        {
            Log.DTag("march","marchingInfoDictionary不包含ID为{0}的行军信息",Id);

            return;
        }
        if (DataMgr.Instance.marchingInfoDictionary[Id].IsDrawedRoadWay)
        {
            Log.DTag("march","已经创建行军队列{0}",Id);
            return;
        }
        LoadMarchRoadAndArmy(Id, true, false);
    }

    /// <summary>
    /// 仅行军接受行军时调用      加载行军路线
    /// </summary>
    /// <param name="marchInfo"></param>
    public void CreateMarchGoMapView(MarchInfo marchInfo)
    {
        Log.DTag("march","CreateMarchGoMapView(MarchInfo marchInfo)");
        uint tempID = marchInfo.march_id;
        if (!DataMgr.Instance.marchingInfoDictionary.ContainsKey(tempID)||marchInfo.Mtype==13)
        {
            DataMgr.Instance.marchingInfoDictionary[tempID] = UIUsefulTool.ConvertMarchSpeedInfo(new marchinfo(marchInfo));
        }
        if (DataMgr.Instance.marchingInfoDictionary[tempID].IsDrawedRoadWay)
        {
            Log.DTag("march","已经创建行军队列{0}",tempID);
            return;
        }
        LoadMarchRoadAndArmy(tempID, true, false);
    }

    /// <summary>
    /// 协议进行后调用         创建行军路线
    /// </summary>
    /// <param name="marchId"></param>
    public void CreateMarchBackMapView(uint marchId,bool isattack)
    {
        if (DataMgr.Instance.marchingInfoDictionary[marchId].IsRoadWayBack || SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom || SceneMgr.Instance.Scene_Changing)
        {
            return;
        }
        //删除行军队列上正在行军的帐篷。
        if (!isattack)
        {
            Delete_RoadArmy(marchId, true);
        }
        if (DataMgr.Instance.marchingInfoDictionary[marchId].MType == march_Type.station_back)
        {
            Remove_camp_bymarchid(new Vctor2(DataMgr.Instance.marchingInfoDictionary[marchId].SourceX, DataMgr.Instance.marchingInfoDictionary[marchId].SourceY), marchId);
        }
        //删除资源点标签
        if (DataMgr.Instance.marchingInfoDictionary[marchId].MType == march_Type.resource_back)
        {
            Remove_Res_Tag(new Vctor2(DataMgr.Instance.marchingInfoDictionary[marchId].SourceX, DataMgr.Instance.marchingInfoDictionary[marchId].SourceY), marchId);
        }
        //删除遗迹标签
        if (DataMgr.Instance.marchingInfoDictionary[marchId].MType == march_Type.excavate_relic_back)
        {
            Remove_Relic_Tag(new Vctor2(DataMgr.Instance.marchingInfoDictionary[marchId].SourceX, DataMgr.Instance.marchingInfoDictionary[marchId].SourceY), marchId);
        }
        LoadMarchRoadAndArmy(marchId, false,isattack);
        DataMgr.Instance.marchingInfoDictionary[marchId].IsRoadWayBack = true;
    }



    /// <summary>
    /// 加载行军线和军队模型
    /// </summary>
    /// <param name="marchid"></param>
    /// <param name="isgo"></param>
    /// <param name="isattack"></param>
    void LoadMarchRoadAndArmy(uint marchid, bool isgo, bool isattack)
    {
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_KingDom || SceneMgr.Instance.Scene_Changing)
        {
            Log.ETag("march", "加载行军线和军队模型,但现不在王国地图或者正在切换场景");
            return;
        }
        //行军线也是被拆成了2帧（创建行军，创建联盟信息回应后，到达部分修改）实际上不分帧也可以
        marchinfo _info = DataMgr.Instance.marchingInfoDictionary[marchid];
        _info.IsDrawedRoadWay = true;
        Log.DTag("march","加载行军路线,行军信息:{0}",_info.ToString());
        walkInfo temp = new walkInfo();
        temp.Init(_info, isgo);
        Log.DTag("march","攻击状态:{0}",isattack);
        if (isattack)
        {
            Set_RoadArmy_Show(temp, false);
        }
        else
        {
            Set_RoadArmy_Show(temp, true);
        }

        /**保存行军路线*/
        Add_RoadArmy(marchid, temp, isgo);
    }

    /// <summary>
    /// 加速队列
    /// </summary>
    /// <param name="mId"></param>
    /// <param name="upSpeed"></param>
    public void marchSpeedUpEffect(uint castleid, uint mId, float upSpeed,int leftTime,int totalTime)
    {
        walkInfo walk = new walkInfo();//一定是新建的临时对象，否则就出事了
        if (RoadArmyInfo_Back.ContainsKey(mId))
        {
            walk = RoadArmyInfo_Back[mId];
        }
        else if(RoadArmyInfo_GO.ContainsKey(mId))
        {
            walk = RoadArmyInfo_GO[mId];
        }
        if (walk!=null&&walk.Road!=null&&walk.Army!=null)
        {
            walk.Road.Walkspeed *= (1f / upSpeed);
            walk.Army.UpdateInfo();
        }
    }
    #endregion
    #region 迁城动画
    public void Creat_Castle_OnMap(Vctor2 vec, float delaytime = 0f, int _Type=0)
    {
        if (delaytime > 0)
        {
            ShowMagicEffect(vec.x, vec.y, 100172);
            if (NetMgr.Instance.UINetKingdomMap.m_MoveCastle_Type.ContainsKey(vec))
            {
                NetMgr.Instance.UINetKingdomMap.m_MoveCastle_Type.Remove(vec);
            }

            UserCastleInfo cInfo = DataMgr.Instance.GetCurCastleInfo();
            if (cInfo.PosX == vec.x && cInfo.PosY == vec.y)
            {
                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(251, true));
            }
        }
        StartCoroutine(creatNewCastle(vec, delaytime, _Type));
    }
    IEnumerator creatNewCastle(Vctor2 vec, float delayTime, int _Type)
    {
        yield return new WaitForSeconds(delayTime);
        if (DataMgr.Instance.LandBuildingInfo.ContainsKey(vec))
        {
            if (_Type==0)
            {
                Set_Kingdom_Castle(vec.x, vec.y, DataMgr.Instance.LandBuildingInfo[vec]);
            }
            else
            {
                SetAllianceCastle(vec.x, vec.y,DataMgr.Instance.LandBuildingInfo[vec]);
            }
        }
        else
        {
            Log.E("地格信息里面不包含目标地点的信息X:{0}Y:{1}", vec.x, vec.y);
        }
    }
    #endregion



    /// <summary>
    /// 删除大地图上的建筑和路线
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    public void RemoveCastleOnMap(int posX, int posY)
    {
        ShowMagicEffect(posX, posY, 10017);
        TimerMgr.Instance.AddTimer(() => {
            RemoveKingDomBuild(posX, posY);
            return false;
        }, 2.8f, 0f, 0f);
    }

    /// <summary>
    /// 在指定的地块上产生效果
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="id"></param>
    /// <param name="needShake"></param>
    public void ShowMagicEffect(int x, int y, uint id, bool needShake = false)
    {
        StartCoroutine(Show_MagicEffect(x, y, id, needShake));
    }

    /// <summary>
    /// 显示法术效果
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    IEnumerator Show_MagicEffect(int x, int y, uint id, bool needShake)
    {
        yield return new WaitForSeconds(1f);
        string landName = "land" + x.ToString() + "_" + y.ToString();
        Transform centerLandObject = AreaRoot.FindChild(landName);
        if (centerLandObject != null)
        {
            if (id == 100172)//开城传送
            {
                GameObject go = Instantiate(mScene_effect["Magic_Effect_10017_2"]) as GameObject;
                go.AddComponent<Delete_GameObj0>().Init(10f);
                go.SetGridChild(centerLandObject, true);
            }
            else
            {
                if (id == 10051 || id == 10052)
                {
                    GameObject fx_long = null;
                    if (id == 10051)
                    {
                        fx_long = Show_Effect_OnGrid(centerLandObject.GetComponent<KLandMgr>(), "Magic_Effect_FireDragon_0");
                    }
                    else
                    {
                        fx_long = Show_Effect_OnGrid(centerLandObject.GetComponent<KLandMgr>(), "Magic_Effect_IceDragon_0");
                    }

                    if (fx_long != null)
                    {
                        fx_long.transform.localPosition = new Vector3(20, 0, 15);
                        var attack = fx_long.GetComponentInChildren<Animator>();
                        zoom = !GuideDramaMgr.IsGuideDramaing ? 1f : 1.4f;
                        attack.speed = zoom;
                        fx_long.transform.DOLocalMove(Vector3.zero, 1.3f / zoom).SetEase(Ease.Linear).OnComplete(delegate ()
                        {
                            attack.SetTrigger("attack");
                            TimerMgr.Instance.AddTimer(() =>
                            {
                                if (attack)
                                {
                                    fx_long.transform.DOLocalMove(new Vector3(-50f, 0, -45), 4.3f / zoom).SetEase(Ease.Linear).OnComplete(() =>
                                    {
                                        if (attack)
                                        {
                                            DestroyImmediate(fx_long);
                                        }
                                    });
                                }
                                return false;
                            }, 2.3f, 0f, 0f);
                        }
                        );
                        if (GuideDramaMgr.IsGuideDramaing && centerLandObject)
                        {
                            ParticleSystemTraverseHierarchy(centerLandObject.transform, zoom);
                        }
                    }
                    else
                    {
                        Log.E("没有找到特效！！！！！！！！！");
                    }
                }

                string key = FGetTableValue.Get_Buff_Effect_Str(id, "buffcom");
                if (mScene_effect.ContainsKey(key) && mScene_effect[key] != null)
                {
                    GameObject go = Instantiate(mScene_effect[key]) as GameObject;
                    go.AddComponent<Delete_GameObj0>().Init(10f);
                    go.SetGridChild(centerLandObject, true);
                }
                else
                {
                    Log.E("找不到特效{0}", key);
                }
            }
            Invoke("DisableTweenPosition", 2);
            if (needShake)
            {
                string shake_time = FGetTableValue.Get_Buff_Effect_Str(id, "shock");
                if (shake_time != "NA" && shake_time != null)
                {
                    float _time = 0f;
                    if (shake_time.Contains("|"))
                    {
                        string[] splist = shake_time.Split('|');
                        for (int i = 0; i < splist.Length; i++)
                        {
                            if (float.TryParse(splist[i], out _time))
                            {
                                Invoke("ShakeCamera1", _time);
                            }
                            else
                            {
                                Log.E("无法解析法术{0}的第{1}个字段{2}======", id, i, splist[i]);
                            }
                        }
                    }
                    else if (float.TryParse(shake_time, out _time))
                    {
                        Invoke("ShakeCamera1", _time / zoom);
                    }
                    else
                    {
                        Log.E("无法解析法术{0}的字段{1}======", id, shake_time);
                    }
                }
            }
        }
    }
    private void ParticleSystemTraverseHierarchy(Transform root, float _zoom)
    {
        var a = root.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < a.Length; i++)
        {
            a[i].transform.gameObject.SetActive(false);
            a[i].startDelay /= _zoom;
            a[i].transform.gameObject.SetActive(true);
        }

    }
    #region 特殊效果展示
    /// <summary>
    /// 显示特殊法术效果
    /// </summary>
    /// <param name="F_X"></param>
    /// <param name="F_Y"></param>
    /// <param name="T_X"></param>
    /// <param name="T_Y"></param>
    /// <param name="_id"></param>
    public void Show_Spe_Effect(int F_X, int F_Y, int T_X, int T_Y, uint _id)
    {
        if (10022 != _id) return;
        GameObject go = Instantiate(mScene_effect["Magic_Effect_10022_2"]) as GameObject;
        go.AddComponent<Para_curve_Move>().Init(GetLandPositionByXY(F_X, F_Y), GetLandPositionByXY(T_X, T_Y));
    }
    #endregion
    #region 增益或者减益城堡显示
    public void Show_Show_Delete_Castle_buff_byid(int x, int y, int isShow, uint id)
    {
        int Buff_Type = 0;
        if (int.TryParse(FGetTableValue.Get_Buff_Effect_Str(id, "type"), out Buff_Type))
        {
            Vctor2 a = new Vctor2(x, y);
            if (LandMgr_Dic_ContainKey(a))
            {
                S_D_Castle_buff(m_Kland_Dic[a], isShow, Buff_Type);
            }
        }
        else
        {
            Log.E("在buff_Effect里面找不到法术id{0}", id);
        }
    }

    void S_D_Castle_buff(KLandMgr _Kland, int isShow, int Buff_Type)
    {
        if (isShow == 0)
        {
            if (Buff_Type == 1)
            {
                if (_Kland.m_GainBuff_Effect != null) return;
                GameObject temp = GameObject.Instantiate(mScene_effect["FX_GainBuff"]) as GameObject;
                _Kland.m_GainBuff_Effect = temp;
                temp.SetGridChild(_Kland.transform, true);
            }
            else if (Buff_Type == 2)
            {
                if (_Kland.m_DeBuff_Effect != null) return;
                GameObject temp = GameObject.Instantiate(mScene_effect["FX_Debuff"]) as GameObject;
                _Kland.m_DeBuff_Effect = temp;
                temp.SetGridChild(_Kland.transform, true);
                temp.transform.SetMaterialRenderQueue(4500);
            }
            else if (Buff_Type == 3)
            {
                if (_Kland.m_Protect_Effect != null || GuideDramaMgr.IsGuideDramaing) return;//伪家园没有保护光环，为了这个保留该标记
                GameObject temp = GameObject.Instantiate(mScene_effect["FX_HePingBuff"]) as GameObject;
                _Kland.m_Protect_Effect = temp;
                temp.SetGridChild(_Kland.transform, true);
            }
        }
        else
        {
            if (Buff_Type == 1)
            {
                _Kland.Destory_Target(_Kland.m_GainBuff_Effect);
                _Kland.m_GainBuff_Effect = null;
            }
            else if (Buff_Type == 2)
            {
                _Kland.Destory_Target(_Kland.m_DeBuff_Effect);
                _Kland.m_DeBuff_Effect = null;
            }
            else if (Buff_Type == 3)
            {
                _Kland.Destory_Target(_Kland.m_Protect_Effect);
                _Kland.m_Protect_Effect = null;
            }
        }
    }
    #endregion

    /// <summary>
    /// 在指定的地块添加着火效果
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    public void Add_FireBurning_Effect(int _x, int _y, int _delayTime, string _effect_name)
    {
        Vctor2 _v = new Vctor2(_x, _y);
        if (LandMgr_Dic_ContainKey(_v))
        {
            Add_FireBurning_Effect(m_Kland_Dic[_v], _delayTime, _effect_name);
        }
    }

    public void Add_FireBurning_Effect(KLandMgr _Parent, int _delayTime, string _effect_name)
    {
        if (_Parent != null)
        {
            GameObject temp = GameObject.Instantiate(mScene_effect[_effect_name]) as GameObject;
            temp.name = _effect_name;
            _Parent.Add_Fire_Effect(temp, _delayTime);
            temp.SetGridChild(_Parent.transform, true);
        }
    }

    public GameObject Show_Effect_OnGrid(KLandMgr _Kland, string _name)
    {
        GameObject go = null;
        if ((_Kland != null) && (_Kland.transform != null))
        {
            for (int i = 0; i < _Kland.transform.childCount; i++)
            {
                if (_Kland.transform.GetChild(i).gameObject.name == _name)
                {
                    return null;
                }
            }
            if (mScene_effect.ContainsKey(_name))
            {
                go = GameObject.Instantiate(mScene_effect[_name]) as GameObject;
                go.AddComponent<ParticleDestroy>();
                go.name = _name;
                go.SetGridChild(_Kland.transform, true);
            }
            else
            {
                Log.E("特效{0}不存在", _name);
            }
        }
        else
        {
            Log.E("地格不存在");
        }
        return go;
    }


    void DisableTweenPosition()
    {
        KingdomCamera_TP.enabled = false;
    }

    void ShakeCamera1()
    {
        ShakeCamera(0.8f, 0.4f);
    }

    void ShakeCamera2()
    {
        ShakeCamera(0.8f, 0.3f);
    }

    void ShakeCamera3()
    {
        ShakeCamera(1.2f, 0.5f);
    }
    /// <summary>
    /// 抖动摄像机
    /// </summary>
    /// <param name="deltaPos"></param>
    /// <param name="time"></param>
    void ShakeCamera(float deltaPos, float time)
    {
        KingdomCamera_TP.from = new Vector3(KingdomCamera.transform.position.x + deltaPos, KingdomCamera.transform.position.y + deltaPos, KingdomCamera.transform.position.z);
        KingdomCamera_TP.to = new Vector3(KingdomCamera.transform.position.x, KingdomCamera.transform.position.y, KingdomCamera.transform.position.z);
        KingdomCamera_TP.duration = time;
        KingdomCamera_TP.enabled = true;
        KingdomCamera_TP.ResetToBeginning();
        KingdomCamera_TP.PlayForward();
    }

    /// <summary>
    /// 删除建筑（野怪）地块信息
    /// </summary>
    public void RemoveKingDomBuild(int landx, int landy)
    {
        Vctor2 _v = new Vctor2(landx, landy);
        if (DataMgr.Instance.LandBuildingInfo.ContainsKey(_v))
        {
            DataMgr.Instance.LandBuildingInfo.Remove(_v);
        }
        if (LandMgr_Dic_ContainKey(_v))
        {
            m_Kland_Dic[_v].Destory_All();
        }
    }

    /// <summary>
    /// 角色放逐在当前地块（角色迁城的时候会调用）
    /// </summary>
    /// <param name="landx"></param>
    /// <param name="landy"></param>
    public void Castle_Exile(int landx, int landy)
    {
        Vctor2 _v = new Vctor2(landx, landy);
        if (LandMgr_Dic_ContainKey(_v) && m_Kland_Dic[_v].m_UI_GO != null)
        {
            m_Kland_Dic[_v].m_UI_GO.Go.AddComponent<CastleExileMgr>().Init(landx, landy);
            m_Kland_Dic[_v].land_State = 0;
            //联盟城堡内存清理
            if (m_Kland_Dic[_v].m_AllianceBuild != null)
            {
                GameObject.Destroy(m_Kland_Dic[_v].m_AllianceBuild);
            }
            m_Kland_Dic[_v].m_AllianceBuild = null;
            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(_v))
            {
                DataMgr.Instance.LandBuildingInfo.Remove(_v);
            }
        }
    }

    /// <summary>
    /// 删除该处的行军帐篷
    /// </summary>
    /// <param name="tagPos"></param>
    public void Remove_camp_bymarchid(Vctor2 tagPos, uint id)
    {
        if (LandMgr_Dic_ContainKey(tagPos))
        {
            if (m_Kland_Dic[tagPos].m_UI_GO != null && m_Kland_Dic[tagPos].m_marchid == id)//要排除资源点的行军队列
            {
                Log.DTag("march", "删除目标地点({0},{1})的帐篷", tagPos.x, tagPos.y);
                m_Kland_Dic[tagPos].Destory_Target(m_Kland_Dic[tagPos].m_UI_GO.Go);
                m_Kland_Dic[tagPos].m_marchid = 0;
            }
        }
    }

    /// <summary>
    /// 移除行军到资源点时地上产生的任务标签
    /// </summary>
    /// <param name="tagPos"></param>
    public void Remove_Res_Tag(Vctor2 tagPos, uint march_id)
    {
        if (LandMgr_Dic_ContainKey(tagPos))
        {
            if (m_Kland_Dic[tagPos].m_UI_GO != null && m_Kland_Dic[tagPos].m_marchid == march_id)//要排除采矿队列
            {
                if (m_Kland_Dic[tagPos].m_UI_GO.Go != null)
                {
                    Transform temp = m_Kland_Dic[tagPos].m_UI_GO.Go.transform.FindChild("sprite_tag");
                    if (temp != null)
                    {
                        Log.DTag("march", "隐藏资源标签");
                        temp.GetComponent<UISprite>().enabled = false;
                        m_Kland_Dic[tagPos].m_marchid = 0;
                    }

                }
            }
        }
    }

    /// <summary>
    /// 删除遗迹标签 目标消失时调用（遗迹调查）
    /// </summary>
    /// <param name="march_id"></param>
    public void Remove_Relic_Tag(Vctor2 tagPos, uint march_id)
    {
        if (LandMgr_Dic_ContainKey(tagPos))
        {
            if (m_Kland_Dic[tagPos].m_UI_GO != null && m_Kland_Dic[tagPos].m_marchid == march_id)
            {
                if (!DataMgr.Instance.LandBuildingInfo.ContainsKey(tagPos)) return;
                m_Kland_Dic[tagPos].m_UI_GO.Go.transform.FindChild("icon").GetComponent<UISprite>().spriteName =
                    FGetTableValue.Get_Relic_Type_Icon_string(DataMgr.Instance.LandBuildingInfo[tagPos].m_Relic_id, "icon");
                m_Kland_Dic[tagPos].m_UI_GO.Go.transform.FindChild("Bg").GetComponent<UISprite>().spriteName =
                    FGetTableValue.Get_Relic_Level_Bg_string(DataMgr.Instance.LandBuildingInfo[tagPos].m_Relic_Level);
                m_Kland_Dic[tagPos].m_marchid = 0;
                m_Kland_Dic[tagPos].m_UI_GO.Go.transform.FindChild("icon").transform.localPosition = new Vector3(-20, 204, -97);
            }
        }
    }

    /// <summary>
    /// 通过vector获取地块信息
    /// </summary>
    /// <param name="vec"></param>
    /// <returns></returns>
    public Transform Get_Cont_byVec(Vctor2 vec)
    {
        Vctor2 _vec = new Vctor2(vec.x / 32, vec.y / 32);
        if (m_ContGameObject01.ContainsKey(_vec))
        {
            return m_ContGameObject01[_vec].contMap.transform;
        }
        else if (m_ContGameObject02.ContainsKey(_vec))
        {
            return m_ContGameObject02[_vec].contMap.transform;
        }
        else
        {
            return null;
        }
    }
    #endregion

    #region 行军队列相关

    /// <summary>
    /// 加载行军队列
    /// </summary>
    /// <param name="marchId"></param>
    /// <param name="speed"></param>
    /// <param name="isgo"></param>
    public void change_road_speed(uint marchId, float speed, bool isgo)
    {
        if (isgo)
        {
            if (RoadArmyInfo_GO.ContainsKey(marchId) && RoadArmyInfo_GO[marchId] != null && RoadArmyInfo_GO[marchId].Road != null)
            {
                RoadArmyInfo_GO[marchId].Road.Walkspeed = speed;
            }
        }
        else
        {
            if (RoadArmyInfo_Back.ContainsKey(marchId) && RoadArmyInfo_Back[marchId] != null && RoadArmyInfo_Back[marchId].Road != null)
            {
                RoadArmyInfo_Back[marchId].Road.Walkspeed = speed;
            }
        }
    }
    /// <summary>
    /// 增加行军队列
    /// </summary>
    /// <param name="marchId"></param>
    /// <param name="info"></param>
    /// <param name="isgo"></param>
    public void Add_RoadArmy(uint marchId, walkInfo info, bool isgo)
    {
        Log.DTag("march", "Add_RoadArmy marchId:{0},isGo:{1}", marchId, isgo);
        if (isgo)
        {
            if (RoadArmyInfo_GO.ContainsKey(marchId))
            {
                RoadArmyInfo_GO[marchId] = info;
            }
            else
            {
                RoadArmyInfo_GO.Add(marchId, info);
            }
        }
        else
        {
            if (RoadArmyInfo_Back.ContainsKey(marchId))
            {
                RoadArmyInfo_Back[marchId] = info;
            }
            else
            {
                RoadArmyInfo_Back.Add(marchId, info);
            }
        }

    }

    /// <summary>
    /// 删除行军队列
    /// </summary>
    /// <param name="marchId"></param>
    /// <param name="isgo"></param>
    public void Delete_RoadArmy(uint marchId, bool isgo)
    {
        if (isgo)
        {
            if (RoadArmyInfo_GO.ContainsKey(marchId) && RoadArmyInfo_GO[marchId] != null)
            {
                Log.DTag("march", "删除前往的行军队列,marchId:{0}", marchId);
                RoadArmyInfo_GO[marchId].Dispose();
            }
            else
            {
                Log.ETag("march", "删除前往的行军队列：{0}失败,行军路线不存在或者为空,{1}", marchId, RoadArmyInfo_GO.ContainsKey(marchId));
            }
        }
        else
        {
            if (RoadArmyInfo_Back.ContainsKey(marchId) && RoadArmyInfo_Back[marchId] != null)
            {
                Log.DTag("march", "删除返回的行军队列,marchId:{0}", marchId);
                RoadArmyInfo_Back[marchId].Dispose();
                DataMgr.Instance.marchingInfoDictionary.Remove(marchId);
            }
            else
            {
                Log.ETag("march", "删除返回的行军队列：{0}失败,行军路线不存在或者为空,{1}", marchId, RoadArmyInfo_Back.ContainsKey(marchId));
            }
        }
    }

    /// <summary>
    /// 删除行军的线路(进攻开始的时候会调用)
    /// </summary>
    /// <param name="marchId"></param>
    public void Delete_WalkRoad(uint marchId)
    {
        if (RoadArmyInfo_GO.ContainsKey(marchId) && RoadArmyInfo_GO[marchId] != null && RoadArmyInfo_GO[marchId].Road != null)
        {
            UnityEngine.Object.Destroy(RoadArmyInfo_GO[marchId].Road.gameObject);
        }
    }

    /// <summary>
    /// 删除行军的队列信息(@1.直接进攻目标,进攻结束和战报结束之间和进攻结束)
    /// </summary>
    /// <param name="id"></param>
    public void Delete_Marching_info(uint id, int targertx, int targerty, int m_type)
    {
        Log.DTag("march", "删除行军队列,id:{0},target:({1},{2}),m_type:{3}", id, targertx, targerty, (march_Type)m_type);
        Delete_RoadArmy(id, true);
        Delete_RoadArmy(id, false);

        if (m_type == (int)march_Type.station_stay || m_type == (int)march_Type.hero_stay)
        {
            Remove_camp_bymarchid(new Vctor2(targertx, targerty), id);
        }
        if (m_type == (int)march_Type.resource_go || m_type == (int)march_Type.resource_stay)
        {
            Remove_Res_Tag(new Vctor2(targertx, targerty), id);
        }

        if (DataMgr.Instance.marchingInfoDictionary.ContainsKey(id))
        {
            DataMgr.Instance.marchingInfoDictionary.Remove(id);
        }
    }

    /// <summary>
    /// 获取行军队列
    /// </summary>
    /// <param name="marchId"></param>
    /// <param name="isgo"></param>
    /// <returns></returns>
    public walkInfo Get_RoadArmy(uint marchId, bool isgo)
    {
        if (isgo)
        {
            if (RoadArmyInfo_GO.ContainsKey(marchId) && RoadArmyInfo_GO[marchId] != null)
            {
                return RoadArmyInfo_GO[marchId];
            }
        }
        else
        {
            if (RoadArmyInfo_Back.ContainsKey(marchId) && RoadArmyInfo_Back[marchId] != null)
            {
                return RoadArmyInfo_Back[marchId];
            }
        }
        return null;
    }
    /// <summary>
    /// 重新激活行军队列
    /// </summary>
    /// <param name="marchId"></param>
    /// <param name="isgo"></param>
    public void Active_RoadArmy(uint marchId, bool isgo)
    {
        walkInfo temp = Get_RoadArmy(marchId, isgo);
        if (temp != null)
        {
            Set_RoadArmy_Show(temp, true);
        }
    }

    public void Set_RoadArmy_Show(walkInfo go, bool _state)
    {
        if (go.Road != null)
        {
            Log.DTag("march", "设置行军路线状态:{0}", _state);
            go.Road.gameObject.SetActive(_state);
        }
        if (go.Army != null)
        {
            Log.DTag("march", "设置军队模型状态:{0}", _state);
            go.Army.transform.FindChild("modlePos").gameObject.SetActive(_state);
        }
    }

    public void DeActive_RoadArmy(walkInfo go)
    {
        Log.DTag("march", "影藏行军队列");
        go.Road.gameObject.SetGameObjectLayer(0);//设为Default
        if (go.Army != null)
        {
            go.Army.transform.FindChild("modlePos").gameObject.SetActive(false);//行军时影藏
        }
    }

    /// <summary>
    /// 删除不在附近的队列
    /// </summary>
    private void Delete_notShow_march()
    {
        if (RoadArmyInfo_GO.Count > 0)
        {
            List<uint> del_id = new List<uint>();

			List<string> temp_value = new List<string> ();
			List<string> temp_value1 = new List<string>();
            foreach (uint id in RoadArmyInfo_GO.Keys)
            {
				temp_value.Add(id + string.Empty);
                if (IsTooFarToPoint(id))
                {
                    del_id.Add(id);
					temp_value1.Add(id + string.Empty);
                }
            }
            for (int i = 0; i < del_id.Count; i++)
            {
                RoadArmyInfo_GO[del_id[i]].Dispose();
                DataMgr.Instance.marchingInfoDictionary.Remove(del_id[i]);
            }
        }
        if (RoadArmyInfo_Back.Count > 0)
        {
            List<uint> del_id = new List<uint>();
            foreach (uint id in RoadArmyInfo_Back.Keys)
            {
                if (IsTooFarToPoint(id))
                {
                    del_id.Add(id);
                }
            }
            for (int i = 0; i < del_id.Count; i++)
            {
                RoadArmyInfo_Back[del_id[i]].Dispose();
                DataMgr.Instance.marchingInfoDictionary.Remove(del_id[i]);
            }
        }
    }

    private bool IsTooFarToPoint(uint id)
    {
        if (!DataMgr.Instance.marchingInfoDictionary.ContainsKey(id)) return false;
        float dis = 0.0f;
        Vctor2 sP = new Vctor2(DataMgr.Instance.marchingInfoDictionary[id].SourceX, DataMgr.Instance.marchingInfoDictionary[id].SourceY);
        Vctor2 tP = new Vctor2(DataMgr.Instance.marchingInfoDictionary[id].TargetX, DataMgr.Instance.marchingInfoDictionary[id].TargetY);
        dis = Mathf.Abs((tP.y - sP.y) * targetPositionx + (sP.x - tP.x) * targetPositiony + (tP.x - sP.x) * sP.y +
                       (sP.y - tP.y) * sP.x) / Mathf.Sqrt((float)((tP.y - sP.y) * (tP.y - sP.y) + (sP.x - tP.x) * (sP.x - tP.x)));

        if (dis > 12f)
        {
            return true;
        }
        if ((sP.x <= targetPositionx - 7 && tP.x <= targetPositionx - 7) ||
            (sP.x >= targetPositionx + 7 && tP.x >= targetPositionx + 7) ||
            (sP.y >= targetPositiony + 9 && tP.y >= targetPositiony + 9) ||
            (sP.y <= targetPositiony - 9 && tP.y <= targetPositiony - 9))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 野怪状态
    public void Update_Monster_State(int srcX, int srcY, int targetX, int targetY, string mState)
    {
        Vctor2 _Src = new Vctor2(srcX, srcY);
        if (LandMgr_Dic_ContainKey(_Src) && m_Kland_Dic[_Src].m_Monster != null)
        {
            Log.DTag("kingdom","更新野怪的状态:{0},src:({1},{2}),target:({3},{4})",mState,srcX,srcY,targetX,targetY);
            m_Kland_Dic[_Src].m_Monster.GetComponent<Monster_Control>().Update_Monster_State(mState, new Vector2(srcX, srcY), new Vector2(targetX, targetY));
        }
        else
        {
            Log.ETag("kingdom","找不到野怪的信息,LandMgr_Dic_ContainKey:{0}",LandMgr_Dic_ContainKey(_Src));
            if (LandMgr_Dic_ContainKey(_Src))
            {
                Log.ETag("kingdom","m_Kland_Dic[({0},{1})].m_Monster==null",_Src.x,_Src.y);
            }
        }

    }
    #endregion
    /// <summary>
    /// 清除王国信息
    /// </summary>
    public void Claer_kingdommap()
    {
        Invoke("Clear_kingdom_info", 0.2f);
    }

    /// <summary>
    /// 清除王国中各种存储的信息
    /// </summary>
    public void Clear_kingdom_info()
    {
        #region 数据清理
        DataMgr.Instance.LandBuildingInfo.Clear();
        if (DataMgr.Instance.marchingInfoDictionary != null)
        {
            DataMgr.Instance.marchingInfoDictionary.Clear();
        }
        #endregion

        #region 行军队列相关清理
        List<walkInfo> temp1 = RoadArmyInfo_GO.Values.ToList<walkInfo>();
        for (int i = 0; i < temp1.Count; i++)
        {
            temp1[i].Dispose();
        }
        RoadArmyInfo_GO.Clear();
        temp1.Clear();
        temp1.AddRange(RoadArmyInfo_Back.Values.ToList<walkInfo>());
        for (int i = 0; i < temp1.Count; i++)
        {
            temp1[i].Dispose();
        }
        temp1.Clear();
        RoadArmyInfo_Back.Clear();
        #endregion


        foreach (var value in m_Kland_Dic.Values)
        {
            value.Destory_All();
            Destroy(value.gameObject);
        }
        m_Kland_Dic.Clear();
    }

    /// <summary>
    /// 增加地块信息
    /// </summary>
    /// <param name="_key"></param>
    /// <param name="go"></param>
    public void Add_build_info(Vctor2 _key, MapBaseUI go, uint _marchid = 0)
    {
        if (LandMgr_Dic_ContainKey(_key))
        {
            m_Kland_Dic[_key].m_UI_GO = go;
            m_Kland_Dic[_key].m_marchid = _marchid;
        }
    }

    #region 地图上的高亮网格


    /// <summary>
    /// 关闭地块自身的闪烁效果
    /// </summary>
    public void ShowLandGrid()
    {
        LandLightObj.gameObject.SetActive(false);
        for (int i = 0; i < mLiuBianXing.Count; i++)
        {
            mLiuBianXing[i].SetSafeActive(true);
        }
    }

    /// <summary>
    /// 关闭光圈(可移动范围)
    /// </summary>
    public void HideLandGrid()
    {
        for (int i = 0; i < mLiuBianXing.Count; i++)
        {
            mLiuBianXing[i].SetSafeActive(false);
        }
    }

    public void OffLandTwinkle()
    {
        HideLandLight();
    }


    #endregion

    #region 技能释放距离相关特效
    public void SetSkillCasting_distance_effect()
    {
        mScene_effect["ShiFaQuYuY"].SetActive(true);
        mScene_effect["ShiFaQuYuY"].transform.localPosition = GetLandPositionByXY(DataMgr.Instance.GetCurCastleInfo().PosX, DataMgr.Instance.GetCurCastleInfo().PosY);
        mScene_effect["ShiFaQuYuY"].transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
        mScene_effect["ShiFaQuYuY"].transform.localScale = new Vector3(0.859f, 0.870f, 1f);
    }
    /// <summary>
    /// 删除技能释放距离
    /// </summary>
    public void Remove_SkillCasting_distance_effect()
    {
        if (mScene_effect["ShiFaQuYuY"] != null)
        {
            mScene_effect["ShiFaQuYuY"].SetActive(false);
        }
    }

    public void Set_SkillCasting_distance_State()
    {
        if (mScene_effect["ShiFaQuYuY"].activeSelf)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("magic_info_3"));
            mScene_effect["ShiFaQuYuY"].SetActive(false);
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("magic_info_2"));
            SetSkillCasting_distance_effect();
        }
    }
    #endregion

    #region 行军队列相关

    void Set_road_color(uint march_id, bool isgo, GameObject road)
    {
        int _v;
        if (DataMgr.Instance.marchingInfoDictionary[march_id].UserID == DataMgr.Instance.UserData.UserID)
        {
            _v = 0;
            Log.E("1");
        }
        else
        {
            if (DataMgr.Instance.LeagueData.SelfLeagueID != 0)
            {
                if (DataMgr.Instance.marchingInfoDictionary[march_id].league_id == DataMgr.Instance.LeagueData.SelfLeagueID)
                {
                    _v = 1;
                    Log.E("2");
                }
                else if (isgo)
                {
                    if (DataMgr.Instance.marchingInfoDictionary[march_id].target_league_id == DataMgr.Instance.LeagueData.SelfLeagueID)
                    {
                        _v = 2;
                        Log.E("4");
                    }
                    else
                    {
                        _v = 3;
                        Log.E("5");
                    }
                }
                else
                {
                    _v = 3;
                    Log.E("3");
                }
            }
            else//没有联盟的
            {
                if (isgo)
                {
                    if (DataMgr.Instance.marchingInfoDictionary[march_id].target_userid == DataMgr.Instance.UserData.UserID)
                    {
                        _v = 2;
                        Log.E("7");
                    }
                    else
                    {
                        _v = 3;
                        Log.E("8");
                    }
                }
                else
                {
                    _v = 3;
                    Log.E("6");
                }
            }
        }
        Log.E("Num={0}",_v);
        switch (_v)
        {
            case 0:
                road.GetComponent<WalkRoad>().line.SetColors(new Color(0f, 1f, 0.21176471f), new Color(0f, 1f, 0.21176471f));
                break;
            case 1:
                road.GetComponent<WalkRoad>().line.SetColors(new Color(0.2f, 0.6f, 1f), new Color(0.2f, 0.6f, 1f));
                break;
            case 2:
                road.GetComponent<WalkRoad>().line.SetColors(new Color(1f, 0.07058824f, 0.07058824f), new Color(1f, 0.07058824f, 0.07058824f));
                break;
            case 3:
                road.GetComponent<WalkRoad>().line.SetColors(Color.white, Color.white);
                break;
        }
    }
    #endregion

    #region 行军地图相关


    /// <summary>
    /// 确认撤退
    /// </summary>
    /// <param name="_marchid"></param>
    public void Get_March_Back(uint _marchid)
    {
        System.Collections.Hashtable UsingData = new System.Collections.Hashtable();
        UsingData.Add("march_id", _marchid);
        string hashtableStr = JsonMapper.Serialize(UsingData);
        UIMgr.Instance.Open(EUIPage.UI_SpeedUp, new SpeedUIDataOnlyUse("march_back", hashtableStr));
    }


    /// <summary>
    /// 关闭当前所在位置的指示地格
    /// </summary>
    public void HideLandLight()
    {
        LandLightObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// 获取地格的指示预制
    /// </summary>
    /// <returns></returns>
    private void GetLandLightPrefab()
    {
        Transform _T = AreaRoot.FindChild("land_light");
        if (_T != null)
        {
            _T.name = "land_light_ToPos";
            LandLightObj = _T.gameObject;
        }
        LandLightObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// 移动地格的指示预制至目标点
    /// </summary>
    /// <param name="localPos"></param>
    public void MoveLandLightToPos(Vector3 localPos)
    {
        LandLightObj.gameObject.SetActive(true);
        LandLightObj.transform.localPosition = localPos;
    }
    #endregion

    #region 辅助方法
    /// <summary>
    /// 判断地块是否包含在字典中
    /// </summary>
    /// <param name="_vec"></param>
    /// <returns></returns>
    public bool LandMgr_Dic_ContainKey(Vctor2 _vec)
    {
        if (m_Kland_Dic.ContainsKey(_vec) && m_Kland_Dic[_vec].gameObject != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 显示需要燃火的城池
    /// </summary>
    /// <param name="_time"></param>
    public int Judge_Castle_OnFire(ulong _time)
    {
        ulong temp = 3600ul - (NetMgr.Instance.ServerTime - _time);//距离超时还有多少秒
        if (temp > 3600ul)
        {
            return 0;
        }
        return (int)temp;
    }

    /// <summary>
    /// 删除游戏物体
    /// </summary>
    /// <param name="_go"></param>
    public void Delete_GameObject(GameObject _go)
    {
        Destroy(_go);
    }

    /// <summary>
    /// 添加地格中的信息
    /// </summary>
    /// <param name="_vec"></param>
    /// <param name="_KL"></param>
    public void Add_To_LandMgrDic(Vctor2 _vec, KLandMgr _KL)
    {
        if (m_Kland_Dic.ContainsKey(_vec))
        {
            Log.E("已经存在了");
        }
        else
        {
            m_Kland_Dic.Add(_vec, _KL);
        }
    }

    /// <summary>
    /// 删除地格中的信息
    /// </summary>
    /// <param name="_vec"></param>
    public void Delete_From_LandMgrDic(Vctor2 _vec)
    {
        if (m_Kland_Dic.ContainsKey(_vec))
        {
            if (m_Kland_Dic[_vec].gameObject != null)
            {
                Destroy(m_Kland_Dic[_vec].gameObject);
            }
            m_Kland_Dic.Remove(_vec);
        }
    }

    /// <summary>
    /// 获取区域类型
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    /// <returns></returns>
    public int Judge_Grid_Type(int _x, int _y)
    {
        int _v = -1;
        Vctor2 t_vec = new Vctor2(_x / 32, _y / 32);
        if (Instance.m_contType.ContainsKey(t_vec))
        {
            _v = int.Parse(ConfigMgr.Instance.getValue(_y % 32 + 1, "x" + (_x % 32 + 1), "map_" + (Instance.m_contType[t_vec])));
        }
        return _v;
    }

    #region 地格显示
    /// <summary>
    /// 设置联盟的地格状态
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="_State"></param>
    public void Set_Land_To_Alliance(int x, int y, int _State)
    {
        for (int i = x - 1; i < x + 2; i++)
        {
            if ((i >= 0) && (i <= 1023))
            {
                if (i == x)//x[x-1,x+1]
                {
                    for (int j = y - 1; j < y + 2; j++)//y[y-1,y+1]
                    {
                        if ((j >= 0) && (j <= 1023))
                        {
                            Vctor2 temp = new Vctor2(i, j);
                            if (m_Kland_Dic.ContainsKey(temp))
                            {
                                m_Kland_Dic[temp].Set_State(i, j, _State, new Vctor2(x, y));
                            }
                        }
                    }
                }
                else//x[x-1,x+1]
                {
                    for (int j = (y - 1) + x % 2; j < (y + 1) + x % 2; j++)//y[y-1],y[x%2,x%2]
                    {
                        if ((j >= 0) && (j <= 1023))
                        {
                            Vctor2 temp = new Vctor2(i, j);
                            if (m_Kland_Dic.ContainsKey(temp))
                            {
                                m_Kland_Dic[temp].Set_State(i, j, _State, new Vctor2(x, y));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置圣地
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="_State"></param>
    public void Set_Land_To_HolyPlace(int x, int y, int _State)
    {
        for (int i = x - 1; i < x + 2; i++)
        {
            if ((i >= 0) && (i <= 1023))
            {
                if (i == x)//x[x-1,x+1]
                {
                    for (int j = y - 1; j < y + 2; j++)//y[y-1,y+1]
                    {
                        if ((j >= 0) && (j <= 1023))
                        {
                            Vctor2 temp = new Vctor2(i, j);
                            if (m_Kland_Dic.ContainsKey(temp))
                            {
                                m_Kland_Dic[temp].Set_State(i, j, _State, new Vctor2(x, y));
                            }
                        }
                    }
                }
                else//x[x-1,x+1]
                {
                    for (int j = (y - 1) + x % 2; j < (y + 1) + x % 2; j++)//y[y-1],y[x%2,x%2]
                    {
                        if ((j >= 0) && (j <= 1023))
                        {
                            Vctor2 temp = new Vctor2(i, j);
                            if (m_Kland_Dic.ContainsKey(temp))
                            {
                                m_Kland_Dic[temp].Set_State(i, j, _State, new Vctor2(x, y));
                            }
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// 设置秩序塔
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="state"></param>
    public void Set_Land_To_OrderTower(int x, int y, int state)
    {
        for (int i = x - 1; i < x + 2; i++)
        {
            if ((i >= 0) && (i <= 1023))
            {
                if (i == x)//x[x-1,x+1]
                {
                    for (int j = y - 1; j < y + 2; j++)//y[y-1,y+1]
                    {
                        if ((j >= 0) && (j <= 1023))
                        {
                            Vctor2 temp = new Vctor2(i, j);
                            if (m_Kland_Dic.ContainsKey(temp))
                            {
                                m_Kland_Dic[temp].Set_State(i, j, state, new Vctor2(x, y));
                            }
                        }
                    }
                }
                else//x[x-1,x+1]
                {
                    for (int j = (y - 1) + x % 2; j < (y + 1) + x % 2; j++)//y[y-1],y[x%2,x%2]
                    {
                        if ((j >= 0) && (j <= 1023))
                        {
                            Vctor2 temp = new Vctor2(i, j);
                            if (m_Kland_Dic.ContainsKey(temp))
                            {
                                m_Kland_Dic[temp].Set_State(i, j, state, new Vctor2(x, y));
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 迁城处理

    /// <summary>
    /// 设置迁移地格显示状态
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    public void Set_Land_Move(int _x, int _y)
    {
        if (Move_Castle_Model > 0)
        {
            Set_Land_Move_Castel_State(DataMgr.CKingID, _x, _y);
            if (Move_Castle_Model > 0)
            {
                EventMgr.Instance.DispatchEvent<Vctor2>(new CoreEvent<Vctor2>(451, new Vctor2(_x, _y)));
            }
        }
    }

    public void Update_After_Get_Data()
    {
        can_move_castle = true;
        foreach (var value in m_Move_Land_Dic)
        {
            if (m_Kland_Dic.ContainsKey(value.Key))
            {
                if (!Add_To_Dic(new Vctor2(value.Key.x, value.Key.y)))
                {
                    can_move_castle = false;
                }
            }
        }
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(452, can_move_castle));
    }

    /// <summary>
    /// 设置迁移地格显示
    /// </summary>
    /// <param name="_Kindid"></param>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    public void Set_Land_Move_Castel_State(uint _Kindid, int _x, int _y)
    {
        Clear_Land_From_Dic();

        switch (Move_Castle_Model)
        {
            case 0:
                break;
            case 1://城堡
            case 4://令牌
                //需要初始化联盟城堡的中心位置XY
                Add_land_to_Move1_Dic(_x, _y);
                break;
            case 2://领地
            case 3://王都
            case 5://诸侯
            case 6://混沌
            case 7://虚空
                Add_land_to_Move2_Dic(_x, _y);
                break;
        }
    }

    /// <summary>
    /// 添加可迁移地格，范围1
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    void Add_land_to_Move1_Dic(int x, int y)
    {
        can_move_castle = true;
        //33x33的范围，分为5组，顶部一组，  左右相同一组，中心一组，下方一组
        for (int i = x - 2; i < x + 3; i++)
        {
            if (i - x == 2 || i - x == -2)//顶部
            {
                for (int j = y - 1; j < y + 2; j++)
                {
                    if (!Add_To_Dic(new Vctor2(i, j)))
                    {
                        can_move_castle = false;
                    }
                }
            }
            else if (i == x)//中心
            {
                for (int j = y - 2; j < y + 3; j++)
                {
                    if (!Add_To_Dic(new Vctor2(i, j)))
                    {
                        can_move_castle = false;
                    }
                }
            }
            else //另外三种情况
            {
                for (int j = y - 2 + x % 2; j < y + 2 + x % 2; j++)
                {
                    if (!Add_To_Dic(new Vctor2(i, j)))
                    {
                        can_move_castle = false;
                    }
                }
            }
        }
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(452, can_move_castle));
    }

    /// <summary>
    /// 添加可迁移地格，范围2
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    void Add_land_to_Move2_Dic(int x, int y)
    {
        can_move_castle = true;
        for (int i = x - 1; i < x + 2; i++)
        {
            if (i == x)//中心
            {
                for (int j = y - 1; j < y + 2; j++)
                {
                    if (!Add_To_Dic(new Vctor2(i, j)))
                    {
                        can_move_castle = false;
                    }
                }
            }
            else //另外三种情况
            {
                for (int j = y - 1 + x % 2; j < y + 1 + x % 2; j++)
                {
                    if (!Add_To_Dic(new Vctor2(i, j)))
                    {
                        can_move_castle = false;
                    }
                }
            }
        }
        EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(452, can_move_castle));
    }

    /// <summary>
    /// 将地址添加到字典中并检查,每种迁城模式方式的字典是共用的，在需要新的迁城方式时必须清理字典.
    /// </summary>
    /// <param name="_vec"></param>
    /// <returns></returns>
    bool Add_To_Dic(Vctor2 _vec)
    {
        if (m_Kland_Dic.ContainsKey(_vec))
        {
            if (!m_Move_Land_Dic.ContainsKey(_vec))
            {
                m_Move_Land_Dic.Add(_vec, Move_Castle_Model);
            }
            return m_Kland_Dic[_vec].Get_Land_Move_State(_vec);
        }
        Log.E("目标地格不存在X：{0} Y：{1}", _vec.x, _vec.y);
        return false;
    }

    /// <summary>
    /// 清除地格字典中的信息
    /// </summary>
    public void Clear_Land_From_Dic()
    {
        foreach (var value in m_Move_Land_Dic)
        {
            if (m_Kland_Dic.ContainsKey(value.Key))
            {
                m_Kland_Dic[value.Key].Set_To_Mormal_State(value.Key);
            }
        }
        m_Move_Land_Dic.Clear();
    }

    /// <summary>
    /// 创建迁城到联盟领地的模型
    /// </summary>
    public void Creat_Alliance_Move_Model()
    {
        m_Alliance_Castel_Model = GameObject.Instantiate(m_Alliance_Root, transform.position, transform.rotation) as GameObject;
        if (m_Alliance_Castel_Model != null)
        {
            Vector3 vec = GetLandPositionByXY(m_CameraDrag.lx, m_CameraDrag.ly);
            vec.y = 1;
            m_Alliance_Castel_Model.SetGridChild(areaRoot.transform, 1f, vec, Quaternion.Euler(0, 140, 0), true);
            m_Alliance_Castel_Model.transform.SetMaterialRenderQueue(3002);
        }
    }

    /// <summary>
    /// 更新迁移模型到格子上
    /// </summary>
    public void Update_Allian_Castel_Model_Pos()
    {
        if (m_Alliance_Castel_Model != null)
        {
            Vector3 vec = GetLandPositionByXY(m_CameraDrag.lx, m_CameraDrag.ly);
            vec.y = 1;
            m_Alliance_Castel_Model.transform.localPosition = vec;
        }
    }

    /// <summary>
    /// 重置迁移模型
    /// </summary>
    public void Reset_Move_Model()
    {
        if (Move_Castle_Model == 1 || Move_Castle_Model == 4)
        {
            if (m_Alliance_Castel_Model != null)
            {
                Destroy(m_Alliance_Castel_Model);
                m_Alliance_Castel_Model = null;
            }
        }
        Move_Castle_Model = 0;
        m_State_Move_Mass = 0;
    }

    #region 王国行军界面调整位置设置跟随设置
    /// <summary>
    /// 清除点击目标和跟随队列数据
    /// </summary>
    public void Clear_KingdomLandArmy_Click()
    {
        m_GoToTar_Vec.x = 0;
        m_GoToTar_Vec.y = 0;
        m_Need_Follow_Army_Id = 0;
    }
    #endregion
    #endregion
    #endregion

    #region 新手引导专用方法
    public void InitWildMapEnemy()
    {
        StartCoroutine("InitEnemy");
    }

    IEnumerator InitEnemy()
    {
        for (int x = -7; x < 7; x++)
        {
            for (int y = -8; y < 9; y++)
            {
                int landx = targetPositionx + x;
                int landy = targetPositiony + y;
                Vctor2 vec = new Vctor2(landx, landy);
                if (DataMgr.Instance.LandBuildingInfo.ContainsKey(vec))
                {
                    if (DataMgr.Instance.LandBuildingInfo[vec] != null)
                    {
                        if (DataMgr.Instance.LandBuildingInfo[vec].castle_Army_ID == DataMgr.CCastleGuid)
                        {
                            PointInfo change = DataMgr.Instance.LandBuildingInfo[vec];
                            change.grid_name = I18N.T("newplayer_guide_enemyname");
                            change.grid_level = 15;
                            Set_Kingdom_Castle_Demo(landx, landy, change);

                            GuideDramaMgr.Instance.SetPos(targetPositionx, targetPositiony - 5);
                        }
                    }
                }
            }
        }
        yield return null;
    }

    private void Open_GuideDrama_NPCTalk()
    {
        GuideMgr.Instance.GuideBlock.gameObject.SetActive(false);
        GuideMgr.Instance.StartGuideDrama_NPCTalk(GuideDramaMgr.GuideDramaStep);
    }
    #endregion
}
