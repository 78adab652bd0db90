// Stand-in for the engine's Random: a seedable generator over System.Random. It starts from a
// fixed seed so runs repeat; InitState (or setting seed) restarts the sequence.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng_ = new System.Random(0);
		static int seed_;

		public static int seed
		{
			get { return seed_; }
			set { InitState(value); }
		}

		public static void InitState(int seed)
		{
			seed_ = seed;
			rng_ = new System.Random(seed);
		}

		/// <summary>A float in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return rng_.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
		}

		/// <summary>A float between min and max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int from min up to but not including max; min when they are equal.
		/// With max below min the result lies in (max, min].</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return rng_.Next(min, max);
			if (min == max) return min;
			return rng_.Next(max + 1, min + 1);
		}
	}
}
