// Stand-in for UnityEngine.WWW: reads file:// (and jar:file://package!/entry) paths; http(s) addresses get a real request.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();

		readonly string m_path;
		byte[] m_bytes = new byte[0];
		string m_error;
		readonly Task m_request;

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form != null ? form.Content() : null) { }
		public WWW(string url, byte[] postData) : this(url, postData != null ? new ByteArrayContent(postData) : null) { }

		// body: the request's body (a POST), or null (a GET).
		WWW(string url, HttpContent body)
		{
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				m_request = Send(url, body);
				return;
			}
			// A package path "jar:file://<package>!/<entry>": the package is a folder, like a bundle.
			if (url.StartsWith("jar:", StringComparison.OrdinalIgnoreCase)) url = url.Substring(4).Replace("!/", "/");
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				m_error = "Cannot connect to destination host";
				return;
			}
			m_path = Uri.UnescapeDataString(url.Substring(7));
			if (m_path.Length > 2 && m_path[0] == '/' && m_path[2] == ':') m_path = m_path.Substring(1);
			if (File.Exists(m_path)) m_bytes = File.ReadAllBytes(m_path);
			else if (!Directory.Exists(m_path)) m_error = "Couldn't open file " + m_path;
		}

		async Task Send(string url, HttpContent body)
		{
			try
			{
				using (HttpResponseMessage response = body == null ? await s_http.GetAsync(url) : await s_http.PostAsync(url, body))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public string error { get { return isDone ? m_error : null; } }
		public bool isDone { get { return m_request == null || m_request.IsCompleted; } }
		/// <summary>
		/// This gives only 0 or 1, while Unity reports the fraction received so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error == null && m_path != null ? AssetBundle.Open(m_path) : null; } }

		/// <summary>
		/// The body is empty in this stub, so a running request goes on, while Unity's Dispose
		/// aborts the request and frees it.
		/// </summary>
		public void Dispose() { }

		/// <summary>
		/// The version is ignored and nothing is cached here, unlike Unity, which keeps asset
		/// bundles in its cache.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
	}
}
