// Stand-in for Unity's Time, Random, Mathf and Debug: real seconds since the engine started, Unity's
// integer Range (the top left out), and log messages printed among the frames' screens.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static Stopwatch clock = Stopwatch.StartNew ();

		public static float time {
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Mathf
	{
		public static float Round (float f)
		{
			return (float)System.Math.Round (f);
		}

		public static int Abs (int value)
		{
			return System.Math.Abs (value);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Application.output.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Application.output.WriteLine (message);
		}
	}
}
