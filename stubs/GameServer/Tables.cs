// Game-server stand-in: the client's config tables (host/data/assets/config.ab, copied beside the program as gameserver/config),
// read as the client reads them: field names on line 2, rows from line 4, cells split at commas.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public static class Tables
	{
		static readonly ConcurrentDictionary<string, Dictionary<string, Dictionary<string, string>>> s_tables =
			new ConcurrentDictionary<string, Dictionary<string, Dictionary<string, string>>>();

		// The rows of a table by their first cell, in file order (a missing table has none).
		public static Dictionary<string, Dictionary<string, string>> Rows(string table)
		{
			return s_tables.GetOrAdd(table, name =>
			{
				Dictionary<string, Dictionary<string, string>> rows = new Dictionary<string, Dictionary<string, string>>();
				string file = Path.Combine(AppContext.BaseDirectory, "gameserver", "config", name + ".csv");
				if (!File.Exists(file)) return rows;
				string[] lines = File.ReadAllText(file).Split("\r\n");
				string[] fields = lines[1].Split(',');
				for (int i = 3; i < lines.Length; i++)
				{
					if (lines[i] == string.Empty) continue;
					string[] cells = lines[i].Split(',');
					Dictionary<string, string> row = new Dictionary<string, string>();
					for (int k = 0; k < cells.Length && k < fields.Length; k++) row[fields[k]] = cells[k];
					rows[cells[0]] = row;
				}
				return rows;
			});
		}

		// One cell; "" when the row or the field is missing.
		public static string Value(string table, object id, string field)
		{
			return Rows(table).TryGetValue(id.ToString(), out Dictionary<string, string> row) && row.TryGetValue(field, out string v) ? v : string.Empty;
		}

		// A cell read as a number; 0 when missing or empty.
		public static long Number(string table, object id, string field)
		{
			return long.TryParse(Value(table, id, field), out long n) ? n : 0;
		}
	}
}
