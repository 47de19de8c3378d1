// Stand-in for the Unity engine (old 4.x API): the immediate-mode GUI. Labels and boxes are
// recorded with the colour in force, buttons answer the frame's click point; textures draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal class Record
		{
			internal string kind, text;
			internal Rect rect;
			internal Color color;
		}

		internal static readonly List<Record> records = new List<Record>();

		public static Color color = Color.white;
		public static bool enabled = true;

		public static void Label(Rect position, string text, GUIStyle style) { records.Add(new Record { kind = "label", text = text, rect = position, color = color }); }
		public static void Box(Rect position, string text) { records.Add(new Record { kind = "box", text = text, rect = position, color = color }); }

		// True for the first enabled button whose rect holds the frame's click point.
		public static bool Button(Rect position, string text)
		{
			if (!enabled || Runtime.click == null || !position.Contains(Runtime.click.Value)) return false;
			Runtime.click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend = true) { }
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(string styleName) { }
	}

	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public enum ScaleMode { StretchToFill }

	public class GUISkin : Object { }

	public class Font : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }
}
