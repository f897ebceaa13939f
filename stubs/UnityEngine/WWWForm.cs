// Stand-in for UnityEngine.WWWForm: keeps the fields added.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { m_fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { m_fields[fieldName] = i.ToString(); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_fields[fieldName] = System.Convert.ToBase64String(contents);
		}
	}
}
