/*
 * Holds a castle's magic level, its preparation timer and its unlocked cards, kept both as a
 * sorted id list and as an id-to-card dictionary.
 */
using proto.new_message;
using System.Collections.Generic;

public class Magicinfo
{
	public uint castle_id;
	public int magic_level;
	public int prepare_left_time;
	public int prepare_total_time;
	public float gameRunTime;
	
	//排序后存放了法术Id的List
	public List<uint> m_Card_sortLsit = new List<uint>();
	//排序后存放了法术Id,法术Id和法术一一对应
	public Dictionary<uint, MagicCard> Dic_UnLock_cards = new Dictionary<uint, MagicCard>();
	
	public Magicinfo()
	{
	}
}
