/*
 * A flying monster that pushes itself with force each frame toward where it last saw its target
 * hero, and it runs physics and Update only while on screen. In co-op it retargets to the nearest
 * living hero in view and keeps its hand saw's target in step. Once dead it explodes on its next
 * collision or when its countdown ends, and an isDead guard makes the explosion happen once.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
[Serializable]
public class Zaerie : MonoBehaviour
{
	public Monster monster;
	public ZaerieHandSaw handSaw;
	public float handSawSpinSpeed;
	public GameObject rightArm;
	public GameObject bodyContainer;
	[NonSerialized]
	public static string fontColor = "#9198aa";
	public Hero hero;
	public float forceSpeed;
	public ObjectIsFlipping flip;
	public float lastTimeHitHero;
	public AudioSource bounceSound;
	public ParticleSystem flame;
	public AudioSource deathSound;
	public GameObject explosionPrefab;
	public ParticleSystem healthSmoke;
	public bool isDead;
	public bool hasMoved;
	public Vector3 heroLastKnownPosition;
	public bool canSeeHero;
	public virtual void  Init( Hero newHero)
	{
		// A value of -2 lets the saw hit at once, because its check compares Time.time against
		// this value plus 0.85.
		lastTimeHitHero = -2;
		gameObject.name = "Zaerie";
		// Each Zaerie gets its own push strength, between 125 and 175.
		forceSpeed = UnityEngine.Random.Range(125f, 175f);
		hero = newHero;
		handSaw.hero = hero;
		MonsterStats stats = hero.levelCreator.zaerieStats;
		monster.baseDamage = stats.damage;
		// Health scales with the number of heroes, so a stat of 40 with two heroes gives 80.
		monster.maxHealth = stats.health * hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
		rigidbody2D.inertia = 0.07f;
		gameObject.SetActive(true);
	}
	
	public virtual void  OnBecameVisible()
	{
		// Off screen the body is kinematic and Update is off, so it neither moves nor thinks until
		// it is seen again.
		rigidbody2D.isKinematic = false;
		((Zaerie)(GetComponent(typeof(Zaerie)))).enabled = true;
	}
	
	public virtual void  OnBecameInvisible()
	{
		rigidbody2D.isKinematic = true;
		((Zaerie)(GetComponent(typeof(Zaerie)))).enabled = false;
	}
	
	public virtual void  Update()
	{
		handSaw.transform.Rotate(new Vector3(0, 0, handSawSpinSpeed * Time.deltaTime));
		if (monster.isAlive)
		{
			{
				// The body eases back to upright at 200 degrees per second.
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.identity, 200 * Time.deltaTime);
			}
			if (hero.ui.gameInfo.heroes.Count > 1)
			{
				Hero closestHero = null;
				float closestDistance = default(float);
				var heroIterator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
				while (heroIterator.MoveNext())
				{
					Hero gameInfoHero = (Hero) heroIterator.Current;
					if (gameInfoHero.isAlive && gameInfoHero.IsInViewFromPosition(transform.position))
					{
						float distanceFromMe = Vector2.Distance((Vector2) gameInfoHero.transform.position, (Vector2) transform.position);
						UnityRuntimeServices.Update(heroIterator, gameInfoHero);
						// A distance of 0 means no candidate has been found yet. After that, only
						// a strictly closer hero replaces the current pick.
						if (((closestDistance == 0) || !(distanceFromMe >= closestDistance)))
						{
							closestHero = gameInfoHero;
							UnityRuntimeServices.Update(heroIterator, gameInfoHero);
							closestDistance = distanceFromMe;
						}
					}
				}
				if (((closestHero) && (hero != closestHero)))
				{
					hero = closestHero;
					monster.hero = hero;
					handSaw.hero = hero;
				}
			}
			bool canSeeHeroRightNow = hero.IsInViewFromPosition(transform.position);
			if (canSeeHeroRightNow)
			{
				// The arm aims only when no flip is running or the flip is at least halfway done.
				if (!flip.enabled || !(flip.ssh.GetPercentage() < 0.5f))
				{
					rightArm.transform.LookAt(hero.transform.position);
					// The sign of the x scale picks the angle formula, and the flipped case adds
					// 180 degrees.
					if ((!(transform.localScale.x < 0)))
					{
						rightArm.transform.localEulerAngles = new Vector3(0, 0, (rightArm.transform.localEulerAngles.x - rightArm.transform.localEulerAngles.y) * -1);
					}
					else
					{
						rightArm.transform.localEulerAngles = new Vector3(0, 0, (rightArm.transform.localEulerAngles.y - rightArm.transform.localEulerAngles.x) + 180);
					}
				}
			}
			float forceOnObject = forceSpeed;
			if (((Creature)(GetComponent(typeof(Creature)))).iciclesAreActive)
			{
				forceOnObject *= 0.5f;
			}
			if (canSeeHeroRightNow)
			{
				heroLastKnownPosition = hero.transform.position;
				if (!canSeeHero)
				{
					canSeeHero = true;
					// Exclaim fires only on the frame the hero comes into sight after being
					// unseen.
					monster.Exclaim();
				}
			}
			else if (!hasMoved)
			{
				hasMoved = true;
				// With no sighting yet, it picks one random point within 1 unit on each axis of
				// its own position. hasMoved keeps that point from being rerolled.
				heroLastKnownPosition = transform.position + (Vector3) new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
			}
			if (!canSeeHeroRightNow && canSeeHero)
			{
				canSeeHero = false;
			}
			// The direction is normalized, so distance does not affect speed, and the force is
			// scaled by frame time.
			rigidbody2D.AddForce(((Vector2) (heroLastKnownPosition - transform.position).normalized) * forceOnObject * Time.deltaTime);
		}
	}
	
	public virtual void  OnCollisionEnter2D( Collision2D coll)
	{
		if (monster.isAlive)
		{
			if (((SpriteRenderer)(bodyContainer.GetComponent(typeof(SpriteRenderer)))).isVisible)
			{
				if (!(hero))
				{
					hero = Hero.GetHero();
				}
				hero.ui.vm.PlaySoundEffect(bounceSound);
			}
		}
		else
		{
			Explode();
		}
	}
	
	public virtual void  BeginExplosionCountdown()
	{
		Invoke("Explode", UnityEngine.Random.Range(3f, 5f));
	}
	
	public virtual void  Explode()
	{
		if (!isDead)
		{
			isDead = true;
			CancelInvoke();
			// The blast covers a radius of 1 around the Zaerie. CancelInvoke drops any pending
			// countdown, so a collision and a timer cannot both explode it.
			Collider2D[] overlaps = Physics2D.OverlapCircleAll(transform.position, 1, 5382912);
			PrefabMaster.PushRigidbodiesFromExplosion(overlaps, gameObject, monster.baseDamage, hero, false);
			monster.Slay(DamageImpactType.Explosion);
		}
	}
	
	public virtual void  Main()
	{
	}
	
}
