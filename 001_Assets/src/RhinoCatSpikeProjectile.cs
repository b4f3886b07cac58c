/*
 * Drives a spinning spike fired by the rhino-cat boss. Init rolls random speeds and places a lead
 * point. Update then steers the spike at the hero through that lead point, and the trigger handler
 * settles a hit as either a shield block or damage. Every hit path destroys the object, and
 * destruction plays the impact sound. Init must run before Update, because Update reads the hero
 * and speeds that Init sets.
 */
using System;
using UnityEngine;

[Serializable]
public class RhinoCatSpikeProjectile : MonoBehaviour
{
	public SpriteRenderer sprite;

	public Hero hero;

	public RhinoCatSpikeProjectileMode mode;

	public int damage;

	public GameObject carrot;

	public float carrotSpeed;

	public float carrotSpeedIncrease;
	
	public float spikeSpeed;

	public bool hasHitSomething;

	public float rotationSpeed;
	
	public AudioClip hitSoundClip;

	public virtual void Init(int bossBaseDamage, Hero newHero)
	{
		// The lead point (carrot) starts 2 to 4 units above the spike and up to 1.5 units to
		// either side.
		float x = UnityEngine.Random.Range(-1.5f, 1.5f);
		float y = UnityEngine.Random.Range(2f, 4f);
		carrot.transform.position = transform.position + new Vector3(x, y, 0f);
		// Damage is a fifth of the boss's base damage, rounded, with a floor of 1. A base of 12
		// gives 2.4, which rounds to 2. A base of 2 gives 0.4, which rounds to 0 and is raised to
		// 1.
		damage = Mathf.Max(1, Mathf.RoundToInt((float)bossBaseDamage * 0.2f));
		hero = newHero;
		spikeSpeed = UnityEngine.Random.Range(6.5f, 7f);
		// The lead starts at the spike's speed and only speeds up, so it pulls ahead and the spike
		// trails it along a curve.
		carrotSpeed = spikeSpeed;
		carrotSpeedIncrease = UnityEngine.Random.Range(0.25f, 0.75f);
		rotationSpeed = UnityEngine.Random.Range(1000f, 1500f);
		int num = 1;
		switch (num)
		{
		case 1:
			mode = RhinoCatSpikeProjectileMode.DirectHoming;
			break;
		case 2:
			mode = RhinoCatSpikeProjectileMode.RotateHoming;
			break;
		case 3:
			mode = RhinoCatSpikeProjectileMode.HardAngle;
			break;
		}
	}

	public virtual void Update()
	{
		RhinoCatSpikeProjectileMode rhinoCatSpikeProjectileMode = mode;
		if (rhinoCatSpikeProjectileMode == RhinoCatSpikeProjectileMode.DirectHoming)
		{
			// The lead moves first, and then the spike steps toward the lead's new position.
			// Scaling by deltaTime makes both speeds units per second.
			carrot.transform.position = Vector3.MoveTowards(carrot.transform.position, hero.transform.position, carrotSpeed * Time.deltaTime);
			transform.position = Vector3.MoveTowards(transform.position, carrot.transform.position, spikeSpeed * Time.deltaTime);
			// Lead speed grows by 0.25 to 0.75 units per second, each second.
			carrotSpeed += carrotSpeedIncrease * Time.deltaTime;
			sprite.transform.Rotate(0f, 0f, rotationSpeed * Time.deltaTime);
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D coll)
	{
		// This flag stops a second overlap from dealing damage again before the destroy takes
		// effect.
		if (!hasHitSomething)
		{
			Vector3 vector = default(Vector3);
			string tag = coll.gameObject.tag;
			if (tag == "Hero")
			{
				hasHitSomething = true;
				// If the hero can block at the spike's position, the hit counts as a block and
				// deals no damage.
				if (hero.CanBlockExplosion(transform.position))
				{
					HitShield();
				}
				else
				{
					// If the hero cannot take damage, the spike is still destroyed and deals
					// nothing.
					if (hero.CanTakeDamage())
					{
						// The text and log show the value the hero returns, which can differ from
						// the requested damage.
						int num = hero.DealDamage(damage, ElementType.Physical);
						hero.ui.prefabMaster.CreateBloodSplat(transform.position);
						hero.ui.EmitBloodSplashAtPosition(transform.position);
						// Falls back to the spike's position when the hero has no floating-text
						// spawn point.
						vector = ((!hero.floatingTextSpawnPoint) ? transform.position : hero.floatingTextSpawnPoint.transform.position);
						FloatingText.CreateFloatingText(vector, FloatingText.FormatDamageForText(num), Color.white, FloatingText.HeroTookDamageFontSize, hero);
						hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + RhinoCatBoss.fontColor + ">Mr Bigguns' Pointy Spike</color> thwacked you for " + num + " damage."), hero.ui.combatLog.mrBiggunsTexture, null, null);
					}
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			else if (tag == "Shield")
			{
				hasHitSomething = true;
				HitShield();
			}
		}
	}

	public virtual void HitShield()
	{
		// This is reached both from a direct Shield collision and from the hero's own block check.
		hero.shield.HitShield(transform.position);
		hero.stats.shieldBlocks++;
		FloatingText.CreateFloatingText(transform.position, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
		hero.ui.combatLog.AddEntryWithTextures("Your <color=" + Shield.fontColor + ">Shield</color> blocked <color=" + RhinoCatBoss.fontColor + ">Mr Bigguns' Pointy Spike</color>.", hero.ui.combatLog.shieldTexture, null, null);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnDestroy()
	{
		// Volume is the sfx level times 0.1. This runs whenever the spike is destroyed, so each
		// hit or block ends with the impact sound.
		AudioSource.PlayClipAtPoint(hitSoundClip, transform.position, hero.ui.vm.sfxLevel * 0.1f);
	}
}
