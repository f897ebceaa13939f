/*
 * Gathers what the kingdom map needs to draw one point: scene object, sprite names, grid name and
 * level, owner and league, relic and prison data, and life values. Three constructors fill
 * different subsets, and the one taking a PointInfo copies most of its fields from it. Setting
 * type through its private setter creates the MapBaseUI subclass for that point kind, so BaseUi
 * follows from type. The parameterless constructor is used with an initializer that sets only the
 * public-settable members.
 */
using UnityEngine;
using proto.new_message;

public class UIKingdomSpriteMgr
{
	private PointType _type;//具体类型

	/// <summary>
	/// Never assigns type, so BaseUi stays null; walkInfo uses it to set only m_relic_id and lv.
	/// </summary>
	public UIKingdomSpriteMgr () {}

	/// <summary>
	/// Takes the grid name, level, type, owner, league and relic data from _info; LoseInfo is then
	/// shared with _info, not copied.
	/// </summary>
	public UIKingdomSpriteMgr(GameObject g, string SpriteName, string TSpriteName, Vctor2 k, uint Mid, PointInfo _info)
	{
		this.go = g; 
		this.spriteName = SpriteName;
		this.tagspriteName = TSpriteName;
		this.gridName = _info.grid_name;
		this.lv = _info.grid_level;
		this.type = _info.Ptype;
		this.key = k;
		this.m_March_on_Resid = Mid;
		this.user_id = _info.userID;
		this.League_tag = _info.league_tag;
		this.LoseInfo = _info.LoseInfo;
		this.League_id = _info.league_id;
		m_relic_id = _info.m_Relic_id;
		m_relic_level = _info.m_Relic_Level;
		castle_Army_ID = _info.castle_Army_ID;
		// The icon is 1 for a six-level relic flag of 1, else 2 once relic_total_num reaches
		// DataMgr.Instance.Relic_Rich_Count, else 0. Example: flag 0, total 5 and threshold 5 give
		// 2.
		if(_info.have_six_level_relic==1){
			m_casetel_Relic_Icon_Type = 1;
		}else if(_info.relic_total_num>=DataMgr.Instance.Relic_Rich_Count){
			m_casetel_Relic_Icon_Type = 2;
		}else{
			m_casetel_Relic_Icon_Type = 0;
		}
		m_prison_state = _info.prison_state;
	}
	/// <summary>
	/// Sets only the object, grid name, level, type, key and march-on-resource id; owner, league
	/// and relic fields keep their defaults.
	/// </summary>
	public UIKingdomSpriteMgr(GameObject g, string GridName, int l, PointType ty, Vctor2 k, uint Mid)
	{
		this.go = g;
		this.gridName = GridName;
		this.lv = l;
		this.type = ty;
		this.key = k;
		this.m_March_on_Resid = Mid;
	}
	/// <summary>
	/// Sets the total and current life; owner, league and relic fields keep their defaults.
	/// </summary>
	public UIKingdomSpriteMgr(GameObject g, string GridName, int l, int _t_life, int _c_life,  PointType ty, Vctor2 k)
	{
		this.go = g;
		this.gridName = GridName;
		this.lv = l;
		this.type = ty;
		this.key = k;
		this.m_t_life = _t_life;
		this.m_c_life = _c_life;
	}

	public GameObject go { get; private set; }
	/// <summary>
	/// 城堡所驻扎的列表
	/// </summary>
	/// <value>The army.</value>
	public uint castle_Army_ID { get; private set; }

		public ulong user_id { get; private set; }

	public uint m_March_on_Resid { get; private set; }

		//地块名称
		public string gridName { get; private set; }
	//联盟tag
	public string League_tag { get; private set; }
	public uint League_id { get; private set; }
	//地块表现图名称
	public string spriteName { get; private set; }
	public string tagspriteName { get; private set; }

	public int lv { get; set; }
	/// <summary>
	/// 人城 -> 人城Ui
	/// 野怪 -> 野怪Ui.
	/// </summary>
	/// <value>The type.</value>
	public MapBaseUI BaseUi {get;private set;}
	public PointType type {
		get {
			return _type;
		}
		private set {
			// Assigning the current value returns early and keeps BaseUi. Because _type starts at
			// its default enum value, a constructor passing that same value creates no BaseUi.
			if(_type ==value)
				return;
			_type = value;
			switch(_type)
			{
			case PointType.type_playercastle:
				BaseUi = new Castle_UI_Go();
				break;
			case PointType.type_guildcastle:
				BaseUi = new ACastle_UI_Go();
				break;
			case PointType.type_tribecastle:
				BaseUi = new Tribe_Castle_UI_Go();
				break;
			case PointType.type_monster :
				BaseUi = new Monster_UI_Go();
				break;
			case PointType.type_resourcepoint :
				BaseUi = new Resource_UI_Go();
				break;
			case PointType.type_Relic :
				BaseUi = new Relic_UI_Go();
				break;
			case PointType.type_MagicNet :
				BaseUi = new Magic_UI_Go();
				break;
			case PointType.type_march :
				BaseUi = new March_UI_Go();
				break;
			// An unlisted type is logged as an error and leaves BaseUi unchanged.
			default:
				Log.ETag("kingdom", "未处理类型:{0}", _type.ToString());
				break;
			}
			
		}
	}
	public Vctor2 key { get; private set; }
	/// <summary>
	/// 总血量(攻城时不为0)
	/// </summary>
	public int m_t_life { get; private set; }
	/// <summary>
	/// 当前血量
	/// </summary>
	public int m_c_life { get; private set; }

		//圣石id
	public uint m_relic_id {get;set;}
	  //圣石等级
	public int m_relic_level {get;private set;}
	public int m_casetel_Relic_Icon_Type {get;private set;}
	public int m_prison_state {get;set;}

	public LeagueSLoseInfo LoseInfo { get; private set; }
}
