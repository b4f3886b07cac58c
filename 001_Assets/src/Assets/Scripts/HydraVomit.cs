/*
 * Drives a hydra vomit projectile. For a random chase window it steers toward a target object that
 * tracks the hero; after that the target stays put and the blob spins while flying on to it. On
 * its first collision it pushes and damages the hero or a visible monster, counts a shield block,
 * or simply bursts. FinishColliding then detaches the trail, spawns an explosion and destroys the
 * projectile. Init must run before Update, because the timing, speed and hero come from it.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[System.Serializable]
public class HydraVomit : MonoBehaviour
{
	public GameObject carrot;
	public bool isIntact;
	public float timeCreated;
	public Hero hero;
	public ParticleSystem trailingParticles;
	public float chaseDuration;
	public GameObject explosionPrefab;
	public float rotationSpeed;
	public ParticleSystem particles;
	public Vector3 fakeVelocity;
	public Vector3 previousPosition;
	public float speed;
	public int damage;

	public virtual void Init(Hero newHero)
	{
		isIntact = true;
		hero = newHero;
		timeCreated = Time.time;
		rotationSpeed = Random.Range(-40f, 40f);
		chaseDuration = Random.Range(2f, 3.5f);
		speed = Random.Range(3.5f, 4.5f);
		// The trail starts emitting 0.15 s after creation; FinishColliding cancels this if the
		// blob hits first.
		Invoke("EnableTrailParticles", 0.15f);
	}

	/// <summary>
	/// Disabling the blob destroys it rather than leaving it to be reactivated.
	/// </summary>
	public virtual void OnDisable() => Object.Destroy((Object)((Component)this).gameObject);

	public virtual void Update()
	{
		// This is the speed from the last frame's movement, in units per second; e.g. 0.07 units
		// moved in a 0.02 s frame gives 3.5.
		fakeVelocity = (transform.position - previousPosition) / Time.deltaTime;
		previousPosition = transform.position;
		// Example: created at t=10 with chaseDuration 2.5, the carrot follows the hero until
		// t=12.5. After that it stays where the hero last was, so the blob flies to that spot
		// instead of homing.
		if(Time.time < timeCreated + chaseDuration)
		{
			carrot.transform.position = ((Component)hero).transform.position;
		}
		else
		{
			transform.localRotation = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + rotationSpeed * Time.deltaTime);
		}
		// MoveTowards never overshoots: each frame the blob moves at most speed times the frame
		// time, stopping on the carrot.
		transform.position = Vector3.MoveTowards(transform.position, carrot.transform.position, speed * Time.deltaTime);
		((Component)particles).transform.localRotation = Quaternion.Euler(((Component)particles).transform.localEulerAngles.x, ((Component)particles).transform.localEulerAngles.y, ((Component)particles).transform.localEulerAngles.z + rotationSpeed * Time.deltaTime);
	}

	public virtual void OnCollisionEnter2D(Collision2D coll)
	{
		// Only the first collision counts. FinishColliding clears isIntact, and Destroy takes
		// effect later in the frame, so any later callbacks skip everything.
		if(isIntact)
		{
			if(!(Object)hero)
			{
				hero = Hero.GetHero();
			}
			Vector2 force = Vector2.zero;
			Vector3 textPosition = Vector3.zero;
			string tag = coll.gameObject.tag;
			if(tag == "Hero")
			{
				hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
				int forceX;
				// Pushes the hero away from the blob. If the blob is at or right of the hero, e.g.
				// blob x 5 and hero x 3, the X force is -300, to the left; the Y part is 140.
				if(!(transform.position.x < ((Component)hero).transform.position.x))
				{
					forceX = -300;
				}
				else
				{
					forceX = 300;
				}
				force = new Vector2(forceX, 140f);
				if(hero.CanBlockExplosion(transform.position))
				{
					// A block halves the push to (±150, 70) and deals no damage.
					force *= 0.5f;
					hero.ShakeScreen();
					hero.stats.shieldBlocks++;
					hero.ui.combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", Shield.fontColor), ">Shield</color> blocked the <color="), Hydra.fontColor), ">Hydra's Vomit</color>."), hero.ui.combatLog.shieldTexture, null, null);
				}
				else
				{
					if(!hero.isWaypointing)
					{
						hero.drippingHydraVomit.StartDripping();
					}
					// Damage, blood and floating text happen only when CanTakeDamage allows; the
					// push below still applies.
					if(hero.CanTakeDamage())
					{
						int damageTaken = hero.DealDamage(damage, ElementType.Acid);
						hero.ui.prefabMaster.CreateBloodSplat((((Component)hero).transform.position + transform.position) / 2f);
						hero.ui.EmitBloodSplashAtPosition(((Component)hero).transform.position);
						textPosition = (!(Object)hero.floatingTextSpawnPoint) ? ((Component)hero).transform.position : hero.floatingTextSpawnPoint.transform.position;
						FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(damageTaken), Color.white, FloatingText.HeroTookDamageFontSize, hero);
						hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=", Hydra.fontColor), ">Hydra's Vomit</color> singed you for "), damageTaken), " damage.")), hero.ui.combatLog.hydraTexture, null, null);
					}
				}
				((Component)hero).rigidbody2D.AddForceAtPosition(force, transform.position);
				FinishColliding();
			}
			else
			{
				if(tag == "Monster")
				{
					Monster monster = (Monster)coll.gameObject.GetComponent(typeof(Monster));
					// Monsters not on screen are neither damaged nor pushed, yet the blob still
					// bursts.
					if(((Renderer)monster.spriteRenderer).isVisible)
					{
						// A monster already at zero health skips damage and text but still gets
						// the dripping effect and the push.
						if(monster.health > 0)
						{
							textPosition = (!(Object)monster.floatingTextSpawnPoint) ? ((Component)monster).transform.position : monster.floatingTextSpawnPoint.transform.position;
							FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(damage), Color.white, FloatingText.DamageDealtFontSize, hero);
							monster.DealDamage(damage, DamageImpactType.Explosion, ((Component)this).gameObject, false, null);
							string arg = CombatLog.FormatStringWithColorTag(((Object)((Component)monster).gameObject).name);
							hero.ui.combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=", Hydra.fontColor), ">Hydra's Vomit</color> singed "), arg), " for "), damage), " damage."), hero.ui.combatLog.hydraTexture, null, null);
						}
						// Reuses a dripping effect already under the monster; otherwise it clones
						// the hero's effect and parents it to the monster's sprite at the same
						// local offset.
						Component componentInChildren = ((Component)((Component)monster).transform).GetComponentInChildren(typeof(HeroDrippingHydraVomit));
						HeroDrippingHydraVomit heroDrippingHydraVomit = null;
						if((bool)(Object)componentInChildren)
						{
							heroDrippingHydraVomit = (HeroDrippingHydraVomit)componentInChildren.GetComponent(typeof(HeroDrippingHydraVomit));
						}
						else
						{
							heroDrippingHydraVomit = (HeroDrippingHydraVomit)((GameObject)Object.Instantiate((Object)((Component)hero.drippingHydraVomit).gameObject, Vector3.zero, Quaternion.identity)).GetComponent(typeof(HeroDrippingHydraVomit));
							((Component)heroDrippingHydraVomit).transform.parent = ((Component)monster.spriteRenderer).transform;
							((Component)heroDrippingHydraVomit).transform.localPosition = ((Component)hero.drippingHydraVomit).transform.localPosition;
						}
						heroDrippingHydraVomit.StartDripping();
						int monsterForceX;
						if(!(transform.position.x < ((Component)monster).transform.position.x))
						{
							monsterForceX = -300;
						}
						else
						{
							monsterForceX = 300;
						}
						force = new Vector2(monsterForceX, 140f);
						((Component)monster).rigidbody2D.AddForceAtPosition(force, transform.position);
					}
					FinishColliding();
				}
				else
				{
					// A shield hit pushes the hero at half strength, (±150, 70), with no damage,
					// and shows Blocked at the first contact point.
					if(tag == "Shield")
					{
						int shieldForceX;
						if(!(transform.position.x < ((Component)hero).transform.position.x))
						{
							shieldForceX = -150;
						}
						else
						{
							shieldForceX = 150;
						}
						force = new Vector2(shieldForceX, 70f);
						((Component)hero).rigidbody2D.AddForceAtPosition(force, transform.position);
						hero.ShakeScreen();
						hero.stats.shieldBlocks++;
						FloatingText.CreateFloatingText((Vector2)coll.contacts[0].point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
						FinishColliding();
						hero.ui.combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", Shield.fontColor), ">Shield</color> blocked the <color="), Hydra.fontColor), ">Hydra's Vomit</color>."), hero.ui.combatLog.shieldTexture, null, null);
					}
					else
					{
						// Any other tag just bursts the blob.
						FinishColliding();
					}
				}
			}
		}
	}

	public virtual void EnableTrailParticles() => trailingParticles.enableEmission = true;

	/// <summary>
	/// CancelInvoke stops a pending EnableTrailParticles. The trail and the explosion are handed to
	/// the current level so they outlive this object, which is destroyed at once.
	/// </summary>
	public virtual void FinishColliding()
	{
		isIntact = false;
		CancelInvoke();
		((HydraVomitTrail)((Component)trailingParticles).GetComponent(typeof(HydraVomitTrail))).Detatch(hero);
		GameObject gameObject = (GameObject)Object.Instantiate((Object)explosionPrefab, transform.position, Quaternion.identity);
		((HydraVomitExplosion)gameObject.GetComponent(typeof(HydraVomitExplosion))).Init(hero);
		hero.levelCreator.AddToCurrentLevel(gameObject);
		Object.Destroy((Object)((Component)this).gameObject);
	}
}
