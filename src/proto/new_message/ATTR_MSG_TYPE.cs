/*
 * Names numeric attribute and queue ids as int constants on a struct that wraps one int, so a
 * value can be held as ATTR_MSG_TYPE or passed wherever an int is wanted with no cast. Two
 * families share the struct: attribute ids from 2 to 501, and ATTR_NOTIFY_TYPE_ values from 0 to
 * 14, which reuse numbers the attribute family also uses, so a value alone never tells which
 * family it belongs to. Some attribute names are aliases of others rather than numbers of their
 * own. Nothing checks a value; any int converts in and back out unchanged.
 */
namespace proto.new_message
{
    /// <summary>
    /// Attribute ids of the attribute messages (attr_info.fieldType and the Attr lists of the
    /// requests). Callers use them both as this type and as plain int constants, so they are
    /// int constants on a struct that converts to and from int. Types 2, 6 to 9 and above 500 are
    /// city speed and yield values; 200 to 212 follow EPlayerRune. The ATTR_NOTIFY_TYPE_ values
    /// are the time queue kinds of the operate_type fields. The renames are 5 (player) and 102 (main
    /// city), the types the rename dialogs answer. The city's trap limit and train costs that the
    /// client asks for are those its answer handler reads (trap limit, city buffs 11-44).
    /// </summary>
    public struct ATTR_MSG_TYPE
    {
        /// <summary>
        /// From here each name takes the next number up to 66, apart from 53, which no name holds;
        /// before giving a new name a number, check the whole list, because later groups are not in
        /// numeric order.
        /// </summary>
        public const int ATTR_TYPE_MARCH_SPEED = 2;
        public const int ATTR_TYPE_MONSTER_MARCH_SPEED = 6;
        public const int ATTR_TYPE_MERCHANTS_MARCH_SPEED = 7;
        public const int ATTR_TYPE_ARMY_SPEED = 8;
        public const int ATTR_TYPE_RESOURCE_INCREASE = 9;
        public const int ATTR_TYPE_TROOP_MAX = 10;
        public const int ATTR_TYPE_TEAM_MAX = 11;
        public const int ATTR_TYPE_TEAM_TOTAL_ARMY_NUM = 12;
        public const int ATTR_TYPE_TEAM_IDLE_ARMY_NUM = 13;
        public const int ATTR_TYPE_PAY_TAX = 14;
        public const int ATTR_TYPE_HAS_NEW_CARD_HELP = 15;
        public const int ATTR_TYPE_HAS_NEW_HERO_EVENT = 16;
        public const int ATTR_TYPE_Get_NEW_CARD_HELP = 17;
        public const int ATTR_TYPE_MAGIC_DUST = 18;
        public const int ATTR_TYPE_PLAYER_NEWBIE = 19;
        public const int ATTR_TYPE_PLAYER_ISNEWNAME = 20;
        public const int ATTR_TYPE_DAY_CARD_HELP_CONTRIBUTE = 21;
        public const int ATTR_TYPE_DAY_TIME_HELP_CONTRIBUTE = 22;
        public const int ATTR_TYPE_PLAYER_WEEK_CONTRIBUTE = 23;
        public const int ATTR_TYPE_PLAYER_CONTRIBUTE = 24;
        public const int ATTR_TYPE_PLAYER_EXPLOIT = 25;
        public const int ATTR_TYPE_PLAYER_DAY_CONTRIBUTE = 26;
        public const int ATTR_TYPE_PLAYER_WEEK_MAX_CONTRIBUTE = 27;
        public const int ATTR_TYPE_PLAYER_HELP_CONTRIBUTE = 28;
        public const int ATTR_TYPE_PLAYER_TASK_CONTRIBUTE = 29;
        public const int ATTR_TYPE_DONATE_ITEM_CONTRIBUTE = 30;
        public const int ATTR_TYPE_DONATE_GLOD_CONTRIBUTE = 31;
        public const int ATTR_TYPE_DONATE_RES_CONTRIBUTE = 32;
        public const int ATTR_TYPE_LEAGUE_HELP_NUM = 33;
        public const int ATTR_TYPE_TIME_HELP_NUM = 34;
        public const int ATTR_TYPE_CARD_HELP_NUM = 35;
        public const int ATTR_TYPE_LEAGUE_GIFT = 36;
        public const int ATTR_TYPE_PLAYER_ICON = 37;
        public const int ATTR_TYPE_LENGTH_TIME = 38;
        public const int ATTR_TYPE_VIP_LEVEL = 39;
        public const int ATTR_TYPE_VIP_LEFT_TIME = 40;
        public const int ATTR_TYPE_VIP_EXP = 41;
        public const int ATTR_TYPE_VIP_FREE_TIME = 42;
        public const int ATTR_TYPE_LOGIN_DAYS = 43;
        public const int ATTR_TYPE_ACTIVITY_INFO = 44;
        public const int ATTR_TYPE_MAX_POWER = 45;
        public const int ATTR_TYPE_PRIVILEGE = 46;
        public const int ATTR_TYPE_PRIVILEGE_EXP = 47;
        public const int ATTR_TYPE_LEAGUE_ZONE_BUY_TIMES_PERSON = 48;
        public const int ATTR_TYPE_LEAGUE_FIRST_JOIN = 49;
        public const int ATTR_TYPE_HERO_ENERGY = 50;
        public const int ATTR_TYPE_ARMY_MAX_NUM = 51;
        public const int ATTR_TYPE_TRAIN_ARMY = 52;
        /// <summary>
        /// Alias, not a number of its own: it resolves to 131 through ATTR_TYPE_TRAP_CURR_MAX_SIZE,
        /// so both names mean the same id, and a switch over these values cannot list both as case
        /// labels, since C# rejects duplicate constants in one switch.
        /// </summary>
        public const int ATTR_TYPE_TRAP_MAX_NUM = ATTR_TYPE_TRAP_CURR_MAX_SIZE;
        public const int ATTR_TYPE_TRAIN_TRAP = 54;
        public const int ATTR_TYPE_HURT_MAX_NUM = 55;
        public const int ATTR_TYPE_REPAIR_MAX_NUM = 56;
        public const int ATTR_TYPE_CITY_BUFF_NUM = 57;
        public const int ATTR_TYPE_MAGIC_BUFF_NUM = 58;
        public const int ATTR_TYPE_March_Speed_Increase = 59;
        public const int ATTR_TYPE_Monster_March_Speed_Increase = 60;
        public const int ATTR_TYPE_Trade_March_Speed_Increase = 61;
        public const int ATTR_TYPE_MAX_AID_CAP = 62;
        public const int ATTR_TYPE_Train_Army_Speed_Increase = 63;
        public const int ATTR_TYPE_CULTURE = 64;
        public const int ATTR_TYPE_RELIC_GOLD = 65;
        public const int ATTR_TYPE_RELIC_PEOPLE = 66;
        /// <summary>
        /// These sixteen names alias the city buff ids 138 to 153: level N and troop column M
        /// (infantryman 1, archer 2, knight 3, equipment 4) map to ATTR_TYPE_CITY_BUFF_NM, so Lv3
        /// knight is CITY_BUFF_33, which is 148; renumbering a buff id moves its train cost id with
        /// it.
        /// </summary>
        public const int ATTR_TYPE_Lv1_infantryman_Train_Cost = ATTR_TYPE_CITY_BUFF_11;
        public const int ATTR_TYPE_Lv1_archer_Train_Cost = ATTR_TYPE_CITY_BUFF_12;
        public const int ATTR_TYPE_Lv1_knight_Train_Cost = ATTR_TYPE_CITY_BUFF_13;
        public const int ATTR_TYPE_Lv1_equipment_Train_Cost = ATTR_TYPE_CITY_BUFF_14;
        public const int ATTR_TYPE_Lv2_infantryman_Train_Cost = ATTR_TYPE_CITY_BUFF_21;
        public const int ATTR_TYPE_Lv2_archer_Train_Cost = ATTR_TYPE_CITY_BUFF_22;
        public const int ATTR_TYPE_Lv2_knight_Train_Cost = ATTR_TYPE_CITY_BUFF_23;
        public const int ATTR_TYPE_Lv2_equipment_Train_Cost = ATTR_TYPE_CITY_BUFF_24;
        public const int ATTR_TYPE_Lv3_infantryman_Train_Cost = ATTR_TYPE_CITY_BUFF_31;
        public const int ATTR_TYPE_Lv3_archer_Train_Cost = ATTR_TYPE_CITY_BUFF_32;
        public const int ATTR_TYPE_Lv3_knight_Train_Cost = ATTR_TYPE_CITY_BUFF_33;
        public const int ATTR_TYPE_Lv3_equipment_Train_Cost = ATTR_TYPE_CITY_BUFF_34;
        public const int ATTR_TYPE_Lv4_infantryman_Train_Cost = ATTR_TYPE_CITY_BUFF_41;
        public const int ATTR_TYPE_Lv4_archer_Train_Cost = ATTR_TYPE_CITY_BUFF_42;
        public const int ATTR_TYPE_Lv4_knight_Train_Cost = ATTR_TYPE_CITY_BUFF_43;
        public const int ATTR_TYPE_Lv4_equipment_Train_Cost = ATTR_TYPE_CITY_BUFF_44;
        /// <summary>
        /// Numbers are not in declaration order from here: 5 and 102 follow 83, and 176 sits
        /// between 101 and 103, so a gap in reading order may already be taken elsewhere.
        /// </summary>
        public const int ATTR_TYPE_GUIDE = 83;
        public const int ATTR_TYPE_RENAME = 5;
        public const int ATTR_TYPE_RENAME_MAINCITY = 102;
        public const int ATTR_TYPE_GOLD = 86;
        public const int ATTR_TYPE_WEEK = 87;
        public const int ATTR_TYPE_VIP_VALID_TIME = 88;
        public const int ATTR_TYPE_VIP = 89;
        public const int ATTR_TYPE_FREE_ADVANCE_FINISH_TIME = 90;
        public const int ATTR_TYPE_7DAY_LOGIN_DAY = 91;
        public const int ATTR_TYPE_SPECAIL_ACT_SCORE = 92;
        public const int ATTR_TYPE_HAS_JOIN_LEAGUE = 93;
        public const int ATTR_TYPE_FIRST_ZONE_USED_NUM = 94;
        public const int ATTR_TYPE_ONLINE_GIFT_RESET = 95;
        public const int ATTR_TYPE_DAY = 96;
        public const int ATTR_TYPE_WEEK_MAX = 97;
        public const int ATTR_TYPE_LEAGUE_HELP_CONTRIBUTE = 98;
        public const int ATTR_TYPE_LEAGUE_TASK_CONTRIBUTE = 99;
        public const int ATTR_TYPE_LEAGUE_DONATE_ITEM_CONTRIBUTE = 100;
        public const int ATTR_TYPE_LEAGUE_DONATE_GOLD_CONTRIBUTE = 101;
        public const int ATTR_TYPE_LEAGUE_DONATE_RES_CONTRIBUTE = 176;
        public const int ATTR_TYPE_NUM = 103;
        public const int ATTR_TYPE_RENXUN = 104;
        public const int ATTR_TYPE_PLAYER_POWER = 105;
        public const int ATTR_TYPE_PLAYER_LEVEL = 106;
        public const int ATTR_TYPE_PLAYER_LESSON_STEP = 107;
        /// <summary>
        /// The p_a_t_ and p_a_c_ names are plain int constants like the rest and continue the same
        /// numbering (108 to 116, then 121); the prefix changes nothing about the value.
        /// </summary>
        public const int p_a_t_player_legaue_id = 108;
        public const int p_a_t_player_legaue_tag = 109;
        public const int p_a_t_player_legaue_rank = 110;
        public const int p_a_t_player_legaue_gift = 111;
        public const int p_a_t_player_legaue_help_num = 112;
        public const int p_a_t_player_legaue_time_help_num = 113;
        public const int p_a_t_player_legaue_card_help_num = 114;
        public const int p_a_c_grid_level = 115;
        public const int p_a_c_grid_state = 116;
        public const int ATTR_TYPE_CITY_POPULATION = 117;
        public const int ATTR_TYPE_CITY_CULTURE = 118;
        public const int ATTR_TYPE_RESOURCE_GOLDGAS = 119;
        public const int ATTR_TYPE_RESOURCE_POPULATION = 120;
        public const int p_a_c_citymarching_maxcount = 121;
        public const int ATTR_TYPE_RESOURCE_FOOD = 122;
        public const int ATTR_TYPE_RESOURCE_WOOD = 123;
        public const int ATTR_TYPE_RESOURCE_STONE = 124;
        public const int ATTR_TYPE_RESOURCE_IRON = 125;
        public const int ATTR_TYPE_RESOURCE_COINS = 126;
        public const int ATTR_TYPE_RESOURCE_MAGIC = 127;
        public const int ATTR_TYPE_HERO_POINT = 128;
        public const int ATTR_TYPE_ARMY_CURR_MAX_SIZE = 129;
        public const int ATTR_TYPE_ARMY_CURR_SIZE = 130;
        /// <summary>
        /// ATTR_TYPE_TRAP_MAX_NUM above takes its value from this line, so changing 131 here
        /// changes that alias too.
        /// </summary>
        public const int ATTR_TYPE_TRAP_CURR_MAX_SIZE = 131;
        public const int ATTR_TYPE_TRAP_CURR_SIZE = 132;
        public const int ATTR_TYPE_MAX_HURT_SIZE = 133;
        public const int ATTR_TYPE_MAX_HURT_TRAP_SIZE = 134;
        public const int ATTR_TYPE_MARCH_QUEUE = 135;
        public const int AT_LEAGUE_IS_OUT_DATE = 136;
        public const int ATTR_TYPE_LEAGUE_RANGE = 137;
        /// <summary>
        /// The city buffs fill 138 to 153 in four rows of four, so CITY_BUFF_RC is 138 + 4 × (R −
        /// 1) + (C − 1); for 42 that gives 138 + 12 + 1 = 151.
        /// </summary>
        public const int ATTR_TYPE_CITY_BUFF_11 = 138;
        public const int ATTR_TYPE_CITY_BUFF_12 = 139;
        public const int ATTR_TYPE_CITY_BUFF_13 = 140;
        public const int ATTR_TYPE_CITY_BUFF_14 = 141;
        public const int ATTR_TYPE_CITY_BUFF_21 = 142;
        public const int ATTR_TYPE_CITY_BUFF_22 = 143;
        public const int ATTR_TYPE_CITY_BUFF_23 = 144;
        public const int ATTR_TYPE_CITY_BUFF_24 = 145;
        public const int ATTR_TYPE_CITY_BUFF_31 = 146;
        public const int ATTR_TYPE_CITY_BUFF_32 = 147;
        public const int ATTR_TYPE_CITY_BUFF_33 = 148;
        public const int ATTR_TYPE_CITY_BUFF_34 = 149;
        public const int ATTR_TYPE_CITY_BUFF_41 = 150;
        public const int ATTR_TYPE_CITY_BUFF_42 = 151;
        public const int ATTR_TYPE_CITY_BUFF_43 = 152;
        public const int ATTR_TYPE_CITY_BUFF_44 = 153;
        public const int ATTR_TYPE_BARBARIAN_CURR_HIRE_NUM = 154;
        public const int ATTR_TYPE_BARBARIAN_MAX_HIRE_NUM = 155;
        public const int ATTR_TYPE_LEAGUE_MAX_HIRE_NUM = 156;
        public const int ATTR_TYPE_LEAGUE_CURR_HIRE_NUM = 157;
        public const int ATTR_TYPE_RENAME_NOTIFY = 158;
        public const int ATTR_TYPE_LEAGUE_HELP_CONTRIBUTE_NOTIFY = 159;
        public const int ATTR_TYPE_LEAGUE_TASK_CONTRIBUTE_NOTIFY = 160;
        public const int ATTR_TYPE_MAX_AID_SIZE = 161;
        public const int ATTR_TYPE_CUR_AID_SIZE = 162;
        public const int ATTR_TYPE_HERO_HAS_NEW = 163;
        public const int ATTR_TYPE_LEAGUE_HELP_SWITCH = 164;
        public const int ATTR_HERO_FACE = 165;
        public const int ATTR_TYPE_HERO_LV = 166;
        public const int ATTR_TYPE_HERO_EXP_LV = 167;
        public const int ATTR_TYPE_HERO_SKILL_1 = 168;
        public const int ATTR_TYPE_HERO_SKILL_2 = 169;
        public const int ATTR_TYPE_HERO_SKILL_3 = 170;
        public const int ATTR_TYPE_SCOUT_CONSUME = 171;
        public const int ATTR_TYPE_IS_SHOW_DIVINE = 172;
        public const int ATTR_TYPE_BUFF_LEVEL = 173;
        public const int ATTR_TYPE_MAGIC_LEVEL = 174;
        public const int ATTR_TYPE_WEIGHT_ADD = 175;
        /// <summary>
        /// 200 to 212 form one unbroken run; nothing is named from 177 to 199.
        /// </summary>
        public const int ATTR_TYPE_ARMY_SCALE_INCOME = 200;
        public const int ATTR_TYPE_TRAP_SCALE_INCOME = 201;
        public const int ATTR_TYPE_Special_Success_Ratio = 202;
        public const int ATTR_TYPE_Monster_Energy_Down = 203;
        public const int ATTR_TYPE_TROOP_WERIGHT_ADDED = 204;
        public const int ATTR_TYPE_ARMY_SCALE_ADDED = 205;
        public const int ATTR_TYPE_TRAP_SCALE_ADDED = 206;
        public const int ATTR_TYPE_Hero_Energy_Down = 207;
        public const int ATTR_TYPE_Tribe_Energy_Down = 208;
        public const int ATTR_TYPE_Hire_Tribe_Cost_Down = 209;
        public const int ATTR_TYPE_Relic_Attr_Increase = 210;
        public const int ATTR_TYPE_Relic_Attr_Gold_Increase = 211;
        public const int ATTR_TYPE_Relic_Attr_People_Increase = 212;
        /// <summary>
        /// 501 stands alone; no other name is 500 or above, so any other id in that range has no
        /// name here but still converts.
        /// </summary>
        public const int ATTR_TYPE_RESOURCE_YIELD = 501;

        /// <summary>
        /// Queue kinds 0 to 14, in order. They overlap the attribute ids: 2 is both
        /// ATTR_NOTIFY_TYPE_TROOP and ATTR_TYPE_MARCH_SPEED, and 5 is both
        /// ATTR_NOTIFY_TYPE_TECHNOLOGY and ATTR_TYPE_RENAME, so which table a value belongs to
        /// depends on where it was read, not on the number.
        /// </summary>
        public const int ATTR_NOTIFY_TYPE_NONE = 0;
        public const int ATTR_NOTIFY_TYPE_BUILDING = 1;
        public const int ATTR_NOTIFY_TYPE_TROOP = 2;
        public const int ATTR_NOTIFY_TYPE_TRAP = 3;
        public const int ATTR_NOTIFY_TYPE_EQUIP = 4;
        public const int ATTR_NOTIFY_TYPE_TECHNOLOGY = 5;
        public const int ATTR_NOTIFY_TYPE_RECOVER_ARMY = 6;
        public const int ATTR_NOTIFY_TYPE_RECOVER_TRAP = 7;
        public const int ATTR_NOTIFY_TYPE_UNLOCK_LAND = 8;
        public const int ATTR_NOTIFY_TYPE_CHANGE_RACE = 9;
        public const int ATTR_NOTIFY_TYPE_TRIBE = 10;
        public const int ATTR_NOTIFY_TYPE_RUIN_RENEW = 11;
        public const int ATTR_NOTIFY_TYPE_DAILY_TASK_COMPLETE = 12;
        public const int ATTR_NOTIFY_TYPE_LEAGUE_TASK_COMPLETE = 13;
        public const int ATTR_NOTIFY_TYPE_VIP_COMPLETE = 14;

        /// <summary>
        /// The only instance state; a default ATTR_MSG_TYPE holds 0, the same number as
        /// ATTR_NOTIFY_TYPE_NONE, and no attribute id uses 0.
        /// </summary>
        private int _value;

        /// <summary>
        /// Stores the number as given, with no range check, so an id with no name here, such as 67,
        /// is kept as well.
        /// </summary>
        public ATTR_MSG_TYPE(int value)
        {
            _value = value;
        }

        /// <summary>
        /// Lets an int, or any constant above, be assigned where an ATTR_MSG_TYPE is expected; with
        /// the operator below, a value round-trips unchanged, so 131 in gives 131 out.
        /// </summary>
        public static implicit operator ATTR_MSG_TYPE(int value)
        {
            return new ATTR_MSG_TYPE(value);
        }

        /// <summary>
        /// Lets the struct go wherever an int is wanted; as the only implicit conversion from this
        /// type to an integral type, it also lets a switch on an ATTR_MSG_TYPE use these constants
        /// as case labels.
        /// </summary>
        public static implicit operator int(ATTR_MSG_TYPE type)
        {
            return type._value;
        }
    }
}
