/*
 * Draws a hover highlight behind an option's label. Start places the box under the text and makes
 * it invisible, and Update shows it only while the mouse is over it.
 */
using UnityEngine;

[System.Serializable]
public class IWM_OptionBox : MonoBehaviour {

	public IWM_Option option;
	public GUITexture texture;
	
	public virtual void Start()	{
		//offset the textbox
		float newPixelOffset = option.text.pixelOffset.y - 15;
		Rect temp = texture.pixelInset;
		temp.y = newPixelOffset;
		texture.pixelInset = temp;
		
		//start at 0 alpha for the mouse hover effect
		byte newTextureAlpha = 0;
		Color newTextColor = texture.color;
		newTextColor.a = newTextureAlpha;
		texture.color = newTextColor;
	}
	
	public virtual void Update()	{
		if(texture.HitTest(Input.mousePosition))	{		
			// The byte values 1 and 0 become full and zero alpha.
			byte newAlpha = 1;
			Color newColor = texture.color;
			newColor.a = newAlpha;
			texture.color = newColor;
			
			if(Input.GetMouseButtonDown(0))	{
				switch(option.action)	{
				case IWM_Action.AdvanceToColumn:
				case IWM_Action.GoBack:
				case IWM_Action.ExitGame:
					break;
				}
			}
			
		}else	{
			
			byte newAlpha = 0;
			Color newColor = texture.color;
			newColor.a = newAlpha;
			texture.color = newColor;		
		}
	}
}
