/*
 * Resizes a background box to fit the attached text and sets a button icon to match the hero's
 * gamepad interact button.
 */
using UnityEngine;

[System.Serializable]
public class InteractionText : MonoBehaviour
{
	public GUITexture background;
	public GUIText controllerButton;
	public GUITexture borderTop;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture borderRight;
	public UnityEngine.UI.Text canvasText;

	public virtual void UpdateBackgroundWidth()
	{
		// Adds 20 pixels of padding to the measured on-screen text width.
		float width = ((Component)this).guiText.GetScreenRect().width + 20f;
		Rect pixelInset = background.pixelInset;
		pixelInset.width = width;
		background.pixelInset = pixelInset;
	}

	public virtual void UpdateButtonMaterial(Hero hero) => controllerButton.material = HeroInput.GetButtonMaterialFromButtonName(hero.input.interact.gamepadButtonString, hero);
}
