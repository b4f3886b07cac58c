/*
 * Applies flame damage when a collider enters the flamethrower's trigger. Damage comes from hero,
 * weapon and gear values after GetAdjustedDamage. A Monster that can take fire damage is hit and
 * then gets a new CreatureOnFire burn or has its existing one told to InvokeFlameOff. A BossBody
 * is handled only if it already has an onFire burn, which is then re-armed with the new damage.
 */
using UnityEngine;

public class FlamethrowerTriggerCollider : MonoBehaviour {

	public Hero hero;
	public Flamethrower flamethrower;
	
	public virtual void OnTriggerEnter2D (Collider2D coll) {
		
		// The hero falls back to the flamethrower's, and nothing happens without one.
		if(!hero) hero = flamethrower.hero;
		if(hero) {
		
		int realDamage = hero.baseDamage + flamethrower.baseDamage + hero.passives.gear_flamethrowerDamage + hero.passives.gear_baseDamage;
		int newDamage = hero.GetAdjustedDamage(realDamage);
		// Vulnerability is inferred when adjustment exactly doubled the damage, e.g. 15 becomes
		// 30; it also enlarges the floating text.
		bool heroSeesMonsterVulnerable = (newDamage == realDamage * 2 ? true : false);
		
		string collTag = coll.gameObject.tag;
		if(collTag == "Monster") {
			Monster monster = (Monster) coll.gameObject.GetComponent(typeof(Monster));
			if(monster.CanTakeFireDamage() == true) {
				monster.timeLastHitByFire = Time.time;
				hero.stats.damageDealt += newDamage;
				monster.DealDamage(newDamage, DamageImpactType.Ranged, this.gameObject, heroSeesMonsterVulnerable, hero);
				hero.passives.GiveHealthOnHit();
				Vector3 ftPos = !(bool)monster.floatingTextSpawnPoint ? monster.transform.position : monster.floatingTextSpawnPoint.transform.position;
				FloatingText.CreateFloatingText(ftPos, FloatingText.FormatDamageForText(newDamage), Color.white, (int)(!heroSeesMonsterVulnerable ? FloatingText.DamageDealtFontSize : FloatingText.DamageDealtFontSize * 1.25f), hero);
				if(monster.onFire) {
					monster.onFire.InvokeFlameOff();
				}else {
					// A new burn is created at the sprite renderer's origin with this hit's
					// damage, linked both ways with the monster and then ignited.
					CreatureOnFire createdOnFire = (CreatureOnFire) ((GameObject)Object.Instantiate(hero.ui.prefabMaster.creatureOnFire)).GetComponent(typeof(CreatureOnFire));
					createdOnFire.damage = newDamage;
					createdOnFire.transform.parent = monster.spriteRenderer.transform;
					createdOnFire.transform.localPosition = Vector3.zero;
					monster.onFire = createdOnFire;
					createdOnFire.creature = monster;
					createdOnFire.FlameOn(hero);
				}
			}
		}else if(collTag == "BossBody") {
			BossBody bossBody = (BossBody) coll.gameObject.GetComponent(typeof(BossBody));
			if(bossBody.onFire) {
				if(bossBody.boss.CanTakeFireDamage() == true) {
					bossBody.boss.timeLastHitByFire = Time.time;
					// The boss hit position is the midpoint between this trigger and the body
					// part.
					Vector3 hitPos = (this.transform.position + coll.gameObject.transform.position) / 2;
					hero.stats.damageDealt += newDamage;
					bossBody.DealDamageAndStuff(newDamage, hitPos, true, heroSeesMonsterVulnerable);
					hero.passives.GiveHealthOnHit();
				}
				// The burn's damage is updated and re-ignited even when the boss cannot currently
				// take fire damage.
				bossBody.onFire.damage = newDamage;
				bossBody.onFire.FlameOn(hero);
			}
		}
		}
	}
}
