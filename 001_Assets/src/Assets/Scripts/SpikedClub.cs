/*
 * Drives a club held by the hero, checked every LateUpdate. Holding attack raises the club and
 * hops the hero up. Releasing it slams the hero downward and swings the club in front. While the
 * club stays in front, circle overlaps around it damage monsters and boss bodies, or bounce the
 * hero off solid objects. The damage, knockback and hit-sound pitch all depend on the target's
 * remaining health. The inherited creaturesAttacked list is cleared on each new press and stops a
 * creature from being hit twice in one swing. A timed Invoke of ResetHeroArmPositions restores the
 * rest pose after resetDelay. Init must supply the hero before LateUpdate runs, since every step
 * reads it.
 */
using UnityEngine;
using System.Collections.Generic;

		
[System.Serializable]
public class SpikedClub : Weapon2
{
	[System.NonSerialized]
	public static string fontColor = "#dabcb4";
	
	public Hero hero;
	//Club Ball
	public GameObject	point;
	/// <summary>
	/// Each circle is one overlap test per frame, at the circle's world position with radius times
	/// the club's localScale.x. While attack is still held, only the first two in list order are
	/// tested.
	/// </summary>
	public List<CircleCollider2D>	circles = new List<CircleCollider2D>();
	/// <summary>
	/// Only overlaps from this circle count Block, Pinwheel or Spikes as a solid hit.
	/// </summary>
	public CircleCollider2D	smallCircle;
	public AudioSource	upSound;
	public AudioSource	completeSound;
	/// <summary>
	/// Upward impulse on press. On release the hero's vertical velocity becomes -2.5 times this, so
	/// 4 gives -10.
	/// </summary>
	public float	heroJumpAmount;
	/// <summary>
	/// Knockback is a quarter of this at full health and all of it at zero. With 8 and a target at
	/// half health, Lerp(8, 2, 0.5) gives 5.
	/// </summary>
	public float	maxKnockbackAmount;
	public float	resetDelay;
	/// <summary>
	/// True from press until release or reset.
	/// </summary>
	public bool	clubIsUp;
	/// <summary>
	/// True from release until reset; hit detection runs only while it is set.
	/// </summary>
	public bool	clubIsInFront;
	
	//Physics Materials
	public List<PhysicsMaterial2D>	physicsMaterials;
	
	public AudioSource	dealDamageSound;

	/// <summary>
	/// Does not call the base Awake, so baseDamage keeps its serialized value instead of being
	/// forced to 1.
	/// </summary>
	public override void Awake ()
	{
		gameObject.name = "Spiked Club";
	}
	
	public override void LateUpdate ()
	{
		// While paused, both pose and hit logic are skipped.
		if (Time.timeScale <= 0)
		{
			return;
		}
		// The club always sorts one below the arm and sleeve: 8 and 7 with the shield raised, 5
		// and 4 otherwise.
		if (hero.shield.IsRaised())
		{
			hero.rightArm.GetComponent<SpriteRenderer>().sortingOrder = 8;
			hero.rightSleeve.sortingOrder = 8;
			GetComponent<SpriteRenderer>().sortingOrder = 7;
			
			// Raising the shield drops a raised club at once.
			if (clubIsUp)
			{
				ResetHeroArmPositions();		
			}
		}
		else
		{
			hero.rightArm.GetComponent<SpriteRenderer>().sortingOrder = 5;
			hero.rightSleeve.sortingOrder = 5;
			GetComponent<SpriteRenderer>().sortingOrder = 4;
		}
				
		// If the hero is blocked, a pending delayed reset runs immediately instead of waiting for
		// resetDelay.
		if (hero.shield.IsRaised() || ((!hero.CanDoStuff() && !hero.isFlinching) || hero.ui.weaponWheel.IsActive()))
		{
			if (IsInvoking("ResetHeroArmPositions"))
			{
				CancelInvoke();
				ResetHeroArmPositions();
			}
		}
		if (clubIsUp && hero.isFlinching)
		{
			ResetHeroArmPositions();
		}
		
		
		
		// Outside these conditions the pose resets every frame, unless the hero is flinching.
		if (hero.isAlive && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive() && !hero.shield.IsRaised())
		{
			CombatLog cl =	hero.ui.combatLog;
			string msg = "<color=" + fontColor + ">Spiked Club</color>";
			
			// attackPressed is true only on the press frame. GetAction stays true while held, so
			// the press steps run once but the raised pose is reapplied every held frame.
			bool attackPressed = HeroInput.GetActionDown(MimAction.Attack, hero);
			
			if(HeroInput.GetAction(MimAction.Attack, hero))
			{
				// Stops a reset queued by an earlier release from snapping the arms back during
				// this swing.
				CancelInvoke();
				
				//Swinging the Club Left
				if (attackPressed)
				{
					clubIsUp = true;
					clubIsInFront = false;
					upSound.pitch = Random.Range(0.9f, 1.1f);
					hero.ui.vm.PlaySoundEffect(upSound);
					
					// Zeroing vertical speed first makes the hop the same height whether the hero
					// was rising or falling.
					Vector2 heroVelocity = hero.rigidbody2D.velocity;
					heroVelocity.y = 0;
					hero.rigidbody2D.velocity = heroVelocity;
					hero.rigidbody2D.AddForce(new Vector2(0, heroJumpAmount), ForceMode2D.Impulse);
					
					hero.DoJumpEffects(false);
					
					// A new swing may hit every creature again.
					creaturesAttacked.Clear();
				}
				
				SetLocalEulerZ(hero.rightArm.transform, 191.176f);
				
				transform.localPosition = new Vector3(-0.114f, -0.5f, 0);
				SetLocalEulerZ(transform, 214.7316f);
				
				SetLocalEulerZ(hero.leftArm.transform, 212.4921f);
				
				SetLocalScaleY(hero.leftArm.transform, 1.311372f);
			}
			
			
			//Releasing Attack Type
			else if (HeroInput.GetActionUp(MimAction.Attack, hero ))
			{
				// Clearing the latch lets MeleeWeaponHitSomethingSolid fire once more for this
				// swing.
				clubIsUp = false;
				
				hasHitSomethingSolid = false;
				
				if (upSound.isPlaying)
				{
					upSound.Stop();
				}
				
				completeSound.pitch = Random.Range(0.9f, 1.1f);
				hero.ui.vm.PlaySoundEffect(completeSound);

				Vector2 heroVelocity = hero.rigidbody2D.velocity;
				heroVelocity.y = (heroJumpAmount * -2.5f);
				hero.rigidbody2D.velocity = heroVelocity;
							
				SetLocalEulerZ(hero.rightArm.transform, 79.28007f);
							
				transform.localPosition = new Vector3(-0.016f, -0.521f, 0);
				SetLocalEulerZ(transform, 199.6813f);
				
				SetLocalEulerZ(hero.leftArm.transform, 88.27826f);
				
				SetLocalScaleY(hero.leftArm.transform, 0.6916515f);
				
				clubIsInFront = true;
				
				hero.stats.attacksPerformed++;

				// Rest pose returns after resetDelay unless a new press or a blocking state
				// cancels it.
				Invoke("ResetHeroArmPositions", resetDelay);
			}
			//Hitting Things
			if (clubIsInFront)
			{
				var hitSomethingSolid = false;
				GameObject hitSolidObj = null;
				// isCrit is inferred from the adjusted damage being exactly double: a total of 6
				// adjusted to 12 counts as a crit.
				var totalBaseDamage = hero.baseDamage + baseDamage + hero.passives.gear_baseDamage + hero.passives.gear_spikedClubDamage + hero.passives.gear_meleeDamage;
				var critDmg = hero.GetAdjustedDamage(totalBaseDamage);
				var isCrit = critDmg == (totalBaseDamage * 2);
				
				var attackNotReleased = !HeroInput.GetActionUp(MimAction.Attack, hero);
				
				// While still held, hits count only once the hero is falling. On the release frame
				// they count whatever the velocity.
				if (attackNotReleased && hero.rigidbody2D.velocity.y >= 0)
				{
					return;
				}
				
				Vector3 contactPoint = Vector3.zero;
				Vector3 fltspawnPoint = Vector3.zero;
				float knockbackDir = 0;
				string textToAdd = "";
				Texture textureToAdd = null;
				
				var countHits = 0;
				foreach (CircleCollider2D circle in circles)
				{
					// Overlaps test layers 0, 8 and 30.
					var hits = Physics2D.OverlapCircleAll(new Vector2(circle.transform.position.x, circle.transform.position.y), circle.radius * transform.localScale.x, 1 | (1<<8) | (1<<30));
					// Counts circles tested, not targets hit.
					countHits += 1;
					foreach (var hit in hits)
					{
						// Contact point is the midpoint between the club's point and the target.
						contactPoint = (point.transform.position + hit.gameObject.transform.position) * 0.5f;	
						
						// Knockback sign follows the hero's facing: negative when localScale.x is
						// below zero.
						knockbackDir = Random.Range(100f, 120f);
						if (hero.transform.localScale.x < 0)
						{
							knockbackDir *= -1;
						}
						
						textToAdd = "";
						textureToAdd = null;
				                        
						switch (hit.gameObject.tag)
						{
							case "Monster":
								var monster = hit.gameObject.GetComponent(typeof(Monster)) as Monster;
								
								// Each monster is damaged at most once per swing, until the next
								// press clears the list.
								if(!creaturesAttacked.Contains(monster))
								{
									if(monster.health > 0)
									{
										// Moving the spawn point onto the monster texture so that we can see the damage numbers more easily.
										fltspawnPoint = monster.floatingTextSpawnPoint ? monster.floatingTextSpawnPoint.transform.position : contactPoint;
										// Crits show the number at 1.25 times the normal font
										// size.
										FloatingText.CreateFloatingText(fltspawnPoint, FloatingText.FormatDamageForText(critDmg), Color.white, (int)(isCrit ? (FloatingText.DamageDealtFontSize * 1.25f) : FloatingText.DamageDealtFontSize), hero);
										
									}
		
									
									var formattedName = CombatLog.FormatStringWithColorTag(hit.gameObject.name);
									var lastCLEvent = hero.ui.combatLog.GetLastEvent();
									
									// Consecutive hits by this weapon on the same victim merge
									// into one log line with a running total.
									if (lastCLEvent.weaponName == gameObject.name && lastCLEvent.victimName == hit.gameObject.name)
									{
										lastCLEvent.damageDealt += critDmg;
										cl.EditLastEntry("Your " + msg + " assaulted " + formattedName + " for " + lastCLEvent.damageDealt + " damage.");
									}
									else
									{
										cl.AddEntryWithTextures("Your " + msg + " assaulted " + formattedName + " for " + critDmg + " damage.", cl.spikedClubTexture, cl.spikedClubTexture, cl.GetTextureFromString(hit.gameObject.name, CombatLog.TextureType_Left));
										lastCLEvent = cl.GetLastEvent();
										lastCLEvent.weaponName = gameObject.name;
										lastCLEvent.victimName = hit.gameObject.name;
										lastCLEvent.damageDealt = critDmg;
									}
									
									hero.passives.GiveHealthOnHit();
									
									hero.stats.damageDealt += critDmg;
									
									// Get percentage remaining.
									var percentRem = (monster.health * 1f) / monster.maxHealth;
									
									// Set the pitch to a value between 1.2 amd 0.8 based on the percentage.
									dealDamageSound.pitch = Mathf.Lerp(1.2f, 0.8f, percentRem);
									
									hero.ui.vm.PlaySoundEffect(dealDamageSound);
									
									// Existing motion is cut to 10% so the knockback dominates.
									hit.gameObject.rigidbody2D.velocity = hit.gameObject.rigidbody2D.velocity * 0.1f;
									hit.gameObject.rigidbody2D.AddForce(new Vector2(knockbackDir, Random.Range(100f, 120f)));
									
									var kbAmount = Mathf.Lerp(maxKnockbackAmount, maxKnockbackAmount * 0.25f, percentRem);
									var knockback = kbAmount;
									
									// Knock the monster back in the direction the hero is facing
									if (hero.transform.localScale.x < 0)
									{
										knockback = -kbAmount;
									}
									
									// Regular knockback
									hit.gameObject.rigidbody2D.AddForce(new Vector2(knockback + hero.rigidbody2D.velocity.x, kbAmount), ForceMode2D.Impulse);
									// A Zaerie has its velocity reversed after the knockback
									// forces.
									if(hit.GetComponent(typeof(Zaerie))) hit.rigidbody2D.velocity = -hit.rigidbody2D.velocity;
									
									
									// Damage at the bottom of the swing
									var physicsDam = Mathf.RoundToInt(Mathf.SmoothStep(critDmg * 0.5f, 0f, percentRem));	
									if( physicsDam > 0)
									{
										FloatingText.CreateFloatingText(fltspawnPoint, FloatingText.FormatDamageForText(physicsDam), Color.white, (int)(isCrit ? (FloatingText.DamageDealtFontSize * 1.25f - 2) : (FloatingText.DamageDealtFontSize - 2)), hero);
									}
									// Base and extra damage go out in one call.
									monster.DealDamage(critDmg + physicsDam, DamageImpactType.Melee, gameObject, isCrit, hero);
				                                        
				                                        
									
									hero.ui.spikedClubExplosionParticles.transform.position = contactPoint;
									hero.ui.spikedClubExplosionParticles.Emit(25);
									
									
									// The monster may have been destroyed by the damage.
									if(monster && monster.health > 0) // Monster could be destroyed after the damage is dealt to it.
									{
										var monsterBoxCollider2D = hit.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
										if(monsterBoxCollider2D)
										{
											// Lower health picks a higher index: 35% selects index
											// 6 and 5% selects index 9. At full health the
											// material is left alone. The list needs at least ten
											// entries.
											var mHealthPercent = monster.health * 1f / monster.maxHealth;
											
											if (mHealthPercent <= 0.1f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[9];
											else if (mHealthPercent <= 0.2f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[8];
											else if (mHealthPercent <= 0.3f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[7];
											else if (mHealthPercent <= 0.4f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[6];
											else if (mHealthPercent <= 0.5f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[5];
											else if (mHealthPercent <= 0.6f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[4];
											else if (mHealthPercent <= 0.7f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[3];
											else if (mHealthPercent <= 0.8f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[2];
											else if (mHealthPercent <= 0.9f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[1];
											else if (mHealthPercent < 1f)
												monsterBoxCollider2D.sharedMaterial = physicsMaterials[0];
							                				
										}
									}
									// Recorded only after all damage and effects have been
									// applied.
									creaturesAttacked.Add(monster); 
								}
							
							break;
							
							
							case "Block":
							if(circle == smallCircle)
							{
								hitSomethingSolid = true;
								hitSolidObj = hit.gameObject;
							}
							break;
							
							case "Pinwheel":
							if(circle == smallCircle)
							{
								hitSomethingSolid = true;
								hitSolidObj = hit.gameObject;
							}
							break;
							
							case "Spikes":
							if(circle == smallCircle)
							{
								hitSomethingSolid = true;
								hitSolidObj = hit.gameObject;
							}
							break;
				                	   	
				                	   	
							// Hits are recorded against the owning boss, so several body parts of
							// one boss count once per swing. Boss hits get no knockback here.
							case "BossBody":   		
							var bb = hit.gameObject.GetComponent(typeof(BossBody)) as BossBody;
							if(!creaturesAttacked.Contains(bb.boss))
							{
								creaturesAttacked.Add(bb.boss);
								
								var formattedName2 = CombatLog.FormatStringWithColorTag(bb.boss.gameObject.name);
								
								cl.AddEntryWithTextures("Your " + msg + " assaulted " + formattedName2 + " for " + critDmg + " damage.", cl.axeTexture, cl.axeTexture, null);
								hero.passives.GiveHealthOnHit();
								
								hero.stats.damageDealt += critDmg;
								
								bb.DealDamageAndStuff(critDmg, contactPoint, true, isCrit);
							}
				                		
							break;
						}
						
						if(textToAdd.Length > 0 && hero.ui.combatLog.GetLastEntry() != textToAdd)
						{
							cl.AddEntryWithTextures(textToAdd, cl.axeTexture, cl.axeTexture, textureToAdd);
						}
					}
					
					// While the attack is still held, only the first two circles are tested on
					// this follow-through.
					if (attackNotReleased && countHits == 2) // Force only 2 attacks on followthrough
					{
						break;
					}
				}
				
				// Bouncing happens only if no creature has been hit since the last press.
				if(hitSomethingSolid && creaturesAttacked.Count == 0)
				{
					// hasHitSomethingSolid limits these effects to once per release.
					MeleeWeaponHitSomethingSolid(hero);
					
					if (hitSolidObj.name == "TheCage")
					{
						// Push the cage away from the hit
						hitSolidObj.rigidbody2D.AddForceAtPosition(new Vector2(knockbackDir * 3, Random.Range(200f, 220f)), contactPoint);
						textToAdd = "Your " + msg + " deflected off the cage.";
					}
					else
					{
						textToAdd = "Your " + msg + " deflected off a wall.";
						textureToAdd = cl.wallTexture;
					}
					
					// The hero is pushed back against its facing and upward.
					hero.rigidbody2D.AddForce(new Vector2(-hero.transform.localScale.x * 1.5f, 6), ForceMode2D.Impulse);
				}
			}
		}
		else if (!hero.isFlinching)
		{
			ResetHeroArmPositions();
		}
	}
	
	/// <summary>
	/// Clearing both flags stops hit detection. Resetting the club scale to 0.25 also sets the
	/// overlap radius factor used when hits are checked.
	/// </summary>
	public override void ResetHeroArmPositions ()
	{
		clubIsUp = false;
		clubIsInFront = false;
		
		SetLocalEulerZ(hero.rightArm.transform, 349.4482f);
				
		SetLocalEulerZ(hero.leftArm.transform, 8.91033f);
		SetLocalScaleY(hero.leftArm.transform, 1);
		
		SetLocalScaleY(hero.rightArm.transform, 1);
		
		SetLocalEulerZ(transform, 271.0154f);
		transform.localScale = new Vector3(0.25f, 0.25f, 1);
		transform.localPosition = new Vector3(-0.141f, -0.592f, 0);
	}
	
	/// <summary>
	/// Must run before LateUpdate, since every pose and hit step reads hero.
	/// </summary>
	public override void Init (Hero newHero)
	{
		hero = newHero;
		ResetHeroArmPositions();
		
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Changes only the z angle and keeps x and y.
	/// </summary>
	private static void SetLocalEulerZ (Transform target, float z)
	{
		Vector3 angles = target.localEulerAngles;
		angles.z = z;
		target.localEulerAngles = angles;
	}
	
	/// <summary>
	/// Changes only the y scale and keeps x and z.
	/// </summary>
	private static void SetLocalScaleY (Transform target, float y)
	{
		Vector3 scale = target.localScale;
		scale.y = y;
		target.localScale = scale;
	}
}
