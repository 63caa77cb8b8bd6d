// Stand-in for Unity's immediate-mode GUI on a 1024x768 screen: in the Repaint pass each drawn texture, label
// and button is printed as a line of the screen; in a click's pass a button whose rect holds the point fires,
// unless an earlier button of that pass took the click.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum ScaleMode
	{
		StretchToFill
	}

	public enum EventType
	{
		MouseDown,
		KeyDown,
		Repaint
	}

	public enum KeyCode
	{
		None,
		Backspace,
		Delete,
		Return,
		Escape
	}

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public char character;
		internal float x, y;
		internal bool taken;
	}

	public static class Input
	{
		internal static KeyCode down;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == down;
		}
	}

	public static class GUI
	{
		public static void DrawTexture (Rect position, Texture2D image, ScaleMode scaleMode)
		{
			if (Event.current.type == EventType.Repaint)
				Application.Print ("texture", "", position);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			if (Event.current.type == EventType.Repaint)
				Application.Print ("label", text, position);
		}

		public static bool Button (Rect position, string text)
		{
			return Button (position, text, null);
		}

		public static bool Button (Rect position, string text, GUIStyle style)
		{
			Event e = Event.current;
			if (e.type == EventType.Repaint)
				Application.Print ("button", text, position);
			if (e.type != EventType.MouseDown || e.taken || e.x < position.x || e.y < position.y || e.x >= position.x + position.width || e.y >= position.y + position.height)
				return false;
			e.taken = true;
			return true;
		}
	}

	// Layout is not worked out: a label takes the whole of its area.
	public static class GUILayout
	{
		static Rect area;

		public static void BeginArea (Rect screenRect)
		{
			area = screenRect;
		}

		public static void EndArea ()
		{
		}

		public static void BeginHorizontal ()
		{
		}

		public static void EndHorizontal ()
		{
		}

		public static void FlexibleSpace ()
		{
		}

		public static void Label (string text, GUIStyle style)
		{
			GUI.Label (area, text, style);
		}
	}
}
