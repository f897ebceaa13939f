// Stand-in for UnityEngine.Ping: no network probe is sent, so it never finishes.
namespace UnityEngine
{
	public sealed class Ping
	{
		public Ping(string address) { }

		public bool isDone { get { return false; } }
		public int time { get { return -1; } }
	}
}
