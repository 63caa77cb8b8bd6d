// Stand-in for Unity's Application, and the engine's frame loop: the host hands in a table of levels (level
// number -> a function that creates that level's components), Open loads level 0, and each input line is
// one frame (see README.md). What the Repaint pass draws is printed as the frame's screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isWebPlayer;
		public static string dataPath = Directory.GetCurrentDirectory ();
		internal static TextWriter output;
		static Dictionary<int, Func<MonoBehaviour[]>> levels;
		static MonoBehaviour[] running;
		static int level, nextLevel;
		static bool quit;

		public static void LoadLevel (int n)
		{
			nextLevel = n;
		}

		public static void Quit ()
		{
			quit = true;
		}

		public static bool CanStreamedLevelBeLoaded (int n)
		{
			return levels.ContainsKey (n);
		}

		public static float GetStreamProgressForLevel (int n)
		{
			return levels.ContainsKey (n) ? 1 : 0;
		}

		public static void Open (Dictionary<int, Func<MonoBehaviour[]>> levelTable, TextWriter screen)
		{
			levels = levelTable;
			output = screen;
			running = new MonoBehaviour[0];
			quit = false;
			PlayerPrefs.keys = null;
			LoadLevel (0);
			Frame ("");
		}

		// Runs one frame on one input line; false once the game has quit.
		public static bool Frame (string line)
		{
			string[] words = line.Split (' ', 2);
			List<Event> events = new List<Event> ();
			Input.down = KeyCode.None;
			if (words[0] == "click") {
				string[] xy = words[1].Split (' ');
				events.Add (new Event { type = EventType.MouseDown, x = float.Parse (xy[0]), y = float.Parse (xy[1]) });
			}
			else if (words[0] == "key") {
				Input.down = Enum.Parse<KeyCode> (words[1]);
				events.Add (new Event { type = EventType.KeyDown, keyCode = Input.down });
			}
			else if (words[0] == "type") {
				foreach (char c in words[1])
					events.Add (new Event { type = EventType.KeyDown, character = c });
			}

			Call ("Update");
			foreach (Event e in events) {
				Event.current = e;
				Call ("OnGUI");
			}
			if (quit)
				return false;
			if (nextLevel >= 0) {
				level = nextLevel;
				nextLevel = -1;
				running = levels[level] ();
				foreach (MonoBehaviour component in running)
					foreach (FieldInfo field in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
						if (field.FieldType == typeof (string) && field.GetValue (component) == null)
							field.SetValue (component, "");
				Call ("Awake");
				Call ("Start");
			}
			output.WriteLine ("-- level " + level + " --");
			Event.current = new Event { type = EventType.Repaint };
			Call ("OnGUI");
			return !quit;
		}

		static void Call (string message)
		{
			foreach (MonoBehaviour component in running) {
				MethodInfo method = component.GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				if (method != null)
					method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		internal static void Print (string kind, string text, Rect r)
		{
			output.WriteLine (kind + " \"" + text + "\" " + Math.Round (r.x) + " " + Math.Round (r.y) + " " + Math.Round (r.width) + " " + Math.Round (r.height));
		}
	}
}
