// Stand-in for UnityEngine.AndroidJavaClass: there is no Java here; lookups give nothing.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T CallStatic<T>(string methodName, params object[] args) { return Blank<T>(); }
		public T GetStatic<T>(string fieldName) { return Blank<T>(); }

		static T Blank<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
	}
}
