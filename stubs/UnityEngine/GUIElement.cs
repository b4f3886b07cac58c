// A stand-in for the Unity engine (not Unity): GUIElement, GUIText and GUITexture, placed in viewport coordinates; nothing drawn.
using System;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(0f, 0f, 0f, 0f); }
		public bool HitTest(Vector3 screenPosition)
		{
			Rect r = GetScreenRect();
			return screenPosition.x >= r.xMin && screenPosition.x < r.xMax && screenPosition.y >= r.yMin && screenPosition.y < r.yMax;
		}

		internal Vector2 ScreenPoint()
		{
			Vector3 p = transform.position;
			return new Vector2(p.x * Screen.width, p.y * Screen.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public float lineSpacing = 1f;
		public Material material;
		public Vector2 pixelOffset;
		public bool richText = true;

		public override Rect GetScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines)
			{
				string plain = richText ? System.Text.RegularExpressions.Regex.Replace(l, "<[^>]*>", "") : l;
				longest = Math.Max(longest, plain.Length);
			}
			float size = fontSize > 0 ? fontSize : 16f;
			// Width is estimated as characters × 0.6 × font size (16 when fontSize is 0). Unity
			// measures glyphs from the font instead. For example, "Score" at size 20 gives 5 × 20
			// × 0.6 = 60 wide.
			float w = longest * size * 0.6f, h = lines.Length * size * lineSpacing;
			Vector2 p = ScreenPoint() + pixelOffset;
			string a = anchor.ToString();
			float x = a.EndsWith("Left") ? p.x : a.EndsWith("Right") ? p.x - w : p.x - w / 2f;
			float y = a.StartsWith("Upper") ? p.y - h : a.StartsWith("Lower") ? p.y : p.y - h / 2f;
			return new Rect(x, y, w, h);
		}
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public override Rect GetScreenRect()
		{
			Vector2 p = ScreenPoint();
			return new Rect(p.x + pixelInset.x, p.y + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}
}
