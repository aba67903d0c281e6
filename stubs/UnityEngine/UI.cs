// Stand-in for the Unity engine's UI components: they hold what the scripts set, nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}
}
