/*
 * Shows the world map as a grid of recycled map tiles plus a label for each kingdom near the
 * camera, and hands control back to the kingdom or thumbnail views on close. Enter_WorldMap loads
 * the tile prefab if needed. Init_WordMap then opens the page, builds a 5 by 5 tile grid and
 * requests kingdom info, and Show_World_Build recenters the grid on the player's own kingdom. Grid
 * moves relocate tiles leaving the grid instead of creating new ones, and camera moves of 0.2 or
 * more rebuild the labels from the country_list table. Only kingdoms with an entry in the public
 * Dic_kindom_info get labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
// 解析 世界地图 和王国的 国家建筑  的显示 manager
public class WorldSceneMgr : MonoBehaviour {
    /// <summary>
    /// Half-width and half-height of the rectangle around the camera in which kingdom labels are
    /// shown, giving a label area of 4 by 6 map units.
    /// </summary>
    const float screen_width = 2;
    const float screen_height =3;

    const float  Map_Scale=2;//地图缩放系数


    /// <summary>
    /// Set in Start; Instance is null until then.
    /// </summary>
    static WorldSceneMgr m_Instance;
    public static WorldSceneMgr Instance
    {
        get { return m_Instance; }
    }

//----------------------------------初始化世界界面　开始-------------------
    void Start () {
        m_Instance = this;
        // The object starts hidden, and only Init_WordMap activates it.
        gameObject.SetActive(false);
    }
//------------world  map	开始----------------
	bool m_World_Map_State= false;


    
    /// <summary>
    /// Tile prefab cloned for each grid cell, taken from the loaded bundle or from ThumbnailMgr.
    /// </summary>
    GameObject m_Worldmap_Item;

    #region 设置世界界面的显示

    public void Enter_WorldMap()
    {
        SceneMgr.Instance.Thumbnail_WorldMap_Scene =true;
     
        // When ThumbnailMgr already holds the tile prefab, the bundle load is skipped and
        // Init_WordMap picks that prefab up.
        if (ThumbnailMgr.Instance.m_World_Map_item == null)
        {
            LoadAssets();
        }
        else
        {
            Init_WordMap();
        }
    }
    void LoadAssets()
    {
       
        AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(onLoadRes), "ThumbnailPrefab.ab", new string[]{"WorldMapItem",});
    }
    void onLoadRes(List<GameObject> gos)
    {
       
        // An empty result leaves the world map unopened, since Init_WordMap is never reached.
        if (gos.Count < 1)
        {
            return;
        }
       
        m_Worldmap_Item = gos[0];
        Init_WordMap();
    }
    /// <summary>
    /// 显示world map 界面，并显示主城
    /// </summary>
    void Init_WordMap()
    {
        

        m_World_Map_State = true;
        
        UIMgr.Instance.Open(EUIPage.UI_WorldMap);
     
        if (m_Worldmap_Item == null)
        {
            m_Worldmap_Item = ThumbnailMgr.Instance.m_World_Map_item;
        }
        // The country_exterior table is read once and kept across closes, because Clear_Data does
        // not empty it.
        if (Dic_Table_State.Count == 0)
        {
            Dic_Table_State = ConfigMgr.Instance.getTable("country_exterior");
        }
        CameraWorldMap.Instance.Reset_Camera();

        gameObject.SetActive(true);

        // Builds the first grid around cell (0, 0); Show_World_Build later moves it to the
        // player's kingdom.
        Init_World_Map(0,0);

        NetMgr.Instance.UINetKingdomMap.Get_Kindom_Info_Request();

    }

    

    /// <summary>
    /// 显示以自己为中心的王国建筑
    /// </summary>
   public void Show_World_Build()
    {
        if (!m_World_Map_State)
        {
            return;
        }
        Vector2 self_v = Get_Self_Kingdom_Pos();
        // World coordinates are halved to grid cells because each cell spans Map_Scale units: a
        // kingdom at (7.5, 3.2) maps to cell (3, 1), whose tile sits at world (6, 0, 2).
        Goto_World_Target((int)(self_v.x / 2), (int)(self_v.y / 2));//转到指定坐标
        Show_Kinddom_Build(self_v.x, self_v.y);//显示本王的建筑

        CameraWorldMap.Instance.Set_Pos_Smooth(self_v.x, self_v.y);

        

    }

   #region 关闭世界地图，返回之前的王国地图　
   public void Close_WorldMap()
   {
       // Hides and clears the world map first, then reopens the kingdom scene for DataMgr.CKingID,
       // which Goto_Target_Kingdom sets before calling this.
       m_World_Map_State = false;
       CameraWorldMap.Instance.Reset_Pos();
       CameraWorldMap.Instance.gameObject.SetActive(false);
       gameObject.SetActive(false);
       Clear_Data();
       ThumbnailMgr.Instance.Clear_Thumbnail_Go();
       ThumbnailMgr.Instance.Show_Area_Info(false);

           KindomSceneMgr.Instance.Open_KingDom_Scene();

           //并发送请求，转换到指定坐标
           UnityEngine.UnityEngineExtends.Click_Btn_GotoTar(DataMgr.CKingID, 512, 512, false);
           UIMgr.Instance.Offset(EUIPage.UI_MainMenu, false);
           UIMgr.Instance.Show(EUIPage.UI_Kingdom);

   }
   /// <summary>
   /// 从world map回到thumbnail界面
   /// </summary>
   public void Back_To_Thumbnail()
   {
       m_World_Map_State = false;
       CameraWorldMap.Instance.Reset_Pos();
       CameraWorldMap.Instance.gameObject.SetActive(false);
       gameObject.SetActive(false);
       Clear_Data();

       //thumbnail 显示了，就返回thumbnail
           if (ThumbnailMgr.Instance.Thumbnail_Inited)
           {
               ThumbnailMgr.Instance.gameObject.SetActive(true);
               ThumbnailMgr.Instance.Show_UI_And_Camera();
           }
           else if (DataMgr.Instance.LeagueData.SelfLeagueID != 0 && DataMgr.CKingID == DataMgr.Instance.UserData.KingID)//如果加入了联盟,并且当前是自己的王国，返回到联盟.
           {
               NetMgr.Instance.UINetKingdomMap.league_coord_request(DataMgr.Instance.LeagueData.SelfLeagueID);
           }
           else //返回到自己的城市
           {
               ThumbnailMgr.Instance.GoTo_Thumbnail();
           }
   }

    #endregion

    #endregion

   private const int Init_World_Width = 2;//初始化地图宽度，中心+前后左右。其中中心+前后=5
   /// <summary>
   /// Grid cell to tile; keys are cell indices, not world positions.
   /// </summary>
   Dictionary<Vctor2, WorldMapItemInfo> Dic_WorldMap = new Dictionary<Vctor2, WorldMapItemInfo>();
   /// <summary>
   /// 初始化map
   /// </summary>
    void Init_World_Map(int _x,int _y)
   {
       // Only the dictionary is cleared, so tiles from an earlier grid must already be destroyed,
       // which Clear_Data does on close.
       Dic_WorldMap.Clear();
       int _xx = 0;
       int _yy = 0;
       // i and j both run over -2..2, creating 25 tiles centred on (_x, _y).
       for (int i = -Init_World_Width; i < Init_World_Width + 1; i++)
       {
           for (int j = -Init_World_Width; j < Init_World_Width + 1; j++)
           {
               _xx = _x + i;
               _yy = _y + j;
               Add_Map_Item(_xx, _yy);
           }
       }

   }

   /// <summary>
   /// 跳转到指定坐标
   /// </summary>
    void Goto_World_Target(int _x,int _y)
    {
        // Every tile is first marked unused, then the 25 target cells re-mark the tiles they
        // already have; each missing cell takes an unused tile, which changeContPosition marks
        // used, so no tile is taken twice.
        foreach (var item in Dic_WorldMap)
        {
            item.Value.isUsed = false;
        }
        int _xx = 0;
        int _yy = 0;
        for (int i = -Init_World_Width; i < Init_World_Width + 1; i++)
        {
            for (int j = -Init_World_Width; j < Init_World_Width + 1; j++)
            {
                _xx = _x + i;
                _yy = _y + j;
                Vctor2 _vector = new Vctor2(_xx, _yy);
                if (Dic_WorldMap.ContainsKey(_vector))
                {
                    Dic_WorldMap[_vector].isUsed = true;
                }
                else
                {
                    // When no tile is free this returns (1000, 1000); with no tile at that cell,
                    // changeContPosition creates a new one.
                    Vctor2 un_used = Get_Unused_Map();
                    //修改容器的位置

                    changeContPosition(_xx, _yy, un_used.x, un_used.y);
                }
            }
        }
    }
    void Add_Map_Item(int m,int n)
    {
        GameObject _map_go = (GameObject)Instantiate(m_Worldmap_Item);

        UIUsefulTool.SetGridChild(_map_go, transform, 1, Get_Map_Position(m, n), Quaternion.Euler(-90, -180, 0));
        _map_go.name = string.Format("{0}_{1}",m,n);//地图块的名字
        Vctor2 _v2 = new Vctor2(m,n);
        WorldMapItemInfo w_mapInfo = new WorldMapItemInfo()
        {
            map_item=_map_go,
            isUsed=true,

        };
        // Add throws if the cell already has a tile, so callers either clear the dictionary first
        // or check ContainsKey.
        Dic_WorldMap.Add(_v2,w_mapInfo);
    }

    #region 世界地图的滚动处理

    /// <summary>
    /// A diagonal move is handled as an X move followed by a Y move; the X move is given the old Y
    /// row.
    /// </summary>
    public void UpdateMapPoint(int newarearX, int newarearY, int oldarearX, int oldarearY)
    {
       
        if (newarearX != oldarearX)
        {
            Move_map_X(newarearX, oldarearY, oldarearX, oldarearY);
        }

        if (newarearY != oldarearY)
        {
            Move_map_Y( newarearX,newarearY,oldarearX, oldarearY);
        }
    }
    
    /// <summary>
    /// 沿着X轴移动地图
    /// </summary>
    void Move_map_X(int newarearX, int newarearY, int oldarearX,int oldarearY)
   {
       // A one-cell step is scaled by Init_World_Width (to ±2) to reach the edge column; any other
       // step only logs, and the raw delta is used.
       int _move_length = newarearX - oldarearX;
       if (Mathf.Abs(_move_length) == 1)
       {
           _move_length = _move_length * Init_World_Width;
       }
       else
       {
           Log.E("坐标错误，一次性移动了2格以上");
       }
       int _layer_num = Init_World_Width * 2 + 1;//地图列数
       for (int i = -Init_World_Width; i < _layer_num - Init_World_Width; i++)//遍历一列
       {
           // Example: moving from x 0 to 1 gives a length of 2, so the tiles of the dropped column
           // x = -2 move to the new column x = 3, and the five columns become -1..3.
           int newX = newarearX + _move_length;
           int newY = newarearY + i;

           int oldX = oldarearX - _move_length;
           int oldY = oldarearY - i;

           changeContPosition(newX, newY, oldX, oldY);
       }
       
   }

    /// <summary>
    /// 沿着Y轴移动
    /// </summary>
    void Move_map_Y(int newarearX, int newarearY,  int oldarearX, int oldarearY)
   {
       int _move_length = newarearY - oldarearY;
       if (Mathf.Abs(_move_length) == 1)
       {
           _move_length = _move_length * Init_World_Width;
       }
       else
       {
           Log.E("坐标错误，一次性移动了2格以上");
       }
       int _layer_num = Init_World_Width * 2 + 1;//地图列数
       for (int i = -Init_World_Width; i < _layer_num - Init_World_Width; i++)//遍历一列
       {
           // Same as Move_map_X but for rows: the row at old y - 2 * step is moved to new y + 2 *
           // step.
           int newX = newarearX + i;
           int newY = newarearY + _move_length;


           int oldX = oldarearX - i;
           int oldY = oldarearY - _move_length;
           changeContPosition(newX, newY, oldX, oldY);
       }
   }

    /// <summary>
    /// 改变容器的坐标已经位置
    /// </summary>
    /// <param name="new_positionX">新的X轴坐标</param>
    /// <param name="new_positionY">新的Y轴坐标</param>
    /// <param name="old_positionX">移出的X轴坐标</param>
    /// <param name="old_positionY">移出的Y轴坐标</param>
   void changeContPosition(int new_positionX, int new_positionY, int old_positionX, int old_positionY)
   {
       Vctor2 oldcontainer = new Vctor2(old_positionX, old_positionY);

       Vctor2 newcontainer = new Vctor2(new_positionX, new_positionY);
       // Nothing happens if the target cell already has a tile, so repeat calls for a filled cell
       // change nothing and never duplicate tiles.
       if (!Dic_WorldMap.ContainsKey(newcontainer))
       {
           //新的容器不存在，修改就坐标
          
        
           if (Dic_WorldMap.ContainsKey(oldcontainer))
           {
               WorldMapItemInfo _map_go = Dic_WorldMap[oldcontainer];
               _map_go.isUsed = true;
               //修改就容器的名称
               _map_go.map_item.name = string.Format("{0}_{1}", new_positionX, new_positionY);
               //直接修改旧容器的位置
               _map_go.map_item.transform.localPosition = Get_Map_Position(new_positionX, new_positionY);
               //修改key
               Dic_WorldMap.Remove(oldcontainer);
               Dic_WorldMap.Add(newcontainer, _map_go);
           }
           else//容器不存在
           {
               //直接创建新的
               Add_Map_Item(new_positionX, new_positionY);
           }
            
       }
   }

   #endregion


   #region 显示世界王国上的建筑

   /// <summary>
   /// 10000 marks that no camera position has been seen yet; the first call only records the
   /// position.
   /// </summary>
   float camera_oldx = 10000, camera_oldy = 10000;
    /// <summary>
    /// 世界地图界面，摄像机移动处理
    /// </summary>
   public void Update_Camera_Pos(float _newx, float _newy)
   {
       if (camera_oldx == 10000)
       {
           camera_oldx = _newx;
           camera_oldy = _newy;
           return;
       }
       // Each rebuild adds labels for newly visible kingdoms before removing those no longer in
       // Dic_Show; the stored position moves only when a rebuild runs, so small drags add up until
       // they pass 0.2.
       if (Mathf.Abs(camera_oldx - _newx) >= 0.2f || Mathf.Abs(camera_oldy - _newy) >= 0.2f)//当相机移动超过0.2的时候，重新设置建筑的显示。
       {
           Show_Kinddom_Build(_newx, _newy);
           camera_oldx = _newx;
           camera_oldy = _newy;
           Remove_NotUesd_Build();//删除不需要的建筑
       }

   }
   /// <summary>
   /// 显示（x,y）周围的王国  展现在屏幕上的area为2*3  共计6个王国,由于不会完全显示 ，加上上下一个。共计9个界面元素
   /// </summary>
   public void Show_Kinddom_Build(float x,float y)
   {
       // The country table is read lazily, which also happens again after Clear_Data empties it.
       if (Dic_Table.Count <= 0)
       {
           Read_Table_country_list();
       }
       Get_To_Be_Show_Id(x, y);
       if (m_WBuild_info == null)
       {
           Init_Wbuild_UI_Info();
       }
       if (m_UI_Root == null)
       {
           m_UI_Root = UIMgr.Instance.SceneTagRoot.Find("WorldMapLabel");
       }
      
       // Labels are keyed by map position, so a kingdom that already has a label keeps its
       // existing object.
       foreach (var item in Dic_Show)
       {
           if (!Dic_WorldBuild.ContainsKey(item.Value))
           {
               Init_Kindom_Bild(item.Value, item.Key);
           }
        
       }
   }
   Transform m_UI_Root = null;
   /// <summary>
   /// 删除没有显示的建筑块
   /// </summary>
   public void Remove_NotUesd_Build()
   {
       // Keys are collected first because removing entries while enumerating Dic_WorldBuild would
       // throw.
       foreach (var item in Dic_WorldBuild)
       {
           if (!Dic_Show.ContainsValue(item.Key))
           {
               List_Need_Deleted.Add(item.Key);
           }
       }

       for (int i = 0; i < List_Need_Deleted.Count; i++)
       {
           // Unity's null check also skips a label already destroyed elsewhere, while its entry is
           // still removed.
           if (Dic_WorldBuild[List_Need_Deleted[i]] != null)
           {
               Destroy(Dic_WorldBuild[List_Need_Deleted[i]]);
           }
           Dic_WorldBuild.Remove(List_Need_Deleted[i]);
       }
     
       List_Need_Deleted.Clear();
   }

   /// <summary>
   /// 初始化王国显示块
   /// </summary>
   /// <param name="_vec">坐标</param>
   /// <param name="_id">建筑id</param>
   void Init_Kindom_Bild(Vector2 _vec, int _id)
   {
       //预置需要赋值，国旗，建筑icon，名字1，名子2 的位置不同
       #region  获取国家状态

       Dictionary<string, string> state = Get_King_State_Key(Dic_kindom_info[_id].start_time);

       // The shared template's widgets are filled in and the template is then cloned, so each
       // clone keeps the text and icons set for its kingdom while the template holds the last
       // values.
       m_WBuild_info._flagIcon.spriteName = ConfigMgr.Instance.getValue(Dic_kindom_info[_id].language, "icon_2", "language");
       m_WBuild_info._BuildIcon.spriteName = state["exterior_icon"];

       string str = string.Empty;
       // Only the normal state gets the age suffix from country_exterior, shown in its text_color
       // unless its key is N/A; any other state is labelled destroyed and gets a black icon.
       if (Dic_kindom_info[_id].state == (int)KingdomState.createnomarl)
       {
           if (state["exterior_key"] != "N/A")
           {
               str = string.Format("[{0}]({1})[-]", state["text_color"], I18N.T(state["exterior_key"]));
           }
           m_WBuild_info._BuildIcon.color = Color.white;
       }
       else//国家被摧毁
       {
           str = string.Format("({0})", I18N.T("country_exterior_7"));
           m_WBuild_info._BuildIcon.color = Color.black;
       }

       m_WBuild_info._Top.text = string.Format("[FFD695]{0}#{1}[-]{2}", Dic_kindom_info[_id].kindom_name, Dic_kindom_info[_id]._id,str);

       #endregion

       // A null or empty king name shows a fallback text instead.
       if (Dic_kindom_info[_id].king_name != null && Dic_kindom_info[_id].king_name != string.Empty)
       {
           m_WBuild_info._Bottom.text = string.Format("{0}:{1}", I18N.T("country_exterior_5"), Dic_kindom_info[_id].king_name);
       }
       else
       {
           m_WBuild_info._Bottom.text = string.Format("{0}:{1}", I18N.T("country_exterior_5"), I18N.T("player_guide_10"));
       }
       GameObject _go = (GameObject)Instantiate(m_WBuild_info.go);
       UIUsefulTool.SetGridChild(_go, m_UI_Root, 1, true);
       // Placed at the kingdom's map position on x and z at a height of 1000, and named by kingdom
       // id.
       _go.transform.position = new Vector3(_vec.x, 1000, _vec.y);
       _go.transform.localRotation = Quaternion.Euler(90, 0, 0);
       _go.name = _id.ToString();
       Dic_WorldBuild.Add(_vec, _go);
   }



   Dictionary<string, Dictionary<string, string>> Dic_Table_State = new Dictionary<string, Dictionary<string, string>>();


    /// <summary>
    ///  读取国家表  country_list 
    /// </summary>
   Dictionary<Vector2,int> Dic_Table=new Dictionary<Vector2,int>();
    /// <summary>
    /// Maps each parsed coordinate to its row key as the kingdom id; Add throws if two rows share a
    /// coordinate, and int.Parse throws on a non-numeric row key.
    /// </summary>
    void Read_Table_country_list()
    {
        Dic_Table.Clear();
        Dictionary<string, Dictionary<string, string>> _line_Fields = ConfigMgr.Instance.getTable("country_list");
        foreach (KeyValuePair<string, Dictionary<string, string>> lineKvp in _line_Fields)
        {
            Dic_Table.Add(Revert_cordinate_To_float(lineKvp.Value["coordinate"]), int.Parse(lineKvp.Key));
        }
    }

    /// <summary>
    /// 还原容器中的坐标
    /// </summary>
    /// <param name="_coordinate"></param>
    /// <returns></returns>
    Vector2 Revert_cordinate_To_float(string _coordinate)
    {
        Vector2 _vec2; 
        _vec2= new Vector2 ();
        // Coordinates are stored as "x|y" in thousandths: "12500|3000" becomes (12.5, 3.0); a
        // string without "|" makes Substring throw.
        int pos = _coordinate.LastIndexOf("|");
        int val = int.Parse(_coordinate.Substring(0, pos));
        int val2 = int.Parse(_coordinate.Substring(pos + 1));
        _vec2.x = (float)val / 1000.0f;
        _vec2.y = (float)val2 / 1000.0f;
        return _vec2;
    }

    /// <summary>
    /// Kingdom id to position, for the labels inside the current view rectangle.
    /// </summary>
    Dictionary<int, Vector2> Dic_Show = new Dictionary<int, Vector2>();

    List<int> List_Show = new List<int>();
    /// <summary>
    /// 获取还要显示的王国id
    /// </summary>
    void Get_To_Be_Show_Id(float x, float y)
    {
        float _x1 = x - screen_width;
        float _x2 = x + screen_width;
        float _y1 = y - screen_height;
        float _y2 = y + screen_height;
        Dic_Show.Clear();
        foreach (var _item in Dic_Table)
        {
            // Bounds are inclusive: with the camera at (10, 10), kingdoms with x in 8..12 and y in
            // 7..13 are kept if Dic_kindom_info has them.
            if (_item.Key.x >= _x1 && _item.Key.x <= _x2 && _item.Key.y >= _y1 && _item.Key.y <= _y2)
            {
               
                if (Dic_kindom_info.ContainsKey(_item.Value))
                {
                  
                    Dic_Show.Add(_item.Value, _item.Key);
                }
            }
        }
        
    }
    /// <summary>
    /// 获取模型在世界地图的坐标 注意x=容器坐标（*2）+ _xy *2
    /// </summary>
    public Vector3 Get_Map_Position(int x ,int y)
    {
       
        return new Vector3(x * Map_Scale, 0, y * Map_Scale);
    }


    #region 初始化显示的建筑
    /// <summary>
    /// Map position to label object; these positions are matched against Dic_Show values in
    /// Remove_NotUesd_Build.
    /// </summary>
    Dictionary<Vector2,GameObject>Dic_WorldBuild=new Dictionary<Vector2,GameObject>();

    WBuild_UI_Go m_WBuild_info;
    /// <summary>
    /// 初始化预置中的model信息
    /// </summary>
    void Init_Wbuild_UI_Info()
    {
        m_WBuild_info = new WBuild_UI_Go();
        m_WBuild_info.go = UIMgr.Instance.GetPage(EUIPage.UI_SceneTag).UIGo.transform.FindChild("WorldMapCastleLable").gameObject;
        if (m_WBuild_info.go != null)
        {
            //建筑icon
            m_WBuild_info._BuildIcon = m_WBuild_info.go.transform.FindChild("sprite").GetComponent<UISprite>();
            //国旗icon
            m_WBuild_info._flagIcon = m_WBuild_info.go.transform.FindChild("BG1/flag").GetComponent<UISprite>();
            //官员
            m_WBuild_info._Top = m_WBuild_info.go.transform.FindChild("BG1/LName").GetComponent<UILabel>();
            //玩家
            m_WBuild_info._Bottom = m_WBuild_info.go.transform.FindChild("BG2/LName").GetComponent<UILabel>();
        }
        else
        {
            Log.E("没有找到世界王国预置");
        }
    }
    #endregion


    /// <summary>
    /// 获取自己王国的坐标
    /// </summary>
    Vector2 Get_Self_Kingdom_Pos()
    {
        Vector2 _v2;
        _v2 = Revert_cordinate_To_float(ConfigMgr.Instance.getValue(DataMgr.Instance.UserData.KingID, "coordinate", "country_list"));
        return _v2;
    }
   /// <summary>
    /// 清空所有
    /// </summary>
   void Clear_Data()
   {
       foreach (var item in Dic_WorldBuild)
       {
           if (item.Value != null)
           {
               Destroy(item.Value);
           }
       }
       Dic_WorldBuild.Clear();

       foreach (var item in Dic_WorldMap)
       {
           if (item.Value.map_item!=null)
           {
               Destroy(item.Value.map_item); 
           }
       }
       Dic_WorldMap.Clear();
     

       List_Need_Deleted.Clear();

       // Emptying Dic_Table and Dic_kindom_info means the country table is read again and kingdom
       // info must be supplied again before labels reappear.
       Dic_Table.Clear();
       Dic_Show.Clear();

       List_Show.Clear();

       Dic_kindom_info.Clear();
   }


    /// <summary>
   /// 获取没有被使用过的地图块
   /// </summary>
    Vctor2 Get_Unused_Map()
   {
       foreach (var item in Dic_WorldMap)
       {
           if (item.Value.isUsed == false)
           {
              return item.Key;
           }
       }
           return new Vctor2(1000, 1000);
    
   }
    List<Vector2> List_Need_Deleted = new List<Vector2>();

   #endregion


    #region 根据开始时间判断国家处于什么时期

    /// <summary>
    /// 根据国家开始时间判断国家处于何等时期
    /// </summary>
    Dictionary<string,string> Get_King_State_Key(int start_time)
    {
        Dictionary<string, string> _value=null;
        int _time_span = (int)((long)NetMgr.Instance.ServerTime - start_time);//个体时间，与server相差几秒
        // Seconds since the kingdom started, turned into whole days despite the name: 200000
        // seconds give day 2.
        int _total_sec = _time_span / (24 * 3600);

        int _total_num = Dic_Table_State.Count;
        int _age = 0;
        // Rows are read by keys "1".."N" in order, and the first whose age is at least the day
        // count wins; ages 1, 7, 30 with day 5 pick row 2, and a day count above every age returns
        // null. The table's keys must run from 1 to its count.
        for (int i = 1; i <= _total_num; i++)
        {
            _age = int.Parse(Dic_Table_State[i.ToString()]["age"]);
            if (_total_sec <= _age)
            {
                _value = Dic_Table_State[i.ToString()];
                break;
            }
        }

        return _value;
    }

    #endregion

    #region 处理国家点击事件

    public void Goto_Target_Kingdom(int _id)
    {
       
        // CKingID is set before Close_WorldMap, which uses it to open that kingdom.
        if (Dic_kindom_info.ContainsKey(_id) && Dic_kindom_info[_id].state == (int)KingdomState.createnomarl)
        {
            DataMgr.CKingID = (uint)_id;
          

            Close_WorldMap();

        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("country_exterior_8"));
        }
    }
    #endregion

   public Dictionary<int, WorldMapKingdomInfo> Dic_kindom_info = new Dictionary<int, WorldMapKingdomInfo>();
}
/// <summary>
/// A tile plus the flag that Goto_World_Target uses to find tiles it can relocate.
/// </summary>
public class WorldMapItemInfo
{
   public  GameObject map_item;
   public bool isUsed = true;
}
public class WorldMapKingdomInfo
{
    public int _id;
    public string kindom_name;  //国家名称
    public string king_name;    //国王名称
    public string league_name;     //联盟名称
    public int language;        //国旗
    public int start_time;      //国家开始时间
    public int state;           //国家状态  0榛子  1国家  2国家被摧毁 ，之前拥有国家现在为空地状态
}

/// <summary>
/// The template label object and its child widgets, looked up once in Init_Wbuild_UI_Info and
/// refilled for each kingdom.
/// </summary>
public class WBuild_UI_Go
{
    public GameObject go;
    public UISprite _BuildIcon;
    public UISprite _flagIcon;
    public UILabel _Top;
    public UILabel _Bottom;
}
