// Stand-in for UnityEngine.Random: seeded pseudo-random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random();
		static int s_seed;

		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_random = new System.Random(value); }
		}

		public static int Range(int min, int max) { return min < max ? s_random.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return s_random.Next(0, 16777217) / 16777216f; } }
	}
}
