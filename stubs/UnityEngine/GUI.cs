// Stand-in for the Unity engine's immediate-mode GUI: nothing is rendered. What a pass draws is
// kept in drawn for the host to read and clear, and a click that the host queues in the 480 x 800
// reference units makes the Button under it answer true once.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static GUISkin skin;
		/// <summary>
		/// Each label's text and each texture's name, in the order drawn.
		/// </summary>
		public static readonly List<string> drawn = new List<string>();
		static Vector3? click;

		public static void Click(float x, float y)
		{
			click = new Vector3(x, y, 0);
		}

		public static void Label(Rect position, string text)
		{
			drawn.Add(text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(image ? image.name : null);
		}

		public static bool Button(Rect position, Texture image)
		{
			DrawTexture(position, image);
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}
}
