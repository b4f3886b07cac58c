/*
 * Detects hits from the flail ball. Every frame it overlaps a circle the size of the ball's
 * collider against layers 13 and 20. Heroes and shields found there take damage or block, and each
 * one hit is knocked away from the ball. A hit hero is put in heroesRecentlyHit, which works
 * first-in first-out: each hit schedules RemoveHero 0.5 s later, and RemoveHero drops the oldest
 * entry, so one swing does not damage the same hero over and over. Start gives the glow a random
 * color.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class FlailKnightBall : MonoBehaviour {
	public FlailKnight flailKnight;
	/// <summary>
	/// Ordered oldest first, because RemoveHero always removes index 0.
	/// </summary>
	public List<Hero> heroesRecentlyHit;
	public SpriteRenderer glow;

	public AudioSource hitSound;
	public AudioSource wooshSound;

	public FlailKnightBall() {
		heroesRecentlyHit = new List<Hero>();
	}

	public virtual void Start() {
		// Assigns the values {1, random, 0} to red, green and blue in a random order without
		// repeats. Example: the list is [1, x, 0]; picking index 2 gives r = 0 and leaves [1, x];
		// picking index 0 gives g = 1; b then takes x. Alpha is left unchanged.
		var availableValues = new List<float>();
		availableValues.Add(1);
		availableValues.Add(Random.Range(0f, 1f));
		availableValues.Add(0);

		var randomIndex = UnityEngine.Random.Range(0, 3);
		var chosenValue = availableValues[randomIndex];

		var c = glow.color;
		c.r = chosenValue;
		glow.color = c;

		availableValues.RemoveAt(randomIndex);
		randomIndex = UnityEngine.Random.Range(0, 2);

		var anotherChosenValue = availableValues[randomIndex];

		c = glow.color;
		c.g = anotherChosenValue;
		glow.color = c;

		availableValues.RemoveAt(randomIndex);

		var lastChosenValue = availableValues[0];

		c = glow.color;
		c.b = lastChosenValue;
		glow.color = c;
	}

	public virtual void Update() {
		// The radius is the collider's world-space half-width, taken from bounds.extents.x.
		var monstersHit = Physics2D.OverlapCircleAll(
			transform.position,
			((CircleCollider2D)GetComponent(typeof(CircleCollider2D))).bounds.extents.x,
			(1 << 13) | (1 << 20)
		);

		foreach (Collider2D e in monstersHit) {
			var possibleHero = (Hero)e.gameObject.GetComponent(typeof(Hero));
			var possibleShield = (Shield)e.gameObject.GetComponent(typeof(Shield));

			var dtPosition = Vector3.zero;
			var midPoint = (transform.position + e.gameObject.transform.position) * 0.5f;

			if (possibleHero) {
				// A hero hit within the last 0.5 s is set to null here, so that collider gets no
				// damage and no knockback.
				if (heroesRecentlyHit.Contains(possibleHero)) possibleHero = null;
				else if (possibleHero.CanTakeDamage()) {
					// A successful block counts toward the hero's shieldBlocks and deals no
					// damage.
					if (possibleHero.CanBlockExplosion(transform.position)) {
						possibleHero.stats.shieldBlocks += 1;
						possibleHero.shield.HitShield(midPoint);

						FloatingText.CreateFloatingText(
							midPoint, "Blocked", Color.white, FloatingText.BlockedFontSize, possibleHero
						);
					}
					else {
						if (possibleHero.floatingTextSpawnPoint) dtPosition = possibleHero.floatingTextSpawnPoint.transform.position;
						else dtPosition = midPoint;

						// DealDamage returns the amount actually taken, and that amount is what
						// the floating text and the combat log show.
						var damageTaken = possibleHero.DealDamage(flailKnight.monster.baseDamage, ElementType.Physical);

						FloatingText.CreateFloatingText(
							dtPosition,
							FloatingText.FormatDamageForText(damageTaken),
							Color.white,
							FloatingText.HeroTookDamageFontSize,
							possibleHero
						);

						possibleHero.ui.prefabMaster.CreateBloodSplat(midPoint);
						possibleHero.ui.EmitBloodSplashAtPosition(midPoint);

						possibleHero.ui.combatLog.AddEntryWithTextures(
							CombatLog.WrapTextWithDamageReceivedColor(
								"<color=" + FlailKnight.fontColor + ">Flail Knight's Flail</color> smashed you for " + damageTaken + " damage."
							),
							possibleHero.ui.combatLog.flailKnightTexture,
							null,
							null
						);
					}
				}
			}
			else if (possibleShield) {
				// A shield collider is resolved to its owning hero for the knockback; this branch
				// checks neither CanTakeDamage nor the recent-hit list.
				possibleHero = possibleShield.hero;
				possibleShield.HitShield(midPoint);

				FloatingText.CreateFloatingText(
					midPoint, "Blocked", Color.white, FloatingText.BlockedFontSize, possibleHero
				);
			}

			if (possibleHero || possibleShield) {
				if (!possibleHero) possibleHero = possibleShield.hero;

				// Pushes the hero away from the ball: 150 to 200 rightward when the ball is to the
				// hero's left, otherwise 150 to 200 leftward, plus an upward push of 100 to 200.
				var handyHoriz = transform.position.x < possibleHero.transform.position.x ?
					Random.Range(150f, 200f) :
					Random.Range(-150f, -200f);

				possibleHero.rigidbody2D.AddForce(new Vector2(handyHoriz, Random.Range(100f, 200f)));
				heroesRecentlyHit.Add(possibleHero);

				possibleHero.ui.vm.PlaySoundEffect(hitSound);

				// Every hit schedules its own RemoveHero, so the list shrinks by one entry 0.5 s
				// after each hit.
				Invoke("RemoveHero", 0.5f);
			}
		}
	}

	public virtual void RemoveHero() {
		/** if you die during this time, this hero can get hit by the same flail twice */
		if (heroesRecentlyHit.Count > 0)
			heroesRecentlyHit.RemoveAt(0);
	}
}
