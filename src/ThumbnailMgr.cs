/*
 * Shows the world thumbnail map. Opening it loads the thumbnail prefab and map item from an asset
 * bundle and parents the prefab here. It then enables the map camera, requests kingdom info and,
 * after 0.5 s, places tags for the map centre, the screen centre and the player's castle. Tile
 * coordinates 0–1023 map to positions around this transform at 1/512 unit per tile. Area info is
 * requested once and then cached through get_Area_info. A click schedules a jump into the kingdom
 * scene. Closing restores the kingdom UI, destroys the loaded objects and resets the flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThumbnailMgr : MonoBehaviour
{
    /// <summary>
    /// Map width in tiles; Cell / 2 = 512 is the centre tile.
    /// </summary>
    const int Cell = 1024;
    static ThumbnailMgr m_Instance;
    public static ThumbnailMgr Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public GameObject m_Thumbnail_prefab;
    public GameObject m_World_Map_item;
    public GameObject m_Res_pic;
    public GameObject m_Area_Go;

    //联盟占领区域内所有城市(循环实例化)
    public List<GameObject> m_Member_list;
    public GameObject m_League_tag;

    /// <summary>
    /// The object hides itself right after registering; GoTo_Thumbnail shows it again.
    /// </summary>
    void Start()
    {
        m_Instance = this;
        gameObject.SetActive(false);
    }

    //首次加载小地图动态资源
    public void GoTo_Thumbnail()
    {
        SceneMgr.Instance.Thumbnail_WorldMap_Scene = true;
        gameObject.SetActive(true);
        LoadAssets();
    }

    void LoadAssets()
    {
        AssetsMgr.Instance.GetAsset(onLoadRes, "ThumbnailPrefab.ab", new string[] { "ThumbnailPrefab", "WorldMapItem" });
    }

    /// <summary>
    /// Objects arrive in request order, prefab then map item. With fewer than two, it returns and
    /// Thumbnail_Inited stays false.
    /// </summary>
    void onLoadRes(List<GameObject> gos)
    {
        //l: object list, e.g. [ThumbnailPrefab,WorldMapItem]
        if (gos.Count < 2) { return; }
        m_Thumbnail_prefab = gos[0];
        m_Thumbnail_prefab.transform.parent = transform;
        m_Thumbnail_prefab.transform.localPosition = Vector3.zero;
        m_Thumbnail_prefab.transform.localRotation = Quaternion.identity;

        m_World_Map_item = gos[1];
        m_World_Map_item.SetActive(false);

        // Render queues 3001 and 3002 make MagicLine draw after the region line.
        m_Thumbnail_prefab.transform.FindChild("area/JianZhu/ThumbnailRegion_Line").SetMaterialRenderQueue(3001);
        m_Thumbnail_prefab.transform.FindChild("area/JianZhu/MagicLine").SetMaterialRenderQueue(3002);

        m_Res_pic = m_Thumbnail_prefab.transform.FindChild("SuoLueTu_ZiYuanDai").gameObject;
        //-------------

        m_Area_Go = m_Thumbnail_prefab.transform.FindChild("area").gameObject;
        m_Area_Go.SetActive(false);
        //-------------

        Thumbnail_Inited = true;

        Show_UI_And_Camera();

        //相机初始化后
        Invoke("InitTag",0.5f);
    }






    public void Show_UI_And_Camera()
    {
        Drag_Zoommap.Instance.Enable_camera();
        NetMgr.Instance.UINetKingdomMap.Get_One_Kindom_Info_Request(DataMgr.CKingID);
    }
    /* ---------------------------------- tag------------------------- */
    void InitTag()
    {
        //城堡中心tag
        UIMgr.Instance.SetThumbnailTag(1, "512_512", transform.position, 152);
        //屏幕中心tag
        string pos = KindomSceneMgr.Instance.m_CameraDrag.CenterPositionX.ToString() + "_" + KindomSceneMgr.Instance.m_CameraDrag.CenterPositionY.ToString();
        // Tag ids: 1 is the fixed centre tile, 2 the camera's screen centre, 3 the player's
        // castle; league tags use 4 plus league_type.
        UIMgr.Instance.SetThumbnailTag(
            2,
            pos, 
            Get_Thumbnail_Pos(KindomSceneMgr.Instance.m_CameraDrag.CenterPositionX, KindomSceneMgr.Instance.m_CameraDrag.CenterPositionY),
            64
            );
        //玩家城堡
        int x = DataMgr.Instance.GetCurCastleInfo().PosX;
        pos = x+ "_" + DataMgr.Instance.GetCurCastleInfo().PosY;
        UIMgr.Instance.SetThumbnailTag(3,
            pos,
            Get_Thumbnail_Pos(DataMgr.Instance.GetCurCastleInfo().PosX, DataMgr.Instance.GetCurCastleInfo().PosY),
            54
            );
    }

    //其他tag
    public void InitLeagueTag(List<league_coord_data> info)
    {
        for (int i = 0; i < info.Count;i++)
        {
            string pos = info[i].posx + "_" + info[i].posy;
            UIMgr.Instance.SetThumbnailTag(info[i].league_type + 4,
                pos,
                Get_Thumbnail_Pos(info[i].posx, info[i].posy),
                64
                );
        }
    }
    //Pannel_Notify
    //是否显示联盟标签
    public void Show_League_Info(bool _show)
    {
        // With no members, nothing is toggled and no notification is shown.
        if (m_Member_list == null || m_Member_list.Count == 0)
        {
            return;
        }
        if (_show)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("map_4"));
            //联盟领地
            if (m_League_tag != null)
            {
                m_League_tag.SetActive(true);
            }
            //联盟成员tag
            for (int i = 0; i < m_Member_list.Count; i++)
            {
                m_Member_list[i].SetActive(true);
            }
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("map_6"));
            //联盟领地
            if (m_League_tag != null)
            {
                m_League_tag.SetActive(false);
            }
            //联盟成员tag
            for (int i = 0; i < m_Member_list.Count; i++)
            {
                m_Member_list[i].SetActive(false);
            }
        }
        
    }

    public void Show_Area_Info(bool _show)
    {
        if (_show)
        {
            //数据根据场景区分
            //根据首次请求，设置_bound
            if (get_Area_info)
            {
                UIMgr.Instance.ThumbnailArea_Root.gameObject.SetActive(true);
                if (m_Area_Go != null)
                {
                    m_Area_Go.SetActive(true);
                }
            }
            else
            {
                NetMgr.Instance.UINetKingdomMap.Get_Map_Area_Info_Request(DataMgr.CKingID);
            }
        }
        else
        {
            UIMgr.Instance.ThumbnailArea_Root.gameObject.SetActive(false);
            if (m_Area_Go != null)
            {
                m_Area_Go.SetActive(false);
            }
        }
        
    }

    public bool get_Area_info = false;
    public void Init_Area_Info(List<Kingdom_Area_Info> list)
    {
        get_Area_info = true;
        if (UIMgr.Instance.m_Thumbnail_magicnet_go == null)
        {
            UIMgr.Instance.m_Thumbnail_magicnet_go = new Thumbnail_Magic_UI_Go();
        }
        UIMgr.Instance.m_Thumbnail_magicnet_go.SetKingdomAreaInfo(list);
    }

    public Vector3 Get_Thumbnail_Pos(int _x, int _y)
    {
        var t = transform.position;
        // The factor is 1/512 unit per tile from the centre tile. Example: tile (768, 256) lands
        // at +0.5 x and -0.5 z from this transform.
        Vector3 result = new Vector3(t.x + 0.001953125f * (_x - Cell / 2), transform.position.y, transform.position.z + 0.001953125f * (_y - Cell / 2));
        return result;
    }

    /* ------------------------------------------ tag------------------------- */

    //小地图坐标已经换算到大地图
    int pos_x;
    int pos_y;
    /// <summary>
    /// 屏幕外面，传坐标过来
    /// </summary>
    public void GotoKingMap(int _x, int _y)
    {
        //UI点中了
        if (UICamera.hoveredObject == UICamera.mainCamera.gameObject && _x >= 0 && _x < Cell && _y >= 0 && _y < Cell)
        {
            pos_x = _x;
            pos_y = _y;
            // 想把點擊和拖拽的關係分開
            CancelInvoke("go_to_kingdom");
            Invoke("go_to_kingdom", 0.2f);
        }
        
    }

    void go_to_kingdom()
    {
        KindomSceneMgr.Instance.GotoTargetPosition(DataMgr.Instance.UserData.KingID, pos_x, pos_y, false);
        Close_ThumbUI();
    }



    public void Close_ThumbUI()
    {
        Drag_Zoommap.Instance.Close_camera();
        this.gameObject.SetActive(false);
        // This runs before Clear_Thumbnail_Go nulls m_Area_Go, so the area object is still hidden.
        Show_Area_Info(false);
        UIMgr.Instance.Close(EUIPage.UI_Thumbnail);
        KindomSceneMgr.Instance.Open_KingDom_Scene();
        UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
        UIMgr.Instance.Show(EUIPage.UI_Kingdom, null);
        Clear_Thumbnail_Go();
    }


    public void Clear_Thumbnail_Go()
    {
        m_Member_list.Clear();
        m_League_tag = null;
        m_Res_pic = null;
        m_Area_Go = null;
        if (m_Thumbnail_prefab != null)
        {
            Destroy(m_Thumbnail_prefab);
        }
        m_Thumbnail_prefab = null;
        if (m_World_Map_item != null)
        {
            Destroy(m_World_Map_item);
        }
        m_World_Map_item = null;
        UIMgr.Instance.ClearThumbTag();

        // Resetting this makes the next opening request area info again.
        get_Area_info = false;
        Thumbnail_Inited = false;

        SceneMgr.Instance.Thumbnail_WorldMap_Scene = false;
    }

    public bool Thumbnail_Inited = false;
}
