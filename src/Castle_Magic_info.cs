/*
 * Holds a castle's magic state: league membership, active buffs, active lingering spells, and
 * loaded skills mapped from id to an int value. Every collection starts empty.
 */
using System.Collections.Generic;

public class Castle_Magic_info
{
		public int Res_magic;
		public uint Castle_id;

		public int magic_strength;
		public string user_name;
		//所属联盟ID
		public uint league_id;
		public string league_name = string.Empty;
		//已结生效的buff
		public List<Buffinfo> bufflist = new List<Buffinfo> ();
	  //已减生效的小法术
		public List<MagicKeepinfo> mKeepinfolist = new List<MagicKeepinfo> ();
		//已加载的技能
		public Dictionary<uint,int> skill_list = new Dictionary<uint , int> ();

		public Castle_Magic_info ()
		{
		}
}
