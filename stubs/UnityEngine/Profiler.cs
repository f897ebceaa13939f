// Stand-in for UnityEngine.Profiler: reports the managed heap.
namespace UnityEngine
{
	public static class Profiler
	{
		public static uint usedHeapSize { get { return (uint)System.GC.GetTotalMemory(false); } }
	}
}
