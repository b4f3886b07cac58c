/*
 * Moves a rocket each frame toward the carrot object at 16 units per second until it hits
 * something other than a Hero, another rocket or a Shield, then explodes once. The explosion
 * spawns the explosion prefab, hides and disables this rocket, and pushes and damages nearby
 * bodies within a radius of 2. It adds direct damage when the collider is a BossBody, or a Boss
 * that carries RhinoCatBoss. hasExploded guards each path so the explosion runs only once, and the
 * rocket and explosion are destroyed 1.2 seconds later. A rocket that has not exploded and is
 * still invisible half a second after leaving view is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class RocketLauncherRocket : MonoBehaviour
{
	public GameObject carrot;
	public ParticleSystem flame;
	public GameObject explosionPrefab;
	public GameObject explosion;
	/// <summary>
	/// Set only by Explode. Once it is true, movement stops and the off-screen check no longer
	/// destroys the rocket, which leaves removal to DestroyRocketAndExplosion.
	/// </summary>
	public bool hasExploded;
	public RocketLauncher rocketLauncher;
	public virtual void Awake()
	{
		hasExploded = false;
	}
	
	public virtual void Update()
	{
		if (!hasExploded)
		{
			transform.position = Vector3.MoveTowards(transform.position, carrot.transform.position, 16 * Time.deltaTime);
		}
	}
	
	public virtual void OnBecameInvisible()
	{
		if (!hasExploded)
		{
			// The delay keeps a rocket alive if it leaves view only briefly and becomes visible
			// again.
			Invoke("DestroyIfStillNotVisible", 0.5f);
		}
	}
	
	public virtual void DestroyIfStillNotVisible()
	{
		if (!hasExploded)
		{
			if (!((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).isVisible)
			{
				Destroy(gameObject);
			}
		}
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag != "Hero")
		{
			if (coll.gameObject.tag != "RocketLauncherRocket")
			{
				if (coll.gameObject.tag != "Shield")
				{
					Explode(coll);
				}
			}
		}
	}
	
	public virtual void Explode(Collision2D coll)
	{
		Vector3 hitPosition = default(Vector3);
		if (!hasExploded)
		{
			Hero hero;
			hero = rocketLauncher.hero;
			hasExploded = true;
			explosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
			((RocketLauncherExplosion)explosion.GetComponent(typeof(RocketLauncherExplosion))).Init(hero);
			Destroy(flame.gameObject);
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = false;
			((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = false;
			((RocketLauncherRocket)GetComponent(typeof(RocketLauncherRocket))).enabled = false;
			hero.ui.prefabMaster.CreateScorchMark(transform.position);
			int rawDamage;
			rawDamage = hero.baseDamage + rocketLauncher.baseDamage + hero.passives.gear_rocketLauncherDamage + hero.passives.gear_baseDamage + hero.passives.gear_explosionDamage;
			int damage;
			damage = hero.GetAdjustedDamage(rawDamage);
			bool armorPierce;
			// Armor pierce is inferred only when the adjusted damage is exactly double the raw
			// value. For example, a raw 10 that becomes 20 pierces, but a raw 10 that becomes 15
			// does not.
			armorPierce = damage == rawDamage * 2;
			Collider2D[] closeColliders;
			closeColliders = Physics2D.OverlapCircleAll(transform.position, 2, 4334336);
			PrefabMaster.PushRigidbodiesFromExplosion(closeColliders, this.gameObject, damage, hero, armorPierce);
			if (coll != null && coll.gameObject.tag == "BossBody")
			{
				hitPosition = (transform.position + coll.gameObject.transform.position) / 2;
				BossBody bossBody;
				bossBody = (BossBody)coll.gameObject.GetComponent(typeof(BossBody));
				hero.stats.damageDealt = hero.stats.damageDealt + damage;
				bossBody.DealDamageAndStuff(damage, hitPosition, true, armorPierce);
				hero.passives.GiveHealthOnHit();
				hero.ui.combatLog.AddEntry("Your Rocket Launcher pummeled " + bossBody.boss.gameObject.name + " for " + damage + " damage.");
			}
			else
			{
				if (coll != null && coll.gameObject.tag == "Boss" && (bool)(RhinoCatBoss)coll.gameObject.GetComponent(typeof(RhinoCatBoss)))
				{
					RhinoCatBoss rhinoCatBoss;
					rhinoCatBoss = (RhinoCatBoss)coll.gameObject.GetComponent(typeof(RhinoCatBoss));
					hero.stats.damageDealt = hero.stats.damageDealt + damage;
					((RhinoCatBossBody)rhinoCatBoss.body.GetComponent(typeof(RhinoCatBossBody))).DealDamageAndStuff(damage, hitPosition, true, armorPierce);
					hero.passives.GiveHealthOnHit();
					hero.ui.combatLog.AddEntry("Your Rocket Launcher pummeled Mr Bigguns for " + damage + " damage.");
				}
			}
			// The explosion is stored in a field so this delayed call can destroy it together with
			// the rocket.
			Invoke("DestroyRocketAndExplosion", 1.2f);
		}
	}
	
	public virtual void DestroyRocketAndExplosion()
	{
		Destroy(explosion.gameObject);
		Destroy(gameObject);
	}
}
