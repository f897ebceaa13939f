/*
 * Holds relic state for castles and converts relic config rows into attribute values. Relic
 * lookups read the current castle's RelicInfos from DataMgr, which GetCityRelicsDataResponse
 * refills from the server while the request flag is true; with the flag false the same reply only
 * opens UI_See_holyPOP. The worship request first clears the timers in RelicsInts, and both its
 * reply and the set-relic reply replace RelicPosInfo before opening the worship page. Attribute
 * helpers parse relic_attribute config strings into EquipAttribute lists that GetAllAttri totals
 * per key, and a treasure-map id list built in the constructor lets OpenHolyPop decide which items
 * open the map page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using proto.new_message;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 圣物数据管理器
/// </summary>
public class RelicsDataMgr
{
    /// <summary>
    /// 单例
    /// </summary>
    private static RelicsDataMgr inst;
    /// <summary>
    /// 是否为自己城市的数据
    /// </summary>
    private bool isMyCityData = true;
    /// <summary>
    /// 藏宝图数据
    /// </summary>
    private List<int> TreasureMap;

    public Dictionary<int, int> UnlockData;

    /// <summary>
    /// Replaced wholesale by the list from each worship reply and each successful set-relic reply,
    /// not merged.
    /// </summary>
    public List<RelicPosInfo> RelicPosInfo;
    /// <summary>
    /// Taken from the worship reply's disappear list.
    /// </summary>
    public List<RelicPosInfo> RelicDisappearInfo;
    /// <summary>
    /// Emptied after a successful set-relic reply.
    /// </summary>
    public List<RelicPosInfo> TemporaryRelicPosInfo;
    public List<int> RelicsInts;
    /// <summary>
    /// 构造函数
    /// </summary>
    private RelicsDataMgr()
    {
        // Runs inside the constructor, so the treasure map ids are read from item_bag config on
        // first Instance access and not refreshed afterwards; the config must already be loaded by
        // then.
        SetTreasureMapData();
        UnlockData = new Dictionary<int, int>();
        RelicPosInfo = new List<RelicPosInfo>();
        RelicDisappearInfo = new List<RelicPosInfo>();
        TemporaryRelicPosInfo = new List<RelicPosInfo>();
        RelicsInts = new List<int>();
    }

    /// <summary>
    /// 获取单例
    /// </summary>
    public static RelicsDataMgr Instance
    {
        get
        {
            if (inst == null)
            {
                inst = new RelicsDataMgr();
            }
            return inst;
        }
    }

    /// <summary>
    /// 获取当前城堡中指定id的圣物
    /// </summary>
    public CityRelicInfo[] GetRelics(params uint[] relicIds)
	{
        // Returns null when there is no current castle, when it has no relic list or fewer relics
        // than ids asked for, or when not every id is matched.
        UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
        if (info == null)
        {
            Log.ETag("relic", "查找不到当前城堡信息");
            return null;
        }
        
		List<CityRelicInfo> datas = info.RelicInfos;  
		if(datas==null||datas.Count <relicIds.Length) 
			return null;
		// Matches fill the array in the castle list's order, not the argument order: ids {7, 9}
		// against relics [9, 3, 7] give [9, 7].
		var result = new CityRelicInfo[relicIds.Length];
		int count = 0;
		for(int i=0;i<datas.Count;++i)
		{
			if(relicIds.Contains(datas[i].this_id))
			{
				result[count] = datas[i];
				++count;
			}
		}
		if(count != relicIds.Length)
			return null;
		return result;
	}

    /// <summary>
    /// 信物改版 20171121 已用不到此处
    /// </summary>
    public Dictionary<string, int> GetCombineRelic(uint relic1, uint relic2, uint relic3)
	{
        var relics = this.GetRelics(new uint[] { relic1, relic2, relic3 });
        if (relics == null) return null;

		return null;
	}

    /// <summary>
    /// 获取圣物的属性列表
    /// </summary>
    public List<EquipAttribute> GetRelicsAttribute(int relicId, float relicsAdd = 1f)
    {
        List<EquipAttribute> attris = new List<EquipAttribute>();
        string str = ConfigMgr.Instance.getValue(relicId, "attribute", "relic_attribute");
        // The config string has the form "(101:150;102:20)"; the brackets are removed and each
        // "key:value" pair becomes one attribute.
        str = str.Replace("(", string.Empty).Replace(")", string.Empty);
        string[] p = str.Split(';');
        for (int j = 0, len = p.Length; j < len; j++)
        {
            string[] attr = p[j].Split(':');
            string t = attr[0];
            string t1 = ConfigMgr.Instance.getValue(t, "type", "attribute");
            float num = int.Parse(attr[1]); ;
            // Keys whose attribute config type is "2" are scaled by 0.01, so 150 becomes 1.5
            // before the relicsAdd multiplier; other values stay whole.
            if (t1.Equals("2"))
            {
                num *= 0.01f;
            }
            EquipAttribute attri = new EquipAttribute {
                attriKey = t,
                attriValue = num * relicsAdd
            };
            attris.Add(attri);
        }
        return attris;
    }

    /// <summary>
    /// 获取圣物的属性列表(字典)
    /// </summary>
    public List<EquipAttribute> GetRelicsConstantAttribute(int ralic, float attrGold = 1f, float attrPeople = 1f)
    {
        List<EquipAttribute> attris = new List<EquipAttribute>();
        // Always two entries: gold output first, population output second.
        attris.Add(this.GetRelicsGoldAttribute(ralic, attrGold));
        attris.Add(this.GetRelicsPopulationAttribute(ralic, attrPeople));
        return attris;
    }

    /// <summary>
    /// 获取圣物的金币产出属性
    /// </summary>
    public EquipAttribute GetRelicsGoldAttribute(int ralic, float attrGold = 1f)
    {
        string temp = ConfigMgr.Instance.getValue(ralic, "gold_output", "relic_attribute");
        // The config value is parsed as an integer and multiplied by attrGold under a fixed
        // attribute key, e.g. "200" with 1.5 gives 300.
        return new EquipAttribute()
        {
            attriKey = "mail_71",
            attriValue = int.Parse(temp) * attrGold
        };
    }

    /// <summary>
    /// 获取圣物的人口产出属性
    /// </summary>
    public EquipAttribute GetRelicsPopulationAttribute(int ralic, float attrPeople = 1f)
    {
        // Same as the gold attribute, but reads population_output and scales by attrPeople.
        string temp = ConfigMgr.Instance.getValue(ralic, "population_output", "relic_attribute");
        return new EquipAttribute()
        {
            attriKey = "mail_72",
            attriValue = int.Parse(temp) * attrPeople
        };
    }
    /// <summary>
    /// 查询藏宝图
    /// </summary>
    private void SetTreasureMapData()
    {
        TreasureMap = new List<int>();
        var item = ConfigMgr.Instance.get_All_key("item_bag");
        for (int index = 0, imax = item.Count; index < imax; ++index)
        {
            string temp = ConfigMgr.Instance.getValue(item[index], "effect", "item_bag");
            // Only items whose effect column equals "6" are collected for OpenHolyPop.
            if (temp.Equals("6"))
            {
                TreasureMap.Add(item[index]);
            }
        }
    }

    /// <summary>
    /// 查询圣物剩余时间
    /// </summary>
    public int GetRelicsTimer(uint ins)
    {
        UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
        CityRelicInfo citys = info.RelicInfos.Find(x => (x.this_id == ins));
        if (citys == null) return 0;
        // Seconds left until end_time by server time; it goes negative after expiry, and an
        // unknown instance id returns 0.
        return citys.end_time - (int)NetMgr.Instance.ServerTime;
    }

    /// <summary>
    /// Looks up a relic instance in the current castle and returns its relic_id, or 0 when the
    /// castle has no relics or the id is not found.
    /// </summary>
    public uint GetRelicsItemr(uint ins)
    {
        UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
        if (info.RelicInfos.Count <= 0)
        {
            return 0;
        }
        CityRelicInfo citys = info.RelicInfos.Find(x => (x.this_id == ins));
        if(citys == null)
        {
            Log.ETag("relic", "查找不到id为{0}的圣物信息", ins);
            return 0;
        }
        return citys.relic_id;
    }

    /// <summary>
    /// 判断是否为藏宝图
    /// </summary>
    public void OpenHolyPop(int item, string data)
    {
        if (string.IsNullOrEmpty(data))
        {
            return;
        }
        // Items not in the list do nothing, as does empty data; listed items parse target
        // coordinates, template id and end time from the JSON and open UI_Use_Treasure_Map.
        if (TreasureMap.Contains(item))
        {
            JsonData dataJson = JsonMapper.ToObject(data);
            TreasureMapData treasureMapData = new TreasureMapData()
            {
                targetX = int.Parse(dataJson["posX"].ToString()),
                targetY = int.Parse(dataJson["posY"].ToString()),
                targetK = int.Parse(dataJson["posK"].ToString()),
                itemId = (uint)int.Parse(dataJson["template_id"].ToString()),
                deadline = GetTime(dataJson["end_time"].ToString())
            };
            UIMgr.Instance.Open(EUIPage.UI_Use_Treasure_Map, treasureMapData);
        }
    }

    /// <summary>
    /// 时间戳转换时间
    /// </summary>
    public string GetTime(string timeStamp)
    {
        // An empty or zero timestamp yields an empty string rather than the epoch.
        if (string.IsNullOrEmpty(timeStamp) || int.Parse(timeStamp) == 0)
        {
            return string.Empty;
        }
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros turns seconds into 100-nanosecond ticks: "60" becomes 600000000
        // ticks, which is 60 seconds added to the local-time epoch.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow).ToString("yyyy-M-d  HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// 请求指定城市的信物数据
    /// </summary>
    public void GetCityRelicsData(uint cityId, bool requestType = true)
    {
        // The flag is read when the reply arrives, so it reflects the most recent request; false
        // means the reply only opens the view popup.
        this.isMyCityData = requestType;
        c2s_get_city_relic_info_request request = new c2s_get_city_relic_info_request();
        request.city_id = cityId;
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_city_relic_info_request, msg, GetCityRelicsDataResponse);
    }

    /// <summary>
    /// 获取城市信物数据的返回
    /// </summary>
    public void GetCityRelicsDataResponse(Byte[] msg)
    {
        s2c_get_city_relic_info_response respone = Serialize.Gamelogic_Deserialize<s2c_get_city_relic_info_response>(msg);
        if (this.isMyCityData)
        {
            UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(respone.city_id);
            if (info != null)
            {
                // Only the castle with the reply's city id is updated; its list is emptied and
                // refilled in place, then sorted.
                info.RelicInfos.Clear();
                info.RelicInfos.AddRange(respone.relic_list);
                // Sorted by config level in descending order: relics with levels 3, 5, 1 end up in
                // the order 5, 3, 1.
                info.RelicInfos.Sort((CityRelicInfo a, CityRelicInfo b) => {
                    int aType = int.Parse(ConfigMgr.Instance.getValue(a.relic_id, "level", "relic_attribute"));
                    int bType = int.Parse(ConfigMgr.Instance.getValue(b.relic_id, "level", "relic_attribute"));
                    return bType.CompareTo(aType);
                });
            }
        }
        else
        {
            // Reset so the next reply defaults back to updating castle data.
            isMyCityData = true;
            UIMgr.Instance.Open(EUIPage.UI_See_holyPOP, respone.relic_list);
        }
    }

    /// <summary>
    /// 查询城市信物崇拜
    /// </summary>
    public void GetCityRelicWorshipRequest(uint cityId)
    {
        // Timers listed in RelicsInts are removed from TimerMgr and the list is emptied before the
        // new request is sent.
        for (int i = 0, max = RelicsInts.Count; i < max; i++)
        {
            TimerMgr.Instance.RemoveTimer(RelicsInts[i]);
        }
        RelicsInts.Clear();

        c2s_get_city_relic_worship_request request = new c2s_get_city_relic_worship_request();
        request.city_id = cityId;
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_city_relic_worship_request, msg, GetCityRelicWorshipResponse);
    }

    private void GetCityRelicWorshipResponse(Byte[] msg)
    {
        s2c_get_city_relic_worship_response respone = Serialize.Gamelogic_Deserialize<s2c_get_city_relic_worship_response>(msg);
        UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(respone.city_id);
        // When the city is unknown locally, nothing changes and no page opens; otherwise both
        // lists take the reply's lists, an event with value 0 is dispatched and the worship page
        // opens.
        if (info != null)
        {
            RelicPosInfo = respone.pos_list;
            RelicDisappearInfo = respone.disapper_list;

            EventMgr.Instance.DispatchEvent(new CoreEvent<int>(ECoreEventType.FUNC_CHANGE_RELIC, 0));
            UIMgr.Instance.Open(EUIPage.UI_Relics_Worship, null);
        }
    }

    /// <summary>
    /// 设置当前领地的圣物信息
    /// </summary>
    public void SendChangeRelic(uint cityId, List<RelicPosInfo> relicPos)
    {
        s2c_get_city_relic_worship_response respone = new s2c_get_city_relic_worship_response();
        respone.city_id = cityId;
        // The city id and the full position list are sent under the c2s_set_relic message id; the
        // reply then replaces RelicPosInfo.
        respone.pos_list.AddRange(relicPos);
            
        Byte[] msg = Serialize.GetProtocolBuffer(respone);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_set_relic, msg, SendChangeRelicResponse);
    }

    /// <summary>
    /// 设置当前领地的圣物信息的返回
    /// </summary>
    private void SendChangeRelicResponse(Byte[] msg)
    {
        s2c_change_relic_response respone = Serialize.Gamelogic_Deserialize<s2c_change_relic_response>(msg);
        if (respone.error_code == (int)error_id.error_id_noerror)
        {
            UserCastleInfo info = DataMgr.Instance.GetCastleInfoByGuid(respone.city_id);
            if (info != null)
            {
                this.RelicPosInfo = respone.pos_list;
                TemporaryRelicPosInfo.Clear();

                UIMgr.Instance.Open(EUIPage.UI_Relics_Worship, null);
            }
        }
        else
        {
            // On error the server code is shown as a dialog and local state is left unchanged.
            UIMgr.Instance.PopupDialog(null, respone.error_code);
        }
    }

    /// <summary>
    /// 返回所有属性
    /// </summary>
    public Dictionary<string, float> GetAllAttri(List<EquipAttribute> attribute)
    {
        // Sums values per key: [(a,1), (a,2.5), (b,3)] gives {a: 3.5, b: 3}; an empty list gives
        // an empty dictionary.
        Dictionary<string, float> allAttri = new Dictionary<string, float>();
        for (int j = 0, len = attribute.Count; j < len; j++)
        {
            EquipAttribute tempAttri = attribute[j];
            if (allAttri.ContainsKey(tempAttri.attriKey))
            {
                allAttri[tempAttri.attriKey] = allAttri[tempAttri.attriKey] + tempAttri.attriValue;
            }
            else
            {
                allAttri[tempAttri.attriKey] = tempAttri.attriValue;
            }
        }
        return allAttri;
    }

    /// <summary>
    /// 获取传奇信物
    /// </summary>
    public void GetRelicLegendInfo()
    {
        c2s_relic_legend_info_request request = new c2s_relic_legend_info_request();
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_relic_legend_info_request, msg, GetRelicLegendInfoResponse);
    }

    private void GetRelicLegendInfoResponse(Byte[] msg)
    {
        s2c_relic_legend_info_response respone = Serialize.Gamelogic_Deserialize<s2c_relic_legend_info_response>(msg);
        // The reply list is both handed to UI_Relics_Rumor and dispatched by event, without
        // checking an error code.
        UIMgr.Instance.Open(EUIPage.UI_Relics_Rumor, respone.leaged_list);
        EventMgr.Instance.DispatchEvent(new CoreEvent<List<LegendInfo>>(ECoreEventType.FUNC_GET_TIGEND, respone.leaged_list));
    }

    /// <summary>
    /// 获取崇拜奖励
    /// </summary>
    public void GetRelicAward(uint cityId, int awardType)
    {  
        c2s_get_relic_worship_reward_request request = new c2s_get_relic_worship_reward_request();
        request.city_id = cityId;
        request.reward_type = awardType;
        Byte[] msg = Serialize.GetProtocolBuffer(request);
        NetMgr.Instance.SendMessageToGameSvr((int)message_id.c2s_get_relic_worship_reward_request, msg, GetRelicAwardResponse);
    }

    private void GetRelicAwardResponse(Byte[] msg)
    {
        s2c_get_relic_worship_reward_response respone = Serialize.Gamelogic_Deserialize<s2c_get_relic_worship_reward_response>(msg);
        if (respone.error_code == (int)error_id.error_id_noerror)
        {
            List<ItemMgr.ItemStrByItemUse> items = new List<ItemMgr.ItemStrByItemUse>();
            // The reward is shown as a single backpack item whose id is the reply's reward_type
            // and whose count is reward_count.
            items.Add(new ItemMgr.ItemStrByItemUse()
            {
                ItemType = ItemMgr.ItemType.backpack,
                ItemId = (uint)respone.reward_type,
                ItemCount = (uint)respone.reward_count
            });
            UIMgr.Instance.ShowAward(items);
        }
        else
        {
            UIMgr.Instance.PopupDialog(null, respone.error_code);
        }
    }

    /// <summary>
    /// 获取信物对应的奥术背景
    /// </summary>
    public string GetQuality(string quality)
    {
        // Quality "1" to "6" map to circle sprite names; any other value returns an empty string.
        string circle = string.Empty;
        switch (quality)
        {
            case "1":
                circle = "shengwu_circle1";
                break;
            case "2":
                circle = "shengwu_circle2";
                break;
            case "3":
                circle = "shengwu_circle3";
                break;
            case "4":
                circle = "shengwu_circle4";
                break;
            case "5":
                circle = "shengwu_circle5";
                break;
            case "6":
                circle = "shengwu_circle6";
                break;
        }
        return circle;
    }

    /// <summary>
    /// 获取信物对应的类型
    /// </summary>
    public string GetType(string currType)
    {
        // Types "1" to "3" map to text keys, and unmatched values give an empty string; the string
        // parameter makes this an overload, not a replacement of object.GetType().
        string str = string.Empty;
        switch (currType)
        {
            case "1":
                str = "relic_type_war";
                break;
            case "2":
                str = "relic_type_boom";
                break;
            case "3":
                str = "relic_type_blessing";
                break;
        }
        return str;
    }
}
