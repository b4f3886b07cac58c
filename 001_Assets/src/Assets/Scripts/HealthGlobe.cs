using UnityEngine;
using System;

// The health globe slain enemies (and bosses at half health) drop: touching it heals the hero a third of their max health.
[Serializable]
public class HealthGlobe : MonoBehaviour
{
	[NonSerialized]
	public static string fontColor = "#ff6262";

	public bool hasBeenPickedUp;

	public virtual void OnEnable()
	{
		hasBeenPickedUp = false;
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Hero" && !hasBeenPickedUp)
		{
			Hero hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
			if (hero.isAlive)
			{
				hasBeenPickedUp = true;
				hero.ui.vm.PlaySoundEffect(hero.healthGlobePickupSound);
				hero.healthGlobeHealingParticles.Emit(30);
				Heart.Heal(hero, Mathf.CeilToInt(hero.maxHealth * 0.333f), "You picked up a <color=" + fontColor + ">Health Globe</color>");
				((PooledObject)GetComponent(typeof(PooledObject))).AddToPool();
			}
		}
	}
}
