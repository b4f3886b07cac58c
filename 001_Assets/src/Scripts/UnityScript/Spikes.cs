/*
 * Hurts heroes and monsters that touch the spikes, no more than once per cooldown of 0.75 *
 * attackSpeed seconds per target, tracked by each target's timeLastHitBySpikes. A hero hit logs
 * the damage the hero actually took, shows blood and floating text. A monster hit also pushes the
 * monster up and to one side according to the spikes' facing.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Spikes : MonoBehaviour
{
    [System.NonSerialized]
	public static string fontColor = "#ffffff";
	public int damage;
	public Hero hero;
	public bool facingEast;
	public bool facingWest;
	public float attackSpeed;
	public bool attackSpeedHasBeenSet = false;
	
	public virtual void Start()
	{
		attackSpeed = 1;
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		ApplyDamage(coll);
	}
	
	/// <summary>
	/// Stay contacts call ApplyDamage every physics step; only the cooldown check keeps standing on
	/// spikes from hurting every frame.
	/// </summary>
	public virtual void OnCollisionStay2D(Collision2D coll)
	{
		ApplyDamage(coll);	
	}
	
	public virtual void ApplyDamage(Collision2D coll)
	{
		Vector3 worldPoint = default(Vector3);
		
		switch (coll.gameObject.tag)
		{
			case "Hero":
				hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
				// While attackSpeedHasBeenSet is false, attackSpeed is recomputed on every hero
				// contact; 0.5 halves the cooldown from 0.75 to 0.375 seconds.
				if (!attackSpeedHasBeenSet)
					attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1;

				// The timestamp lives on the hero, so separate spike objects share one cooldown
				// for that hero.
				if (hero.CanTakeDamage() && Time.time >= hero.timeLastHitBySpikes + 0.75f * attackSpeed)
				{
					hero.timeLastHitBySpikes = Time.time;
					// The log and floating text use DealDamage's return value, so they show the
					// damage after the hero's own adjustments, not the raw damage field.
					int totalDamage = hero.DealDamage(damage, ElementType.Physical);
					hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + fontColor + ">Spike Trap</color> punctured you for " + totalDamage + " damage."), hero.ui.combatLog.spikesTexture, null, null);
					hero.ui.EmitBloodSplashAtPosition((Vector3)coll.contacts[0].point);
					hero.ui.prefabMaster.CreateBloodSplat((Vector3)coll.contacts[0].point);
					if (hero.floatingTextSpawnPoint)
						worldPoint = hero.floatingTextSpawnPoint.transform.position;
					else
						worldPoint = (Vector3)coll.contacts[0].point;
					
			        FloatingText.CreateFloatingText(worldPoint, FloatingText.FormatDamageForText(totalDamage), Color.white, FloatingText.HeroTookDamageFontSize, hero);
				}
				break;
				
			case "Monster":
				Monster monster = (Monster)coll.gameObject.GetComponent(typeof(Monster));
				// Monsters use whatever attackSpeed was last set, 1 from Start until a hero
				// touches these spikes, and are only hurt while their sprite is visible.
				if (Time.time >= monster.timeLastHitBySpikes + 0.75f * attackSpeed && monster.spriteRenderer.isVisible)
				{
					// The push is 100 to 150 units upward and the same range sideways, to the east
					// or west; with neither flag set the monster is not pushed.
					if (facingEast)
						monster.rigidbody2D.AddForce(new Vector2(Random.Range(100f, 150f), Random.Range(100f, 150f)));
					else if (facingWest)
						monster.rigidbody2D.AddForce(new Vector2(-Random.Range(100f, 150f), Random.Range(100f, 150f)));

					monster.timeLastHitBySpikes = Time.time;
					string monsterName = CombatLog.FormatStringWithColorTag(((Object) monster.gameObject).name);
					monster.hero.ui.combatLog.AddEntry("<color=" + fontColor + ">Spike Trap</color> punctured " + monsterName + " for " + damage + " damage.");
					monster.DealDamage(damage, DamageImpactType.Melee, gameObject, false, null);
					if (monster.floatingTextSpawnPoint)
						worldPoint = monster.floatingTextSpawnPoint.transform.position;
					else
						worldPoint = (Vector3)coll.contacts[0].point;
					
			        FloatingText.CreateFloatingText(worldPoint, FloatingText.FormatDamageForText(damage), Color.white, FloatingText.DamageDealtFontSize, monster.hero);
				}
				break;
		}
	}
}
