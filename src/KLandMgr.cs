/*
 * KLandMgr is a per-grid-cell MonoBehaviour for the kingdom map that owns the effect and building
 * objects placed on its cell and cycles flag markers on a shared tick event. While a castle is
 * being moved, it tints the cell green or red depending on whether it can take the castle. On a
 * short click it turns the cell's own name into grid coordinates, works out what is there from the
 * terrain config and DataMgr's building table, opens the touch panel with a PointInfo, and shows a
 * first-time word pop for some point types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class KLandMgr : MonoBehaviour
{
    public GameObject m_Fire_Effect;  //着火效果
	public GameObject m_GainBuff_Effect;     //获得buff效果
    public GameObject m_DeBuff_Effect;   //获得DeBuff效果
    public GameObject m_Protect_Effect;  //有大盾保护效果
    public GameObject m_Monster;      //怪物
    public GameObject m_RelicBuild; //联盟遗迹建筑
    public GameObject m_AllianceBuild;  //联盟建筑
    public GameObject m_MagicNetBuild;  //魔网

    public MapBaseUI m_UI_GO;   //用于UI显示的GO体
    
	/// <summary>
	/// Set by Set_State: (0,0) for buildable cells, otherwise the center cell of the structure
	/// covering this cell; OnGetLandInfo uses it as the key for the structure's data.
	/// </summary>
	public Vctor2 Build_pos = new Vctor2(0, 0);  //支持建筑格子的中心点

    public uint m_marchid;      //对建筑操作的军队ID

    /// <summary>
    /// Values of 0 or below mean buildable; Get_Land_Move_State rejects states 1 to 4, and
    /// OnGetLandInfo uses them to redirect clicks to Build_pos.
    /// </summary>
    public int land_State;   //地块标记 1~4

    public proto.new_message.ResourceInfo m_ResInfo;
    private Vector3 MouseDownPos;

    /// <summary>
    /// pre is the index of the flag currently shown (-1 when none), and counter counts ticks, so
    /// the flags take turns being visible.
    /// </summary>
    private List<GameObject> FlagList = new List<GameObject>();
    private int pre = -1;
    /// <summary>
    /// True between Get_Land_Move_State and Set_To_Mormal_State; while set, OnMouseUp ignores
    /// clicks on this cell.
    /// </summary>
    private bool Move_Caslte_state = false;

    private int counter;

    //保存地块上标记物
    public void ClearFlag()
    {
        // Only forgets the flags and stops the rotation; the flag objects themselves are not
        // destroyed here.
        FlagList.Clear();
        counter = 0;
        pre = -1;
        EventSysteam.OnFlagTick -= OnFlagTick;
    }
    public void AddFlag(GameObject flag)
    {
        // Flags are deduplicated by GameObject name, so a second flag with an existing name is
        // ignored.
        var index = FlagList.FindIndex((item) => { return item.name == flag.name; });
        if (index > -1)
        {
            return;
        }
        FlagList.Add(flag);
    }

    /// <summary>
    /// Subscribes only when at least one flag is stored, since OnFlagTick takes counter modulo the
    /// list's count.
    /// </summary>
    public void Tick()
    {
        if (FlagList.Count > 0)
        {
            EventSysteam.OnFlagTick += OnFlagTick;
        }
    }

    private void OnFlagTick()
    {
        if (pre != -1)
        {
            FlagList[pre].SetActive(false);
        }
        // Example with 3 flags: ticks show index 0, 1, 2, 0, ..., hiding the previously shown flag
        // first.
        pre = counter % FlagList.Count;
        FlagList[pre].SetActive(true);
        ++counter;
    }


    /// <summary>
    /// Destroys any current fire, then keeps _go; a positive delay schedules removal after that
    /// many seconds, while 0 keeps it until Delete_Fire_Now or Destory_All.
    /// </summary>
    public void Add_Fire_Effect(GameObject _go, int _DelayTime = 0)      //着火效果
    {
        Destory_Fire();
        m_Fire_Effect = _go;
        if (_DelayTime > 0)
            Invoke("Destory_Fire", _DelayTime);
    }
    public void Delete_Fire_Now()                      //直接熄灭
    {
        // Cancels a pending timed removal so it can't fire later against a fire added afterwards.
        CancelInvoke("Destory_Fire");
        Destory_Fire();
    }
    private void Destory_Fire()
    {
        if (m_Fire_Effect != null)
            Destroy(m_Fire_Effect);
        m_Fire_Effect = null;
    }
    /// <summary>
    /// Buildable states reset Build_pos and call Planet_DeleteTree with true; other states store
    /// the structure's center and pass false.
    /// </summary>
    public void Set_State(int _x, int _y, int _state, Vctor2 center_Pos)  //设置地块状态
    {
        land_State = _state;   //1联盟领地 2王国圣地 3秩序之塔 4封印祭坛不可建造地块
        if (_state <= 0)       //可建造地块   
        {
            Build_pos = new Vctor2(0, 0);
            KindomSceneMgr.Instance.Planet_DeleteTree(new Vctor2(_x, _y), true, true);
        }
        else                  //不可建造地块
        {
            Build_pos = center_Pos;
            KindomSceneMgr.Instance.Planet_DeleteTree(new Vctor2(_x, _y), false, true); //在不可建造地块生成建筑阴影
        }
    }

    /// <summary>
    /// Checks run in order: map bounds 0 to 1023, alliance-castle distance in mass-move mode,
    /// occupied or reserved cell, then negative terrain type. The first failure tints the cell red
    /// and returns false; passing all tints it green. It also sets Move_Caslte_state, which blocks
    /// clicks until Set_To_Mormal_State.
    /// </summary>
    public bool Get_Land_Move_State(Vctor2 _vec)    //在移城旗子范围内
    {
        Move_Caslte_state = true;


        
        if (_vec.x < 0 || _vec.y < 0 || _vec.x > 1023 || _vec.y > 1023)
        {
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
            return false;
        }

        // Only when m_State_Move_Mass is 1 and the player has league info: the target must be
        // within m_Mass_Need_Target of the league castle.
        if (KindomSceneMgr.Instance.m_State_Move_Mass == 1 && DataMgr.Instance.LeagueData.UserLeagueInfo != null)
        {
            var need_r = UnityEngineExtends.Two_Point_Target(_vec.x, _vec.y, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosX, DataMgr.Instance.LeagueData.UserLeagueInfo.Castle_PosY);
            if (need_r > KindomSceneMgr.Instance.m_Mass_Need_Target)
            {
                gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
                return false;
            }
        }

        // Rejected when the cell is reserved by a structure or already has an entry in
        // LandBuildingInfo.
        if (land_State == 1 || DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec))
        {
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
            return false;
        }
        if (land_State == 2 || DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec))
        {
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
            return false;
        }
        if (land_State == 3 || DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec))
        {
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
            return false;
        }
        if (land_State == 4 || DataMgr.Instance.LandBuildingInfo.ContainsKey(_vec))
        {
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
            return false;
        }

        // Example: _vec (70, 40) gives block (2,1); the config lookup reads row 40%32+1 = 9,
        // column "x7" (70%32+1) in table "map_" plus m_contType[(2,1)].
        Vctor2 pos = new Vctor2(_vec.x / 32, _vec.y / 32);
        int landtype = int.Parse(ConfigMgr.Instance.getValue(_vec.y % 32 + 1, "x" + (_vec.x % 32 + 1), "map_" + KindomSceneMgr.Instance.m_contType[pos]));

        if (landtype < 0)
        {
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandRed.renderer.materials;
            return false;
        }
        gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLandGreen.renderer.materials;
        return true;
    }

    /// <summary>
    /// Restores the normal material; cells outside 0 to 1023 get mMeshLand1 instead of mMeshLand.
    /// </summary>
    public void Set_To_Mormal_State(Vctor2 _vec)
    {
        Move_Caslte_state = false;

        if (_vec.x < 0 || _vec.y < 0 || _vec.x > 1023 || _vec.y > 1023)
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLand1.renderer.materials;
        else
            gameObject.transform.renderer.materials = KindomSceneMgr.Instance.mMeshLand.renderer.materials;
    }

    public void Destory_Target(GameObject _Tar)       //删除指定物体
    {
        // Every call also clears the flag list and stops the rotation, even when _Tar is null.
        ClearFlag();

        if (_Tar != null)
            Destroy(_Tar);
        _Tar = null;
    }

    /// <summary>
    /// Removes fire, buff, monster, alliance building and the UI object through the helpers, then
    /// destroys the protect, relic and magic net objects directly.
    /// </summary>
    public void Destory_All()
    {
        Destory_Fire();
        Destory_Target(m_GainBuff_Effect);
        Destory_Target(m_DeBuff_Effect);
        Destory_Target(m_Monster);
        Destory_Target(m_AllianceBuild);
    
        if (m_UI_GO != null)
        {
            Destory_Target(m_UI_GO.Go);
        }

        Destroy(m_Protect_Effect);
        Destroy(m_RelicBuild);
        Destroy(m_MagicNetBuild);
    }

    /// <summary>
    /// Tears down every visual on the cell, then rebuilds it from m_ResInfo. It needs an entry in
    /// LandBuildingInfo at the info's grid, and clears m_ResInfo so each received info is applied
    /// once; without info it only logs an error.
    /// </summary>
    public void Reflesh_Res()
    {
        Destory_All();
        if (m_ResInfo != null)
        {
            NetUsefulTool.Set_ResourceInfo(m_ResInfo);
			
            KindomSceneMgr.Instance.Set_Kingdom_Res(m_ResInfo.gridX, m_ResInfo.gridY,
                                                        DataMgr.Instance.LandBuildingInfo[new Vctor2(m_ResInfo.gridX, m_ResInfo.gridY)], true);
			
            m_ResInfo = null;
                    
        }
        else
        {
            Log.E("没有收到需要刷新的资源信息");
        }
    }

    void OnMouseDown()
    {
        // Stored so OnMouseUp can tell a click from a drag.
        MouseDownPos = UnityEngine.Input.mousePosition;
    }

    /// <summary>
    /// Order matters: guide mode ignores input, the grid is hidden, drags beyond TouchOffset or a
    /// shut camera stop here, then move preview blocks. An open touch panel is only closed, and
    /// only a release with the UI camera's own object hovered reaches castle-move cancel, spell
    /// targeting or the info panel.
    /// </summary>
    void OnMouseUp()
    {
        if (GuideMgr.Instance.IsGuideing)
        {
            return;
        }
        KindomSceneMgr.Instance.HideLandGrid();
        if (KindomSceneMgr.Instance.isCamerashutdown
            || Vector3.Distance(UnityEngine.Input.mousePosition, MouseDownPos) > UIMgr.Instance.TouchOffset)
        {
            return;
        }

        if (Move_Caslte_state) return;

        if (UIMgr.Instance.isTouchPanelOpen)
        {
            UIMgr.Instance.CloseUITouchPanel();
            KindomSceneMgr.Instance.OffLandTwinkle();
            return;
        }
        if (UICamera.hoveredObject == UICamera.mainCamera.gameObject && !UIMgr.Instance.UICamera_is_changing)
        {
            // When a castle-move model is active, the click cancels the move instead of showing
            // cell info.
            if (!Move_Caslte_state && KindomSceneMgr.Instance.Move_Castle_Model > 0)    //在移动土地状态下
            {
                
                KindomSceneMgr.Instance.Clear_Land_From_Dic();  
                UIMgr.Instance.Close(EUIPage.UI_TouchPanel_Moved);
                KindomSceneMgr.Instance.Reset_Move_Model();
                return;

            }
            //判断魔法选择状态 如果是 就将期设置好 就跳过本次panel显示
            if (KindomSceneMgr.Instance.mScene_effect["ShiFaQuYuY"].activeSelf)
            {
                //如果魔法界面是开启的：通过魔法页面通知它 更改魔法状态为施法模式
                if (UIMgr.Instance.GetPage(EUIPage.UI_MagicPlay) != null)
                {
                    EventMgr.Instance.DispatchEvent(new CoreEvent<bool>((int)ECoreEventType.MagicFinal_Distance,true));
                }
                else
                {

                    KindomSceneMgr.Instance.Set_SkillCasting_distance_State();
                }
                return;
            }

            OnGetLandInfo();  //将基本信息打包发送至信息pannel

        }
    }
    /// <summary>
    /// 显示报点信息界面时[底部0、0块地块坐标在//1024x1024.4的地图上的真实坐标]
    /// </summary>
    public void OnGetLandInfo()
    {

        // Coordinates come from the object's name: four leading characters, then X_Y; e.g.
        // "xxxx12_345" gives gridX 12 and gridY 345. int.Parse throws on any other format.
        int gridX = int.Parse(name.Substring(4, name.LastIndexOf('_') - 4));
        int gridY = int.Parse(name.Substring(name.LastIndexOf('_') + 1));
        Log.DTag("kland", "点击了地格:({0},{1})", gridX, gridY);
        if (gridX < 0 || gridY < 0 || gridX > 1023 || gridY > 1023)
        {
            Log.DTag("kland", "点击的地格超出了1024d的范围");
            return;
        }
        
        // Cells form 32x32 blocks; m_contType maps each block to the suffix of its map config
        // table.
        Vctor2 pos = new Vctor2(gridX / 32, gridY / 32);

        Log.DTag("kland", "地块坐标:({0},{1})", pos.x, pos.y);
        if (!KindomSceneMgr.Instance.m_contType.ContainsKey(pos))
        {
            Log.ETag("kland", "地块信息丢失,({0},{1})", pos.x, pos.y);
            return;
        }

        // The clicked cell itself must have an entry, even if the click is later redirected to
        // Build_pos.
        if (!DataMgr.Instance.Get_LandBuildingInfo.ContainsKey(new Vctor2(gridX, gridY)))
        {
            Log.ETag("kland", "地格信息丢失,({0},{1})", gridX, gridY);
            return;
        }

        PointInfo info = new PointInfo();
        //查找地图类型 [x是地图的横坐标，y是地图的纵坐标方向]
        int landtype = int.Parse( ConfigMgr.Instance.getValue(gridY % 32 + 1, "x" + (gridX % 32 + 1), "map_" + KindomSceneMgr.Instance.m_contType[pos]));
        Log.DTag("kland", "配置表map_{0}中地格的类型为:{1}", KindomSceneMgr.Instance.m_contType[pos], landtype);
        // A negative type is terrain; its name comes from the I18N key "MapLandType_" plus the
        // value, e.g. "MapLandType_-2".
        if (landtype < 0)        //点击的是山水地块
        {
            Log.DTag("kland", "点击的是地形地块(山水)");
            info.userName = I18N.T("MapLandType_" + landtype);
            info.Ptype = PointType.type_terrain;
            info.kingid = DataMgr.CKingID;
            info.GridX = gridX;
            info.GridY = gridY;
            info.obj = gameObject;
        }
        else                     //点击山水以外的地块
        { 
            Log.DTag("kland", "点击的非地形地块(山水)");
            pos = new Vctor2(gridX, gridY);
            // Data on the clicked cell itself wins over land_State redirection.
            if (DataMgr.Instance.LandBuildingInfo.ContainsKey(pos))        //点击的是建筑]
            {
                Log.DTag("kland", "点击的是建筑物、资源点或者怪物");
                KindomSceneMgr.Instance.MoveLandLightToPos(gameObject.transform.localPosition);
                info.Copy_Info(DataMgr.Instance.LandBuildingInfo[pos]);
                info.kingid = DataMgr.CKingID;
                info.GridX = gridX;
                info.GridY = gridY;
                info.obj = gameObject;

            }
            else if (land_State == 1 && DataMgr.Instance.LandBuildingInfo.ContainsKey(Build_pos))        //点击的是联盟城堡
            {
                Log.DTag("kland", "点击的是联盟城堡");
                info.Copy_Info(DataMgr.Instance.LandBuildingInfo[Build_pos]);
                info.kingid = DataMgr.CKingID;
                info.GridX = Build_pos.x;
                info.GridY = Build_pos.y;
                info.obj = KindomSceneMgr.Instance.m_Kland_Dic[Build_pos].gameObject;
                KindomSceneMgr.Instance.MoveLandLightToPos(info.obj.transform.localPosition);
            }
            else if (land_State == 2 && DataMgr.Instance.LandBuildingInfo.ContainsKey(Build_pos))    //点击的是王国圣地
            {
                Log.DTag("kland", "点击的是王国圣地");
                info.Copy_Info(DataMgr.Instance.LandBuildingInfo[Build_pos]);
                info.kingid = DataMgr.CKingID;
                info.GridX = Build_pos.x;
                info.GridY = Build_pos.y;
                info.obj = KindomSceneMgr.Instance.m_Kland_Dic[Build_pos].gameObject;
                KindomSceneMgr.Instance.MoveLandLightToPos(info.obj.transform.localPosition);
            }
            else if (land_State == 3 && DataMgr.Instance.LandBuildingInfo.ContainsKey(Build_pos))    //点击的是秩序之塔
            {
                Log.DTag("kland", "点击的是秩序之塔");
                info.Copy_Info(DataMgr.Instance.LandBuildingInfo[Build_pos]);
                info.kingid = DataMgr.CKingID;
                info.GridX = Build_pos.x;
                info.GridY = Build_pos.y;
                info.obj = KindomSceneMgr.Instance.m_Kland_Dic[Build_pos].gameObject;
                KindomSceneMgr.Instance.MoveLandLightToPos(info.obj.transform.localPosition);
            }
            else if (land_State == 4 && DataMgr.Instance.LandBuildingInfo.ContainsKey(Build_pos))    //点击的是封印祭坛
            {
                Log.DTag("kland", "点击的是封印祭坛");
                info.Copy_Info(DataMgr.Instance.LandBuildingInfo[Build_pos]);
                info.kingid = DataMgr.CKingID;
                info.GridX = Build_pos.x;
                info.GridY = Build_pos.y;
                info.obj = KindomSceneMgr.Instance.m_Kland_Dic[Build_pos].gameObject;
                KindomSceneMgr.Instance.MoveLandLightToPos(info.obj.transform.localPosition);
            }
            else             //点击的是其他类型 则显示没有其他类型了
            {
                Log.DTag("kland", "点击的是其他类型:{0}", landtype);
                KindomSceneMgr.Instance.MoveLandLightToPos(gameObject.transform.localPosition);
                // Forced to 0 so the panel shows the "MapLandType_0" name for empty land.
                landtype = 0;
                info.userName = I18N.T("MapLandType_" + landtype); ;
                info.Ptype = PointType.type_none;
                info.kingid = DataMgr.CKingID;
                info.GridX = gridX;
                info.GridY = gridY;
                info.obj = gameObject;
            }
        }
        // The panel opens first; WordPop may then open a pop on top of it.
        UIMgr.Instance.Open(EUIPage.UI_TouchPanel, info);
        WordPop(info);
    }

    /// <summary>
    /// Shows a pop only once per point type, keyed in PlayerPrefs by the enum name. Monsters, tribe
    /// castles and resource points get one, and the key is written for every type, even types with
    /// no pop.
    /// </summary>
    private void WordPop(PointInfo LandInfo)
    {
        if (PlayerPrefs.HasKey(LandInfo.Ptype.ToString())) return;

		switch (LandInfo.Ptype)
		{
			case PointType.type_monster:
				UIMgr.Instance.Open(EUIPage.UI_Word_Pop, new WordPopInfo {
					LandInfo = LandInfo,
					PopType = WordPopType.AttackMonster
				});
				break;
			case PointType.type_tribecastle:
				UIMgr.Instance.Open(EUIPage.UI_Word_Pop, new WordPopInfo {
					LandInfo = LandInfo,
					PopType = WordPopType.AttackBarbare
				});
				break;
			case PointType.type_resourcepoint:
				UIMgr.Instance.Open(EUIPage.UI_Word_Pop, new WordPopInfo {
					LandInfo = LandInfo
				});
				break;
		}

		PlayerPrefs.SetInt(LandInfo.Ptype.ToString(), 1);
	}

    void Awake()
    {
        m_DeBuff_Effect = null;
    }
}
