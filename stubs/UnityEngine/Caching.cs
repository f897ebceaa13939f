// Stand-in for UnityEngine.Caching: there is no download cache here.
namespace UnityEngine
{
	public static class Caching
	{
		public static bool CleanCache() { return true; }
	}
}
