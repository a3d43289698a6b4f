// Stand-in for Unity's immediate-mode GUI, which is not rebuilt: each call is recorded in the frame's list of what
// was drawn (kind, rect, name: the texture's or the style's name, else its text), which is the stand-in's screen.
// A Button returns true in the frame in which the host's click names it; a TextField returns what the host typed.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), textField = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public class Drawn
		{
			public string kind, name, text;
			public Rect rect;
			// How many windows it is drawn in.
			public int depth;
		}

		public static GUISkin skin;
		public static List<Drawn> drawn = new List<Drawn>();
		// Set by the host for one frame.
		public static string click, typed;
		static int depth;

		internal static void Begin()
		{
			drawn = new List<Drawn>();
			depth = 0;
		}

		static bool Draw(string kind, Rect rect, GUIStyle style, Texture image, string text)
		{
			string name = image != null ? image.name : style != null && style.name != string.Empty ? style.name : text;
			drawn.Add(new Drawn { kind = kind, name = name, text = text, rect = rect, depth = depth });
			if (kind != "Button" || click != name)
				return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("Button", position, style, null, text); }
		public static bool Button(Rect position, Texture image) { return Draw("Button", position, null, image, string.Empty); }
		public static bool Button(Rect position, string text) { return Draw("Button", position, skin == null ? null : skin.button, null, text); }
		public static void Box(Rect position, Texture image) { Draw("Box", position, null, image, string.Empty); }
		public static void Box(Rect position, string text) { Draw("Box", position, null, null, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, style, null, text); }
		public static void DrawTexture(Rect position, Texture image) { Draw("DrawTexture", position, null, image, string.Empty); }

		public static string TextField(Rect position, string text)
		{
			if (typed != null)
				text = typed;
			typed = null;
			Draw("TextField", position, skin == null ? null : skin.textField, null, text);
			return text;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			return Window(id, clientRect, func, text, null);
		}

		// Calls its function at once; what that draws is listed under the window.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Draw("Window", clientRect, style, null, text);
			depth++;
			func(id);
			depth--;
			return clientRect;
		}
	}
}
