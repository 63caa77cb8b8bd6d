// The start, doing the host's part: what the three levels (Unity scenes) hold, with blank placeholder art and
// sound, run by the engine stand-in on standard input, one line a frame. An argument, the scores server's
// URL, runs the game as the web player.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static Dictionary<int, Func<MonoBehaviour[]>> levels = new Dictionary<int, Func<MonoBehaviour[]>> {
		{ 0, () => new MonoBehaviour[] {
			new SlidingGame { mainImage = new Texture2D (), nullstyle = new GUIStyle (), clickSound = new AudioClip () } } },
		{ 1, () => new MonoBehaviour[] {
			new SliderMain { grid = new Material (), puzzle = new Material () },
			new solvedanimation (),
			new DemoSlide { nullstyle = new GUIStyle (), clickSound = new AudioClip () } } },
		{ 2, () => new MonoBehaviour[] {
			new Highscores { highscoreImage = new Texture2D (), keyboardImage = new Texture2D (), nullstyle = new GUIStyle (),
				centerStyle = new GUIStyle (), centerStyle2 = new GUIStyle (), clickSound = new AudioClip () } } }
	};

	static void Main (string[] args)
	{
		if (args.Length > 0) {
			Application.isWebPlayer = true;
			Application.dataPath = args[0];
		}
		Application.Open (levels, Console.Out);
		string line;
		while ((line = Console.ReadLine ()) != null && Application.Frame (line)) {
		}
	}
}
