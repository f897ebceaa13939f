/*
 * Holds one magic card's stats, scene object and play state, and defines the order cards take when
 * they are sorted.
 */
using System;
using UnityEngine;

public class MagicCard : IComparable<MagicCard>
{
		public uint id;
		public int level;
		public int consumption;
		public int rarity;
		public int tower_level;
		public int item;
		public int Stars;
		public int wait_time;
		public int keep_time;
		public float Arrtibute;
		public int rarity_consumption;
		public int Level_itemCount;
		public int exp;
		public bool isTowerLevel_R;
		
		public bool isCanPlay;

		//能否使用法术.[占领非自己城堡返回false,领地超过领主府等级返回false]
		public Magic_play_type magicplay_Type;
		public GameObject go;

		int _cardState = 1;

		public MagicCard ()
		{

		}

		/// <summary>
		/// Each assignment is logged under the "magic" tag, even when the value is unchanged; the
		/// state starts at 1.
		/// </summary>
		public int card_State {
				get {
						return _cardState;
				}
				set {
						Log.DTag ("magic", "cardState:{0}", value);
						_cardState = value;
				}
		}

		/// <summary>
		/// A null other sorts after this card.
		/// </summary>
		public int CompareTo (MagicCard other)
		{
				if (other == null) {
						return -1;
				}

				//条件1 use_state == 0
				if (card_State == 0 && other.card_State == 0) {
						//条件2: 抽取消耗
						if (Level_itemCount > other.Level_itemCount)
								return -1;
						if (Level_itemCount < other.Level_itemCount)
								return 1;

						//品阶
						if (rarity_consumption > other.rarity_consumption)
								return -1;
						if (rarity_consumption < other.rarity_consumption)
								return 1;

						//同品级, id小的放前面
						if (id < other.id) {
								return -1;
						} else {
								return 1;
						}
				} else if (card_State > 0 && other.card_State == 0) {
						return -1;
				} else if (card_State == 0 && other.card_State > 0) {
						return 1;
				}

				//品阶
				if (rarity_consumption > other.rarity_consumption)
						return -1;
				if (rarity_consumption < other.rarity_consumption)
						return 1;

				//同品级, id小的放前面
				if (id < other.id) {
						return -1;
				} else {
						return 1;
				}
		}
}
