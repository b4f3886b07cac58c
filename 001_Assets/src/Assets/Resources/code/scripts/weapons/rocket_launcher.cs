/*
 * Drives a hero-held rocket launcher. Each frame it aims the hero's right arm at the nearest
 * monster, or at the nearest boss body if there is no monster, and copies that angle onto the left
 * arm. It keeps one rocket parented to the launcher and pinned to the tip. An attack press
 * releases that rocket into the level and clears the field, so LoadRocket can spawn the next one
 * when attack is released or no key is held. Launching also plays a sound, shakes the screen,
 * spawns two smoke puffs and pushes the hero backward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[Serializable]
public class RocketLauncher : WeaponWithAutoaim
{
	public GameObject tip;
	public AudioSource launchSound;
	public GameObject rocketPrefab;
	public GameObject loadedRocket;
	public ParticleSystem smokeFront;
	public ParticleSystem smokeBack;
	public GameObject smokeFrontPrefab;
	public GameObject smokeBackPrefab;
	[NonSerialized]
	public static string fontColor = "#c5c0a2";
	public virtual void OnEnable()
	{
		// Inside a chest's contents the component disables itself, which stops Update and
		// LateUpdate from running while it has no hero.
		if (transform.parent.gameObject.tag == "TreasureChestContents")
		{
			((RocketLauncher)GetComponent(typeof(RocketLauncher))).enabled = false;
		}
		else
		{
			ResetHeroArmPositions();
		}
	}
	
	public virtual void OnDisable()
	{
		if (transform.parent.gameObject.tag != "TreasureChestContents")
		{
			// Both redArrow and its GameObject are checked, since redArrow is assigned only in
			// Init.
			if ((bool)redArrow)
			{
				if ((bool)redArrow.gameObject)
				{
					redArrow.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public override void Init(Hero newHero)
	{
		hero = newHero;
		// Player numbers are offset by one here, so player 1 uses redArrows[0].
		redArrow = hero.ui.redArrows[hero.player.number - 1];
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		if (transform.parent.gameObject.tag != "TreasureChestContents")
		{
			ResetHeroArmPositions();
		}
		LoadRocket();
	}
	
	public virtual void LateUpdate()
	{
		// A new rocket is spawned here only once no key at all is held, so holding any key after
		// firing delays this reload path.
		if (!Input.anyKey && !loadedRocket)
		{
			LoadRocket();
		}
	}
	
	public virtual void Update()
	{
		if (!(Time.timeScale <= 0))
		{
			if (hero.isAlive)
			{
				Monster closestMonster;
				closestMonster = GetClosestMonster(hero.rightArm.transform.position, true);
				BossBody closestBossBody;
				closestBossBody = GetClosestBossBody(hero.rightArm.transform.position, true);
				float armAngle;
				armAngle = default(float);
				// Monsters take priority, and a boss body is aimed at only when no monster is
				// returned.
				if ((bool)closestMonster)
				{
					hero.rightArm.transform.LookAt(closestMonster.transform.position);
					// LookAt turns the arm's pitch into x. Clearing x and y and setting z to 90
					// minus that pitch turns it into a flat 2D rotation. For example, a pitch of
					// 30 gives z = 60, and a pitch of 330 gives z = -240, which is 120.
					armAngle = hero.rightArm.transform.localEulerAngles.x;
					Vector3 rightArmAnglesX = hero.rightArm.transform.localEulerAngles;
					rightArmAnglesX.x = 0;
					hero.rightArm.transform.localEulerAngles = rightArmAnglesX;
					Vector3 rightArmAnglesY = hero.rightArm.transform.localEulerAngles;
					rightArmAnglesY.y = 0;
					hero.rightArm.transform.localEulerAngles = rightArmAnglesY;
					Vector3 rightArmAnglesZ = hero.rightArm.transform.localEulerAngles;
					rightArmAnglesZ.z = 90 - armAngle;
					hero.rightArm.transform.localEulerAngles = rightArmAnglesZ;
					// The arrow floats 0.2 units above the monster's marker.
					redArrow.transform.position = closestMonster.redArrowPosition.transform.position + new Vector3(0, 0.2f, 0);
					redArrow.gameObject.SetActive(true);
				}
				else
				{
					if ((bool)closestBossBody)
					{
						hero.rightArm.transform.LookAt(closestBossBody.transform.position);
						armAngle = hero.rightArm.transform.localEulerAngles.x;
						Vector3 rightArmAnglesX = hero.rightArm.transform.localEulerAngles;
						rightArmAnglesX.x = 0;
						hero.rightArm.transform.localEulerAngles = rightArmAnglesX;
						Vector3 rightArmAnglesY = hero.rightArm.transform.localEulerAngles;
						rightArmAnglesY.y = 0;
						hero.rightArm.transform.localEulerAngles = rightArmAnglesY;
						Vector3 rightArmAnglesZ = hero.rightArm.transform.localEulerAngles;
						rightArmAnglesZ.z = 90 - armAngle;
						hero.rightArm.transform.localEulerAngles = rightArmAnglesZ;
						// For a boss, the arrow sits above the boss's health bar rather than the
						// body.
						redArrow.transform.position = closestBossBody.boss.healthBar.transform.position + new Vector3(0, 0.2f, 0);
						redArrow.gameObject.SetActive(true);
					}
					else
					{
						redArrow.gameObject.SetActive(false);
						if ((bool)lastClosestMonster)
						{
							lastClosestMonster = null;
						}
						ResetHeroArmPositions();
					}
				}
				float armZ;
				armZ = hero.rightArm.transform.localEulerAngles.z;
				// The left arm copies the right arm's z, so both arms hold the launcher at the
				// same angle.
				Vector3 leftArmAngles = hero.leftArm.transform.localEulerAngles;
				leftArmAngles.z = armZ;
				hero.leftArm.transform.localEulerAngles = leftArmAngles;
				bool attackButtonDown;
				attackButtonDown = HeroInput.GetActionDown(MimAction.Attack, hero);
				bool shieldBlockButtonHeld;
				shieldBlockButtonHeld = HeroInput.GetAction(MimAction.ShieldBlock, hero);
				// Firing is blocked while the shield-block action is held, while the hero can't
				// act, or while the weapon wheel is open.
				if (attackButtonDown && !shieldBlockButtonHeld && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
				{
					LaunchRocket();
				}
				else
				{
					// This reload on release does nothing if a rocket is still held, because
					// LoadRocket returns early.
					if (HeroInput.GetActionUp(MimAction.Attack, hero))
					{
						LoadRocket();
					}
				}
			}
			// This runs even when the hero is dead, keeping any held rocket on the tip.
			if ((bool)loadedRocket)
			{
				loadedRocket.transform.position = tip.transform.position;
			}
		}
	}
	
	public virtual void LoadRocket()
	{
		// The guard stops repeated calls from Update and LateUpdate from stacking rockets.
		if (!loadedRocket)
		{
			loadedRocket = (GameObject)Instantiate(rocketPrefab, tip.transform.position, Quaternion.identity);
			loadedRocket.transform.parent = transform;
			Vector3 rocketAngles = loadedRocket.transform.localEulerAngles;
			rocketAngles.z = 0;
			loadedRocket.transform.localEulerAngles = rocketAngles;
			// The held rocket uses a larger scale than the 0.175 by 0.24 it gets at launch.
			loadedRocket.transform.localScale = new Vector3(0.5f, 0.6f, 1);
			RocketLauncherRocket rocket;
			rocket = (RocketLauncherRocket)loadedRocket.GetComponent(typeof(RocketLauncherRocket));
			rocket.rocketLauncher = (RocketLauncher)GetComponent(typeof(RocketLauncher));
			// The rocket ignores the hero's own shield collider, so the rocket does not collide
			// with that shield.
			Physics2D.IgnoreCollision((BoxCollider2D)rocket.GetComponent(typeof(BoxCollider2D)), (PolygonCollider2D)hero.shield.shieldCollider.GetComponent(typeof(PolygonCollider2D)));
		}
	}
	
	public virtual void LaunchRocket()
	{
		if ((bool)loadedRocket)
		{
			hero.stats.attacksPerformed = hero.stats.attacksPerformed + 1;
			hero.levelCreator.AddToCurrentLevel(loadedRocket);
			loadedRocket.transform.localScale = new Vector3(0.175f, 0.24f, 1);
			// A negative x scale means the hero faces left. In that case the rocket's z rotation
			// and x scale are negated, so 30 becomes -30.
			if (hero.transform.localScale.x < 0)
			{
				Vector3 rocketAngles = loadedRocket.transform.localEulerAngles;
				rocketAngles.z = loadedRocket.transform.localEulerAngles.z * -1;
				loadedRocket.transform.localEulerAngles = rocketAngles;
				Vector3 rocketScale = loadedRocket.transform.localScale;
				rocketScale.x = loadedRocket.transform.localScale.x * -1;
				loadedRocket.transform.localScale = rocketScale;
			}
			RocketLauncherRocket rocket;
			rocket = (RocketLauncherRocket)loadedRocket.GetComponent(typeof(RocketLauncherRocket));
			if ((bool)rocket)
			{
				if ((bool)rocket.flame)
				{
					rocket.flame.gameObject.SetActive(true);
				}
			}
			// Physics and the rocket's own script are switched on only at launch, so a held rocket
			// stays inert.
			rocket.rigidbody2D.isKinematic = false;
			rocket.enabled = true;
			((BoxCollider2D)loadedRocket.GetComponent(typeof(BoxCollider2D))).enabled = true;
			// Clearing the field releases ownership, and the next LoadRocket call spawns a fresh
			// rocket.
			loadedRocket = null;
			launchSound.pitch = UnityEngine.Random.Range(0.7f, 0.9f);
			hero.ui.vm.PlaySoundEffect(launchSound);
			hero.ShakeScreen();
			((RocketLauncherSmoke)((GameObject)Instantiate(smokeFrontPrefab, smokeFront.transform.position, Quaternion.identity)).GetComponent(typeof(RocketLauncherSmoke))).Init(hero);
			((RocketLauncherSmoke)((GameObject)Instantiate(smokeBackPrefab, smokeBack.transform.position, Quaternion.identity)).GetComponent(typeof(RocketLauncherSmoke))).Init(hero);
			// Recoil pushes opposite to facing: 150 left when the hero faces right, or 150 right
			// otherwise, plus 20 upward and the hero's fakeVelocity.
			hero.rigidbody2D.AddForce(new Vector2(hero.transform.localScale.x <= 0 ? 150 : -150, 20) + new Vector2(hero.fakeVelocity.x, hero.fakeVelocity.y));
		}
	}
	
	public override void ResetHeroArmPositions()
	{
		// The check on hero is needed because OnEnable can call this before Init sets hero.
		if ((bool)hero)
		{
			Vector3 rightArmAngles = hero.rightArm.transform.localEulerAngles;
			rightArmAngles.z = 90;
			hero.rightArm.transform.localEulerAngles = rightArmAngles;
			Vector3 leftArmAngles = hero.leftArm.transform.localEulerAngles;
			leftArmAngles.z = 90;
			hero.leftArm.transform.localEulerAngles = leftArmAngles;
			Vector3 leftArmScale = hero.leftArm.transform.localScale;
			leftArmScale.y = 1;
			hero.leftArm.transform.localScale = leftArmScale;
			Vector3 launcherAngles = transform.localEulerAngles;
			launcherAngles.z = 270;
			transform.localEulerAngles = launcherAngles;
			transform.localScale = new Vector3(0.35f, 0.4f, 1);
		}
	}
}
