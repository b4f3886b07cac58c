using UnityEngine;
using System;

// The heart slain enemies drop: touching it heals the hero a tenth of their max health. A super heart
// (Lady Tallowmere's) heals every hero to full.
[Serializable]
public class Heart : MonoBehaviour
{
	[NonSerialized]
	public static string fontColor = "#e8413f";
	[NonSerialized]
	public static string healingFontColor = "#24ec2e";	// FloatingText.HeartColor

	public bool isSuperHeart;
	public CircleCollider2D physicalCircleCollider;	// Lets it land on the floor; off for a super heart.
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
				if (isSuperHeart)
				{
					foreach (Hero h in hero.ui.gameInfo.heroes)
					{
						if (h.isAlive)
						{
							Heal(h, h.maxHealth - h.health, "You were healed by <color=" + fontColor + ">Lady Tallowmere</color>");
						}
					}
				}
				else
				{
					Heal(hero, Mathf.CeilToInt(hero.maxHealth * 0.1f), "You picked up a <color=" + fontColor + ">Heart</color>");
				}
				((PooledObject)GetComponent(typeof(PooledObject))).AddToPool();
			}
		}
	}

	// Heals up to max health, shows "+N Health" and logs "<what> and recovered N health."; returns N.
	public static int Heal(Hero hero, int amount, string what)
	{
		amount = Mathf.Min(amount, hero.maxHealth - hero.health);
		if (amount > 0)
		{
			hero.health += amount;
			hero.stats.healthRecovered += amount;
			hero.heartSparkles.Emit(20);
			hero.heartGradient.gameObject.SetActive(false);
			hero.heartGradient.gameObject.SetActive(true);
			FloatingText.CreateFloatingText(hero.transform.position, "+" + amount + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize, hero);
			hero.ui.combatLog.AddEntryWithTextures(what + " and recovered <color=" + healingFontColor + ">" + amount + " health</color>.", hero.ui.combatLog.heartTexture, hero.ui.combatLog.plusTexture, hero.ui.combatLog.heartTexture);
			hero.ui.vm.PlaySoundEffect(hero.healthOnKillSound);
		}
		return amount;
	}
}
