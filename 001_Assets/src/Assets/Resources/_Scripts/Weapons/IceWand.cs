/*
 * Drives an auto-aiming ice wand held in the hero's right arm. Each LateUpdate, while the hero
 * stands still and can act, it looks for the nearest visible monster in front of the hero within
 * radius 11, falling back to boss bodies only if no monster is found. It marks the target with the
 * player's red arrow, points the arm at it, and spawns a homing bolt when attack is pressed. With
 * no target it lowers or resets the arm instead. Init must run first, since it assigns the hero
 * and the red arrow that every later method uses.
 */
using UnityEngine;
using System;

[System.Serializable]
public class IceWand : WeaponWithAutoaim
{
	public GameObject boltPrefab;
	public GameObject boltSpawnPoint;
	public ParticleSystem readyToFireShine;
	public SpriteRenderer circleGradient;
	public AudioSource boltSpawnSound;
	public AudioSource readyToFireSound;
	public ParticleSystem floatySparkles;
	public AudioSource noTargetSound;
	public ParticleSystem launchParticles;
	
	public static string fontColor = "#80dbf2";
	
	public override void OnDisable()
	{
		// Hides this player's arrow so it does not linger over a target once the wand is put away.
		if (redArrow)
		{
			redArrow.gameObject.SetActive(false);
		}
		floatySparkles.enableEmission = false;
	}
	
	public override void OnEnable()
	{
		floatySparkles.enableEmission = true;
	}
	
	public override void Awake()
	{
		gameObject.name = "Ice Wand";
		// Arm poses are only applied when the wand is already parented to the right arm; otherwise
		// Init sets them after reparenting.
		if (transform.parent.gameObject.name == "RightArm")
		{
			ResetHeroArmPositions();
		}
	}
	
	/// <summary>
	/// Returns null for an empty array or when every candidate is filtered out.
	/// </summary>
	public override Collider2D GetClosestEnemyCollider(Collider2D[] colliders)
	{
		Collider2D closestCollider = null;
		float closestDistance = 0f;
		if (colliders.Length > 0)
		{
			foreach (Collider2D col in colliders)
			{
				// Skips colliders on the monster layer that carry no Monster component.
				if (col.gameObject.layer == 8 && !col.GetComponent(typeof(Monster)))
				{
					continue;
				}
				else
				{
					// Facing comes from the sign of the hero's x scale: with scale x at 0 or more,
					// only targets at or right of the hero count; with negative scale, only those
					// at or left of it.
					if (hero.transform.localScale.x >= 0 && col.transform.position.x < hero.transform.position.x) {
						continue;
					}
					if (hero.transform.localScale.x < 0 && col.transform.position.x > hero.transform.position.x) {
						continue;
					}
					
					float distance = Vector3.Distance(hero.transform.position, col.transform.position);
					// The costly line-of-sight check only runs for a candidate that would become
					// the new nearest.
					if (!closestCollider || distance < closestDistance)
					{
						// Triggers are excluded only for this cast and switched back on right
						// after, so other code keeps hitting triggers.
						Physics2D.raycastsHitTriggers = false;
						RaycastHit2D hit = Physics2D.Linecast(hero.transform.position, col.transform.position, 1); // Layer 0 is the ray-casting layer
						Physics2D.raycastsHitTriggers = true;
						if (!hit)
						{
							closestCollider = col;
							closestDistance = distance;
						}
					}
				}
			}
		}
		return closestCollider;
	}

	public override void LateUpdate()
	{
		// Does nothing while the game is paused.
		if (Time.timeScale <= 0)
		{
			return;
		}
		
		Collider2D closestEnemyCollider = null;
		Collider2D closestBossBodyCollider = null;
		// Auto-aim is searched only when the hero is motionless, not walking, jumping, blocking or
		// spinning, able to act and not using the weapon wheel; otherwise both colliders stay null
		// and the arrow is hidden below.
		if (hero.rigidbody2D.velocity == Vector2.zero && !((HeroIsWalking)hero.GetComponent(typeof(HeroIsWalking))).enabled && !HeroInput.GetActionDown(MimAction.Jump, hero) && 
			hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive() && !HeroInput.GetAction(MimAction.ShieldBlock, hero) && !((HeroIsSpinning)hero.GetComponent(typeof(HeroIsSpinning))).enabled)
		{
			Collider2D[] enemyColliders = Physics2D.OverlapCircleAll(hero.transform.position, 11, 256); // Layer 8 is the monster layer
			closestEnemyCollider = GetClosestEnemyCollider(enemyColliders);
			if (!closestEnemyCollider)
			{
				Collider2D[] bossBodyColliders = Physics2D.OverlapCircleAll(hero.transform.position, 11, 1073741824); // Layer 30 is the bossBody layer
				closestBossBodyCollider = GetClosestEnemyCollider(bossBodyColliders);
			}
		}
		
		Monster closestEnemy = null;
		BossBody closestBossBody = null;
		if (closestEnemyCollider && hero.isAlive)
		{
			closestEnemy = (Monster)closestEnemyCollider.gameObject.GetComponent(typeof(Monster));
			redArrow.transform.position = closestEnemy.redArrowPosition.transform.position+new Vector3(0, 0.2f, 0);
			// Sound and circle growth fire only when the arrow first appears, not on every frame
			// it stays up.
			if (!redArrow.gameObject.activeSelf)
			{
				redArrow.gameObject.SetActive(true);
				hero.ui.vm.PlaySoundEffect(readyToFireSound);
				circleGradient.transform.localScale = new Vector3(2.3f, 2.3f, 1f);
			}
		}
		else if (closestBossBodyCollider && hero.isAlive)
		{
			closestBossBody = (BossBody)closestBossBodyCollider.gameObject.GetComponent(typeof(BossBody));
			redArrow.transform.position = closestBossBody.boss.healthBar.transform.position+new Vector3(0, 0.2f, 0);
			if (!redArrow.gameObject.activeSelf)
			{
				redArrow.gameObject.SetActive(true);
				hero.ui.vm.PlaySoundEffect(readyToFireSound);
				circleGradient.transform.localScale = new Vector3(2.3f, 2.3f, 1f);
			}
		}
		else if (redArrow.gameObject.activeSelf)
		{
			redArrow.gameObject.SetActive(false);
			circleGradient.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		}
		
		if (closestEnemy || closestBossBody)
		{
			Vector3 target;
			if (closestEnemy != null) {
				target = closestEnemy.transform.position;
			} else {
				target = closestBossBody.transform.position;
			}
			hero.rightArm.transform.LookAt(target);
			// LookAt turns the arm's forward axis toward the target; its resulting x angle is then
			// turned into a z rotation of 90 minus that angle, for example an x of 30 gives a z of
			// 60.
			hero.rightArm.transform.localEulerAngles = new Vector3(0, 0, 90-hero.rightArm.transform.localEulerAngles.x);
			
			transform.localEulerAngles = new Vector3(0, 0, 180);
			transform.localPosition = new Vector3(0, -1.05f, 0);
			
			if (readyToFireShine.isStopped) {
				readyToFireShine.Play();
			}
			
			if (HeroInput.GetActionDown(MimAction.Attack, hero))
			{
				hero.stats.attacksPerformed++;
			
				IceWandBolt bolt = (IceWandBolt)((GameObject)GameObject.Instantiate(boltPrefab, boltSpawnPoint.transform.position, Quaternion.identity)).GetComponent(typeof(IceWandBolt)); 
				bolt.hero = hero;
				int _damage = hero.baseDamage+baseDamage+hero.passives.gear_iceWandDamage+hero.passives.gear_baseDamage;
				bolt.damage = hero.GetAdjustedDamage(_damage);
				// Marked as a crit only when the adjusted damage is exactly double the raw sum;
				// for example, a raw 7 becomes 14.
				bolt.damageIsCrit = bolt.damage != _damage * 2 ? false : true;
				// Registers the bolt with the current level.
				hero.levelCreator.AddToCurrentLevel(bolt.gameObject);
				if (closestEnemy) {
					bolt.targetCreature = closestEnemy;
				} else if (closestBossBody) {
					bolt.targetBossBody = closestBossBody;
				}
				boltSpawnSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
				hero.ui.vm.PlaySoundEffect(boltSpawnSound);
				
				launchParticles.transform.position = boltSpawnPoint.transform.position;
				launchParticles.transform.LookAt(target);
				launchParticles.Emit(30);
			}
		}
		else if ((closestEnemy == null && closestBossBody == null) || HeroInput.GetActionUp(MimAction.Attack, hero))
		{
			if (HeroInput.GetAction(MimAction.Attack, hero) && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
			{
				int minRotZ = 45;
				Vector3 eulers = hero.rightArm.transform.localEulerAngles;
				eulers.z = minRotZ;
				hero.rightArm.transform.localEulerAngles = eulers;
				if (HeroInput.GetActionDown(MimAction.Attack, hero))
				{
					hero.ui.vm.PlaySoundEffect(noTargetSound);
				}
			}
			else
			{
				ResetHeroArmPositions();
			}
			if (readyToFireShine.isPlaying) {
				readyToFireShine.Stop();
			}
		}
		
		// The sparkles are parented to the hero, so they are moved to the wand tip by hand every
		// frame.
		floatySparkles.transform.position = boltSpawnPoint.transform.position;
	}
	
	public override void ResetHeroArmPositions()
	{
		int minRotZ = 60;
		Vector3 eulers = hero.rightArm.transform.localEulerAngles;
		eulers.z = minRotZ;
		hero.rightArm.transform.localEulerAngles = eulers;
		
		float minRotZ2 = 7.146149f;
		Vector3 eulers2 = hero.leftArm.transform.localEulerAngles;
		eulers2.z = minRotZ2;
		hero.leftArm.transform.localEulerAngles = eulers2;
		
		transform.localEulerAngles = new Vector3(0, 0, -90);
		
		int xScale = 1;
		Vector3 scale = hero.leftArm.transform.localScale;
		scale.y = xScale;
		hero.leftArm.transform.localScale = scale;
		
		// The local position value comes from the base weapon class.
		transform.localPosition = localPosition;
		transform.localScale = new Vector3(0.15f, 0.15f, 1f);
	}
	
	public override void Init(Hero newHero)
	{
		hero = newHero;
		// Player numbers start at 1, so player 1 uses arrow slot 0.
		redArrow = hero.ui.redArrows[hero.player.number-1];
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}

		// Reparenting comes before the reset so the local angles, position and scale are taken
		// relative to the right arm.
		transform.parent = hero.rightArm.transform;
		ResetHeroArmPositions();
		
		// Particle systems are moved under the hero so the wand's own rotation and scale do not
		// distort them.
		floatySparkles.transform.parent = hero.transform;
		hero.iceWandFloatySparkles = floatySparkles;
		
		launchParticles.transform.parent = hero.transform;
		
		((IceWand)GetComponent(typeof(IceWand))).enabled = true;
	}
}
