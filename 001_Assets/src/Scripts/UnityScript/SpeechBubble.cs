/*
 * Shows a speech bubble that types out words one character at a time and draws a framed box of GUI
 * textures around the text, anchored above a world-space spawn point. OnEnable parks the bubble at
 * viewport (-1, -1) and clears its text; AppendText then adds a character every 0.01 seconds, or
 * all at once when hurryUp is set. Each Update recomputes the layout in screen pixels from the
 * spawn point's screen position, unless the massive GUI is open, in which case the frame textures
 * are hidden until it closes. Destroying the bubble also destroys its spawn point.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;

[System.Serializable]
public class SpeechBubble : MonoBehaviour
{
	public List<GUITexture> guiTextures = new List<GUITexture>();
	public string words;
	public GameObject spawnPoint;
	public GUIText text;
	public GUITexture tail;
	public GUITexture white;
	public GUITexture right;
	public GUITexture left;
	public GUITexture bot;
	public GUITexture top;
	public GUITexture topRight;
	public GUITexture botRight;
	public GUITexture botLeft;
	public GUITexture topLeft;
	public int whitePadding;
	public bool hurryUp;
	public Hero hero;
	
	public virtual void Start() 
	{
		hero = Hero.GetHero();
		
		// A larger font is used when the hero has a mobile button area: 20 instead of 17.
		if (hero.mobileButtonArea)
			text.fontSize = 20;
		else
			text.fontSize = 17;
	}
	
	public virtual void OnEnable()
	{
		// GUI element positions are in viewport space, so (-1, -1) places the bubble off screen
		// until UpdatePositions moves it to zero once text appears.
		transform.position = new Vector3(-1, -1, 0);
		whitePadding = 10;
		// AppendText takes its next character at index text.Length, so the text must start empty
		// and remain a prefix of words.
		text.text = string.Empty;
	}

	public virtual void OnDestroy()
	{
		Destroy(spawnPoint.gameObject);
	}
	
	public virtual void AppendText()
	{
		// Appends words[text.Length]; words must not be empty, since Substring(0, 1) on an empty
		// string throws.
		text.text = RuntimeServices.op_Addition(text.text, words.Substring(text.text.Length, 1));

		if (text.text.Length < words.Length) {
			// With hurryUp set, the call recurses at once and finishes the whole string in this
			// frame; otherwise it adds one character every 0.01 seconds.
			if (hurryUp)
				AppendText();
			else
				Invoke("AppendText", 0.01f);
		} else {
			hurryUp = false;
			// Once the text is complete, the TalkingPoint on the spawn point's parent, if any, is
			// turned off.
			TalkingPoint talkingPoint = (TalkingPoint)spawnPoint.transform.parent.gameObject.GetComponent(typeof(TalkingPoint));
			if (talkingPoint)
				talkingPoint.enabled = false;	
		}
	}
	
	public virtual void UpdatePositions() 
	{
		Rect screenRect = text.GetScreenRect();
		Vector3 spawnScreenPoint = Camera.main.WorldToScreenPoint(spawnPoint.transform.position);
		float textXOffset = spawnScreenPoint.x + (tail.pixelInset.width * 0.75f);
		text.pixelOffset = new Vector2(textXOffset, text.pixelOffset.y);
		
		// For example, with the spawn point at screen y 300, a tail 16 high, padding 10 and a
		// bottom strip 4 high, the text baseline offset is 330.
		float textYOffset = spawnScreenPoint.y + tail.pixelInset.height + whitePadding + Mathf.Abs(bot.pixelInset.height);
        
        text.pixelOffset = new Vector2(text.pixelOffset.x, textYOffset);
        
        // The white box is the text rect grown by the padding on every side, plus 3 extra pixels
        // of height; a 100x20 text rect at (200, 330) gives a box at (190, 320) that is 120x43.
        white.pixelInset = new Rect(screenRect.xMin - whitePadding, white.pixelInset.y, white.pixelInset.width, white.pixelInset.height);
        white.pixelInset = new Rect(white.pixelInset.x, screenRect.yMin - whitePadding, white.pixelInset.width, white.pixelInset.height);
        white.pixelInset = new Rect(white.pixelInset.x, white.pixelInset.y, screenRect.width + (whitePadding * 2), white.pixelInset.height);
        white.pixelInset = new Rect(white.pixelInset.x, white.pixelInset.y, white.pixelInset.width, screenRect.height + (whitePadding * 2) + 3);
        
        
		// From here on, the edges and corners are placed around the white box instead of the text.
		screenRect = white.GetScreenRect();
		
        right.pixelInset = new Rect(screenRect.xMax, right.pixelInset.y, right.pixelInset.width, right.pixelInset.height);
        right.pixelInset = new Rect(right.pixelInset.x, screenRect.yMin, right.pixelInset.width, right.pixelInset.height);
        
		right.pixelInset = new Rect(right.pixelInset.x, right.pixelInset.y, right.pixelInset.width, white.pixelInset.height);
		
		
		left.pixelInset = new Rect(screenRect.xMin, left.pixelInset.y, left.pixelInset.width, left.pixelInset.height);
		left.pixelInset = new Rect(left.pixelInset.x, screenRect.yMin, left.pixelInset.width, left.pixelInset.height);
		left.pixelInset = new Rect(left.pixelInset.x, left.pixelInset.y, left.pixelInset.width, white.pixelInset.height);
		
		
		bot.pixelInset = new Rect(screenRect.xMin, bot.pixelInset.y, bot.pixelInset.width, bot.pixelInset.height);
		// The bottom strip sits just below the box, so its y is the box bottom minus the strip's
		// own height.
		bot.pixelInset = new Rect(bot.pixelInset.x, screenRect.yMin - bot.pixelInset.height, bot.pixelInset.width, bot.pixelInset.height);
		bot.pixelInset = new Rect(bot.pixelInset.x, bot.pixelInset.y, screenRect.width, bot.pixelInset.height);
		
		
		top.pixelInset = new Rect(screenRect.xMin, top.pixelInset.y, top.pixelInset.width, top.pixelInset.height);
		top.pixelInset = new Rect(top.pixelInset.x, screenRect.yMax + bot.pixelInset.height, top.pixelInset.width, top.pixelInset.height);
		top.pixelInset = new Rect(top.pixelInset.x, top.pixelInset.y, screenRect.width, top.pixelInset.height);
		
		
		topRight.pixelInset = new Rect(screenRect.xMax, topRight.pixelInset.y, topRight.pixelInset.width, topRight.pixelInset.height);
		topRight.pixelInset = new Rect(topRight.pixelInset.x, screenRect.yMax, topRight.pixelInset.width, topRight.pixelInset.height);


		botRight.pixelInset = new Rect(screenRect.xMax, botRight.pixelInset.y, botRight.pixelInset.width, botRight.pixelInset.height);
		botRight.pixelInset = new Rect(botRight.pixelInset.x, screenRect.yMin, botRight.pixelInset.width, botRight.pixelInset.height);

		
		botLeft.pixelInset = new Rect(screenRect.xMin, botLeft.pixelInset.y, botLeft.pixelInset.width, botLeft.pixelInset.height);
		botLeft.pixelInset = new Rect(botLeft.pixelInset.x, screenRect.yMin, botLeft.pixelInset.width, botLeft.pixelInset.height);
		
		topLeft.pixelInset = new Rect(screenRect.xMin, topLeft.pixelInset.y, topLeft.pixelInset.width, topLeft.pixelInset.height);
		topLeft.pixelInset = new Rect(topLeft.pixelInset.x, screenRect.yMax, topLeft.pixelInset.width, topLeft.pixelInset.height);

		// Moving the bubble to zero only after the first character appears keeps an empty frame
		// from flashing at its default spot.
		if (transform.position != Vector3.zero && text.text.Length > 0)
			transform.position = Vector3.zero;
			
		// Every inset is rounded up to whole pixels so the pieces of the frame line up without
		// gaps or blur.
		foreach (GUITexture guiTexture in guiTextures) {
			guiTexture.pixelInset = new Rect(Mathf.Ceil(guiTexture.pixelInset.x), guiTexture.pixelInset.y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
            guiTexture.pixelInset = new Rect(guiTexture.pixelInset.x, Mathf.Ceil(guiTexture.pixelInset.y), guiTexture.pixelInset.width, guiTexture.pixelInset.height);
		}
		
		text.pixelOffset = new Vector2(Mathf.Ceil(text.pixelOffset.x), text.pixelOffset.y);
		text.pixelOffset = new Vector2(text.pixelOffset.x, Mathf.Ceil(text.pixelOffset.y));

		// The tail hangs 16 pixels below the box, at the spawn point's screen x.
		tail.pixelInset = new Rect(spawnScreenPoint.x, white.pixelInset.y - 16, tail.pixelInset.width, tail.pixelInset.height);
	}
	
	public virtual void Update() 
	{
		// The tail's enabled flag stands for the whole set, so the textures are toggled only when
		// their state changes, and layout is skipped while the massive GUI is open.
		if (hero.ui.massiveGui.gameObject.activeSelf) {
			if (tail.enabled)
			{
				foreach (GUITexture guiTexture in guiTextures) {
					guiTexture.enabled = false;
				}
			}
			return;
		}
		
		UpdatePositions();
		
		if (!tail.enabled)
		{
			foreach (GUITexture guiTexture in guiTextures) {
				guiTexture.enabled = true;
			}
		}
	}
}
