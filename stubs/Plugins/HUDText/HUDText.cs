// Stands in for the HUD Text plug-in: keeps each added entry and drops it once its stay time is over.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	class Entry
	{
		public string text;
		public Color color;
		public float until;
	}

	readonly List<Entry> m_entries = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		m_entries.Add(new Entry { text = obj == null ? "" : obj.ToString(), color = c, until = Time.time + stayDuration });
	}

	void Update()
	{
		m_entries.RemoveAll(e => Time.time >= e.until);
	}
}
