// Stand-in for UnityEngine.WWWForm: keeps the fields and files added and gives them as a request's body.
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		readonly List<HttpContent> m_files = new List<HttpContent>();

		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			ByteArrayContent file = new ByteArrayContent(contents);
			file.Headers.ContentType = new MediaTypeHeaderValue(mimeType ?? "application/octet-stream");
			file.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = "\"" + fieldName + "\"", FileName = "\"" + (fileName ?? fieldName + ".dat") + "\"" };
			m_files.Add(file);
		}

		// Fields alone go url-encoded; with a file the form goes as multipart/form-data.
		internal HttpContent Content()
		{
			if (m_files.Count == 0) return new FormUrlEncodedContent(m_fields);
			MultipartFormDataContent body = new MultipartFormDataContent();
			foreach (KeyValuePair<string, string> f in m_fields) body.Add(new StringContent(f.Value ?? ""), "\"" + f.Key + "\"");
			foreach (HttpContent file in m_files) body.Add(file);
			return body;
		}
	}
}
