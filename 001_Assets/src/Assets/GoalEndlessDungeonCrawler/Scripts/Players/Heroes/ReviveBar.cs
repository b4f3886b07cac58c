/*
 * Each LateUpdate keeps a revive progress bar over the hero being revived. The background is
 * centred on the screen point of that hero's box collider centre, with its bottom edge 30 pixels
 * below it. The gradient sits one pixel inside the background and widens from 0 to 82 pixels as
 * the revive timer advances.
 */
using System;
using UnityEngine;

[Serializable]
public class ReviveBar : MonoBehaviour
{
	public RevivingAHero revivingAHero;
	public GUITexture background;
	public GUITexture gradient;



	
	public virtual void LateUpdate ()
	{
		// GUITexture pixel insets are offsets from the object's position, so zeroing the position
		// keeps the insets in plain screen pixels.
		transform.position = Vector3.zero;
		Vector3 screenPosition = Camera.main.WorldToScreenPoint (revivingAHero.heroBeingRevived.transform.TransformPoint (((BoxCollider2D)revivingAHero.heroBeingRevived.GetComponent (typeof(BoxCollider2D))).center));
		float xPosition = screenPosition.x - (background.pixelInset.width * 0.5f);
		Rect tempPixelInset = background.pixelInset;
		tempPixelInset.x = xPosition;
		background.pixelInset = tempPixelInset;
		float yPosition = screenPosition.y - 30;
		tempPixelInset = background.pixelInset;
		tempPixelInset.y = yPosition;
		background.pixelInset = tempPixelInset;
		
		xPosition = background.pixelInset.x + 1;
		tempPixelInset = gradient.pixelInset;
		tempPixelInset.x = xPosition;
		gradient.pixelInset = tempPixelInset;

		
		yPosition = background.pixelInset.y + 1;
		tempPixelInset = gradient.pixelInset;
		tempPixelInset.y = yPosition;
		gradient.pixelInset = tempPixelInset;
		int maxWidth = 82;
		// For example, a timer at 50% gives a 41 pixel fill.
		float newWidth = Mathf.Lerp (0, maxWidth, revivingAHero.ssh.GetPercentage ());
		tempPixelInset = gradient.pixelInset;
		tempPixelInset.width = newWidth;
		gradient.pixelInset = tempPixelInset;
	}

	
	public virtual void Main ()
	{
	}
}
