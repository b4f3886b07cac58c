/*
 * This builds and places an on-screen tooltip from GUIText and GUITexture parts. Create stacks one
 * paragraph per separator-delimited piece of text below the title, then sizes a background and
 * four borders around them. Update keeps the box just above the top of the tracked object's
 * collider. UpdateTooltipText sets the title, text and tracked object on the tagged tooltip and
 * rebuilds it, because Create measures the current title and text.
 */
using UnityEngine;

public class Tooltip : MonoBehaviour
{
    /// <summary>
    /// The BoxCollider2D that is followed sits on this object's transform parent; while this is
    /// null, Update leaves the tooltip where it is.
    /// </summary>
    public GameObject parent;
	public GUIText title;
	public string text;
	public System.Collections.Generic.List<GUIText> paragraphs;
    public GUITexture background;
    public GUITexture borderTop;
    public GUITexture borderBottom;
    public GUITexture borderLeft;
    public GUITexture borderRight;
	public GameObject paragraphPrefab;

	public Tooltip()
	{
		// The list exists from construction, so Create can clear it on the first call.
		paragraphs = new System.Collections.Generic.List<GUIText>();
	}
	

	public virtual void Start()
	{
		Create();
	}
	
	public virtual void Update()
	{
        if (parent)
        {
            Transform tf = parent.transform.parent;
            BoxCollider2D collider = tf.gameObject.GetComponent<BoxCollider2D>();
            // This is the top-centre of the collider (its centre plus half its height), converted
            // to screen pixels.
            Vector3 point = Camera.main.WorldToScreenPoint(tf.TransformPoint(collider.center + new Vector2(0, collider.size.y * 0.5f)));
            float paddingX = background.pixelInset.width * 0.5f;
			float paddingY = background.pixelInset.height;
            // Positions are viewport fractions, so the pixels are divided by the screen size; e.g.
            // a point at 400, a 200-wide box and an 800-wide screen give (400-100)/800 = 0.375,
            // which centres the box.
            float screenAdjustedX = (point.x - paddingX) / Screen.width;
            Vector3 position = transform.position;
            position.x = screenAdjustedX;
            transform.position = position;
			// The background height is negative after Create, so subtracting it raises the origin
			// by the box height plus 10; e.g. 300 and -60 on a 600-high screen give 370/600.
			float screenAdjustedY = (point.y - paddingY + 10) / Screen.height;
			position = transform.position;
			position.y = screenAdjustedY;
			transform.position = position;
        }
	}

	public virtual void Create()
	{
		int padding = 3;
		int innerPadding = 10;
		int longestWidth = 0;
		int totalHeight = 0;
		Rect rect = title.GetScreenRect();
		totalHeight = totalHeight + (int)rect.height;
		longestWidth = (int)rect.width;
		GUIText previous = null;
		string[] sentences = text.Split("¸"[0]);
		// Old paragraphs are hidden and marked with DestroyGameObject rather than reused, and the
		// list is emptied so only the new ones are laid out.
		foreach (GUIText oldParagraph in paragraphs) {
			oldParagraph.gameObject.AddComponent(typeof(DestroyGameObject));
			oldParagraph.enabled = false;
		}
		paragraphs.Clear();
		
		foreach (string str in sentences) {
			GameObject gameObject = (GameObject)Object.Instantiate(paragraphPrefab, Vector3.zero, Quaternion.identity);
			gameObject.transform.parent = transform;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 402f);
			gameObject.guiText.text = str;
			paragraphs.Add(gameObject.guiText);
		}
		// Each paragraph sits below the one before it by that height plus padding; e.g. a title of
		// 20 and paragraphs of 15 give offsets -23 and -41 and a total of 56.
		foreach (GUIText p in paragraphs) {
			if (p) {
				if (!previous) {
					rect = title.GetScreenRect();
					var currentPositionProxy0 = p.pixelOffset;
					currentPositionProxy0.y = -rect.height - padding;
					p.pixelOffset = currentPositionProxy0;
				} else {
					rect = previous.GetScreenRect();
					var currentPositionProxy1 = p.pixelOffset;
					currentPositionProxy1.y = previous.pixelOffset.y - rect.height - padding;
					p.pixelOffset = currentPositionProxy1;
				}
				Rect rect3 = p.GetScreenRect();
				totalHeight = totalHeight + (int)(rect3.height + padding);
				if (rect3.width > longestWidth) longestWidth = (int)rect3.width;
				previous = p;
			}
		}
		// This drops the padding counted after the last paragraph, so 56 becomes 53.
		totalHeight = totalHeight - padding;
		Rect inset = background.pixelInset;
		inset.y = 0f;
		background.pixelInset = inset;
		inset = background.pixelInset;
		inset.x = 0f;
		background.pixelInset = inset;
		inset = background.pixelInset;
		// A negative height draws the background downward from its origin, matching the negative
		// text offsets; 53 plus 10 on each side gives -73.
		inset.height = -totalHeight - innerPadding * 2;
		background.pixelInset = inset;
		inset = background.pixelInset;
		inset.width = longestWidth + innerPadding * 2;
		background.pixelInset = inset;
		Vector2 titleOffset = title.pixelOffset;
		titleOffset.y = -innerPadding;
		title.pixelOffset = titleOffset;
		titleOffset = title.pixelOffset;
		titleOffset.x = innerPadding;
		title.pixelOffset = titleOffset;
		// The paragraphs move down and in by the inner padding, so they line up with the title
		// inside the background.
		foreach (GUIText p2 in paragraphs) {
			if (p2) {
				var currentPositionProxy2 = p2.pixelOffset;
				currentPositionProxy2.y = p2.pixelOffset.y - innerPadding;
				p2.pixelOffset = currentPositionProxy2;
				var currentPositionProxy3 = p2.pixelOffset;
				currentPositionProxy3.x = innerPadding;
				p2.pixelOffset = currentPositionProxy3;
			}
		}
		padding = 3;
		inset = borderTop.pixelInset;
		// The top and bottom borders span the background width plus 3, and the side borders take
		// its negative height so they run down with it.
		inset.width = background.pixelInset.width + padding;
		borderTop.pixelInset = inset;
		inset = borderBottom.pixelInset;
		inset.width = background.pixelInset.width + padding;
		borderBottom.pixelInset = inset;
		inset = borderLeft.pixelInset;
		inset.height = background.pixelInset.height;
		borderLeft.pixelInset = inset;
		inset = borderRight.pixelInset;
		inset.height = background.pixelInset.height;
		borderRight.pixelInset = inset;
		inset = borderTop.pixelInset;
		inset.y = -padding;
		borderTop.pixelInset = inset;
		inset = borderTop.pixelInset;
		inset.x = 0f;
		borderTop.pixelInset = inset;
		inset = borderLeft.pixelInset;
		inset.y = 0f;
		borderLeft.pixelInset = inset;
		inset = borderLeft.pixelInset;
		inset.x = -padding;
		borderLeft.pixelInset = inset;
		inset = borderRight.pixelInset;
		inset.y = 0f;
		borderRight.pixelInset = inset;
		inset = borderRight.pixelInset;
		inset.x = background.pixelInset.width;
		borderRight.pixelInset = inset;
		inset = borderBottom.pixelInset;
		// Because the height is negative, this places the bottom border one pixel above the
		// background's lower edge.
		inset.y = background.pixelInset.height - 1;
		borderBottom.pixelInset = inset;
		inset = borderBottom.pixelInset;
		inset.x = 0f;
		borderBottom.pixelInset = inset;
	}

	public static void UpdateTooltipText(string title, string sentences, GameObject newParent)
	{
		// This expects exactly one active object tagged "Tooltip" that carries a Tooltip.
		Tooltip tool = (Tooltip)GameObject.FindGameObjectWithTag("Tooltip").GetComponent(typeof(Tooltip));
		tool.title.text = title;
		tool.text = sentences;
        tool.parent = newParent;
		// The rebuild happens at once, so Update's next placement uses the new size.
		tool.Create();
	}
}
