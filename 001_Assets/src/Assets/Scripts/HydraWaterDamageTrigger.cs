/*
 * Damages the hero or a monster touching the hydra's water trigger, both on entry and on every
 * physics step while it stays inside. A per-target timestamp limits hits to one every 0.8 s. Each
 * hit spawns a vomit explosion added to the current level; hero hits also start the dripping
 * effect and write to the combat log.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[System.Serializable]
public class HydraWaterDamageTrigger : MonoBehaviour
{
	public GameObject explosionPrefab;
	public int damage;
	public Hero hero;

	public virtual void OnTriggerEnter2D(Collider2D coll) => ApplyDamage(coll);

	public virtual void OnTriggerStay2D(Collider2D coll) => ApplyDamage(coll);

	public virtual void ApplyDamage(Collider2D coll)
	{
		GameObject explosion = null;
		string tag = ((Component)coll).gameObject.tag;
		if(tag == "Hero")
		{
			hero = (Hero)((Component)coll).gameObject.GetComponent(typeof(Hero));
			// Example: after a hit at t=10.0, a stay callback at 10.5 gives 0.5 < 0.8 and is
			// skipped, while one at 10.8 passes and hits again. The time is stored on the target,
			// so each hero or monster has its own cooldown.
			if(hero.isAlive && !(Time.time - hero.timeLastHitByHydraWater < 0.8f))
			{
				int damageTaken = hero.DealDamage(damage, ElementType.Acid);
				FloatingText.CreateFloatingText(((Component)hero).transform.position, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hero);
				hero.drippingHydraVomit.StartDripping();
				hero.timeLastHitByHydraWater = Time.time;
				explosion = (GameObject)Object.Instantiate((Object)explosionPrefab, ((Component)coll).transform.position, Quaternion.identity);
				hero.levelCreator.AddToCurrentLevel(explosion);
				((HydraVomitExplosion)explosion.GetComponent(typeof(HydraVomitExplosion))).Init(hero);
				hero.ui.combatLog.AddEntry(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("The <color=", Hydra.fontColor), ">Hydra's Cesspool</color> corroded you for "), damageTaken), " damage."));
			}
		}
		else
		{
			if(tag == "Monster")
			{
				Monster monster = (Monster)((Component)coll).gameObject.GetComponent(typeof(Monster));
				if(monster.isAlive && !(Time.time - monster.timeLastHitByHydraWater < 0.8f))
				{
					monster.DealDamage(damage, DamageImpactType.Explosion, ((Component)this).gameObject, false, null);
					// The hero field is only set by a hero hit, so a monster hit may need to fetch
					// it here; it is used for the floating text and the current level.
					if(!(Object)hero)
					{
						hero = Hero.GetHero();
					}
					FloatingText.CreateFloatingText(((Component)monster).transform.position, FloatingText.FormatDamageForText(damage), Color.white, FloatingText.DamageDealtFontSize, hero);
					monster.timeLastHitByHydraWater = Time.time;
					explosion = (GameObject)Object.Instantiate((Object)explosionPrefab, ((Component)coll).transform.position, Quaternion.identity);
					hero.levelCreator.AddToCurrentLevel(explosion);
					((HydraVomitExplosion)explosion.GetComponent(typeof(HydraVomitExplosion))).Init(hero);
				}
			}
		}
	}
}
