using UnityEngine;
using System;
using System.Collections.Generic;

// Tints sprites for a moment when their owner is hit, then gives them back their own colours.
[Serializable]
public class SpriteHitFlasher : MonoBehaviour
{
	public List<SpriteRenderer> sprites = new List<SpriteRenderer>();
	public List<Color> origColors = new List<Color>();
	public Color flashColor = new Color(1, 0, 0, 1);
	public float flashDuration = 0.1f;

	public virtual void Start()
	{
		SetOrigColors();
	}

	// Remembers the sprites' current colours as the ones to return to (called again when they are recoloured).
	public virtual void SetOrigColors()
	{
		origColors.Clear();
		foreach (SpriteRenderer sprite in sprites)
		{
			origColors.Add(sprite.color);
		}
	}

	public virtual void FlashSprites()
	{
		foreach (SpriteRenderer sprite in sprites)
		{
			sprite.color = flashColor;
		}
		CancelInvoke("RestoreColors");
		Invoke("RestoreColors", flashDuration);
	}

	public virtual void RestoreColors()
	{
		for (int i = 0; i < sprites.Count; i++)
		{
			sprites[i].color = origColors[i];
		}
	}
}
