// Stand-in for UnityEngine.AndroidJavaObject: there is no Java here; calls do nothing.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Dispose() { }
	}
}
