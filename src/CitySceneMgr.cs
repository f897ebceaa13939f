/*
 * Drives the inner-city scene: it requests lightmaps and the city prefab, and once the prefab
 * arrives AfterLoadCityScene finds the land roots and starts three more loads (building sprites,
 * effect templates and land-size templates). Each of those three callbacks bumps a shared counter
 * that raises AssetsIsReady. Lands are children named "land{id}" under mCityLandRoot; building
 * models are cloned from a size template or, for certain building types, reuse the land's existing
 * first child, and effects are cloned by name from cityEffectList. Most public methods return
 * early unless the city scene is current or the land templates are being applied. Delayed steps
 * use Invoke with method-name strings, so renaming those private methods breaks them without a
 * compile error. Task-guide methods move the camera to a chosen land, wait for CameraPath.isMoving
 * to clear, then place hand and circle markers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CitySceneMgr : MonoBehaviour {
    /// <summary>
    /// Level name used only by LoadLevelAssets for the additive scene load; it differs from
    /// CityName, which is the root object searched after loading.
    /// </summary>
    private const string cityName = "City_2.0";
    /// <summary>
    /// Land id that SetBuildingView treats as the wall plot: when a model is placed here, the
    /// land's SelectLand is asked to ShowFire.
    /// </summary>
    private const int mWallLandId = 30;
    /// <summary>
    /// Used both as the prefab name requested from cityPrefabs.ab and as the GameObject.Find target
    /// in AfterLoadCityScene, so the prefab's root must carry this exact name.
    /// </summary>
    private readonly string CityName = "MainCity_2.0";
    /// <summary>
    /// Seconds for the field-of-view tween; LoginCameraPlay also uses it as the touch-block time
    /// and as the delay before StartLesson, and MainCameraZoom uses it as the delay before
    /// CamZommFinished.
    /// </summary>
    public float camZoomTime = 1.2f;

    // 当前是否是内城场景
    public bool CIsCitySence = true;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before Awake runs and after the
    /// object is destroyed.
    /// </summary>
    private static CitySceneMgr m_Instance;
    /// <summary>
    /// Keyed by sprite asset name; filled by OnLoadCityBuildSprite and read by LoadBuildSprite
    /// using the building's "model" config value. Dictionary.Add throws if two loaded sprites share
    /// a name.
    /// </summary>
    private Dictionary<string, Sprite> BuildSprites = new Dictionary<string, Sprite>();
    private GameObject mMainCamera;
    /// <summary>
    /// Every effect instance cloned by onLoadCityEffect; ClearCityAllLand destroys these objects,
    /// while CleanCityEffect only empties the list.
    /// </summary>
    private List<GameObject> cityBuildEffect = new List<GameObject>();
    /// <summary>
    /// Effect names added per land through Add_Land_Effect, used there to refuse a second copy;
    /// Delete_Land_Effect removes one name and ClearCityBuild drops the land's whole entry.
    /// </summary>
    private Dictionary<int, List<string>> Dic_Land_Effect = new Dictionary<int, List<string>>();
    /// <summary>
    /// Scratch list that CityAlarmView clears and refills on each call.
    /// </summary>
    private List<uint> AllStateGroup = new List<uint>();
    public CameraPath m_CameraPath;
    public GameObject mCity;  // 场景层级2
    public Transform mCityLandRoot;   // 场景层级3
    public Transform mCityCollider;
    private GameObject mLargeLand;
    private GameObject mMediumLand;
    private GameObject mSmallLand;
    private GameObject mWall;
    private GameObject mCityEffect;
    /// <summary>
    /// Six-slot array filled slot by slot from loaded textures; Invoke_Goto assigns it to
    /// LightmapSettings again on each city entry.
    /// </summary>
    public LightmapData[] CityLightMap;

    /// <summary>
    /// Counts finished loads toward AssetsIsReady; see ScenseIsReady.
    /// </summary>
    private int loadCont;
    public bool AssetsIsReady = false;
    private uint m_Task_id = 0;
    private int m_Targert_id = 0;
    public uint currentCityId;

    public GameObject m_Guide_Hand_Small;
    public GameObject m_Guide_Hand_Large;

    /// <summary>
    /// Land id to the building instance cloned by CreatBuildModel; reused building types are not
    /// recorded here. ClearCityAllLand destroys and removes every entry.
    /// </summary>
    private Dictionary<int, Transform> cityBuilDictionary;

    /// <summary>
    /// Set by whichever fires first, the update event or the Update poll, so those two paths send
    /// the CityLoadDone loading state at most once between them.
    /// </summary>
    private bool isUpdateFileFinished = false;

    /// <summary>
    /// Inactive effect templates, replaced wholesale by the list handed to OnLoadCityEffect; clones
    /// are looked up from it by exact name.
    /// </summary>
    private List<GameObject> cityEffectList;
    /// <summary>
    /// Ensures the lightmap bundle is requested only once per city visit; CleanLightmap sets it
    /// back to false.
    /// </summary>
    public bool Lightmaploaded;

    //资源加载完成
    private bool IsLoadCityRes = false;

    /// <summary>
    /// Becomes true once the four land templates are stored and is not reset here;
    /// ShowCityBuildView returns early until it is true.
    /// </summary>
    private bool IsLoadedCityRes = false;

    /// <summary>
    /// Stops LoadBuildAssets from requesting the sprites again once they have been added to
    /// BuildSprites.
    /// </summary>
    private bool IsLoadCityBuildSprite = false;

    /// <summary>
    /// 警报事件 当前触发的最严重事件
    /// </summary>
    private uint m_State = 0;

    /// <summary>
    /// Land the task guide is currently pointing at; set by the Task_Guide_Func coroutines and read
    /// by Click_Land.
    /// </summary>
    public int CS_land_id;

    /// <summary>
    /// Entry point for loading the city. The lightmap request is skipped when one was already made
    /// this visit, but the prefab request is issued on every call. The two callbacks are separate,
    /// and nothing here orders them.
    /// </summary>
    public void LoadCitySceneAssets()
    {
        if (!Lightmaploaded)
        {
            Lightmaploaded = true;
            AssetsMgr.Instance.GetAsset(onLoadLightMapRes, "citylightmap.ab", new string[] {
                "LightmapFar-0",
                "LightmapFar-1",
                "LightmapFar-2",
                "LightmapFar-3",
                "LightmapFar-4",
                "LightmapFar-5"
                });
        }

        AssetsMgr.Instance.GetAsset(onLoadCitySceneRes, "cityPrefabs.ab", new string[] {
            "MainCity_2.0"
         });
    }

    private void onLoadCitySceneRes(List<GameObject> gos)
    {
        // An empty result ends the chain here: AfterLoadCityScene is never reached, so none of the
        // follow-up loads start.
        if (gos.Count < 1)
        {
            return;
        }
        // Only the first returned object gets shaders applied; the rest are ignored.
        KindomSceneMgr.Instance.LoadShader<MeshRenderer>(gos[0]);
        AfterLoadCityScene();
    }

    private void onLoadLightMapRes(List<Texture2D> gos)
    {
        if (gos.Count < 1)
        {
            return;
        }
        // The array is created with six slots and written by index, so it relies on receiving at
        // most six textures; fewer leaves the trailing slots null.
        if (CityLightMap == null)
        {
            CityLightMap = new LightmapData[6];
        }
        for (int i = 0; i < gos.Count; i++)
        {
            LightmapData data = new LightmapData();
            data.lightmapFar = gos[i];
            CityLightMap[i] = data;
        }
        // Applies the lightmaps at once; Invoke_Goto assigns the same array again later.
        LightmapSettings.lightmaps = CityLightMap;
    }

    /// <summary>
    /// Nulls each slot, then drops the array and clears Lightmaploaded, so the next
    /// LoadCitySceneAssets requests the textures again. LightmapSettings.lightmaps itself is not
    /// changed here.
    /// </summary>
    private void CleanLightmap()
    {
        if (CityLightMap != null)
        {
            for (int i = 0; i < CityLightMap.Length; i++)
            {
                CityLightMap[i] = null;
            }
        }
        CityLightMap = null;
        Lightmaploaded = false;
    }

    private void Awake() {
		m_Instance = this;
        cityEffectList = new List<GameObject>();
        // Removed in OnDestroy with the same handler, so this subscription lives exactly as long
        // as the object.
        EventMgr.Instance.AddEventListener<bool>(ECoreEventType.EID_Event_UpdateFile_Finished, OnUpdateFileFinished);
    }

    /// <summary>
    /// 游戏结束时候回调
    /// </summary>
    private void OnDestroy() {
        EventMgr.Instance.RemoveEventListener<bool>(ECoreEventType.EID_Event_UpdateFile_Finished, OnUpdateFileFinished);
        m_Instance = null;
    }

    private void Start() {
		// MainCamera and m_CameraPath both depend on this lookup; if no object named "Main Camera"
		// exists, later camera calls fail on null.
		mMainCamera = GameObject.Find ("Main Camera");
        cityBuilDictionary = new Dictionary<int, Transform>();
        m_CameraPath = mMainCamera.GetComponent<CameraPath>();
    }

    public static CitySceneMgr Instance
    {
        get { return m_Instance; }
    }

    public Camera MainCamera
    {
        // Calls GetComponent on every access, including inside each tween getter and setter.
        get { return mMainCamera.GetComponent<Camera>(); }
    }

    /// <summary>
    /// 更新文件成功
    /// </summary>
    /// <param name="e"></param>
    private void OnUpdateFileFinished(CoreEvent<bool> e)
    {
        // Shares the flag with the Update poll, so only the first of the two sends the loading
        // state.
        if (!isUpdateFileFinished)
        {
            isUpdateFileFinished = true;
            UIMgr.Instance.SetLodingPlayStart(lodingState.CityLoadDone);
        }
    }

    private void Update()
    {
        // Polls every frame until the flag is set; after that the check short-circuits on the
        // flag.
        if (VersionMgr.Instance.updateFileSucceed && !isUpdateFileFinished)
        {
            isUpdateFileFinished = true;
            UIMgr.Instance.SetLodingPlayStart (lodingState.CityLoadDone);
		}
	}

    /// <summary>
    /// 加载内城场景资源包
    /// </summary>
    private IEnumerator LoadLevelAssets(string name)
    {
        // The bundle comes from the built-in WWW path with ASSETS_VERSION as the cache version, so
        // raising that version forces a fresh download. The writable path is computed only for
        // logging.
        string bundleName = name + ".ab";
        string filePath = FileMgr.GetWritablePath();
        string pathtemp = filePath + bundleName;
        Log.W("CitySceneMgr.LoadLevelAssets :  GetWritablePath:{0}", pathtemp);
        WWW www = null;
        Log.W("CitySceneMgr.LoadLevelAssets bundleName:{0} not Exist!! use WWW!! GetBuiltInWWWPath:{1},  VersionMgr.ASSETS_VERSION:{2}", pathtemp, FileMgr.GetBuiltInWWWPath() + bundleName, VersionMgr.ASSETS_VERSION);
        www = WWW.LoadFromCacheOrDownload(FileMgr.GetBuiltInWWWPath() + bundleName, VersionMgr.ASSETS_VERSION);
        yield return www;
        if (www != null && www.error == null)
        {
            AssetBundle ab = www.assetBundle;
            // The bundle has to stay loaded until the additive level load finishes, because the
            // level's content comes from it.
            AsyncOperation async = Application.LoadLevelAdditiveAsync(cityName);
            yield return async;
            AfterLoadCityScene();
            // Unload(false) frees the bundle's data but keeps objects already loaded from it alive
            // in the scene.
            ab.Unload(false);
            www = null;
            Log.W("CitySceneMgr.LoadLevelAssets :  succeed load Level!!!!");
        }
        else
        {
            Log.E("[SceneMgr].LoadLevelAssets error:{0}", www.error);
            Debug.LogError(string.Format("[SceneMgr].LoadLevelAssets error:{0}", www.error));
        }
    }

    /// <summary>
    /// 内城场景加载完成
    /// </summary>
    private void AfterLoadCityScene()
    {
        // Must run first: InitLandScript reads child transforms of mCity.
        mCity = GameObject.Find(CityName);
        InitLandScript();
        InitShader();
        UIMgr.Instance.SetLodingPlayStart(lodingState.CityLoadDone);
        // Cur_Scene is set before the three loads start, so the scene guards in their callbacks
        // and in SetBuildingView pass.
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_City;
        SceneMgr.Instance.Scene_Changing = false;
        LoadBuildAssets();
        LoadCityEffect();
        // Requests the four land-size templates; their callback places the buildings, so building
        // display waits on this load.
        LoadCityAssets();
    }

    private void LoadCityAssets()
    {
        // onLoadCityRes reads the results by index, so it relies on them arriving in this name
        // order: large, medium, small, wall.
        AssetsMgr.Instance.GetAsset(onLoadCityRes, "buildingprefabs.ab", new string[] {
            "large",
            "medium",
            "small",
            "wall"
        });
    }

    private void LoadTransparentColored(GameObject go)
    {
    }

    private void onLoadCityRes(List<GameObject> gos)
    {
        // With fewer than four results nothing is stored, IsLoadedCityRes stays false, and
        // ShowCityBuildView keeps returning early.
        if (gos.Count < 4)
        {
            Log.W("CitySceneMgr onLoadCityRes() gos.Count < 4");
            return;
        }
        IsLoadCityRes = true;
        IsLoadedCityRes = true;
        mLargeLand = gos[0];
        LoadTransparentColored(mLargeLand);
        // The templates are hidden and only cloned by CreatBuildModel, so they never appear in the
        // scene themselves.
        mLargeLand.SetSafeActive(false);
        mMediumLand = gos[1];
        LoadTransparentColored(mMediumLand);
        mMediumLand.SetSafeActive(false);
        mSmallLand = gos[2];
        LoadTransparentColored(mSmallLand);
        mSmallLand.SetSafeActive(false);
        mWall = gos[3];
        mWall.SetSafeActive(false);
        // One of the three readiness steps, counted before the buildings are placed below.
        ScenseIsReady();
        IsLoadCityRes = false;
        // Lock icons are shown only if the tile-build response has already arrived. Otherwise
        // currentCityId keeps whatever SetCityLockLandView stored last, and that id is used by the
        // next line.
        if (NetMgr.Instance.UINetCastleMsg.m_getTileBuild_Response)
        {
            SetCityLockLandView(currentCityId);
        }
        ShowCityBuildView(currentCityId);
        // hasLoadCity is 0 only before the first completed city load, so the mask close and the
        // login camera run once, before the flag is set to 1.
        if (GameMgr.Instance.m_prefsCfg.hasLoadCity == 0)
        {
            CloseMask();
        }
        GameMgr.Instance.m_prefsCfg.hasLoadCity = 1;
        EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_CityRes_LoadComplete, 1);
    }

    private void CloseMask()
    {
        Log.W("DelayCloseMask  EID_Event_CorEvent_CloseMask ");
        EventMgr.Instance.DispatchEvent<bool>(ECoreEventType.EID_Event_CorEvent_CloseMask, true);
        // The login camera runs only while the city scene is current.
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
        {
            LoginCameraPlay();
        }
    }

    private void CleanCityAssets()
    {
        // Destroys the four land templates; IsLoadedCityRes is left as it is.
        Destroy(mLargeLand);
        Destroy(mMediumLand);
        Destroy(mSmallLand);
        Destroy(mWall);
    }

    private void LoadBuildAssets()
    {
        if (!IsLoadCityBuildSprite)
        {
            AssetsMgr.Instance.GetAsset(OnLoadCityBuildSprite, "buildingprefabs.ab");
        }
    }

    private void OnLoadCityBuildSprite(List<Sprite> gos)
    {
        // Sprites are keyed by their asset name, which must equal the "model" value in
        // city_building for LoadBuildSprite to find them.
        if (gos.Count > 0)
        {
            for (int i = 0; i < gos.Count; i++)
            {
                BuildSprites.Add(gos[i].name, gos[i]);
            }
        }
        // Set even when no sprites arrived, so the readiness counter still advances.
        IsLoadCityBuildSprite = true;
        ScenseIsReady();
    }

    private void LoadCityEffect()
    {
        AssetsMgr.Instance.GetAsset(OnLoadCityEffect, "buildingeffect.ab", new string[0]);
    }

    private void OnLoadCityEffect(List<GameObject> gos)
    {
        // An empty list returns before ScenseIsReady, so in that case the counter cannot reach
        // three on this round.
        if (gos.Count == 0)
        {
            return;
        }
        // A fresh holder object is created on each load, and the templates are parented under it,
        // inactive.
        mCityEffect = new GameObject("CityEffect");
        for (int i = 0, count = gos.Count; i < count; i++)
        {
            gos[i].transform.SetParent(mCityEffect.transform, false);
            gos[i].gameObject.SetActive(false);
        }
        cityEffectList = gos;
        ScenseIsReady();
    }

    private void CleanCityEffect()
    {
        // Returns while the city is still the current scene, so clearing happens only when called
        // after the scene has changed, as on the leave path through CleanCity.
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
        {
            return;
        }
        // The cityBuildEffect instances are only forgotten here, not destroyed.
        cityEffectList.Clear();
        Destroy(mCityEffect);
        cityBuildEffect.Clear();
    }

    private void InitShader()
    {
    }

    private void InitLandScript()
    {
        // Lands are looked up by name under CityBuild; a prefab without that child leaves
        // mCityLandRoot null, and the loop below then fails.
        mCityLandRoot = mCity.transform.FindChild("CityBuild");
        Log.DTag("assets", "InitLandScript mCityLandRoot");
        mCityCollider = mCity.transform.FindChild("CityCollider");
        for (int i = 0; i < mCityLandRoot.childCount; i++)
        {
            // Visits every land child so each has its SelectLand in place before any building is
            // set.
            mCityLandRoot.GetChild(i).GetComponent<SelectLand>(true);
        }
    }

    private void ScenseIsReady()
    {
        // Example: sprites arrive (1), land templates (2), effects (3); AssetsIsReady becomes true
        // and the counter returns to 0. The counter does not record which load finished, so a
        // repeated callback also counts.
        loadCont++;
        if (loadCont == 3)
        {
            AssetsIsReady = true;
            loadCont = 0;
        }
    }

    /// <summary>
    /// Sends the food and wood resource init and the output refreshes, then checks whether the city
    /// is dead; nothing happens for an unknown city id.
    /// </summary>
    public void InitCityView(uint cityId)
    {
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (info != null)
        {
            EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_MESSAGEBOX_RESOURCE_INIT, (int)Res_Type.food);
            EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_MESSAGEBOX_RESOURCE_INIT, (int)Res_Type.wood);

            EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_UPDATE_RESTYPE_OUTPUT, 0);
            EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_UPDATE_PEOPLE_OUTPUT, 0);

            CityStateView(cityId);
            if (armygather.Instance == null)
            {
                Log.ETag("march", "armygather.Instance 为空");
                return;
            }
        } 
    }

    /// <summary>
    /// 切换城池，城到城
    /// </summary>
    /// <param name="cityId">城池ID</param>
    /// <param name="isInCity">是否回自己的城</param>
    /// <param name="delayTime">延迟进入时间</param>
    /// <param name="isReconnect">是否重连</param>
    public void SwitchCityView(uint cityId, bool isInCity, float delayTime, bool isReconnect = false)
    {      
        // The current castle id is switched before the scene check, so everything afterwards,
        // including ReloadCity, works with the new city.
        DataMgr.CCastleGuid = cityId;
        // && binds tighter than ||, so this branch covers entering or leaving the city scene in
        // either direction; field-to-field and city-to-city are the two branches below.
        if (isInCity && SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City
            || !isInCity && SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
        {
            //城到野或野到城，都是需要重进场景

            //切换城，中间加个黑屏
            EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_EnterSence, 1);
        }
        else if (!isInCity && SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City)
        {
            //野到野
            if (!isReconnect)
            {
                EventMgr.Instance.DispatchEvent<bool>(ECoreEventType.EID_Assembly_To_City, false);
            }
        }
        else if (isInCity && SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City)
        {
            //城到城   
            EventMgr.Instance.DispatchEvent<bool>(ECoreEventType.EID_Assembly_To_City, true);
        }
        // Every branch ends here, so the city data is reloaded after delayTime whatever the
        // transition.
        StartCoroutine(ReloadCity(cityId, delayTime));
    }

    /// <summary>
    /// 切换城池
    /// </summary>
    /// <param name="cityId"></param>
    /// <param name="delayTime"></param>
    /// <returns></returns>
    private IEnumerator ReloadCity(uint cityId, float delayTime)
    {
        // The delay lets the black screen or assembly transition start before data is reset.
        yield return new WaitForSeconds(delayTime);

        // Whatever the old patrol dragon instance is gets destroyed first; a new component is then
        // added only when the city root exists and has a Dragon_fire_city child.
        Destroy(DragonFly.Instance);
        DragonFly.Instance = null;
        //生成巡逻龙
        if (SceneMgr.Instance.Cur_Scene == Scene_Type.Scene_City && Instance.mCity)
        {
            Transform dragon = Instance.mCity.transform.FindChild("Dragon_fire_city");
            if (dragon)
            {
                dragon.gameObject.AddComponent<DragonFly>().Reset();
            }
        }

        //请求login 1019信息
        Utils.ReqGetGiftList(null);

        //请求英雄信息
        HeroMgr.Instance.Send_c2s_get_hero_request();

        // 清理城时间通知队列           
        DataMgr.Instance.ClearCityTimeQueue(cityId);
        // 重新加载资源
        DataMgr.Instance.ReloadCityResInfo(cityId);
        // 加载城建筑信息
        DataMgr.Instance.ReloadCityBuilding(cityId);
        // 添加城市时间状态
        DataMgr.Instance.ReloadCityTimeQueue(cityId);

        // Nothing follows this wait, so it only delays the end of the coroutine.
        yield return new WaitForSeconds(1f);
    }

    //上电梯重置相机位置
    public void ResetMainCamera()
    {
        // Null only when Start found no CameraPath on the main camera.
        if (m_CameraPath == null)
        {
            return;
        }
        m_CameraPath.ResetCamera();
    }

    // 登录后自动观看视频
    public void LoginCameraPlay()
    {
        ResetMainCamera();
        // Zooms field of view from 14 to 6 and then restarts camera movement. Touch is blocked for
        // the same duration, and StartLesson fires when the zoom ends.
        MainCameraZoom(14f, 6f, true);
        UIMgr.Instance.BlockingScreenTouch(camZoomTime);
        Invoke("StartLesson", camZoomTime);
    }

    // 摄像机拉近后开始上课
    private void StartLesson()
    {
        // The guide starts only if no guide drama is already running.
        if (!GuideDramaMgr.IsGuideDramaing)
        {
            EventSysteam.Raise_StartGuide();
        }
    }
    
    /// <summary>
    /// 城市相机拉近拉远
    /// </summary>
    public void MainCameraZoom(float from, float to, bool _EnableMove)
    {
        // The tween starts from the given value, not the current one, so a zoom still in progress
        // jumps. With the defaults, 14 to 6 takes 1.2 seconds with OutCubic easing.
        MainCamera.fieldOfView = from;
        Tweener tween = DOTween.To(() => MainCamera.fieldOfView, x => MainCamera.fieldOfView = x,
           to, camZoomTime).SetEase(Ease.OutCubic);
        if (_EnableMove)
        {
            // Restarting the camera path waits for the tween's duration so movement resumes after
            // the zoom ends.
            Invoke("CamZommFinished", camZoomTime);
        }
    }

    /// <summary>
    /// 摄像机拉近后继续移动
    /// </summary>
    private void CamZommFinished()
    {
        m_CameraPath.StartCamera();
    }

    /// <summary>
    /// 相机移动到指定地格
    /// </summary> 
    public void MainCamMoveToLand(int landID, float speed)
    {
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City)
        {
            // Outside the city a localized prompt is shown instead of moving.
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_39"));
            return;
        }

        GameObject landObj = GetCityLandObj(landID);
        if (landObj != null)
        {
            // Only x and z are passed; the camera path keeps its own height.
            MainCamMovePos(landObj.transform.position.x, landObj.transform.position.z, speed);
        }
    }

    /// <summary>
    /// 摄像机移动到指定坐标
    /// </summary>
    public void MainCamMovePos(float x, float z, float speed)
    {
        m_CameraPath.MoveTarget(x, z, speed);
    }

    /// <summary>
    /// 暂停相机移动
    /// </summary>
    public void StopMainCameraMove(float delayTime)
    {
        // Exactly zero stops at once; any other value, including a negative one, goes through
        // Invoke by method name.
        if (delayTime == 0)
        {
            stopMainCamera();
        }
        else
        {
            Invoke("stopMainCamera", delayTime);
        }
    }

    private void stopMainCamera()
    {
        m_CameraPath.StopCarmera();
    }

    /// <summary>
    /// 继续移动摄像机
    /// </summary>
    public void OpenMainCameraMove()
    {
        m_CameraPath.StartCamera();
    }

    public GameObject GetCityLandObj(int landId)
    {
        // 判断当前是否在城市场景
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            Log.DTag("logic", "GetCityLandObj 当前不在内城场景或者内城场景资源未加载,Cur_Scene:{0},IsLoadCityRes:{1}", SceneMgr.Instance.Cur_Scene, IsLoadCityRes);
            return null;
        }
        Transform land = null;
        if (mCityLandRoot == null)
        {
            Log.ETag("logic", "GetCityLandObj mCityLandRoot为空");
            return null;
        }
        // Example: landId 12 looks for a child named "land12" under CityBuild.
        land = mCityLandRoot.FindChild(string.Format("land{0}", landId));
        if (!land)
        {
            Log.ETag("logic", "GetCityLandObj 未找到地格id:{0}", landId);
            return null;
        }
        return land.gameObject;
    }

    /// <summary>
    /// 设置地块闪烁
    /// </summary>
    /// <param name="landId">地块ID</param>
    /// <param name="isTween">是否闪烁</param>
    public void Set_Land_Tween(int landId, bool isTween)
    {
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }
        // There is no null check here, so an unknown landId or a land without SelectLand throws
        // rather than returning.
        GameObject landObj = mCityLandRoot.FindChild(string.Format("land{0}", landId)).gameObject;
        landObj.GetComponent<SelectLand>().SetLandTwinkle(isTween);
    }

    public void SetBuildingView(uint cityId, int landId)
    {
        if(SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            Log.W("CitySceneMgr  SetBuildingView()   SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes");
            return;
        }
        // Only the castle currently shown may change the scene; updates for other castles are
        // logged and dropped.
        if (cityId != DataMgr.CCastleGuid)
        {
            Log.W("不在当前城池 Cur:{0} CityID:{1}", DataMgr.CCastleGuid, cityId);
            return;
        }      
    
        // CityLands is a Dictionary, so a landId with no entry throws KeyNotFoundException before
        // the null check below.
        CityLandInfo linfo = DataMgr.Instance.GetCastleInfoByGuid(cityId).CityLands[landId];
        
        if (linfo != null)
        {
            CityBuildInfo bInfo = linfo.Build;
            
            if (bInfo != null)
            {
                //如果是学院则更新科技与研究系统状态
                if (bInfo.BuildType == BuildingType.btype_school)
                {
                    // A school building triggers a refresh of the system and research open states.
                    SystemDataMgr.Instance.Snyc_System_Info_Request(OpenSystemType.System);
                    SystemDataMgr.Instance.Snyc_System_Info_Request(OpenSystemType.Research);
                }
                if (linfo.State == landState.normal)
                {        
                    // delInfo is false, so the old model and effects are cleared while linfo.Build
                    // survives for the steps below.
                    ClearCityBuild(cityId, landId, false);
                    if (bInfo.State == buildState.creating)
                    {
                        // A building still being created shows only the construction effect and
                        // gets no model.
                        AddBuildCreatingEffect(bInfo.LandID);
                    }
                    else
                    {
                        GameObject model = CreatBuildModel(bInfo.LandID, bInfo.BuildID);
                        if (model)
                        {
                            linfo.Build.BuildObj = model;
                            UIMgr.Instance.SetBuildLvTag(linfo);

                            // Upgrading or demolishing buildings show both the model and the
                            // construction effect.
                            if (bInfo.State == buildState.updating || bInfo.State == buildState.destroy)
                            {
                                AddBuildCreatingEffect(bInfo.LandID);
                            }
                            if (bInfo.LandID == mWallLandId)
                            {
                                SelectLand landObj = model.transform.parent.GetComponent<SelectLand>();
                                if (landObj != null)
                                {
                                    landObj.ShowFire();
                                }
                            }
                        }
                       
                    }
                }
                else
                {
                    Log.E("地格状态错误，不能放置建筑！  CItyID:{0} LandID:{1} LandState:{2}", cityId, linfo.LandID, linfo.State.ToString());
                }
            }
        }
        else
        {
            Log.E("CitySceneMgr  SetBuildingView()  linfo == null");
        }
    }

	/// <summary>
	/// Uses the building's own "lvup_effect" name from city_building; the overload below uses the
	/// default level-up effect.
	/// </summary>
	public void SetBuildLvUpEffect(int buildid,int landId)
	{
		// 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
			return;
		}
		CityLandInfo linfo = null;
		if (DataMgr.Instance.GetCurCastleInfo() != null)
        {
			linfo = DataMgr.Instance.GetCurCastleInfo().CityLands[landId];
        }
        if (linfo != null)
        {
            // GetCityLandObj can return null when the land is missing, and .transform then throws.
            Transform land = GetCityLandObj(landId).transform;
			loadBuildLvupEffectRes(land,buildid);
        }
    }

	/// <summary>
	/// Passes 0 as build id so loadBuildLvupEffectRes falls back to "BuildLevelUpEffect".
	/// </summary>
	public void SetBuildLvUpEffect(int landId)
	{
		// 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }
		CityLandInfo linfo = null;
		if (DataMgr.Instance.GetCurCastleInfo() != null)
        {
			linfo = DataMgr.Instance.GetCurCastleInfo().CityLands[landId];
        }
        if (linfo != null)
        {
			Transform land = GetCityLandObj(landId).transform;
			loadBuildLvupEffectRes(land,0);
        }
        
    }

    /// <summary>
    /// Returns the GameObject that represents the building on this land, or null when the land or
    /// current castle is missing.
    /// </summary>
    private GameObject CreatBuildModel(int landId, int buildId)
    {
        GameObject landObj = GetCityLandObj(landId);
        if (!landObj)
        {
			Log.ETag("assets", "找不到地格id:{0}", landId);
            return null;
        }
		
        Transform land = landObj.transform;
        if (land != null && DataMgr.Instance.GetCurCastleInfo() != null)
        {
            int landSize = DataMgr.Instance.GetCurCastleInfo().CityLands[landId].Size;
            GameObject large = null;
            string buildingtype = ConfigMgr.Instance.getValue(buildId, "buildingtype", "city_building");
			// These five building types use the object already placed on the land instead of a
			// template clone. A second child, if exactly two exist, is destroyed and child 0 is
			// returned. ClearCityLandObj and DestoryBuildModel skip the same five types, so the
			// three lists must stay equal.
			if (int.Parse(buildingtype) == 1 || int.Parse (buildingtype) == 8 ||
				int.Parse (buildingtype) == 12 || int.Parse (buildingtype) == 28 || int.Parse (buildingtype) == 15) {
				if (land.childCount == 2) {
					DestroyImmediate (land.GetChild (1).gameObject);
				}
				return land.GetChild (0).gameObject;
			}
			// Example: Size 2 selects mMediumLand. A size outside 1 to 3 leaves large null, and
			// the next line then fails.
			if (landSize == 1)
            {
                large = mSmallLand;
            }
            else if (landSize == 2)
            {
                large = mMediumLand;
            }
            else if (landSize == 3)
            {
                large = mLargeLand;
            }

            // The sprite is set on the shared template before cloning, so the clone inherits it
            // and the template keeps that sprite until the next building is made.
            SpriteRenderer buildRenderer = large.GetComponentInChildrenFast<SpriteRenderer>();
            LoadBuildSprite(buildRenderer, buildId);
            string effectType = ConfigMgr.Instance.getValue(buildId, "animation", "city_building");
            // A non-empty "animation" value spawns that effect on the land; a name not in
            // cityEffectList spawns nothing.
            if (effectType != string.Empty)
            {
                //加载特效
                loadCityEffectRes(effectType, land);
            }

            GameObject retObj = land.gameObject.AddChild(large);

            if (retObj)
            {
                // Overwrites any earlier entry for this land, so only the newest clone is tracked
                // for ClearCityAllLand.
                cityBuilDictionary[landId] = retObj.transform;
            }

            return retObj;
        }
        return null;
    }

    private void LoadSprite(SpriteRenderer srender,int buildId,string tablename)
    {
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }
        // Both config values are split into string arrays; rect needs four numeric parts and pivot
        // two, or int.Parse and float.Parse throw.
        string rects = ConfigMgr.Instance.getValue(buildId, "rect", tablename);
        string[] rect = UIUsefulTool.ConvertStrToArrary(rects);
        string pivots = ConfigMgr.Instance.getValue(buildId, "pivot", tablename);
        string[] pivot = UIUsefulTool.ConvertStrToArrary(pivots);
        
        Rect rc = new Rect(int.Parse(rect[0]), int.Parse(rect[1]), int.Parse(rect[2]), int.Parse(rect[3]));
        Texture2D tex = srender.sprite.texture;
        if (tex != null)
        {
            // Cuts the sub-rectangle out of the renderer's current texture, with a pivot given in
            // the sprite's normalized units.
            Sprite sp = Sprite.Create(tex, rc, new Vector2(float.Parse(pivot[0]), float.Parse(pivot[1])));
            srender.sprite = sp;
        }
    }

    private void LoadBuildSprite(SpriteRenderer srender, int buildId)
    {
        if (srender != null && srender.sprite != null)
        {
            string buildmodel = ConfigMgr.Instance.getValue(buildId, "model", "city_building");
                       
            // If the model name has no loaded sprite, the renderer keeps its current sprite, which
            // may be the one set for a previous building on the same template.
            if (BuildSprites.ContainsKey(buildmodel))
            {              
                 srender.sprite = BuildSprites[buildmodel];
            }
        }
        else
        {
            Log.E("none of SpriteRenderer");
        }
    }


    /// <summary>
    /// 添加建造中特效
    /// </summary>
    /// <param name="landId"></param>
    public void AddBuildCreatingEffect(int landId)
    {
        Log.DTag("city", "CitySceneMgr  AddBuildCreatingEffect()  Enter  landId:{0}", landId);
        // 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }

        Log.DTag("city", "CitySceneMgr  AddBuildCreatingEffect()  landId:{0}", landId);
        // Example: land "size" 2 becomes "BuildCreatingEffect_medium". A size outside 1 to 5
        // leaves the raw number string as the name, which matches no template, so nothing spawns.
        string effectName = ConfigMgr.Instance.getValue(landId, "size", "land_info");
        if (effectName != string.Empty)
        {
            switch (int.Parse(effectName))
            {
                case 1:
                    effectName = "BuildCreatingEffect_small";
                    break;
                case 2:
                    effectName = "BuildCreatingEffect_medium";
                    break;
                case 3:
                    effectName = "BuildCreatingEffect_Large2";
                    break;
                case 4:
                    effectName = "BuildCreatingEffect_Large1";
                    break;
                case 5:
                    effectName = "BuildCreatingEffect_Large";
                    break;

            }
            // A missing land makes GetCityLandObj return null and .transform throw.
            Transform land = GetCityLandObj(landId).transform;
            loadCityEffectRes(effectName, land);
        }

    }

    public void DeleteBuildCreatingEffect(int landId)
    {
        // 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }
        // The mapping must match AddBuildCreatingEffect, because the spawned clone carries the
        // template name and is found by that name below.
        string effectName = ConfigMgr.Instance.getValue(landId, "size", "land_info");
        if (effectName != string.Empty)
        {
            switch (int.Parse(effectName))
            {
                case 1:
                    effectName = "BuildCreatingEffect_small";
                    break;
                case 2:
                    effectName = "BuildCreatingEffect_medium";
                    break;
                case 3:
                    effectName = "BuildCreatingEffect_Large2";
                    break;
                case 4:
                    effectName = "BuildCreatingEffect_Large1";
                    break;
                case 5:
                    effectName = "BuildCreatingEffect_Large";
                    break;

            }
            GameObject land = GetCityLandObj(landId);
            if (land == null)
            {
                Log.ETag("city", "差找不到相对应的地格,地格id为:{0}", landId);
                return;
            }
            // Only the first child with this name is removed; a second construction effect on the
            // same land stays.
            Transform effect = land.transform.FindChild(effectName);
            if (effect != null)
            {
                // Deactivated first so it stops rendering before the immediate destroy.
                effect.gameObject.SetActive(false);
                NGUITools.DestroyImmediate(effect.gameObject);
            }
        }
    }

    // 添加单个地格特效
    public void Add_Land_Effect(int landId, string _Effect)
    {
        // 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }

        // The same effect name is never added twice to one land, so repeated calls do not stack
        // clones.
        if (Dic_Land_Effect.ContainsKey(landId) && Dic_Land_Effect[landId] != null)
        {
            for (int i = 0; i < Dic_Land_Effect[landId].Count; i++)
            {
                if (Dic_Land_Effect[landId][i] == _Effect)
                {
                    return;
                }
            }
        }

        if (GetCityLandObj(landId) == null)
        {
            return;
        }
        
        Transform land = GetCityLandObj(landId).transform;
        if (land != null)
        {
            // The name is recorded before spawning, so even if no template matches, the name still
            // blocks later attempts.
            if (Dic_Land_Effect.ContainsKey(landId))
            {
                if (Dic_Land_Effect[landId] == null)
                    Dic_Land_Effect[landId] = new List<string>();
                Dic_Land_Effect[landId].Add(_Effect);
            }
            else
            {
                List<string> temp = new List<string>();
                temp.Add(_Effect);
                Dic_Land_Effect.Add(landId, temp);
            }
            loadCityEffectRes(_Effect, land);
        }
    }

    // 删除单个地格特效
    public void Delete_Land_Effect(int landId, string _Effect)
    {
        // 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }
        GameObject o = GetCityLandObj(landId);
        if(o == null)
        {
            Log.E("CitySceneMgr.Delete_Land_Effect landId={0} Effect={1} 找不到指定的地块", landId, _Effect);
            return;
        }
        // The name is removed from the record only when a matching child exists; otherwise the
        // record keeps the name and Add_Land_Effect will still refuse it.
        Transform effect = GetCityLandObj(landId).transform.FindChild(_Effect);
        if (effect != null)
        {
            if (Dic_Land_Effect.ContainsKey(landId) && Dic_Land_Effect[landId] != null)
            {
                for (int i = 0; i < Dic_Land_Effect[landId].Count; i++)
                {
                    if (Dic_Land_Effect[landId][i] == _Effect)
                    {
                        Dic_Land_Effect[landId].RemoveAt(i);
                        break;
                    }
                }
            }

            effect.gameObject.SetActive(false);
            NGUITools.DestroyImmediate(effect.gameObject);
        }
    }


    // 显示单个地格的特效
    public void Show_Land_Effect(int landId, string _Effect)
    {
        // 不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }
        // Spawns without recording in Dic_Land_Effect, so repeated calls stack clones; a missing
        // land throws on .transform.
        Transform land = GetCityLandObj(landId).transform;
        if (land != null)
        {
            loadCityEffectRes(_Effect, land);
        }
    }

    private void loadCityEffectRes(string sizeName, Transform target)
    {
        // List.Find returns null when no template has exactly this name, and onLoadCityEffect then
        // does nothing.
        onLoadCityEffect(cityEffectList.Find(x => x.name == sizeName), target);
    }

    private void onLoadCityEffect(GameObject effect, Transform target)
    {
        if (effect == null || target == null)
        {
            return;
        }

        GameObject go = Object.Instantiate(effect) as GameObject;
        // Instantiate would append "(Clone)", so the template name is restored to let FindChild
        // and the name checks match later.
        go.name = effect.name;
        
        UIUsefulTool.SetGridChild(go, target, 1f, Vector3.zero);
        // Construction effects get a higher render queue than other effects, so they draw after
        // them.
        if (go.name.Contains("BuildCreatingEffect_"))
        {
            go.transform.SetMaterialRenderQueue (3500);
        } 
        else
        {
            go.transform.SetMaterialRenderQueue (3000);
        }
        
        // Tracked only so ClearCityAllLand can destroy it later.
        cityBuildEffect.Add(go);
    }

    private void loadBuildLvupEffectRes(Transform target, int _buildid)
    {
        string sizeName = "BuildLevelUpEffect";
        if (_buildid > 0)
        {
            // An empty or unknown "lvup_effect" value finds no template and nothing spawns.
            sizeName = ConfigMgr.Instance.getValue(_buildid, "lvup_effect", "city_building");
        }
        onLoadLvupEffect(cityEffectList.Find(x => x.name == sizeName), target);
    }

    private void onLoadLvupEffect(GameObject effect, Transform target)
    {
        if (effect == null || target == null)
        {
            return;
        }
       
        GameObject go = Object.Instantiate(effect) as GameObject;
        go.name = effect.name;
    
        // ParticleDestroy is added when missing; these clones are not put in cityBuildEffect, so
        // ClearCityAllLand does not track them.
        if (go.GetComponent<ParticleDestroy>() == null)
        {
            go.AddComponent<ParticleDestroy>();
        }

        // Placed with a fixed offset of -1.2 on z instead of at the land origin.
        UIUsefulTool.SetGridChild(go, target, 1f, new Vector3(0,0,-1.2f));
    }

    public void ClearCityLandObj(int landId, int remove)
    {
        GameObject landObj = GetCityLandObj(landId);
        if (!landObj)
        {
            Log.E("获取不到城市地格:{0}", landId);
            return;
        }

        Transform land = landObj.transform;
        // remove holds the building type from ClearCityBuild; for the five reused types the land's
        // children, including the reused object, are kept.
        if (land.childCount > 0 && remove != 1 && remove != 8 && remove != 12 && remove != 28 && remove != 15)
            land.RemoveAllChildImmediate ();
    }

    /// <summary>
    /// 清理城池所有地格
    /// </summary>
    public void ClearCityAllLand()
    {
        // 不在内城场景判断
        if(SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }

        // Keys are copied first because removing from a Dictionary while enumerating its Keys
        // throws.
        List<int> keyList = new List<int>(cityBuilDictionary.Keys);

        for (int i = 0; i < keyList.Count; i++)
        {
			// A destroyed Unity object compares equal to null, so entries whose objects are
			// already gone are skipped but still removed.
			if (cityBuilDictionary [keyList [i]] != null && cityBuilDictionary [keyList [i]].gameObject != null) {
				DestroyImmediate (cityBuilDictionary [keyList [i]].gameObject);
			}
            cityBuilDictionary.Remove(keyList[i]);
        }
        for (int i = 0; i < cityBuildEffect.Count; i++)
        {
            if (cityBuildEffect[i] != null)
            {
                DestroyImmediate(cityBuildEffect[i]);
            }
        }
        cityBuildEffect.Clear();

        // Only the recorded names are dropped; their objects are among the cityBuildEffect
        // instances destroyed above.
        Dic_Land_Effect.Clear();

    }

    public void ClearCityBuild(uint cityId,int landId,bool delInfo = true)
    {
        //不在内城场景判断
        if (SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes)
        {
            return;
        }

        // Nothing happens for a land with no info or no building.
        CityLandInfo linfo = DataMgr.Instance.GetCityLandInfo(cityId, landId);
        if (linfo != null)
        {
            if (linfo.Build != null)
            {
                if (Dic_Land_Effect.ContainsKey(landId))
                {
                    // Dropping the names lets Add_Land_Effect put effects on this land again.
                    Dic_Land_Effect.Remove(landId);
                }

                string bType = ConfigMgr.Instance.getValue(linfo.Build.BuildID, "buildingtype", "city_building");
                // int.Parse throws when the building has no numeric "buildingtype" config value.
                int buildtype = int.Parse(bType);
                DestoryBuildModel(linfo.Build, buildtype);
                DestoryBuildLvTag(linfo.Build);

                ClearCityLandObj(landId, buildtype);
                if (delInfo)
                {
                    // With delInfo false the building data remains, which is how SetBuildingView
                    // clears the old view and then rebuilds it.
                    linfo.Build = null;
                }
            }
        }
    }

    private void DestoryBuildModel(CityBuildInfo bInfo,int buildingtype)
    {
        if (bInfo == null)
        {
            return;
        }
        if (bInfo.BuildObj != null)
        {
            // The reused building types only lose the reference; their object stays on the land.
            switch (buildingtype)
            {
                case  1:
                    break;
                case 8:
                    break;
				case 12:
					break;
				case 28:
					break;
				case 15:
					break;
                default:
                    GameObject.DestroyImmediate(bInfo.BuildObj);
                    break;

            }
            bInfo.BuildObj = null;
        }      
    }

    private void DestoryBuildLvTag(CityBuildInfo bInfo)
    {
        if (bInfo == null)
        {
            return;
        }
        if (bInfo.LvTagObj != null)
        {
            GameObject.DestroyImmediate(bInfo.LvTagObj);
            bInfo.LvTagObj = null;
        }
    }

    /// <summary>
    /// 显示指定城池所有建筑
    /// </summary>
    /// <param name="cityId"></param>
    public void ShowCityBuildView(uint cityId)
    {
        // 缺少判断将地格添加到内城外地引起空指针错误
        if(SceneMgr.Instance.Cur_Scene != Scene_Type.Scene_City && !IsLoadCityRes || !IsLoadedCityRes)
        {
            return;
        }

        UserCastleInfo castleInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);
        if (castleInfo != null)
        {
            CityBuildInfo binfo = null;
		
			// Only lands that hold a building are passed to SetBuildingView; each of them is
			// rebuilt from scratch.
			foreach (int key in castleInfo.CityLands.Keys) {
                binfo = castleInfo.CityLands[key].Build;
				if (binfo != null) {					
					SetBuildingView (cityId, key);
				} 
			}
            // The prison list request is sent only when the castle exists.
            UIPrisonMsg.ReqPrisonList(null);
        }      
        else
        {
            Log.E("未找到相对应的城堡:{0}", cityId);
        }
        
        // Dispatched even when the castle id is unknown, so listeners run after both the success
        // and the error path.
        EventMgr.Instance.DispatchEvent<bool>(ECoreEventType.EID_CITY_BUILD_INFO_INIT_COMPLETE, true);
    }

    public void SetCityLockLandView(uint cityId)
    {
        // Stored before the lookup, so onLoadCityRes later uses this id even when the castle is
        // missing.
        currentCityId = cityId;
        UserCastleInfo castleInfo = DataMgr.Instance.GetCastleInfoByGuid(cityId);

        if (castleInfo != null)
        {
            Dictionary<int, CityLandInfo> landList = castleInfo.CityLands;
			foreach (CityLandInfo linfo in landList.Values)
			{
				//展示锁定地格图标
				UIMgr.Instance.SetLocklandTag(linfo);
			}
		} else
		{
			Log.ETag("logic", "未找到指定的城堡信息:{0}", cityId);		
		}
    }
    //城池报警显示状态
    public void CityAlarmView()
    {
        // With no alarms in either list, 0 is sent and m_State keeps its previous value.
        if (DataMgr.Instance.Alarm_info_List.Count == 0 && DataMgr.Instance.Alarm_C_info_List.Count == 0)
        {
            EventMgr.Instance.DispatchEvent<uint>(ECoreEventType.CASTERY_BUBBLE_TYPE_UPDATE, 0);
            return;
        }
        AllStateGroup.Clear();
        Judge_Alarm_State(DataMgr.Instance.Alarm_info_List);
        Judge_Alarm_State(DataMgr.Instance.Alarm_C_info_List);
        // After sorting, index 0 holds the smallest state value. Example: states 3, 1 and 2 become
        // 1, 2, 3, and 1 is sent.
        SortLittleToBig(AllStateGroup);
        if (AllStateGroup.Count >0)
        {
            m_State = AllStateGroup[0];
            EventMgr.Instance.DispatchEvent<uint>(ECoreEventType.CASTERY_BUBBLE_TYPE_UPDATE, m_State);
        }
    }

    //记录城池当前状态
    private void Judge_Alarm_State(List<Alarm_info> _list)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            AllStateGroup.Add(_list[i].m_state);
        }
    }

    //报警状态气泡显示
    public void SortLittleToBig(List<uint> Sourch)
    {
       
            uint temp;
            // Bubble sort in place, ascending. Each pass moves the largest remaining value to the
            // end; a list of zero or one items does no passes.
            for (int i = 0; i < Sourch.Count - 1; i++)
            {


                for (int j = 0; j < Sourch.Count - 1 - i; j++)
                {
                    if (Sourch[j] > Sourch[j + 1])
                    {
                        temp = Sourch[j];
                        Sourch[j] = Sourch[j + 1];
                        Sourch[j + 1] = temp;
                    }
                }
            
        }
    }

    public void CityStateView(uint cityId)
    {
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(cityId);       
        if (info != null)
        {
            switch (info.State)
            {
                case CastleState.Dead:
                    // Only the dead state has handling; every other state does nothing here.
                    StartCoroutine(CityDeadView(cityId));
                    break;
                default:
                    break;
            }
        }
    }

    private IEnumerator CityDeadView(uint cityId)
    {
        // Waits frame by frame until no UI is blocking and the game has been entered, so the
        // dialog is not shown over the loading flow.
        while (UIMgr.Instance.isBlocking || !GameMgr.Instance.m_isEnterGame)
        {
            //部分界面需要等待主页UI后添加（npc主界面），所以这里在开始不弹的时候需要等待
            yield return null;
        }

        // The camera is moved to the fallen city only when the kingdom map assets are ready.
        if (KindomSceneMgr.Instance.KingdomAssetsLoadDone)
        {
            MoveToLosePos(cityId);
        }
        EventMgr.Instance.DispatchEvent<uint>(ECoreEventType.CASTERY_BUBBLE_TYPE_UPDATE, 0);
        // Resource calculation stops and the dead event is sent only if the dead city is the one
        // currently shown.
        if (cityId == DataMgr.CCastleGuid)
        {
            TimeMgr.Instance.StopCalCastleRes();        
            EventMgr.Instance.DispatchEvent<bool>(ECoreEventType.EID_CASTLERY_DEAD, true);
        }
        // Stored so the dialog callbacks know which city to rebuild.
        DataMgr.Instance.CDeadCityID = cityId;
        string cname = DataMgr.Instance.GetCastleInfoByGuid(cityId).Name;

        // With at least one castle still counted by GetCastleCount(1), the dialog offers switching
        // as well as rebuilding and reports through CityReload; otherwise only CityRebuild.
        if (DataMgr.Instance.GetCastleCount(1) > 0)//玩家有城堡
        {
            UIMgr.Instance.PopupDialog(CityReload, new string[]
            {
                I18N.T("alliance_administration_11_1"),
                I18N.T("research_17"),
                I18N.T("build_info_14"),
                string.Format(I18N.T("prompt_info_58"), cname)
            });
        }
        else
        {
            UIMgr.Instance.PopupDialog(CityRebuild, new string[]
            {
                I18N.T("alliance_administration_11_1"),
                I18N.T("build_info_14"),
                string.Format(I18N.T("prompt_info_58"), cname)
            });
        }
    }

    ///镜头移动城坐标
    private void MoveToLosePos(uint cityId)
    {
        // Looks up the castle twice for its map coordinates, then jumps there in the current
        // kingdom.
        UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, DataMgr.Instance.GetCastleInfoByGuid(cityId).PosX, DataMgr.Instance.GetCastleInfoByGuid(cityId).PosY, true);
    }

    /// <summary>
    /// 重建城堡
    /// </summary>
    /// <param name="ret"></param>
    private void CityRebuild(int ret)
    {
        NetMgr.Instance.UINetCastleMsg.Send_Rebuild_City_Request(DataMgr.Instance.CDeadCityID);
    }

    /// <summary>
    /// 重建城堡或切换城 乌鸦问题
    /// </summary>
    /// <param name="ret"></param>
    private void CityReload(int ret)
    {        
        // 1 rebuilds the dead castle. 0 switches away only when the dead castle is the current one
        // and GetNormalCastleID returns a non-zero id; any other value does nothing.
        if (ret == 1)//重建死去城堡
        {
            NetMgr.Instance.UINetCastleMsg.Send_Rebuild_City_Request(DataMgr.Instance.CDeadCityID);            
        }
        else if (ret == 0 && DataMgr.Instance.CDeadCityID == DataMgr.CCastleGuid)//切换存活城堡
        {
            uint temp = DataMgr.Instance.GetNormalCastleID();
            if (temp != 0)
            {
                NetMgr.Instance.UINetCastleMsg.Send_Switch_City_Request(temp, false, false);
            }
        }
    }

    #region 任务状态指引

    // 内城任务指引入口函数
    public void Fun_Page_Guid(int _tar_id, string _methd)
    {
        m_Targert_id = _tar_id;
        // Task id is reset so target-driven methods read m_Targert_id instead of a stale task.
        m_Task_id = 0;
        TaskGuideMgr.Instance.CurTaskId = 0;

        // The method is called by name through Invoke, so it runs later, not inside this call.
        Invoke(_methd, 0.0f);
    }

    // 人口任务函数
    public void Fun_CityLv_Guid()
    {
        EventMgr.Instance.DispatchEvent<TimeQueueType>(ECoreEventType.EID_Select_NpcBubble, TimeQueueType.Population);
    }

    //内城任务指引处理
    public void Fun_Task_Guid(uint _id, string _methd, Scene_Type Sence_Type, int _targert_id = 0)
    {
        m_Task_id = _id;
        m_Targert_id = _targert_id;
        if (SceneMgr.Instance.Cur_Scene != Sence_Type)//判定场景切换
        {
            // Scene enum arithmetic picks the scene to enter; after a switch the method waits 2.5
            // seconds so the scene can settle.
            EventMgr.Instance.DispatchEvent<int>(ECoreEventType.EID_EnterSence, (int)SceneMgr.Instance.Cur_Scene - 1);
            Invoke(_methd, 2.5f);
        }
        else
        {
            Invoke(_methd, 0f);
        }
    }

    // 根据建筑类型寻找建筑
    public void Find_Task_Building()
    {
        if (m_Targert_id == 0)
        {
            // Without an explicit target, the building id comes from the task's
            // "completion_condition_2"; int.Parse throws if that is empty.
            m_Targert_id = int.Parse(Get_string(m_Task_id, "completion_condition_2"));
        }

        int type_id = int.Parse(Get_string_building(m_Targert_id, "buildingtype"));
        int ground_id = int.Parse(Get_string_building(m_Targert_id, "ground"));
        string _isOut = Get_string_building(m_Targert_id, "outside");

        // A fixed "ground" land wins. Otherwise the highest-level existing building of the type is
        // used, and failing that a free land that matches.
        if (ground_id != 0)
        {
            StartCoroutine(Task_Guide_Func_s(ground_id));
        }
        else
        {

            List<CityBuildInfo> info_list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, (BuildingType)type_id);
            if (info_list.Count > 0)
            {
                int id = 0;
                for (int i = 0; i < info_list.Count; i++)
                {
                    // Picks the highest level; on a tie the earlier entry is kept.
                    if (info_list[i].BuildLv > info_list[id].BuildLv)
                    {
                        id = i;
                    }
                }
                StartCoroutine(Task_Guide_Func_Y(info_list, id));
            }
            else
            {
                List<CityLandInfo> unlock_info_list = new List<CityLandInfo>();
                List<int> unlock_id_list = new List<int>();

                List<CityLandInfo> lock_info_list = new List<CityLandInfo>();
                List<int> lock_id_list = new List<int>();

                List<int> temp = ConfigMgr.Instance.get_All_key("land_info");
                UserCastleInfo cur_info = DataMgr.Instance.GetCurCastleInfo();
                for (int i = 0; i < temp.Count; i++)
                {
                    // A candidate land must match the building's outside flag, have "build" set to
                    // 0 in land_info, and be empty. A land_info id missing from the castle throws
                    // KeyNotFoundException.
                    if (Get_string_land(temp[i], "isout") == _isOut && Get_string_land(temp[i], "build") == "0" && cur_info.CityLands[temp[i]].Build == null)
                    {
                        if (cur_info.CityLands[temp[i]].State == landState.normal)
                        {
                            unlock_info_list.Add(cur_info.CityLands[temp[i]]);
                            unlock_id_list.Add(temp[i]);
                        }
                        // Every candidate goes into the lock list, unlocked ones included, so it
                        // is used only when no unlocked candidate exists.
                        lock_info_list.Add(cur_info.CityLands[temp[i]]);
                        lock_id_list.Add(temp[i]);
                    }
                }
                if (unlock_id_list.Count > 0)
                {
                    StartCoroutine(Task_Guide_Func_N(unlock_info_list, 0));
                }
                else
                {
                    if (lock_id_list.Count > 0)
                    {
                        StartCoroutine(Task_Guide_Func_N(lock_info_list, 0));
                    }
                }
            }
        }
    }

    // 点击地块
    public void Click_Land(int _Targert_id)
    {
        // A missing land makes GetCityLandObj return null, and GetComponent then throws.
        SelectLand _Land = GetCityLandObj(CS_land_id).GetComponent<SelectLand>();
         _Land.OnGetLandInfo(CS_land_id, (uint)_Targert_id);
    }

    // 开启练兵场界面
    public void Open_Traning()
    {
        List<CityBuildInfo> info_list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_barracks);
        if (info_list.Count > 0)
        {
            int id = 0;
            for (int i = 0; i < info_list.Count; i++)
            {
                // Each entry is compared with the first one, not with the best so far, so id ends
                // as the last entry whose level exceeds the first entry's level, or 0.
                if (info_list[i].BuildLv > info_list[0].BuildLv)
                {
                    id = i;
                }
            }
            DataMgr.Instance.CSGridInfo.Build = info_list[id];

            string value = Get_string(m_Task_id, "completion_condition");
            // Example: "(1001:5)" becomes "1001:5", and the part before the colon, 1001, is passed
            // to the training page.
            value = value.Replace("(", string.Empty);
            value = value.Replace(")", string.Empty);
            string[] id_unit = value.Split(':');
            int id_value = int.Parse(id_unit[0]);

            UIMgr.Instance.Open (EUIPage.UI_Training, new Vctor2 (0, id_value));
        }
        else
        { 
            // Without barracks the guide falls back to leading the player to a place to build one.
            Find_Task_Building();
        }
    }

    // 开启科技界面
    private void Open_Technology()
    {
        List<CityBuildInfo> info_list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, BuildingType.btype_institute);

        if (info_list.Count > 0)
        {
            int id = 0;
            for (int i = 0; i < info_list.Count; i++)
            {
                // Same selection as Open_Traning: the last entry above the first entry's level, or
                // the first entry.
                if (info_list[i].BuildLv > info_list[0].BuildLv)
                {
                    id = i;
                }
            }
            DataMgr.Instance.CSGridInfo.Build = info_list[id];

            int id_value = int.Parse(Get_string(m_Task_id, "completion_condition_2"));


            UIMgr.Instance.Open(EUIPage.UI_Technology, id_value);
        }
        else
        { 
            Find_Task_Building();
        }
    }

    /// <summary>
    /// 前往Home场景
    /// </summary>
    public void Goto_City()
    {
        // Memory is released before entering; the zoom and the entry step are both scheduled 1.5
        // seconds later by method name.
        UnityEngineExtends.ReleaseMemory();
        GameMgr.Instance.mAudioMgr.PlayBGMusic("city_BGMusic");
        Invoke("MainCam_Zoom", 1.5f);
        Invoke("Invoke_Goto", 1.5f);
    }

    private void Invoke_Goto()
    {
        //加载内城资源
        if (!Lightmaploaded)
        {
            // Assets are requested only when no lightmap request was made this visit.
            LoadCitySceneAssets();
        }
        UIMgr.Instance.m_CityUnlockLand_Root.gameObject.SetActive(true);
        EventMgr.Instance.DispatchEvent<bool>(ECoreEventType.EID_Enter_CityScene, true); 
        Instance.MainCamera.enabled = true;
        reserveServiceMgr.Instance.c2s_get_AllCity_army_trap_data_request();
        // If the lightmaps are still loading this may assign a null or partly filled array;
        // onLoadLightMapRes assigns them again when the textures arrive.
        LightmapSettings.lightmaps = Instance.CityLightMap;
        EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, 1);
    }

    /// <summary>
    /// 到外地去
    /// </summary>
    public void Leave_City()
    {
        Instance.m_CameraPath.PauseCamera(); 
        Instance.StopMainCameraMove(0);
        MainCam_Zoom_Out();
        // Cleanup is scheduled 0.5 seconds out, before a zoom-out lasting camZoomTime (1.2 seconds
        // by default) would end.
        Invoke("Invoke_Leave", 0.5f);
    }

    private void Invoke_Leave()
    {       
        // The camera is disabled before the scene objects are destroyed.
        Instance.MainCamera.enabled = false;
        CleanCity();
        UnityEngineExtends.ReleaseMemory();
    }

    private void CleanCity()
    {
        // Land templates go first, then effects (only once Cur_Scene is no longer the city), then
        // lightmaps, and finally the city root with every land under it.
        CleanCityAssets();
        CleanCityEffect();
        CleanLightmap();
        mCityLandRoot = null;
        Destroy(mCity);
        mCity = null;
        UIMgr.Instance.m_CityUnlockLand_Root.gameObject.SetActive(false);
    }

    private void MainCam_Zoom()
    {
        Instance.MainCameraZoom(14f, 6f, true);
    }

    private void MainCam_Zoom_Out()
    {
        Instance.MainCameraZoom(6f, 14f, false);
    }

    #region 任务指引 跳转路径
    /// <summary>
    /// 定向查找任务建筑
    /// </summary>
    /// <param name="id">地格ID</param>
    /// <returns></returns>
    //任务指引 查找任务建筑
    private IEnumerator Task_Guide_Func_s(int id)
    {
        CS_land_id = id;
        // isMoving is set before the move starts, so the wait loop below cannot end before
        // CameraPath takes over the flag.
        m_CameraPath.isMoving = true;
        UIMgr.Instance.BlockingScreenTouch();
        MainCamMoveToLand(id, 4f);
        while (m_CameraPath.isMoving)
        {
            // Polls every 0.01 seconds with touch blocked, until the camera path clears isMoving.
            yield return new WaitForSeconds(0.01f);
        }
        UIMgr.Instance.FreeScreenTouch();
        // Markers are skipped if a touch panel opened meanwhile, but FindTaskBuildingRunning is
        // still cleared.
        if (!UIMgr.Instance.isTouchPanelOpen)
        {
            UserCastleInfo _cur = DataMgr.Instance.GetCurCastleInfo();
            GameObject land = GetCityLandObj(id);
            // Outside lands get hand type 1 and inside lands type 2.
            if (_cur.CityLands[id].isOut)
            {
                TaskGuideMgr.Instance.Show_Hand(1, land.name, UIUsefulTool.GetScreenPos(MainCamera, land.transform.position));
            }
            else
            {
                TaskGuideMgr.Instance.Show_Hand(2, land.name, UIUsefulTool.GetScreenPos(MainCamera, land.transform.position));
            }
        }
        TaskGuideMgr.Instance.FindTaskBuildingRunning = false;
    }
    //任务指引 查找任务建筑
    private IEnumerator Task_Guide_Func_Y(List<CityBuildInfo> infos, int num)
    {
        // The camera moves to entry num, but the hand below goes on entry 0 and circles mark the
        // others, numbered from 0.
        CS_land_id = infos[num].LandID;
        m_CameraPath.isMoving = true;
        UIMgr.Instance.BlockingScreenTouch();
        MainCamMoveToLand(infos[num].LandID, 4f);
        while (m_CameraPath.isMoving)
        {
            yield return new WaitForSeconds(0.01f);
        }
        UIMgr.Instance.FreeScreenTouch();

        // 缺少判断，检测建筑是否创建完成，否则有bug
        if(!UIMgr.Instance.isTouchPanelOpen)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                GameObject land = GetCityLandObj(infos[i].LandID);
                if(!land)
                {
                    Log.ETag("assets", "函数名:Task_Guide_Func_Y,获取地格信息失败,Id:{0}", infos[i].LandID);
                    continue;
                }
                // Outside buildings get marker size 1 and inside buildings size 2.
                int size = infos[i].IsOutside ? 1 : 2;
                if (i == 0)
                {
                    TaskGuideMgr.Instance.Show_Hand(size, land.name, UIUsefulTool.GetScreenPos(MainCamera, land.transform.position));
                }
                else
                {
                    TaskGuideMgr.Instance.Show_Circle(size, UIUsefulTool.GetScreenPos(MainCamera, land.transform.position), i - 1, land.name);
                }
            }
        }

        TaskGuideMgr.Instance.FindTaskBuildingRunning = false;
    }

    private IEnumerator Task_Guide_Func_N(List<CityLandInfo> infos, int num)
    {
        CS_land_id = infos[num].LandID;
        m_CameraPath.isMoving = true;
        UIMgr.Instance.BlockingScreenTouch();
        MainCamMoveToLand(infos[num].LandID, 4f);
        while (m_CameraPath.isMoving)
        {
            yield return new WaitForSeconds(0.01f);
        }
        UIMgr.Instance.FreeScreenTouch();
        int count = 0;
        for (int i = 0; i < infos.Count; i++)
        {
            int size = infos[i].isOut ? 1 : 2;
            // The land the camera moved to gets the hand; every other land gets a circle, numbered
            // from 0 in list order.
            if (infos[i].LandID == CS_land_id)
            {
                GameObject land = GetCityLandObj(infos[i].LandID);
                TaskGuideMgr.Instance.Show_Hand(size, land.name, UIUsefulTool.GetScreenPos(MainCamera, land.transform.position));
            }
            else
            {
                GameObject land = GetCityLandObj(infos[i].LandID);
                TaskGuideMgr.Instance.Show_Circle(size, UIUsefulTool.GetScreenPos(MainCamera, land.transform.position), count, land.name);
                count++;
            }
        }
        TaskGuideMgr.Instance.FindTaskBuildingRunning = false;
    }

    private string Get_string(uint _id, string _key)
    {
        // The three helpers read the task_empire, city_building and land_info tables, each
        // returning the raw config string.
        return ConfigMgr.Instance.getValue(_id, _key, "task_empire");
    }

    private string Get_string_building(int _id, string _key)
    {
        return ConfigMgr.Instance.getValue(_id, _key, "city_building");
    }

    private string Get_string_land(int _id, string _key)
    {
        return ConfigMgr.Instance.getValue(_id, _key, "land_info");
    }
    #endregion

    // 在城内 显示指定建筑类型的建筑特效
    public void Show_Effect_BuildType(BuildingType _Type, string _Effect, bool Add_Effect)
    {
        // Adds or removes the named effect on every building of this type in the current castle.
        List<CityBuildInfo> info_list = DataMgr.Instance.GetCityBuildListByType(DataMgr.CCastleGuid, _Type);
        if (info_list.Count > 0)
        { 
            for (int i = 0; i < info_list.Count; i++) 
            {
                if (Add_Effect)
                {
                    Add_Land_Effect(info_list[i].LandID,_Effect);
                }
                else
                {
                    Delete_Land_Effect(info_list[i].LandID, _Effect);
                }
            }
        }
    }


    // 显示单建筑特效
    public void Show_Effect_Landid(int _landid, string _Effect, bool Add_Effect)
    {
    }

    public void ShowEffectBuilding(int buildId, string effect, bool isAdd)
    {
        // Resolves the land that holds this building and passes it to Show_Effect_Landid.
        CityBuildInfo info = DataMgr.Instance.GetLandByBuilding(buildId);
        Show_Effect_Landid(info.LandID, effect, isAdd);
    }

    // 获得需要解锁的地块
    public int Get_Guid_Unlock_id()
    {
        Dictionary<string, Dictionary<string, string>> tab_info = ConfigMgr.Instance.getTable("land_info");
        UserCastleInfo _cur = DataMgr.Instance.GetCurCastleInfo();
        int _landid = 0;
        // Only locked lands with a priority below 1000 qualify, and the lowest priority wins.
        // Example: land 5 with priority 20 and land 9 with priority 10 give 9. When none qualify,
        // 0 is returned.
        int _priority = 1000;
        foreach (var each in tab_info)
        {
            // A land_info key missing from the current castle's CityLands throws
            // KeyNotFoundException.
            if (_cur.CityLands[int.Parse(each.Key)].State == landState.locked && int.Parse(each.Value["priority"])<_priority)
            {
                _landid = int.Parse(each.Key);
                _priority = int.Parse(each.Value["priority"]);
            }
        }
        return _landid;
    }
    #endregion
}
