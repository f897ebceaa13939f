/*
 * Static lookups that read named columns from configuration tables through ConfigMgr.Instance,
 * keyed by a row id and a table name; some results are translated by I18N.T or parsed into
 * numbers. Most methods are one-line wrappers that fix the table name. A few build composite
 * values: Add_Table_info fills magic card data in place, and Get_Union_Flag_Default assembles
 * default alliance flags from two tables. GetKingdom_Build_tableName maps a map point type to its
 * table name, which Get_Kingdom_SpirteName then uses to fetch the model column.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    //table中获取信息接口
    public static class FGetTableValue
    {
        /// <summary>
        /// 采集点信息 获取 建筑类型   boss类型 蛮族类型
        /// </summary>
        /// <param name="_id"> id是采集点类型的 类型  tribe boss castle</param>
        /// <param name="_level"></param>
        /// <returns></returns>

        #region Map
        //map_gather_point

        //采集点的名字 key_name 的值 + level

        public static string Get_Gather_point_Name(uint _id, int _level)
        {
            // The translated key_name text serves as the format string, with the level inserted as
            // {0}.
            return string.Format(I18N.T(ConfigMgr.Instance.getValue(_id, "key_name", "map_gather_point"))
                                    , _level);
        }
        public static string Get_Gather_point_String(uint _id, string key)
        {
            return ConfigMgr.Instance.getValue(_id, key, "map_gather_point");
        }
        //boss体

        //Boss的那名字 key_name  
        public static string Get_Boss_Name(uint _id)
        {
            // Boss names are translated; the icon, model and content getters below return the raw
            // cell.
            return I18N.T(ConfigMgr.Instance.getValue(_id, "key_name", "map_boss"));
        }
        //Boss的那Icon  icon
        public static string Get_Boss_Icon(uint _id)
        {
            return ConfigMgr.Instance.getValue(_id, "icon", "map_boss");
        }
        //Boss的Model  model
        public static string Get_Boss_Model(uint _id)
        {
            return ConfigMgr.Instance.getValue(_id, "model", "map_boss");
        }
        public static float Get_Boss_Model_C(uint _id)
        {
            // The c column must hold a number; float.Parse throws otherwise and reads the decimal
            // separator of the current culture.
            return float.Parse(ConfigMgr.Instance.getValue(_id, "c", "map_boss"));
        }
        public static string Get_Boss_Content(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "map_boss");
        }

        //蛮族巢穴的名字 key_name + leaver
        public static string Get_Barbarian_camp_Name(uint _id, int _level)
        {
            return string.Format(I18N.T(ConfigMgr.Instance.getValue(_id, "key_name", "map_barbarian_camp")),_level);
        }
        /// <summary>
        /// Extension on a string id; unlike the uint overload, the level comes from the row's own
        /// level column and is inserted as-is as {0}.
        /// </summary>
        public static string Get_Barbarian_camp_Name(this string _id)
        {
            return string.Format(I18N.T(ConfigMgr.Instance.getValue(_id, "key_name", "map_barbarian_camp",true)), ConfigMgr.Instance.getValue(_id, "level", "map_barbarian_camp", true));
        }
        //蛮族巢穴的icon 
        public static string Get_Barbarian_camp_Icon(string _id)
        {
            return ConfigMgr.Instance.getValue(_id, "icon", "map_barbarian_camp", true);
        }
        //玩家的头像获取
        public static string Get_Player_Avatar_Info(this uint _id , string _key )
        {
            // An unsigned id fails this check only when it is 0, which is replaced by 1 after
            // logging.
            if( _id <= 0 )
            {
                Log.ETag( "player" , "函数名:Get_Player_Avatar_Info,玩家的头像id:{0}不对，使用1替换" , _id );
                _id = 1;
            }

            // icon_2 selects the circular head shape; icon and any other key fall back to square.
            HeadShape shape = HeadShape.square;

            if (_key == "icon")
            {
               shape = HeadShape.square;
            }
            else if ( _key == "icon_2" )
            {
                shape = HeadShape.circular;
            }

            // Returns whatever UIPlayerHeadPop.ShowPlayerHeadIco gives for the id and shape; no
            // table is read here.
            return UIPlayerHeadPop.ShowPlayerHeadIco( ( int )_id , shape );
        }
        //英雄的头像获取
        public static string Get_Hero_Avatar_Info(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "hero_avatar");
        }

        public static string Get_Fight_Arms_Info(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "fight_arms");
        }

        public static string Get_Arms_Icon(int _id)
        {
            // Builds a sprite name from the row's lv column, so lv 3 gives Spr_LianMeng_3.
            return string.Format("Spr_LianMeng_{0}", ConfigMgr.Instance.getValue(_id, "lv", "fight_arms"));
        }
        #endregion
        //magic_exp
        public static void Add_Table_info(MagicCard _info)
        {
            // magic_exp rows are keyed by id times 1000 plus level, so id 12 at level 3 reads row
            // 12003; the key stays unique per id only while level is below 1000.
            int _ConfigID = (int)_info.id * 1000 + _info.level;
            // Each column goes through int.Parse or float.Parse, so a non-numeric cell throws and
            // leaves _info partly updated, since the earlier fields are already written.
            _info.rarity = int.Parse(ConfigMgr.Instance.getValue(_info.id, "type", "magic_skill"));
            _info.tower_level = int.Parse(ConfigMgr.Instance.getValue(_ConfigID, "tower_level", "magic_exp"));
            _info.consumption = int.Parse(ConfigMgr.Instance.getValue(_ConfigID, "consumption", "magic_exp"));
            _info.item = int.Parse(ConfigMgr.Instance.getValue(_ConfigID, "item", "magic_exp"));
            _info.Stars = int.Parse(ConfigMgr.Instance.getValue(_ConfigID, "mochen", "magic_exp"));
            _info.wait_time = int.Parse(ConfigMgr.Instance.getValue(_ConfigID, "wait", "magic_exp"));
            _info.keep_time = int.Parse(ConfigMgr.Instance.getValue(_ConfigID, "keep", "magic_exp"));
            _info.Arrtibute = float.Parse(ConfigMgr.Instance.getValue(_ConfigID, "change", "magic_exp"));
            // Packs a sort key from card_State, which the caller must already have set, plus
            // rarity and consumption: state 1, rarity 3 and consumption 45 give 13045. The fields
            // keep separate digit ranges only while consumption is below 1000 and rarity below 10.
            _info.rarity_consumption = _info.card_State * 10000 + _info.rarity * 1000 + _info.consumption; //排序 闲置状态 稀有度 消耗

            // The card counts as renewable when its required tower level does not exceed the
            // highest level DataMgr reports for the mage tower type.
            if (_info.tower_level <= DataMgr.Instance.GetHighestLvByBuildType(BuildingType.btype_mage_tower))
            {
                _info.isTowerLevel_R = true; //可续杯
            }
            else
            {
                _info.isTowerLevel_R = false; //不可续杯
            }
            // Level_itemCount is recomputed only for cards whose card_State is 0; other states
            // keep their previous value.
            if (_info.card_State == 0)
            {
                int _state = ItemMgr.Instance.GetHaveCountByItemID_CardItem(_info.id);
                if (_info.item <= _state)
                {
                    _state = 1; //够续杯
                }
                else
                {
                    _state = 0;  //不够
                }

                if (_info.isTowerLevel_R) //可续杯
                {
                    _info.Level_itemCount = 300 + _state; //空闲时间 和 升级道具是否有的权重
                }
                else
                {
                    // The weight is 300, plus 1 when the held count of the card item reaches the
                    // item column, minus ten per required tower level when the tower is too low.
                    // tower_level 5 with enough items gives 300 - 50 + 1 = 251; a renewable card
                    // gets 300 or 301.
                    _info.Level_itemCount = 300 - (_info.tower_level * 10) + _state;//空闲时间 和 升级道具是否有的权重
                }
            }
        }

        //魔法卡数据获取
        //magic_skill
        public static string Get_magic_skill_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "magic_skill");
        }
        public static List<int> Get_magic_skill_Color(uint _id, string _key)
        {
            // The cell must hold at least three '|'-separated integers; only the first three are
            // returned, and fewer makes the indexing throw.
            string _str = ConfigMgr.Instance.getValue(_id, _key, "magic_skill");
            string[] sArray = _str.Split('|');
            List<int> _colorlist = new List<int>();
            _colorlist.Add(int.Parse(sArray[0]));
            _colorlist.Add(int.Parse(sArray[1]));
            _colorlist.Add(int.Parse(sArray[2]));
            return _colorlist;
        }
        //需要npc 解释 buff 空格padding 使用
        public static string Get_Buff_Effect_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "buff_effect");
        }
        
        //item_shop
        public static string Get_item_shop_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "item_shop");
        }

        //item_bag
        public static string Get_item_bag_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "item_bag");
        }

        //trade_order
        public static string Get_Trade_Order_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "trade_order");
        }

        //trade_crafts
        public static string Get_Trade_Crafts_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "trade_crafts");
        }

        //trade_prize 商业数据读取
        public static string Get_Trade_Prize_Str(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "trade_prize");
        }

        //task_empire 主线任务
        public static string Get_Empire_Taskstring(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "task_empire");
        }

        //fight_arms 军队数据读取
        public static string Get_Fght_Armstring(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key,"fight_arms");
        }
        //union_authority 权限数据读取
        public static string Get_Alliance_Authority_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key,"union_authority");
        }
        //union_level 等级数据读取
        public static string Get_Alliance_Level_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_level");
        }

        //获取联盟旗帜基本信息
        public static string Get_Union_Flag_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_flag");
        }
        //获取联盟旗帜颜色信息
        public static string Get_Union_Flag_Color_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_flag_colour");
        }
        //获取联盟旗帜颜色
        public static void Get_Union_Flag_Color(int _id, int[] _Color)
        {
            // _Color must already have at least three slots; r, g and b go to indexes 0, 1 and 2,
            // and a row lacking one of those keys throws KeyNotFoundException.
            Dictionary<string, string> _Dic = ConfigMgr.Instance.getLine(_id, "union_flag_colour");
            _Color[0] = int.Parse(_Dic["r"]);
            _Color[1] = int.Parse(_Dic["g"]);
            _Color[2] = int.Parse(_Dic["b"]);
        }
        //联盟旗帜默认
        public static LeagueFlagInfo Get_Union_Flag_Default(int _id)
        {
            LeagueFlagInfo _info = new LeagueFlagInfo();
            Dictionary<string, string> _Dic = ConfigMgr.Instance.getLine(_id, "union_flag_default");

            // An absent key leaves its flag_value_id slot as LeagueFlagInfo constructed it; slot 3
            // is never written here.
            if (_Dic.ContainsKey("shape")) { _info.flag_value_id[0] = int.Parse(_Dic["shape"]); }
            _info.flag_value_id[1] = 201; //背景就一种，所以写死
            if (_Dic.ContainsKey("color1")) { _info.flag_value_id[2] = int.Parse(_Dic["color1"]); }
            if (_Dic.ContainsKey("heraldry")) { _info.flag_value_id[4] = int.Parse(_Dic["heraldry"]); }
            if (_Dic.ContainsKey("color")) { _info.flag_value_id[5] = int.Parse(_Dic["color"]); }
            if (_Dic.ContainsKey("effect")) { _info.flag_value_id[6] = int.Parse(_Dic["effect"]); }

            // Resolves the two colour ids just read into RGB through union_flag_colour, so a
            // missing color1 or color key means the constructed default id is looked up instead.
            Get_Union_Flag_Color(_info.flag_value_id[2], _info.bg_color1);
            Get_Union_Flag_Color(_info.flag_value_id[5], _info.Logo_color);

            return _info;
        }
        /// <summary>
        /// 联盟建筑表头等的界面信息获取
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_key"></param>
        /// <returns></returns>
        public static string Get_Union_Building_Button(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_building_button");
        }
        /// <summary>
        /// 联盟建筑列表信息
        /// </summary>
        /// <returns></returns>
        public static string Get_Union_Building_List(uint _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_building_list");
        }
        //联盟读取 仓库的礼包信息
        public static string Get_Union_Warehouse_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_build_warehouse");
        }
        public static string Get_Union_Research_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "union_research");
        }
        public static string Get_Union_Research_Goal_string(int _id, string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key,"union_research_goal");

        }
        //Relic  遗物的配置 Icon 的Id
        public static string Get_Relic_Type_Icon_string(uint _id ,string _key)
        {
            return ConfigMgr.Instance.getValue(_id, _key, "relic_type");
        }
        public static string Get_Relic_Level_Bg_string(int _id)
        {
            // Formats only the sprite name from the id; no table is read.
            return string.Format("relic_type_color_{0}", _id);
        }

        public static string Get_Relic_Name(uint _Type ,int _level )
        {
            string _Str = I18N.T(Get_Relic_Type_Icon_string(_Type, "name"));
            // The relic_info_6 template receives the level as {0} and the translated type name as
            // {1}.
            return string.Format(I18N.T("relic_info_6"), _level, _Str);
        }
        //魔法卡技能描述获取
        public static string Get_Attribute_Id_string( string _id , string _key  )
        {
            return ConfigMgr.Instance.getValue(_id, _key, "attribute_id",true);
        }
        #region 世界地图图标

        public static string Get_Kingdom_SpirteName( int _id , string _Tabel )
        {
            // An empty table name short-circuits to an empty result, which covers the empty name
            // GetKingdom_Build_tableName returns for unmatched point types.
            if (_Tabel != string.Empty)
            {
                return ConfigMgr.Instance.getValue(_id, "model", _Tabel);
            }
            return string.Empty;
        }
        //城镇读表使用id值获取 的值
        public static string GetKingdom_Build_tableName(PointType type) //城镇对应的是主城的id
        {
            string _strname = string.Empty;
            switch (type)
            {
                // Player and guild castles both read from city_level.
                case PointType.type_playercastle:
                    _strname = "city_level";
                    break;
                case PointType.type_guildcastle:
                    _strname = "city_level";
                    break;
                case PointType.type_tribecastle:
                    _strname = "map_barbarian_camp";
                    break;
                case PointType.type_monster:
                    _strname = "map_boss";
                    break;
                case PointType.type_resourcepoint:
                    _strname = "map_gather_point";
                    break;
                default:
                    break;
            }

            return _strname;
        }

        #endregion
    }
}
