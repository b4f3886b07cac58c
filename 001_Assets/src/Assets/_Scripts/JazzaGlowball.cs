/*
 * A bouncing projectile fired by Jazza that either damages the hero or is blocked, and is
 * destroyed after a random number of bounces. Init must set the hero, and the jazza field must be
 * set before the first collision, since both are read there. Every collision emits a splash. A hit
 * on the hero or the shield forces the bounce count to its limit, so the ball bursts at once with
 * Jazza's launch particles.
 */
using UnityEngine;

public class JazzaGlowball : MonoBehaviour {
	public ParticleSystem splashHit;
	public AudioSource splashHitSound;
	public int bounces;
	public int maxBounces;
	public Jazza jazza;
	public AudioSource destroySound;
	public Hero hero;
	
	public void Init(Hero newHero) {
		hero = newHero;
		// The top bound is excluded, so a glowball survives 5, 6 or 7 bounces.
		maxBounces = Random.Range(5, 8);
		gameObject.SetActive(true);
	}
	
	public virtual void OnCollisionEnter2D(Collision2D coll) {
		splashHit.Emit(60);
		
		Vector3 v3 = new Vector3();
		switch(coll.gameObject.tag) {
			case "Hero":
				// A hero who can't take damage is unharmed, but the ball still bursts on contact.
				if (hero.CanTakeDamage()) {
					if (hero.CanBlockExplosion(transform.position)) {
						//blocked
						hero.stats.shieldBlocks++;
						FloatingText.CreateFloatingText(coll.contacts[0].point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
						hero.shield.HitShield(coll.contacts[0].point);
						hero.ui.combatLog.AddEntryWithTextures("Your <color=" + Shield.fontColor + ">Shield</color> blocked <color=" + Jazza.fontColor + ">Jazza's Glowball</color>.", hero.ui.combatLog.shieldTexture, null, null);
					}
					else {
						v3 = hero.floatingTextSpawnPoint == null ? coll.transform.position : hero.floatingTextSpawnPoint.transform.position;
						// Damage is Jazza's base damage as lightning. The floating number falls
						// back to the collider's position when the hero has no text spawn point.
						int damageDealt = hero.DealDamage(jazza.baseDamage, ElementType.Lightning);
						FloatingText.CreateFloatingText(v3, FloatingText.FormatDamageForText(damageDealt), Color.white, FloatingText.HeroTookDamageFontSize, hero);
						hero.ui.prefabMaster.CreateBloodSplat(coll.contacts[0].point);
						hero.ui.EmitBloodSplashAtPosition(coll.contacts[0].point);
						hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + Jazza.fontColor + ">Jazza's Glowball</color> jazzed you for " + damageDealt +" damage."), hero.ui.combatLog.jazzaTexture, null, null);
					}
				}
				bounces = maxBounces;
				AudioSource.PlayClipAtPoint(destroySound.clip, transform.position, hero.ui.vm.sfxLevel*0.1f);
				break;
			case "Shield":
				//blocked
				hero.stats.shieldBlocks++;
				FloatingText.CreateFloatingText(coll.contacts[0].point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
				hero.shield.HitShield(coll.contacts[0].point);
				bounces = maxBounces;
				AudioSource.PlayClipAtPoint(destroySound.clip, transform.position, hero.ui.vm.sfxLevel*0.1f);
				hero.ui.combatLog.AddEntryWithTextures("Your <color=" + Shield.fontColor + ">Shield</color> blocked <color=" + Jazza.fontColor + ">Jazza's Glowball</color>.", hero.ui.combatLog.shieldTexture, null, null);
				break;
			default:
				// Any other surface counts as one bounce. A ball that survives it speeds up by 1
				// to 10 percent.
				bounces++;
				break;
		}
		
		if (bounces >= maxBounces) {
			jazza.launchParticles.transform.position = transform.position;
			jazza.launchParticles.Emit(60);
			Destroy(gameObject);
		}
		else
			rigidbody2D.velocity = rigidbody2D.velocity * Random.Range(1.01f, 1.1f);
	}
	
	/// <summary>
	/// Disabling a glowball destroys it rather than leaving it inactive.
	/// </summary>
	public virtual void OnDisable() {
		Destroy(gameObject);
	}
}
