/*
 * Tints the hero's multiplayer glow in the player's colour and keeps it upright. SetColor picks
 * one of eight colours from the player colour enum. LateUpdate runs after the other updates and
 * resets the world rotation, so the glow does not turn with the hero.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroMultiplayerGlow : MonoBehaviour
{
	public SpriteRenderer sr;

	public Color green;

	public Color red;

	public Color blue;

	public Color turquoise;

	public Color pink;

	public Color purple;

	public Color orange;

	public Color yellow;

	/// <summary>
	/// A value other than the eight listed leaves the current colour unchanged.
	/// </summary>
	public virtual void SetColor(PlayerColor pc)
	{
		PlayerColor playerColor = pc;
		if (playerColor == PlayerColor.Green)
		{
			sr.color = green;
		}
		else if (playerColor == PlayerColor.Red)
		{
			sr.color = red;
		}
		else if (playerColor == PlayerColor.Blue)
		{
			sr.color = blue;
		}
		else if (playerColor == PlayerColor.Turquoise)
		{
			sr.color = turquoise;
		}
		else if (playerColor == PlayerColor.Pink)
		{
			sr.color = pink;
		}
		else if (playerColor == PlayerColor.Purple)
		{
			sr.color = purple;
		}
		else if (playerColor == PlayerColor.Orange)
		{
			sr.color = orange;
		}
		else if (playerColor == PlayerColor.Yellow)
		{
			sr.color = yellow;
		}
	}

	public virtual void LateUpdate()
	{
		transform.rotation = Quaternion.identity;
	}

	public virtual void Main()
	{
	}
}
