/*
 * Each frame, flips the monster towards its current hero through ObjectIsFlipping. A flip method
 * is called only when no flip in that direction is already enabled.
 */
using UnityEngine;
using System;

// Turns the monster towards the hero it is after (monster.hero) while enabled.
[Serializable]
public class MonsterAlwaysFacesHero : MonoBehaviour
{
	public Monster monster;

	public virtual void Update()
	{
		if (!monster)
		{
			monster = (Monster)GetComponent(typeof(Monster));
		}
		if (monster.hero && monster.isAlive)
		{
			ObjectIsFlipping flip = (ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping));
			if (monster.hero.transform.position.x < transform.position.x)
			{
				if (!flip.enabled || flip.flippingToPositive)
				{
					flip.FlipToNegative();
				}
			}
			else if (!flip.enabled || !flip.flippingToPositive)
			{
				flip.FlipToPositive();
			}
		}
	}
}
