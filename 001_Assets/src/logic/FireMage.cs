/*
 * Runs a monster's ranged attack loop. While its sprite is visible, each frame it may switch to
 * the nearest living hero that can see it. On first sighting it stops patrolling, exclaims and
 * schedules an arm raise. The raise runs in FireMageIsRaisingArms, and when it finishes it calls
 * CastInAMoment. The cast spawns a flame ball and then starts FireMageIsLoweringArms, which calls
 * RaiseArmsInAMoment again, so the cycle repeats until sight is lost. Every delay is multiplied by
 * attackSpeed, which Init sets to 0.5 or 1.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMage :  MonoBehaviour
{
	public Monster monster;
	public FireMageFlameBall flameBallPrefab;
	public FireMageIsRaisingArms isRaisingArms;
	public FireMageIsLoweringArms isLoweringArms;
	public GameObject leftShoulder,rightShoulder;
	public Vector3 rightShoulderDefaultLocalEulers,leftShoulderDefaultLocalEulers,rightShoulderRaisedLocalEulers,leftShoulderRaisedLocalEulers;
	public float timeLastExclaimed;
	public bool canSeeHero;
	/// <summary>
	/// Stays 0 until the first sighting, and the return-to-patrol branch requires it above 0, so a
	/// mage that has never seen a hero is left alone.
	/// </summary>
	public float timeLastSawHero;
	public SpriteRenderer spriteRenderer;
	public Hero hero;
	[System.NonSerialized]
	public static string fontColor = "#f77e35";
	public float attackSpeed;
	
	/// <summary>
	/// Must run before Update, which reads hero.ui and hero.levelCreator through this reference.
	/// </summary>
	public virtual void  Init ( Hero newHero  ){
		this.hero = newHero;
		base.gameObject.name = "Fire Mage";
		MonsterStats stats = this.hero.levelCreator.fireMageStats;
		monster.baseDamage = stats.damage;
		// Health scales with party size: stats.health 10 with 3 heroes gives 30.
		monster.maxHealth = stats.health * this.hero.ui.gameInfo.heroes.Count;
		monster.health = monster.maxHealth;
		// Acts as a multiplier on every wait, so 0.5 halves all raise, cast and lower delays.
		this.attackSpeed = this.hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1;
	}
	
	public virtual void  Update (){
		if (spriteRenderer.isVisible){
			// Retargeting happens only with more than one hero; otherwise the hero from Init is
			// kept.
			if (this.hero.ui.gameInfo.heroes.Count > 1){
				Hero closestHero =  null;
				float closestDistance = 0;
				foreach (  Hero eachHero  in  this.hero.ui.gameInfo.heroes ) {
					if (eachHero.isAlive && eachHero.IsInViewFromPosition(this.transform.position)){
						float distance = Vector2.Distance(eachHero.transform.position, this.transform.position);
						// A closestDistance of 0 means no candidate has been found yet.
						if (closestDistance == 0 || distance < closestDistance){
							closestHero = eachHero;
							closestDistance = distance;
						}
					}
				}
				// The Monster component's target is kept in step so both components act on the
				// same hero.
				if (closestHero && this.hero != closestHero){
					this.hero = closestHero;
					this.monster.hero = this.hero;
				}
			}
			
			bool canSeeHeroNow = this.hero.IsInViewFromPosition(this.transform.position);
			if (canSeeHeroNow){
				this.timeLastSawHero = Time.time;
				// While the hero is in view, patrolling is switched off every frame, not only on
				// the first sighting.
				if (((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling)))
.enabled)
					((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
			}
			// Acts only on a change in sight state. This branch clears pending invokes so that a
			// single fresh raise is scheduled.
			if (canSeeHeroNow && !this.canSeeHero){

				this.canSeeHero = true;

				CancelInvoke();
				monster.Exclaim();
				RaiseArmsInAMoment();
				((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = false;
				((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).isTurning = false;
				((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).CancelInvoke();
				((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = true;

			}
			else
			if (!canSeeHeroNow && this.canSeeHero){
				
				this.canSeeHero = false;
				((MonsterAlwaysFacesHero)this.GetComponent(typeof(MonsterAlwaysFacesHero))).enabled = false;

			}
			else 
			if (!((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled && !canSeeHeroNow && !this.canSeeHero && this.timeLastSawHero > 0 && Time.time >= this.timeLastSawHero + 2 * this.attackSpeed && !((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).isTurning){
				CancelInvoke();
				BeginLoweringArms();
				((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).enabled = true;
			}
		}

	}

	/// <summary>
	/// Starts the raise only if a ray with mask 8193 first hits an object tagged Hero and that hero
	/// is not stealthed. Otherwise it retries later. Disabling this component runs OnDisable, which
	/// cancels pending invokes and enables it again.
	/// </summary>
	public virtual void  BeginRaisingArms (){
		if (this.gameObject.activeSelf && spriteRenderer.isVisible){
			RaycastHit2D raycastHit = Physics2D.Raycast(this.transform.position, (this.hero.transform.position - this.transform.position).normalized, Mathf.Infinity, 8193);
			if (raycastHit && raycastHit.transform.gameObject.tag == "Hero" && !this.hero.isStealthed){
				if (!isRaisingArms.enabled){
					isRaisingArms.RaiseArms();
					isRaisingArms.enabled = true;
					((FireMage)this.GetComponent(typeof(FireMage))).enabled = false;
				}
			}
			else  {
				 RaiseArmsInAMoment ();
			}
		}
	}

	/// <summary>
	/// Called by Invoke after a cast, and from Update once sight has been lost long enough.
	/// </summary>
	public virtual void  BeginLoweringArms (){
		if (this.gameObject.activeSelf){
			isLoweringArms.LowerArms();
			isLoweringArms.enabled = true;
			((FireMage)this.GetComponent(typeof(FireMage))).enabled = true;
		}
	}

	/// <summary>
	/// Aims both shoulders at the hero. When the mage is mirrored (negative x scale), it forces
	/// their local y angle to 90.
	/// </summary>
	public virtual void  CastFlameBall (){
		((MonsterIsPatrolling)this.GetComponent(typeof(MonsterIsPatrolling))).CancelInvoke();
		if (this.gameObject.activeSelf && this.gameObject.activeInHierarchy){

			this.leftShoulder.transform.LookAt(this.hero.transform.position);
			this.rightShoulder.transform.LookAt(this.hero.transform.position);

			if (this.transform.localScale.x < 0){
				var leftEulers = this.leftShoulder.transform.localEulerAngles;
				float  leftY;
				leftEulers.y =  leftY = 90;
				 this.leftShoulder.transform.localEulerAngles =  leftEulers;
				var rightEulers = this.rightShoulder.transform.localEulerAngles;
				float  rightY;
				rightEulers.y =  rightY = 90;
				 this.rightShoulder.transform.localEulerAngles =  rightEulers;
			}

			// The ball spawns at the mage, and its carrot is placed at the hero's current position
			// as the point it flies toward.
			FireMageFlameBall flameBall = (FireMageFlameBall) ((GameObject) Instantiate(this.flameBallPrefab.gameObject, this.transform.position, Quaternion.identity)).GetComponent(typeof(FireMageFlameBall));
			flameBall.damage = monster.baseDamage;
			flameBall.carrot.transform.position = this.hero.transform.position;
			flameBall.Init(this.hero);
		}

		// Lowering is scheduled whether or not the spawn above ran.
		Invoke("BeginLoweringArms", 0.35f * this.attackSpeed);
	}

	public virtual void  CastInAMoment (){
		// For example, 0.2 s at normal speed or 0.1 s at fast speed.
		Invoke("CastFlameBall", 0.2f * this.attackSpeed);
	}

	public virtual void  RaiseArmsInAMoment (){
		// Random wait of 0.35–0.8 s, or 0.175–0.4 s at fast speed.
		Invoke("BeginRaisingArms", UnityEngine.Random.Range(0.35f, 0.8f) * this.attackSpeed);
	}

	public virtual void OnDisable(){
		CancelInvoke();
		((FireMage)this.GetComponent(typeof(FireMage))).enabled = true;
	}

}
