// Stand-in for Unity's PlayerPrefs: the keys live in a plain text file, a "key=value" line each, read at
// first use after the engine opens and written on each Set.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string file = "playerprefs.txt";
		internal static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys ()
		{
			if (keys == null) {
				keys = new Dictionary<string, string> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file)) {
						string[] pair = line.Split ('=', 2);
						keys[pair[0]] = pair[1];
					}
			}
			return keys;
		}

		static void Set (string key, string value)
		{
			Keys ()[key] = value;
			// Unity keeps changes in memory until PlayerPrefs.Save or quitting; this stub rewrites
			// the whole file on each Set.
			File.WriteAllLines (file, keys.Select (pair => pair.Key + "=" + pair.Value));
		}

		public static bool HasKey (string key)
		{
			return Keys ().ContainsKey (key);
		}

		public static string GetString (string key, string defaultValue)
		{
			return HasKey (key) ? keys[key] : defaultValue;
		}

		public static int GetInt (string key, int defaultValue)
		{
			return HasKey (key) ? int.Parse (keys[key]) : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue)
		{
			return HasKey (key) ? float.Parse (keys[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			Set (key, value);
		}

		public static void SetInt (string key, int value)
		{
			Set (key, value.ToString ());
		}

		public static void SetFloat (string key, float value)
		{
			Set (key, value.ToString (CultureInfo.InvariantCulture));
		}
	}
}
