// Stand-in for UnityEngine.WWW: reads file:// (and jar:file://package!/entry) paths; any other address ends with its error set.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string m_path;
		readonly byte[] m_bytes = new byte[0];

		public WWW(string url)
		{
			// A package path "jar:file://<package>!/<entry>": the package is a folder, like a bundle.
			if (url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase)) url = url.Substring(4).Replace("!/", "/");
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				error = "Cannot connect to destination host";
				return;
			}
			m_path = Uri.UnescapeDataString(url.Substring(7));
			if (m_path.Length > 2 && m_path[0] == '/' && m_path[2] == ':') m_path = m_path.Substring(1);
			if (File.Exists(m_path)) m_bytes = File.ReadAllBytes(m_path);
			else if (!Directory.Exists(m_path)) error = "Couldn't open file " + m_path;
		}
		public WWW(string url, WWWForm form) : this(url) { }
		public WWW(string url, byte[] postData) : this(url) { }

		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }
		public AssetBundle assetBundle { get { return error == null ? AssetBundle.Open(m_path) : null; } }

		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
	}
}
