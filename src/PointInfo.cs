/*
 * Describes one map point. GridInfo carries the grid position, scene object, scale and building.
 * PointInfo adds the point type, owner, league, buff flags, resource, life, march, hire, relic and
 * prison data. Copy_Info overwrites this instance field by field from another point, including the
 * inherited GridInfo fields, and UIKingdomSpriteMgr reads many of these fields to build its
 * display data.
 */
using UnityEngine;

public class PointInfo : GridInfo{
	//具体类型
	public PointType Ptype;
	//玩家城市的信息
	public ulong userID;
	/// <summary>
	/// 城堡被驻扎的最新信息ID
	/// </summary>
	public uint castle_Army_ID;
	//玩家联盟的信息
	public uint league_id;
	public moveCastle_effect_Type MoveCastle_type;
	public bool gainBuff;
	public bool debuff;
	public bool protected_buff;
	public ulong time_last_defence;
	public int last_march_type;
	public int last_defence_result;
	public Res_Type Rtype;//资源点类型
	public int res_army_count;
	public float res_speed;
	public float res_lefttime;
	public int m_cur_life;
	public int m_total_life;
	public int m_state;
	public marchinfo marchInfo;
	public int left_hire;
	public int hire_count;
	public uint power;



	//圣石id
	public uint m_Relic_id;
	  //圣石等级
	public int m_Relic_Level;
	/// <summary>
	/// Read as a flag: UIKingdomSpriteMgr picks relic icon type 1 when this equals 1.
	/// </summary>
	public int have_six_level_relic;
	public int prison_state;
	public int relic_total_num;


    //玩家名字
    public string userName = string.Empty;
    /// <summary>
    /// Name strings start empty rather than null.
    /// </summary>
    public string League_name = string.Empty;
	public string league_tag = string.Empty;

	/// <summary>
	/// Each point starts with its own LeagueSLoseInfo; Copy_Info replaces it with the source's
	/// instance.
	/// </summary>
	public LeagueSLoseInfo LoseInfo = new LeagueSLoseInfo();

	public PointInfo(){}

	/// <summary>
	/// obj and LoseInfo are assigned by reference, so afterwards both points share the same
	/// GameObject and LeagueSLoseInfo, and a change made through one shows through the other.
	/// </summary>
	public void Copy_Info(PointInfo _info)
	{
		this.obj=_info.obj;
		this.scale=_info.scale;
		this.Build = _info.Build;
		this.CityLandID = _info.CityLandID;
		this.kingid = _info.kingid;
		this.GridX = _info.GridX;
		this.GridY = _info.GridY;
		this.grid_name = _info.grid_name;
		this.grid_level = _info.grid_level;
		this.ArmyOnRes_id = _info.ArmyOnRes_id;
		this.gameRunTime = _info.gameRunTime;
		this.Ptype = _info.Ptype;
		this.userID = _info.userID;
		this.userName = _info.userName;
		this.castle_Army_ID = _info.castle_Army_ID;
		this.League_name = _info.League_name;
		this.league_tag = _info.league_tag;
		this.league_id = _info.league_id;
		this.MoveCastle_type = _info.MoveCastle_type;
		this.gainBuff = _info.gainBuff;
		this.debuff = _info.debuff;
		this.protected_buff = _info.protected_buff;
		this.time_last_defence = _info.time_last_defence;
		this.last_march_type = _info.last_march_type;
		this.Rtype = _info.Rtype;
		this.res_army_count = _info.res_army_count;
		this.res_speed = _info.res_speed;
		this.res_lefttime = _info.res_lefttime;
		this.m_cur_life = _info.m_cur_life;
		this.m_total_life = _info.m_total_life;
		this.m_state = _info.m_state;
		this.marchInfo = _info.marchInfo;
		this.left_hire = _info.left_hire;
		this.hire_count = _info.hire_count;
		this.power = _info.power;
		this.LoseInfo = _info.LoseInfo;
		this.m_Relic_id = _info.m_Relic_id;
		this.m_Relic_Level = _info.m_Relic_Level;
		this.have_six_level_relic = _info.have_six_level_relic;
		this.relic_total_num = _info.relic_total_num;
		this.prison_state = _info.prison_state;
	}
}
/// <summary>
/// Base fields shared by any grid cell on the map.
/// </summary>
public class GridInfo
{
	public GameObject obj;
	public CityBuildInfo Build;
	public int CityLandID;
	public uint kingid;
	public int GridX;
	public int GridY;
	public string grid_name;
	public int grid_level;
	public uint ArmyOnRes_id;
	public float gameRunTime;
	/// <summary>
	/// Scale defaults to 1, that is, unscaled.
	/// </summary>
	public float scale = 1f;
}
