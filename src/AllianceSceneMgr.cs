/*
 * Switches between the kingdom view and the alliance castle scene through a chain of delayed
 * Invoke calls. Entering waits 1.5 s, loads the building and castle prefabs from an asset bundle,
 * and loads three far lightmaps on the first entry only. After another 1 s it sets the scene
 * state, applies the lightmaps, swaps UI pages, enables the camera and drag control and places
 * building labels. Leaving zooms the camera out, and 1 s later reverses the UI swap, hides the
 * scene and destroys the loaded prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceSceneMgr : MonoBehaviour
{

    public Camera m_AllianCamera;
    private static AllianceSceneMgr m_Instance;
    public static AllianceSceneMgr Instance
    {
        get
        {
            return m_Instance;
        }
    }
    /// <summary>
    /// Start registers the static Instance, so Instance is null until Start has run. It then parks
    /// the object at m_Camera_Pos and keeps everything disabled until Open_AllianceScene.
    /// </summary>
    void Start()
    {
        m_AllianceCamera = gameObject;
        m_Instance = m_AllianceCamera.GetComponent<AllianceSceneMgr>();
        m_AllianceCamera.transform.position = m_Camera_Pos;
        m_AllianCamera.enabled = false;
        m_Drag_Alliance.enabled = false;
        gameObject.SetActive(false);
    }
    GameObject m_AllianceCamera;
    //------联盟资源
    internal GameObject m_AllianceBuild;
    internal GameObject m_AllianceCastle;
    Vector3 m_Build_Pos = new Vector3(-1000, 0, 0);
    Vector3 m_ChengBao_Pos = new Vector3(-1000, 0, 0);
    bool LightmapNUll = true;
    #region GoTo_AllianceScene  to  联盟场景
    void LoadAllianceAssets()
    {
        AssetsMgr.Instance.GetAsset(onLoadAllianceRes, "AlliancePrefebs.ab", "AllianceBuilding", "LianMengCCastle");
    }
    /// <summary>
    /// The building must come first and the castle second, in request order. With fewer than two
    /// objects it returns early and the scene never opens.
    /// </summary>
    void onLoadAllianceRes(List<GameObject> gos)
    {
        if (gos.Count < 2) { return; }
        m_AllianceBuild = gos[0];
        m_AllianceBuild.transform.position = m_Build_Pos;

        m_AllianceCastle = gos[1];
        m_AllianceCastle.transform.position = m_ChengBao_Pos;
        // Later entries reuse the AllianceLightMap already filled and go straight to the delayed
        // open.
        if (LightmapNUll)
        {
            LightmapNUll = false;
            AssetsMgr.Instance.GetAsset(onLoadLightMapRes, "Alliancelightmap.ab", lightMap1, lightMap2, lightMap3);
        }
        else
        {
            Invoke("Open_AllianceScene", 1);
        }
    }


    readonly string lightMap1 = "LightmapFar-0";
    readonly string lightMap2 = "LightmapFar-1";
    readonly string lightMap3 = "LightmapFar-2";
    public LightmapData[] AllianceLightMap = new LightmapData[3];
    /// <summary>
    /// Each texture becomes the far map of the LightmapData at the same index, so the three-slot
    /// array holds at most three. An empty list ends the chain before Open_AllianceScene.
    /// </summary>
    void onLoadLightMapRes(List<Texture2D> gos)
    {
        if (gos.Count < 1) { return; }
        for (int i = 0; i < gos.Count; i++)
        {
            LightmapData lightmapdata = new LightmapData();
            lightmapdata.lightmapFar = gos[i];
            AllianceLightMap[i] = lightmapdata;
        }
        Invoke("Open_AllianceScene", 1);
    }

    /// <summary>
    /// Entry finishes no sooner than about 2.5 s later: 1.5 s here, the load time, then 1 s. Invoke
    /// finds targets by name, so renaming DelayEnter, Open_AllianceScene or Close_AllianceScene
    /// breaks the chain without a compile error.
    /// </summary>
    public void GoTo_AllianceScene()
    {
        Invoke("DelayEnter", 1.5f);
    }
    void DelayEnter()
    {
        LoadAllianceAssets();
    }
    #endregion
    public float maxFoeldOfView = 85;
    public float minFoeldOfView = 60;
    #region Leave_AllianceScene  to  王国场景
    /// <summary>
    /// The zoom toward maxFoeldOfView starts first, and teardown waits 1 s so it can play.
    /// </summary>
    public void Leave_AllianceScene()
    {
        m_Drag_Alliance.Set_distance_Smooth(maxFoeldOfView);
        Invoke("Close_AllianceScene", 1);
    }
    void Open_AllianceScene()
    {
        SceneMgr.Instance.Cur_Scene = Scene_Type.Scene_Alliance;
        SceneMgr.Instance.Scene_Changing = false;

        m_Drag_Alliance.Set_distance_Smooth(maxFoeldOfView, minFoeldOfView);
        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(394, true));
        LightmapSettings.lightmaps = AllianceLightMap;
        GameMgr.Instance.mAudioMgr.PlayBGMusic("city_BGMusic");

        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(367, true));
        UIMgr.Instance.Hide(EUIPage.UI_Kingdom);
        UIMgr.Instance.Open(EUIPage.UI_AllianceCity, DataMgr.Instance.LeagueData.SelfLeagueID);
        gameObject.SetActive(true);
        m_AllianCamera.enabled = true;
        m_Drag_Alliance.enabled = true;
        Load_UI_Label();
    }
    void Close_AllianceScene()
    {

        EventMgr.Instance.DispatchEvent(new CoreEvent<bool>(367, false));
        UIMgr.Instance.Close(EUIPage.UI_AllianceCity);
        UIMgr.Instance.Show(EUIPage.UI_Kingdom, null);
        m_AllianCamera.enabled = false;
        m_Drag_Alliance.enabled = false;
        gameObject.SetActive(false);
        // Destroying the prefabs also clears m_Label_CanShow, so the next entry rebuilds labels
        // for the new building instance.
        Destory_Asset();
        UnityEngineExtends.ReleaseMemory();
    }
    void Destory_Asset()
    {
        Destroy(m_AllianceBuild);
        Destroy(m_AllianceCastle);
        m_AllianceBuild = null;
        m_AllianceCastle = null;
        m_Label_CanShow = false;
        UIMgr.Instance.ClearAllianceLabel();
    }
    #endregion

    public DragGestureRecognizer m_DragGestureRecognizer;
    public Drag_Alliance m_Drag_Alliance;

    /// <summary>
    /// 相机
    /// </summary>
    internal Vector3 m_Camera_Pos = new Vector3(-1043.51f, 175.3f, -143.6f);


    #region UI
    /// <summary>
    /// 建筑 UI是否可以显示 初始 false
    /// </summary>
    public bool m_Label_CanShow = false;

    public bool m_Label_Showing = false;
    /// <summary>
    /// 显示联盟建筑铭牌
    /// </summary>
    /// <param name="_Show"></param>
    public void Show_Build_Label(bool _Show)
    {
        // Showing needs a closed touch panel and labels not already showing. m_Label_Showing is
        // set before the m_Label_CanShow check, so a request made before labels are placed marks
        // them showing while the root stays hidden.
        if (_Show)
        {
            if (UIMgr.Instance.isTouchPanelOpen) { return; }
            if (m_Label_Showing) { return; }
            m_Label_Showing = true;
            if (!m_Label_CanShow) { return; }
            Instance.m_Drag_Alliance.Change_Label_Scale();
            UIMgr.Instance.AllianceLabel_Root.gameObject.SetActive(true);

        }
        else
        {
            UIMgr.Instance.AllianceLabel_Root.gameObject.SetActive(false);
            m_Label_Showing = false;
        }
    }
    void Load_UI_Label()
    {
        // Positions are collected once per loaded building, and only when the castle state is 1.
        // The building needs children named 1 to 10 and LianMengFX_dengji1 to LianMengFX_dengji10;
        // a missing child makes FindChild return null and the lookup throw.
        if (!m_Label_CanShow && DataMgr.Instance.LeagueData.UserLeagueInfo.LeagueCastle_State == 1)
        {
            List<Vector3> poss = new List<Vector3>();
            List<Vector3> poss2 = new List<Vector3>();
            for (int i = 1; i < 11; i++)
            {
                poss.Add(m_AllianceBuild.transform.FindChild(i.ToString()).transform.position);
                poss2.Add(m_AllianceBuild.transform.FindChild(string.Format("LianMengFX_dengji{0}", i)).transform.position);
            }
            UIMgr.Instance.SetAllianceLabel(poss, poss2);
            m_Label_CanShow = true;
        }
    }

    #endregion


}
