/*
 * Shows a full-screen GUI texture at 0.2 alpha when Enable is called. Update then lowers the alpha
 * by 0.2 per second and deactivates the object once it reaches zero.
 */
using UnityEngine;
using System;

[Serializable]
public class BloodOverlay : MonoBehaviour {
	
	public virtual void Enable () {
		float f = 0.2f;
		Color col = guiTexture.color;
		col.a = f;
		guiTexture.color = col;
		int i1 = Screen.height;
		Rect rect = guiTexture.pixelInset;
		rect.height = i1;
		guiTexture.pixelInset = rect;
		int i2 = Screen.width;
		Rect rect1 = guiTexture.pixelInset;
		rect1.width = i2;
		guiTexture.pixelInset = rect1;
		gameObject.SetActive(true);
	}

	public virtual void Update () {
		// With a 0.2 start and a 0.2-per-second fall, the overlay is gone after about one second.
		float f1 = guiTexture.color.a - 0.2f * Time.deltaTime;
		Color col = guiTexture.color;
		col.a = f1;
		guiTexture.color = col;
		if(guiTexture.color.a <= 0) gameObject.SetActive(false);
	}
}
