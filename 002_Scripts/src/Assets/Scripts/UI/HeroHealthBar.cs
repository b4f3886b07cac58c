/*
 * Lays out the health bar in pixels. Resize makes it a quarter of the screen wide and 16 pixels
 * high, 10 pixels in from the left, then copies that rect to the background at full width.
 */
using UnityEngine;

[System.Serializable]
public class HeroHealthBar : MonoBehaviour {
	
	public float maxPixelWidth;
	
	public Color green;
	public Color red;
	
	public GUITexture background;
	
	public virtual void Start()	{
		Resize();
	}
	
	public virtual void Resize()	{
		// On a 1280-pixel-wide screen the bar is 320 pixels wide.
		float newWidthInPixels = Screen.width / 4f;
		Rect temp = guiTexture.pixelInset;
		temp.width = newWidthInPixels;
		guiTexture.pixelInset = temp;
		
		maxPixelWidth = guiTexture.pixelInset.width;
		
		int pixelLeftOffset = 10;
		temp = guiTexture.pixelInset;
		temp.x = pixelLeftOffset;
		guiTexture.pixelInset = temp;
			
		int pixelHeightOffset = 16;
		temp = guiTexture.pixelInset;
		temp.height = pixelHeightOffset;
		guiTexture.pixelInset = temp;
		
		// With x at 10 and height at 16, y is -26, so the bar's top edge sits 10 pixels below the
		// anchor, matching the left margin.
		float pixelTopOffset = -guiTexture.pixelInset.height + -guiTexture.pixelInset.x;
		temp = guiTexture.pixelInset;
		temp.y = pixelTopOffset;
		guiTexture.pixelInset = temp;
		
		background.pixelInset = guiTexture.pixelInset;
		temp = background.pixelInset;
		temp.width = maxPixelWidth;
		background.pixelInset = temp;
	}
}
