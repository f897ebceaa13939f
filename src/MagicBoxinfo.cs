/*
 * Parses a box's contents from a JSON array. Each "glyph" entry appends an id and count to
 * magic_cards_id. Each "res" entry replaces magic_stars_id, so the last one wins, and entries with
 * any other ItemType are skipped.
 */
using System;
using System.Collections.Generic;
using LitJson;
using proto.new_message;

public class MagicBoxinfo
{
		public Resinfo magic_stars_id;//id是1000号碎片
		public uint box;
		public List<Resinfo> magic_cards_id = new List<Resinfo> ();

		public MagicBoxinfo (uint id, string str)
		{
				box = id;
				JsonData jd = JsonMapper.ToObject (str);
				for (int i = 0; i < jd.Count; i++) {
						JsonData jdn = jd [i];
						string se = jdn ["ItemType"].ToString ();
						switch (se) {
						case "glyph":
								Resinfo ri = new Resinfo (
								Convert.ToUInt32 (jdn ["Item"].ToString ()),
								Convert.ToInt32 (jdn ["Count"].ToString ()));
								magic_cards_id.Add (ri);
								break;

						case "res":
								magic_stars_id = new Resinfo (
								Convert.ToUInt32 (jdn ["Item"].ToString ()),
								Convert.ToInt32 (jdn ["Count"].ToString ()));
								break;
						}
				}
		}
}
