/*
 * Runs the hero's dagger: every unpaused frame, LateUpdate reads attack input, swings the right
 * arm, lunges the hero and damages Monster and BossBody colliders inside the tip's circle, with
 * one hit per creature per press. Hits from behind a monster are backstabs. They deal double
 * damage, or a share of the monster's maximum health if the hero is stealthed. The
 * creaturesAttacked list holds the creatures already hit and is cleared when the attack button is
 * released. Between attacks the right arm eases back and forth between two rotations captured in
 * Start, and the left arm switches pose while attack is held. Start reads hero, so hero must be
 * assigned before it runs.
 */
using UnityEngine;

public class EmeraldDagger : Weapon2 {

	public Hero hero;
	public GameObject point;
	/// <summary>
	/// Timer for one leg of the idle arm sway; LateUpdate replaces it with a fresh one each time it
	/// finishes.
	/// </summary>
	public SmoothStepHelper sshArmIdle;
	public float armZ1;
	public float armZ2;
	/// <summary>
	/// Right-arm local rotations with the z angle set to armZ1 and armZ2, captured in Start as the
	/// two ends of the idle sway.
	/// </summary>
	public Quaternion armQ1;
	public Quaternion armQ2;
	public float armDuration;
	/// <summary>
	/// Direction of the current sway leg; it flips each time sshArmIdle finishes.
	/// </summary>
	public bool armMovingTo2;
	/// <summary>
	/// True only during the frame in which a stealthed backstab landed, because LateUpdate clears
	/// it first thing.
	/// </summary>
	public bool justBackstabbed;
	public AudioSource backstabSound;

	public static string fontColor = "#97d586";

	public override void Awake () {
		gameObject.name = "Emerald Dagger";
	}
	public override void Start () {
		// Each z angle is written onto the arm and its localRotation is read back, so the
		// transform does the Euler-to-quaternion conversion; the arm stays at armZ2 until the next
		// pose write.
		float value = armZ1;
		Vector3 temp = hero.rightArm.transform.localEulerAngles;
		temp.z = value;
		hero.rightArm.transform.localEulerAngles = temp;
		armQ1 = hero.rightArm.transform.localRotation;
		
		value = armZ2;
		temp = hero.rightArm.transform.localEulerAngles;
		temp.z = value;
		hero.rightArm.transform.localEulerAngles = temp;
		armQ2 = hero.rightArm.transform.localRotation;
		
		sshArmIdle = SmoothStepHelper.CreateWithDuration(armDuration);
		armMovingTo2 = true;
	}
	public override void OnEnable () {
		// Stealth is dropped both when this weapon is enabled and when it is disabled, so it never
		// carries across these transitions.
		ResetHeroArmPositions();
		hero.stealthComponent.Unstealth();
	}
	public override void OnDisable () {
		hero.stealthComponent.Unstealth();
	}
	public override void LateUpdate () {
		justBackstabbed = false;
		Monster monster = null;
		CombatLog combatLog = hero.ui.combatLog;
		string heroAndWeaponName = "<color=" + fontColor + ">Emerald Dagger</color>";
		
		// With time scale at zero, input, hits and arm animation are all skipped.
		if(Time.timeScale > 0) {
			transform.localPosition = localPosition;
			if(hero.isAlive) {
				bool keyDown = HeroInput.GetActionDown(MimAction.Attack, hero);
				bool heroAttemptingBlock = HeroInput.GetAction(MimAction.ShieldBlock, hero); 
				// Stealth breaks whenever the hero cannot act, unless the large GUI is the reason,
				// and whenever the shield is raised.
				if((hero.CanDoStuff() == false && hero.ui.massiveGui.gameObject.activeSelf == false) || hero.shield.IsRaised()) {
					hero.stealthComponent.Unstealth();
				}
				// The swing fires only on the press frame. Block must not be held, the hero must
				// be able to act and the weapon wheel must be closed.
				if(keyDown && heroAttemptingBlock == false && hero.CanDoStuff() && hero.ui.weaponWheel.IsActive() == false) {
					hero.stats.attacksPerformed++;
					
					// Snaps the arm into the swing pose; this Euler angle wraps to about 63.98
					// degrees (-2096.024 + 6 × 360).
					float value = -2096.024f;
					Vector3 temp = hero.rightArm.transform.localEulerAngles;
					temp.z = value;
					hero.rightArm.transform.localEulerAngles = temp;
					
					AudioSource sound = (AudioSource) this.GetComponent(typeof(AudioSource));
					sound.pitch = Random.Range(0.8f, 1f);
					hero.ui.vm.PlaySoundEffect(sound);
					
					//Push hero forward. Important: Only add force here (NOT velocity)!
					if(hero.isStealthed == false) {
						// The hero is moved 0.25 units toward the facing side (negative x scale
						// means facing left), horizontal velocity is halved, then a 200–220 by
						// 80–105 force is applied.
						value = hero.transform.position.x + (hero.transform.localScale.x < 0 ? -0.25f : 0.25f);
						temp = hero.transform.position;
						temp.x = value;
						hero.transform.position = temp;
						float heroXForce = Random.Range(200f, 220f);
						if(hero.transform.localScale.x < 0) heroXForce *= -1;
						float yforce = Random.Range(80f, 105f);
						float vel = hero.rigidbody2D.velocity.x * 0.5f;
						Vector2 temp2 = hero.rigidbody2D.velocity;
						temp2.x = vel;
						hero.rigidbody2D.velocity = temp2;
						hero.rigidbody2D.AddForce(new Vector2(heroXForce, yforce));
					}
					
					bool hitBlock = false;
					GameObject block = null;
					// The query uses the tip's CircleCollider2D radius and a fixed layer mask.
					Collider2D[] hitThings = Physics2D.OverlapCircleAll (new Vector2(this.point.transform.position.x, this.point.transform.position.y), ((CircleCollider2D)this.point.GetComponent(typeof(CircleCollider2D))).radius, 1073742081);
					// Base damage is the sum of hero, weapon and three gear bonuses; only the
					// plain, non-backstab path passes it through GetAdjustedDamage.
					int realDamage = (hero.baseDamage + this.baseDamage + hero.passives.gear_emeraldDaggerDamage + hero.passives.gear_baseDamage + hero.passives.gear_meleeDamage);
					Vector3 hitPos = new Vector3(0, 0, 0);
					float xforce = 1;
					foreach(Collider2D coll in hitThings) {
						// The loop keeps overwriting hitPos and xforce for each collider, so the
						// cage push after the loop uses the values from the last collider.
						hitPos = (this.point.transform.position + coll.gameObject.transform.position) * 0.5f;
						xforce = Random.Range(80f, 100f);
						if(hero.transform.localScale.x < 0) xforce *= -1;
						
						string msg = string.Empty;
						Texture tex = null;
						
						if(coll.gameObject.tag == "Monster") {
							monster = (Monster) coll.gameObject.GetComponent(typeof(Monster));
							if(this.creaturesAttacked.Contains(monster) == false) {
								string monsterName = CombatLog.FormatStringWithColorTag(monster.gameObject.name);
								// Same-sign x scales mean both face the same way, so the hero is
								// behind: hero -1 and monster -0.8 gives true, hero 1 and monster
								// -1 gives false; zero counts as facing right.
								bool willBackstab = 
									(hero.transform.localScale.x < 0 && monster.transform.localScale.x < 0) || 
									(hero.transform.localScale.x >= 0 && monster.transform.localScale.x >= 0);
								int newDamage = 0;
								// A stealthed backstab deals maxHealth, halved and rounded up for
								// elites (45 becomes 23). The achievement needs a mobile button
								// area or steam manager, a hidden cheat console and, for elites,
								// health already at or below half.
								if(hero.isStealthed && willBackstab == true) { 
									this.justBackstabbed = true;
									hero.ui.vm.PlaySoundEffect(this.backstabSound);
									newDamage = monster.maxHealth;
									if(monster.isElite) newDamage = Mathf.CeilToInt((float)newDamage * 0.5f);
									if((hero.mobileButtonArea || hero.ui.steamManager) == true) {
										if(hero.ui.devConsole.cheatLines.gameObject.activeSelf == false) {
											if((monster.isElite == true && monster.health <= (float)monster.maxHealth * 0.5f) || monster.isElite == false) {
												hero.ui.achievementHelper.SendMessage("EmeraldDaggerBackstab");
											}
										}
									}
								}else if(willBackstab == true) {
									// An unstealthed backstab doubles the raw damage without
									// GetAdjustedDamage.
									newDamage = realDamage * 2;
									willBackstab = true;
								}else {
									newDamage = hero.GetAdjustedDamage(realDamage);
								}
								// Health is checked before DealDamage, so the number shows while
								// the monster is still alive; backstab numbers use 1.25 times the
								// font size.
								if(monster.health > 0) {
									Vector3 ftPos = !(bool)monster.floatingTextSpawnPoint ? hitPos : monster.floatingTextSpawnPoint.transform.position;
									FloatingText.CreateFloatingText(ftPos, FloatingText.FormatDamageForText(newDamage), Color.white, (int)(!willBackstab ? FloatingText.DamageDealtFontSize : FloatingText.DamageDealtFontSize * 1.25f), hero);
								}
								// Back-to-back hits by this weapon on a victim with the same name
								// merge into one log line with a running total: 10 then 12 shows
								// "for 22 damage". Matching is by name only.
								CombatLogEvent lastEvent = hero.ui.combatLog.GetLastEvent();
								
								if(lastEvent.weaponName == this.gameObject.name && lastEvent.victimName == monster.gameObject.name) {
									lastEvent.damageDealt += newDamage;
									combatLog.EditLastEntry("Your " + heroAndWeaponName + " shanked " + monsterName + " for " + lastEvent.damageDealt + " damage.");
								}else {
									combatLog.AddEntryWithTextures("Your " + heroAndWeaponName + " shanked " + monsterName + " for " + newDamage + " damage.", combatLog.emeraldDaggerTexture, null, null);
									lastEvent = combatLog.GetLastEvent();
									lastEvent.weaponName = this.gameObject.name;
									lastEvent.victimName = monster.gameObject.name;
									lastEvent.damageDealt = newDamage;
								}
								hero.stats.damageDealt += newDamage;
								
								monster.DealDamage(newDamage, DamageImpactType.Melee, this.gameObject, willBackstab, hero);
								hero.passives.GiveHealthOnHit();
								
								//Push monster away (important:only add force here! remove velocity first!)
								coll.gameObject.rigidbody2D.velocity = coll.gameObject.rigidbody2D.velocity * 0.1f;
								coll.gameObject.rigidbody2D.AddForce(new Vector2(xforce, Random.Range(125f, 145f)));
								
								// Recording the monster makes later overlaps during the same press
								// skip it.
								this.creaturesAttacked.Add(monster);
							}
						}else if(coll.gameObject.tag == "Block") {
							// Blocks are only noted here; the deflection is handled after the
							// loop.
							hitBlock = true;
							block = coll.gameObject;
						}else if(coll.gameObject.tag == "Spikes") {
							string wallHit = CombatLog.FormatStringWithColorTag("Spike Trap");
							msg = "Your " + heroAndWeaponName + " deflected off a " + wallHit + ".";
							// Spikes deflect on every swing, but the message below is added only
							// when it differs from the last log entry.
							MeleeWeaponHitSomethingSolid(hero);
						}else if(coll.gameObject.tag == "BossBody") {
							BossBody bossBody = (BossBody) coll.gameObject.GetComponent(typeof(BossBody));
							// Tracking the boss rather than the body part limits a multi-part boss
							// to one hit per press.
							if(this.creaturesAttacked.Contains(bossBody.boss) == false) {
								this.creaturesAttacked.Add(bossBody.boss);
								string bossName = CombatLog.FormatStringWithColorTag(bossBody.boss.gameObject.name);
								int oldRealDamage = realDamage;
								realDamage = hero.GetAdjustedDamage(realDamage);
								// Vulnerability is inferred when adjustment exactly doubled the
								// damage, e.g. 20 becomes 40.
								bool heroSeesMonsterVulnerable = (realDamage == oldRealDamage * 2 ? true : false);
								
								combatLog.AddEntryWithTextures("Your " + heroAndWeaponName + " shanked " + bossName + " for " + realDamage + " damage.", combatLog.emeraldDaggerTexture, null, null);
								hero.stats.damageDealt += realDamage;
								bossBody.DealDamageAndStuff(realDamage, hitPos, true, heroSeesMonsterVulnerable);
								hero.passives.GiveHealthOnHit();
							}
						}
						if(msg.Length > 0 && hero.ui.combatLog.GetLastEntry() != msg) {
							combatLog.AddEntryWithTextures(msg, combatLog.emeraldDaggerTexture, null, null);
						}
					}
					// A wall or cage deflects only if no creature was hit during this press; the
					// cage is pushed with three times the last xforce at hitPos.
					if(hitBlock == true && this.creaturesAttacked.Count == 0) {
						MeleeWeaponHitSomethingSolid(hero);
						string msg = string.Empty;
						Texture tex = null;
						
						if(block.name == "TheCage") {
							block.rigidbody2D.AddForceAtPosition(new Vector2(xforce * 3, Random.Range(200f, 220f)), hitPos);
							msg = "Your " + heroAndWeaponName + " deflected off the cage.";
						}else {
							msg = "Your " + heroAndWeaponName + " deflected off a wall.";
							tex = combatLog.wallTexture;
						}
					}
					// Any swing ends stealth.
					hero.stealthComponent.Unstealth();
				}else if(HeroInput.GetActionUp(MimAction.Attack, hero)) {
					// Releasing attack clears the per-press state so the next press can hit the
					// same creatures again.
					this.creaturesAttacked.Clear();
					this.hasHitSomethingSolid = false;
				}else if(hero.CanDoStuff() && hero.isStealthed && hero.ui.gameInfo.heroes.Count == 1) {
					Collider2D[] nearbyThings = Physics2D.OverlapCircleAll(hero.transform.position, 6f, 256);
					int nearbyCount = nearbyThings.Length;
					if(nearbyCount > 0) {
						if(hero.ui.cameraContainer.stealthKillZoom.zoomingIn == false) hero.ui.cameraContainer.stealthKillZoom.Zoom(true);
					}else if(hero.ui.cameraContainer.stealthKillZoom.zoomingIn) {
						hero.ui.cameraContainer.stealthKillZoom.Zoom(false);
					}
				}
				if(hero.CanDoStuff()) {
					// Holding attack gives the left arm a raised, shortened pose (y scale 0.657);
					// otherwise it rests at full scale while the right arm sways.
					if(heroAttemptingBlock == false && HeroInput.GetAction(MimAction.Attack, hero)) {
						float value = 19.59555f;
						Vector3 temp = hero.leftArm.transform.localEulerAngles;
						temp.z = value;
						hero.leftArm.transform.localEulerAngles = temp;

						value = 0.6572524f;
						temp = hero.leftArm.transform.localScale;
						temp.y = value;
						hero.leftArm.transform.localScale = temp;
					}else {
						float value = 11.17754f;
						Vector3 temp = hero.leftArm.transform.localEulerAngles;
						temp.z = value;
						hero.leftArm.transform.localEulerAngles = temp;

						int value2 = 1;
						temp = hero.leftArm.transform.localScale;
						temp.y = value2;
						hero.leftArm.transform.localScale = temp;
						
						//Idle fun
						if(armMovingTo2) hero.rightArm.transform.localRotation = Quaternion.Lerp(armQ1, armQ2, Mathf.SmoothStep(0, 1, sshArmIdle.GetPercentage()));
						else hero.rightArm.transform.localRotation = Quaternion.Lerp(armQ1, armQ2, Mathf.SmoothStep(1, 0, sshArmIdle.GetPercentage()));
					}
					
					// FadeOut runs only when the hero is not stealthed, at least 2 seconds have
					// passed since timeCheck and the stealth component is disabled.
					if(hero.isStealthed == false && ((Time.time - hero.stealthComponent.timeCheck) < 2) == false && hero.stealthComponent.enabled == false) {
						hero.stealthComponent.FadeOut();
					}
				}
				// The sway timer keeps cycling even on frames when the hero cannot act.
				if(sshArmIdle.IsDone()) {
					this.sshArmIdle = SmoothStepHelper.CreateWithDuration(armDuration);
					this.armMovingTo2 = (armMovingTo2 == true ? false : true);
				}
			}
		}
	}
	public override void ResetHeroArmPositions () {
		// Nothing happens unless the weapon sits under a root tagged Hero; hero is re-read from
		// that root before the fixed arm and blade pose is applied.
		if(this.transform.root.gameObject.tag == "Hero") {
			this.hero = (Hero) this.transform.root.gameObject.GetComponent(typeof(Hero));
			
			float value = 123.6473f;
			Vector3 temp = hero.rightArm.transform.localEulerAngles;
			temp.z = value;
			hero.rightArm.transform.localEulerAngles = temp;

			value = 8.91033f;
			temp = hero.leftArm.transform.localEulerAngles;
			temp.z = value;
			hero.leftArm.transform.localEulerAngles = temp;

			value = 233.788f;
			temp = this.transform.localEulerAngles;
			temp.z = value;
			this.transform.localEulerAngles = temp;

			int value2 = 1;
			temp = hero.leftArm.transform.localScale;
			temp.y = value2;
			hero.leftArm.transform.localScale = temp;

			// The Vector2 converts with z scale 0.
			this.transform.localScale = new Vector2(0.15f, 0.15f);
		}
	}
	public override void Init (Hero newHero) {
		hero = newHero;
		// Activating an inactive object runs OnEnable, which also resets the pose; the explicit
		// call covers an object that is already active.
		if(gameObject.activeSelf == false) gameObject.SetActive(true);
		ResetHeroArmPositions();
	}
}
