/*
 * Describes a material by type, id, count, table name and sprite name.
 */
using UnityEngine;

public class Materialitem
{
		public MaterialType Matial_type;
		public int Matial_id;
		public int count;
		public string table_name;
		public string sprite_name;
}
