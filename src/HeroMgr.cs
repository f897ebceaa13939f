/*
 * Keeps the client's copy of the player's heroes and handles the hero messages exchanged with the
 * game server. s2c_get_hero_response replaces heroGroup, sorts it by level from high to low and
 * regroups it by city. It then, for each hero, sends property and equipment requests, seeds
 * HeroLvGroup and an empty skill map, and finally requests skills. The responses fill
 * HeroProperty, EquipmentGroupInHeroBody and skillGroupByHeroID, all keyed by hero ID. The
 * Current* fields carry the hero picked in the UI between screens, and equipment responses refresh
 * that hero. Instance is set in Awake and cleared in OnDestroy, so callers need the component
 * alive.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;
using proto.new_message;
using LitJson;

//英雄管理
public class HeroMgr :MonoBehaviour{

    /// <summary>
    /// Values are compared against the int HeroInfo.heroState; state 6 has no name here but
    /// GetStateStrByState still handles it by number.
    /// </summary>
    public enum HeroState
    {
        Free = 1,//待命闲置
        Warpath = 2,//出征中
        Captured = 3,//被关押
        Puttodeath = 4,//被处死
        Gather = 5,//采集
        Prison = 7,//关押闲置
    }


    public  enum ItemEquipmentType
    {
        weapon = 1,//武器
        clothes = 2,//衣服
        head = 3,//头盔
        shoes = 4,//鞋子
        pants = 5,//裤子
        glove=6,//手套
        accessories = 7,//饰品
        ring = 8,//戒指
    }

    public enum HeroJobType
    {
        hero_job_neizhengguan = 1,
        hero_job_gongchengshi = 2,
        hero_job_kexuejia = 3,
        hero_job_chengzhu = 4,
        hero_job_junshijiaoguan = 5,
        hero_job_xueyuanyuanzhang = 6,
        hero_job_shuishouguan = 7,
        hero_job_gongjiangshi = 8,
    }

    public enum hero_Job_Fields
    {
        job,
        attribute
    }

    public enum CommonHeroChoise
    {
        SetJob = 1,
        Expeditions = 2,
        mass = 3,
        attackmonster = 4,
        adventure = 5,
        WorkTask = 6,
    }
   
    /// <summary>
    /// Selected-hero context shared with UI pages; the put-on and take-off responses refresh
    /// CurrentHeroID rather than the hero ID that was sent, so it must name the hero being changed.
    /// </summary>
    public HeroInfo CurrentHeroInfo;
    public string CurrentHeroName;
    public string CurrentExtend;
    public uint CurrentHeroID;


    public CommonHeroChoise CurrentHeroChoiseType;//选择任务的来源类型

    public uint CurrentJobOnClick;
    public class HeroLV
    {
        public int heroLV;
        public uint exp;
    }


    /// <summary>
    /// Set in Awake and reset to null in OnDestroy; callers reach the live component only through
    /// this property.
    /// </summary>
    public static HeroMgr Instance
    {
        get;
        private set;
    }

    protected void Awake()
    {
        Instance = this;
    }
    protected void OnDestroy()
    {
        Instance = null;
    }


    /// <summary>
    /// Replaced wholesale on each hero list response and kept sorted by level from high to low
    /// there; the hero-ID keyed maps below are filled from it.
    /// </summary>
    public List<HeroInfo> heroGroup = new List<HeroInfo>();

    /// <summary>
    /// Holds the same HeroInfo objects as heroGroup, since UpdateLV can assign members through list
    /// indexers only on a reference type, so an edit to one hero shows in both views.
    /// </summary>
    public Dictionary<uint, List<HeroInfo>> HeroGroupForCity = new Dictionary<uint, List<HeroInfo>>();//根据英雄所在城市被分派

    public Dictionary<uint, List<EquipData>> EquipmentGroupInHeroBody = new Dictionary<uint, List<EquipData>>();//heroid《==》身上穿的装备列表

    /// <summary>
    /// heroID -&gt; value of the "type" column of the hero_attribute row -&gt; property key -&gt;
    /// value, built by s2c_hero_property_response.
    /// </summary>
    public Dictionary<uint, Dictionary<int, Dictionary<string,int>>> HeroProperty=new Dictionary<uint, Dictionary<int, Dictionary<string, int>>>();//heroid《==》 Property

    public string LocalSaveName = string.Empty;

    /// <summary>
    /// One HeroLV per hero, replaced by SetOrUpdateLeroLV and patched by UpdateLV and UpdateExpLV.
    /// </summary>
    public Dictionary<uint, HeroLV> HeroLvGroup = new Dictionary<uint, HeroLV>();//heroID,heroLv，英雄等级与heroid绑定

   protected void Update()
    {

    }


    //根据cityID拆分英雄列表
    public void SplitHeroByCityID()
    {

        // Cleared first so heroes that moved or left do not linger in old buckets; with an empty
        // heroGroup the map stays empty and only an error is logged.
        HeroGroupForCity.Clear();
        if (heroGroup.Count > 0)
        {

            for (int i = 0; i < heroGroup.Count; i++)
            {
               
                    
                    // Buckets are created on first use, so only cities that hold at least one hero
                    // get a key.
                    if (!HeroGroupForCity.ContainsKey(heroGroup[i].heroCity))
                    {
                        HeroGroupForCity.Add(heroGroup[i].heroCity, new List<HeroInfo>());
                    }

                    HeroGroupForCity[heroGroup[i].heroCity].Add(heroGroup[i]);
                  

               
            }
        }
        else
        {
            UnityEngine.Debug.LogError("英雄列表无数据！");
        }

     }
    /// <summary>
    /// In-place bubble sort, highest level first; it swaps only on strictly lower level, so equal
    /// levels keep their order. Example levels [3,7,5]: the first pass gives [7,3,5] then [7,5,3].
    /// </summary>
    public void SortBigToLittle(List<HeroInfo> Sourch)
    {

        for (int i = 0; i < Sourch.Count - 1; i++)
        {
            for (int j = 0; j < Sourch.Count - 1 - i; j++)
            {
                if (Sourch[j].heroLevel < Sourch[j + 1].heroLevel)
                {
                    HeroInfo temp = Sourch[j];
                    Sourch[j] = Sourch[j + 1];
                    Sourch[j + 1] = temp;
                }
            }
        }
      
    }

    //根据ArmesID获取兵种的资源地址
    public string GetArmesResByID(int armesID)
    {
        string armesPath = string.Empty;
        return armesPath;
    }

    public string GetSkillResByID(int armesID)
    {
        string armesPath = string.Empty;
        return armesPath;
    }
  
    /// <summary>
    /// Returns the "icon" column of the equipment row keyed by the ID as text, or an empty string
    /// when the table has no such row.
    /// </summary>
    public string GetItemEquipment(uint EquipmentID)
    {
        string resouces = string.Empty;
        if (ItemMgr.Instance.ItemEquipmentTableData.ContainsKey(EquipmentID.ToString()))
        {
            resouces = ItemMgr.Instance.ItemEquipmentTableData[EquipmentID.ToString()]["icon"];
        }
        return resouces;
    }
    /// <summary>
    /// Captured and Prison share one text, and 6 is matched by number; any other value returns the
    /// fixed fallback, which is not passed through I18N.
    /// </summary>
    public string GetStateStrByState(int state)
    {
        string stateTips = "未知状态";
     
        switch (state)
        {
            case (int)HeroState.Free://待命闲置
                stateTips = I18N.T("hero_19");
                break;
            case (int)HeroState.Warpath://出征中
                stateTips = I18N.T("hero_20");
                break;
            case (int)HeroState.Captured://被关押
            case (int)HeroState.Prison://被关押
                stateTips = I18N.T("hero_6");
                break;
            case (int)HeroState.Puttodeath://被处死
                stateTips = I18N.T("hero_9");
                break;
            case (int)HeroState.Gather://采集
                stateTips = I18N.T("hero_21");
                break;
            case 6:
                stateTips = I18N.T("hero_33");
                break;
        }

        return stateTips;
    }
    //根据英雄状态，获取坐标数据
    public  string GetPosByState(HeroInfo info)
    {
        // Only Warpath and Gather give coordinates: heroPos is used as the march ID looked up in
        // the current castle, e.g. "K:3 X:120 Y:45". Any exception in the lookup, including a null
        // result, yields an empty string; every other state returns empty.
        int state = info.heroState;
      
        if (state == (int)HeroState.Puttodeath || state == (int)HeroState.Free) { return string.Empty; }
        marchinfo citymarch;
        string pos;
        if (state == (int)HeroState.Warpath || state == (int)HeroState.Gather)
        {
            try
            {
                citymarch = DataMgr.Instance.GetCitymarchBarInfoByID(DataMgr.CCastleGuid, info.heroPos).MarchBarInfo;
                pos = string.Format("K:{0} X:{1} Y:{2}", DataMgr.CKingID, citymarch.TargetX, citymarch.TargetY);
            }
            catch
            {
                pos = string.Empty;
            }
        }
        else if (state == (int)HeroState.Captured)//该英雄被其他人关押
        {
            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
        return pos;
    }

    //获取此技能类型默认的英雄
    public HeroInfo GetDefaultHeroForFunc(CommonHeroChoise functype)
    {
      
        // The enum value is the row key in hero_choice, and its "default" column is a job ID;
        // uint.Parse throws if that column is not a number.
        uint hero_choice_ID = (uint)functype;
        Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("hero_choice");
        if (table.ContainsKey(hero_choice_ID.ToString()))
        {
            uint default_job = uint.Parse(table[hero_choice_ID.ToString()]["default"]);
            foreach (HeroInfo info in HeroMgr.Instance.heroGroup)
            {
                // First choice: the first Free hero holding the default job, in heroGroup order.
                // SavedefaultHero is overwritten by each job holder seen, and as a field it keeps
                // its value between calls.
                if (info.heroJob.Contains(default_job))
                {
                    SavedefaultHero=info;
                    if (info.heroState == (int)HeroMgr.HeroState.Free)
                    {
                        return info;
                    }
                }
               
            }

            // Second choice: the first Free hero of any job; when none is Free, only the saved
            // hero check remains before null.
            foreach (HeroInfo info in HeroMgr.Instance.heroGroup)
            {
                if (info.heroState == (int)HeroMgr.HeroState.Free)
                {
                   return info;
                }
            }


            if (SavedefaultHero != null && SavedefaultHero.heroState==(int)HeroMgr.HeroState.Free)
            {
                return SavedefaultHero;
            }
        }
        else {
            UnityEngine.Debug.LogError("hero_choice 表中无此选择类型："+ functype);
        }
        return null;
    }
    private HeroInfo SavedefaultHero = null;
    /// <summary>
    /// Returns the hero's own job list, not a copy, or null when the ID is unknown.
    /// </summary>
    public List<uint> GetJobByHeroID(uint heroID)
    {
        for (int i = 0; i < heroGroup.Count; i++)
        {

            if (heroGroup[i].heroID == heroID)
            {
                return heroGroup[i].heroJob;
            }

        }
        return null;
    }
    /// <summary>
    /// Job IDs are matched against each hero's job list; the first hero in heroGroup order that
    /// holds it wins, and 0 means no holder.
    /// </summary>
    public uint GetHeroIDByPosID(uint PosID)
    {
        for (int i = 0; i < heroGroup.Count; i++)
        {
            for (int j = 0; j < heroGroup[i].heroJob.Count; j++)
            {
                if (heroGroup[i].heroJob[j] == PosID)
                {
                    return heroGroup[i].heroID;
                }
            }

        }
        return 0;
    }

    public string  GetHeroIconQuality(uint HeroID)
    {
        string positionResouse = "position_yellow";
        return positionResouse;
    }

    




    //根据英雄ID获取显示面板的编号
    public  string ShowHeroIcon( int herofaceId ,int Type)//Type1是英雄列表，Type2是面板的英雄大图
    {
        // Reads the hero_avatar row for the face ID: Type 1 gives the "icon" column and Type 2
        // gives "half"; any other Type logs an error and returns an empty string.
        string imgname = string.Empty;
        Dictionary<string, string> dic = ConfigMgr.Instance.getLine(herofaceId, "hero_avatar");
        if (dic == null)//一般发生在补偿后，存档异常。比如老存档英雄图标为2102，此时被配置表中的图标取代哦，新存档中没有2102这个key,会报这个错，此时建议删除storage/ab//Cache/
        {
            imgname = "NoKey in HeroAvataTableData";
            return imgname;
        }
        if (Type == 1)
        {
            imgname = dic["icon"];
        }
        else if (Type == 2)
        {
            imgname =dic["half"];
        }
        else
        {
            UnityEngine.Debug.LogError("No find Type :" + Type);

        }
      
        return imgname;
    }

    //根据英雄ID，返回英雄等级
    public int GetHeroLvByHeroID(uint heroID)
    {
        // Stays -1 when the ID is absent; there is no break, so with duplicates the last match
        // wins.
        int level = -1;
        for (int i = 0; i < heroGroup.Count; i++)
        {

            if (heroGroup[i].heroID == heroID)
            {
                level = heroGroup[i].heroLevel;
            }
        }
        return level;
    }
    #region 网络请求
    /// <summary>
    /// No response handler is passed with this send, and the request body is just an empty JSON
    /// object.
    /// </summary>
    public void Send_c2s_get_hero_request()//获取英雄
    {
        byte[] buffer = null;
        c2s_get_hero_request ms = new c2s_get_hero_request();

        ms.reverce = "{}";
      
        buffer = Serialize.GetProtocolBuffer<c2s_get_hero_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_hero_request, buffer, null);
    }
    public void s2c_get_hero_response(byte[] msg)
    {
        s2c_get_hero_response ms = Serialize.Gamelogic_Deserialize<s2c_get_hero_response>(msg);
        // The list is replaced, not merged; sorting before splitting means each city bucket is
        // also ordered highest level first.
        heroGroup.Clear();
        heroGroup.AddRange(ms.heroList);
        SortBigToLittle(heroGroup);
        SplitHeroByCityID();

        if (heroGroup.Count > 0)
        {
            for (int i = 0; i < heroGroup.Count; i++)
            {

                // Two requests per hero; their replies arrive later, so HeroProperty and
                // EquipmentGroupInHeroBody can lag behind heroGroup.
                c2s_hero_property_request(heroGroup[i].heroID);
                Send_c2s_get_hero_equip_request(heroGroup[i].heroID);
                SetOrUpdateLeroLV(heroGroup[i].heroID, heroGroup[i].heroLevel,heroGroup[i].heroExp);
                // An empty skill map is seeded so lookups by hero ID find a key before skill data
                // arrives; existing entries are kept, not cleared.
                if (!skillGroupByHeroID.ContainsKey(heroGroup[i].heroID))
                {
                    skillGroupByHeroID.Add(heroGroup[i].heroID, new Dictionary<int, skillStruct>());
                }
                EventSysteam.RaiseHeroInfoChanged(heroGroup[i]);
                

            }
            // The list-changed event is raised only when at least one hero came back.
            EventSysteam.RaiseHeroListChanged();
        }

        // Runs even for an empty list, in which case it sends nothing.
        Se_getSkill();
    }
    //获取装备
    public void Send_c2s_get_hero_equip_request(uint  heroid)
    {
        byte[] buffer = null;
        c2s_get_hero_equip_request ms = new c2s_get_hero_equip_request();
        ms.heroid = heroid;
        buffer = Serialize.GetProtocolBuffer<c2s_get_hero_equip_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_hero_equip_request, buffer, s2c_get_hero_equip_response);
    }
    public void s2c_get_hero_equip_response(byte[] msg)
    {
        s2c_get_hero_equip_response ms = Serialize.Gamelogic_Deserialize<s2c_get_hero_equip_response>(msg);
        // The equipment list for a hero is replaced as a whole by the server's list.
        if (EquipmentGroupInHeroBody.ContainsKey(ms.heroid))
        {
            EquipmentGroupInHeroBody[ms.heroid] = ms.equiplist;
        }
        else
        {
            EquipmentGroupInHeroBody.Add(ms.heroid, ms.equiplist);
        }
        EventSysteam.RaiseNotifyHeroEquipShow(ms.heroid);
        // Set by put-on and take-off; the next equipment response of any hero clears it and
        // reloads the player's equipment items once.
        if (isChaneEquip)
        {
            isChaneEquip = false;
            ItemMgr.Instance.Send_GetPlayerItem_Request(ItemMgr.ItemType.equipment);
        }

        // Each slot that holds an item reports completion of a waited event keyed by its item_id.
        for (int i = 0, iMax = ms.equiplist.Count; i < iMax; i++)
        {
            if (ms.equiplist[i].equip != null)             
            {
                EventSysteam.Raise_WaitEventComplete_Handle(BuildCompleteType.Resp, (int)message_id.s2c_get_hero_equip_response, (int)ms.equiplist[i].equip.item_id);
            }
        }

    }

    //穿上装备
    public void Send_c2s_put_on_equip_request(uint heroid, uint InstID, uint pos)
    {
        byte[] buffer = null;
        c2s_put_on_equip_request ms = new c2s_put_on_equip_request();
        ms.heroid = heroid;
        ms.equipid = InstID;
        ms.pos = pos;
        buffer = Serialize.GetProtocolBuffer<c2s_put_on_equip_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_put_on_equip_request, buffer, s2c_put_on_equip_response);
        // Set after sending, so the matching equipment refresh also reloads the player's items.
        isChaneEquip = true;
    }
    public bool isChaneEquip;
    void s2c_put_on_equip_response(byte[] msg)
    {
        s2c_put_on_equip_response ms = Serialize.Gamelogic_Deserialize<s2c_put_on_equip_response>(msg);

        // Success shows a notice, re-requests properties and equipment of CurrentHeroID, and
        // dispatches EquipChange ADD with the worn item ID; a nonzero error_id shows the server
        // error dialog.
        if (ms.error_id == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("hero_36"));
            Instance.c2s_hero_property_request(CurrentHeroID);
            Send_c2s_get_hero_equip_request(CurrentHeroID);
            EventMgr.Instance.DispatchEvent<EquipChangeData>(
                    new CoreEvent<EquipChangeData>(ECoreEventType.EquipChange,
                    new EquipChangeData
                    {
                        state = EquipChange.ADD,
                        equipId = ms.equipid//穿戴的装备Id
                    }
                )
            );
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, ms.error_id);
        }
    }
    //脱下装备
    public void Send_c2s_take_off_equip_request(uint heroid,uint pos)
    {
        byte[] buffer = null;
        c2s_take_off_equip_request ms = new c2s_take_off_equip_request();
        ms.heroid = heroid;
        ms.pos = pos;//装备类型
        buffer = Serialize.GetProtocolBuffer<c2s_take_off_equip_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_take_off_equip_request, buffer, s2c_take_off_equip_response);
        isChaneEquip = true;
    }
    void s2c_take_off_equip_response(byte[] msg)
    {
        s2c_take_off_equip_response ms = Serialize.Gamelogic_Deserialize<s2c_take_off_equip_response>(msg);

        // Same flow as putting on, but the dispatched EquipChange DELETE carries no equipment ID.
        if (ms.error_id == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("hero_37"));
            Instance.c2s_hero_property_request(CurrentHeroID);
            Send_c2s_get_hero_equip_request(CurrentHeroID);
            EventMgr.Instance.DispatchEvent<EquipChangeData>(
                    new CoreEvent<EquipChangeData>(ECoreEventType.EquipChange,
                    new
                    EquipChangeData
                    {
                        state = EquipChange.DELETE
                    }
                )
            );
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, ms.error_id);
        }
    }

   
    public void Send_c2s_set_herojob_request(uint heroid, List<uint> jobpos)
    {
        foreach (uint dd in jobpos)
        {
            UnityEngine.Debug.LogError("设置职位 heroid=" + heroid + " dd=" + dd);
        }

        byte[] buffer = null;
        c2s_set_herojob_request ms = new c2s_set_herojob_request();
        ms.heroid = heroid;

	 
        buffer = Serialize.GetProtocolBuffer<c2s_set_herojob_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_set_herojob_request, buffer, this.s2c_set_herojob_response);
    }
    void s2c_set_herojob_response(byte[] msg)
    {
        s2c_set_herojob_response ms = Serialize.Gamelogic_Deserialize<s2c_set_herojob_response>(msg);

        if (ms.error_id == 0)
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_21"));
            
            // Success re-requests the whole hero list, which in turn re-requests properties,
            // equipment and skills for every hero.
            EventSysteam.RaiseSetJobSuccess(ms.heroid);
            Instance.Send_c2s_get_hero_request();
          

        }
        else
        {

            UIMgr.Instance.PopupDialog(null, ms.error_id);
        }
    }
    //获取众多英雄属性信息
  
    public void c2s_hero_property_request(uint heroid)
    {
        byte[] buffer = null;
        c2s_hero_property_request ms = new c2s_hero_property_request();
        ms.heroid = heroid;
        buffer = Serialize.GetProtocolBuffer<c2s_hero_property_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_hero_property_request, buffer, this.s2c_hero_property_response);
    }
    public void s2c_hero_property_response(byte[] msg)
    {
        // A fresh map is built each time; an empty or null property list stores that empty map and
        // returns without dispatching the response event.
        Dictionary<int, Dictionary<string, int>> heroDic = new Dictionary<int, Dictionary<string, int>>();
        s2c_hero_property_response ms = Serialize.Gamelogic_Deserialize<s2c_hero_property_response>(msg);

      
        if (ms.hero_property == null || ms.hero_property.Count == 0)
        {
            Log.ETag("hero", "英雄的属性列表为空");
            HeroProperty[ms.heroid] = heroDic;
            return;
        }

        List<EquipProperty> ConfigData = ms.hero_property;
        for (int i = 0, iMax = ConfigData.Count; i < iMax; i++)
        {
            EquipProperty eq = ConfigData[i];
            // Rows missing from hero_attribute are skipped with a log, so their values never reach
            // HeroProperty.
            Dictionary<string, string> Table = ConfigMgr.Instance.getLine(eq.propertytype, "hero_attribute");
            if (Table == null)
            {
                Log.ETag("hero", "hero_attribute表中不包含{0}这条记录", eq.propertytype);
                continue;
            }

            if (Table.ContainsKey("type"))
            {
                // int.Parse throws on a non-numeric type. A property whose row has type "2" lands
                // in heroDic[2] under its own key.
                int TypeKey = int.Parse(Table["type"]);
                if (!heroDic.ContainsKey(TypeKey))
                {
                    heroDic[TypeKey] = new Dictionary<string, int>();
                }

                // Dictionary.Add throws if the same property key comes twice under one type in one
                // reply.
                heroDic[TypeKey].Add(eq.propertytype, eq.value);
            }
            else
            {
                Log.ETag("hero", "hero_attribute表中不包含type这个字段");
            }
        }
        // Stored as a whole per hero, then listeners get the hero ID.
        HeroProperty[ms.heroid] = heroDic;
        EventMgr.Instance.DispatchEvent<uint>(new CoreEvent<uint>(ECoreEventType.HeroPropertyRequestResp, ms.heroid));
    }
    #endregion
    /// <summary>
    /// A level-up notice shows only when the hero already has a HeroLV entry and the new level is
    /// higher.
    /// </summary>
    public void UpdateLV(uint heroID, int heroLV)
    {

        if (HeroLvGroup.ContainsKey(heroID))
        {
            if (heroLV > HeroLvGroup[heroID].heroLV)
            {
                UIMgr.Instance.AddMainUINotify(I18N.T("hero_levelup"));
            }
            HeroLvGroup[heroID].heroLV = heroLV;

        }

        for (int i = 0; i < heroGroup.Count; i++)
        {

                if (heroGroup[i].heroID == heroID)
                {
                    heroGroup[i].heroLevel= heroLV;
            }
        }
        // Only the current castle's bucket is patched; because the buckets hold the same objects
        // as heroGroup, that hero was already updated above.
        if (HeroGroupForCity.ContainsKey(DataMgr.CCastleGuid))
        {
            for (int h = 0; h < HeroGroupForCity[DataMgr.CCastleGuid].Count; h++)
            {
                if (HeroGroupForCity[DataMgr.CCastleGuid][h].heroID == heroID)
                {
                    HeroGroupForCity[DataMgr.CCastleGuid][h].heroLevel = heroLV;
                }
            }
        }
          // Free points = current hero's level minus skillNumAll, e.g. 10 - 8 = 2 raises the skill
          // point event; an unknown current hero gives -1 - skillNumAll, which stays negative for
          // non-negative skillNumAll.
          addPointNum = GetHeroLvByHeroID(CurrentHeroID) - skillNumAll;
          if (addPointNum >= 0)
          EventSysteam.Raises_Res_skillPointButton();
    }

    public void UpdateExpLV(uint heroID, int exp)
    {

        // Only existing entries are updated; an unknown hero ID is ignored.
        if (HeroLvGroup.ContainsKey(heroID))
        {
            HeroLvGroup[heroID].exp = (uint)exp;
        }
    }
    
    public void SetOrUpdateLeroLV(uint heroID, int heroLV, uint exp)
    {


        // A new object always replaces the entry, so a HeroLV held from earlier does not see this
        // update.
        HeroLV lv = new HeroLV();
        lv.heroLV = heroLV;
        lv.exp = exp;
        if (HeroLvGroup.ContainsKey(heroID))
        {
            HeroLvGroup[heroID] = lv;
        }
        else
        {
            HeroLvGroup.Add(heroID, lv);
        }
    }



    /// <summary>
    /// 技能
    /// </summary>
    public struct skillStruct
    {
       public int  skillID;        //技能ID 
        public int skillPoint;
        public int isEffect;
    }
    public bool isParticularComeInSkillUI;
    /// <summary>
    /// Scratch value reused for every update; as a struct it is copied into the dictionary, so
    /// stored entries stay independent.
    /// </summary>
    private skillStruct temp=new skillStruct();
    /// <summary>
    /// Seeded empty for each hero by the hero list response and filled by UpdateHeroSkill.
    /// </summary>
    public Dictionary<uint, Dictionary<int, skillStruct>> skillGroupByHeroID = new Dictionary<uint, Dictionary<int, skillStruct>>();//英雄ID+技能位置 《==》技能信息
    public List<int> skillIDGroup = new List<int>();//技能ID列表，每个位置一个ID
    public int CurSelectSkillID;
    public uint CurSend_SkillPos;
    public int changeSelectSkillID;
    public int skillNumAll;
    /// <summary>
    /// Set by UpdateLV as level minus skillNumAll.
    /// </summary>
    public int addPointNum;
    public string CurSelectSkillIconRes = string.Empty;//技能图标
    public string SelectSkillIconRes = string.Empty;

    public string CurSelectSkillName = string.Empty;//技能名称
    public string SelectSkillSkillName = string.Empty;
    public bool IsMainMoreIn;
    public bool IsPlayerInfoIn;
    public void Se_getSkill()
    {
        for (int i = 0; i < heroGroup.Count; i++)
        {
            Send_GetHeroSkill_Request(heroGroup[i].heroID);
        }
    }
    /// <summary>
    /// Asks for three skill-count attributes of one hero in the current castle; a castle ID of 0 is
    /// logged but the request is still sent.
    /// </summary>
    public void Send_GetHeroSkill_Request(uint heroID)
    {
        byte[] buffer = null;
        c2s_attr_request ms = new c2s_attr_request();
        if (DataMgr.CCastleGuid == 0)
        {
            Log.E("c2s_attr_request 请求参数的cityid 为 0");
        }
        ms.city_id = DataMgr.CCastleGuid;
        ms.user_id = DataMgr.Instance.UserData.UserID;
        ms.hero_id = heroID;
        ms.Attr.Add((uint)AttriType.ADD_CAPTURE_SKILLNUM);
        ms.Attr.Add((uint)AttriType.ADD_GATHER_SPEED_SKILLNUM);
        ms.Attr.Add((uint)AttriType.ADD_PATROL_SKILLNUM);
        buffer = Serialize.GetProtocolBuffer<c2s_attr_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_attr_request, buffer, GetHeroSkill_Response);
    }
    public void GetHeroSkill_Response(byte[] msg)
    {
        s2c_attr_response_ntf ms = Serialize.Gamelogic_Deserialize<s2c_attr_response_ntf>(msg);
        // The attribute reply is passed on to NetUsefulTool.HandleAttiMsg with its user, city and
        // hero IDs.
        NetUsefulTool.HandleAttiMsg(ms.user_id, ms.city_id, ms.hero_id, ms.attr);
    }

    public void UpdateHeroSkill(uint heroID, int skillPos, string jsonSkill)
    {
        // Expects skillID, skillPoint and isEffect fields.
        // {"skillID":3,"skillPoint":2,"isEffect":1} at position 1 stores {3,2,1} at
        // skillGroupByHeroID[hero][1].
        JsonData jsData = JsonMapper.ToObject(jsonSkill);
        if (jsData == null || jsData["skillID"] == null)
        {
            return;
        }
        int id = int.Parse(jsData["skillID"].ToString());
        int point = int.Parse(jsData["skillPoint"].ToString());
        int isEffect = int.Parse(jsData["isEffect"].ToString());
        // A skill ID of 0 stores nothing and raises no update event.
        if (id != 0)
        {
            temp.skillID = id;
            temp.skillPoint = point;
            temp.isEffect = isEffect;

            if (skillGroupByHeroID.ContainsKey(heroID))
            {
                if (skillGroupByHeroID[heroID].ContainsKey(skillPos))
                {
                    skillGroupByHeroID[heroID][skillPos] = temp;
                }
                else
                {
                    skillGroupByHeroID[heroID].Add(skillPos, temp);//position + skillID
                }
            }
            else
            {
                Dictionary<int, skillStruct> fd = new Dictionary<int, skillStruct>();
                fd.Add(skillPos, temp);
                skillGroupByHeroID.Add(heroID, fd);
            }
            EventSysteam.RaisesUptateSkill();
        }
    }

    public void c2s_hero_add_skillpoint_request(uint heroid, uint SkillPos)
    {
        byte[] buffer = null;
        c2s_hero_add_skillpoint_request ms = new c2s_hero_add_skillpoint_request();
        ms.heroid = heroid;
        // The slot position travels in the hero_skillID field and is also kept in CurSend_SkillPos
        // after sending.
        ms.hero_skillID = SkillPos;
        buffer = Serialize.GetProtocolBuffer<c2s_hero_add_skillpoint_request>(ms);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_hero_add_skillpoint_request, buffer, s2c_hero_add_skillpoint_response);
        CurSend_SkillPos = SkillPos;
    }
    public void s2c_hero_add_skillpoint_response(byte[] msg)
    {
        s2c_hero_add_skillpoint_response ms = Serialize.Gamelogic_Deserialize<s2c_hero_add_skillpoint_response>(msg);
        // Neither branch changes local skill data; nonzero error_id shows a dialog that includes
        // the ID, zero shows a success notice.
        if (ms.error_id != 0)
        {
            UIMgr.Instance.PopupDialog(null,I18N.T("alliance_administration_11_1"), I18N.T("research_16"), string.Format(I18N.T("prompt_info_47"), "error_id：", ms.error_id));
        }
        else
        {
            UIMgr.Instance.AddMainUINotify(I18N.T("hero_32"));
        }
    }
}
