/*
 * Turns on a monster's glow and eye sprites and registers the monster with the current level
 * through the hero's level creator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EliteMonster : MonoBehaviour
{
	public SpriteRenderer glow;
	public List<SpriteRenderer> eyes;
	public EliteMonster()
	{
		eyes = new List<SpriteRenderer>();
	}

	public virtual void Init(Hero hero)
	{
		glow.gameObject.SetActive(true);
		foreach (SpriteRenderer eye in eyes)
		{
			eye.gameObject.SetActive(true);
		}
		hero.levelCreator.AddToCurrentLevel(gameObject);
	}
}
