// A stand-in for the Unity engine (not Unity): UnityEngine.UI Graphic, Text and Image, and the UnityEngine.SceneManagement namespace; nothing drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	// Empty: the game only imports the namespace (VsyncTerminal.cs).
	public static class SceneManager
	{
	}
}
