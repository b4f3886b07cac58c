/*
 * Implements a melee katana that, while its holder is alive and the game is running, poses the
 * hero's arms each frame the attack input is held. On the press frame it may teleport the hero
 * beside a nearby monster or boss, then damages whatever lies on a line between two child points.
 * Awake and Init both route through ResetHeroArmPositions, which restores the idle pose.
 * LateUpdate drives all attack logic and shares creaturesAttacked and hasHitSomethingSolid with
 * the base class, clearing them when the attack input is released.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Katana : Weapon2
{
	/// <summary>
	/// Owner whose arms, transform, input, stats and UI every method here reads; it must be set
	/// before LateUpdate or ResetHeroArmPositions run with a parent.
	/// </summary>
	public Hero hero;
	/// <summary>
	/// World positions of this point and pointB are the two ends of the linecast that decides what
	/// a swing hits.
	/// </summary>
	public GameObject pointA;
	public GameObject pointB;
	public GameObject smokePrefab;
	/// <summary>
	/// Side (+1 or -1) on which the hero lands beside an ordinary monster; it starts random and
	/// flips after every such teleport.
	/// </summary>
	public int xSide;
	
	/// <summary>
	/// Static, so every katana shares it; it is wrapped in a color tag around the word "Katana" in
	/// combat log entries.
	/// </summary>
	public static string fontColor = "#efda9a";
	
	/// <summary>
	/// Renames the object and applies the idle pose at once, then picks the first teleport side
	/// with a coin flip, since Range(0, 2) returns 0 or 1.
	/// </summary>
	public override void Awake()
	{
		gameObject.name = "Katana";
		ResetHeroArmPositions();
		xSide = UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1;
	}
	
	public override void ResetHeroArmPositions()
	{
		// Posing is skipped when the katana has no parent or sits inside chest contents, so a
		// loose or chest-held katana never touches hero arms.
		if (transform.parent && transform.parent.gameObject.tag != "TreasureChestContents")
		{		
			// These fixed angles and the 0.52 arm scale make up the idle pose that LateUpdate's
			// release branch restores.
			float minRotZ = 113.1344f;
			Vector3 eulers = hero.rightArm.transform.localEulerAngles;
			eulers.z = minRotZ;
			hero.rightArm.transform.localEulerAngles = eulers;
			
			float minRotZ2 = 122.4269f;
			Vector3 eulers2 = hero.leftArm.transform.localEulerAngles;
			eulers2.z = minRotZ2;
			hero.leftArm.transform.localEulerAngles = eulers2;
			
			float xScale = 0.52f;
			Vector3 scale = hero.leftArm.transform.localScale;
			scale.y = xScale;
			hero.leftArm.transform.localScale = scale;
			
			int minRotZ3 = -90;
			Vector3 eulers3 = transform.localEulerAngles;
			eulers3.z = minRotZ3;
			transform.localEulerAngles = eulers3;
			
			// localPosition comes from the base class and is the resting offset; LateUpdate also
			// reapplies it every frame before any attack pose.
			transform.localPosition = localPosition;
			// Z scale is set to zero, which flattens the sprite along depth.
			transform.localScale = new Vector3(0.12f, 0.12f, 0f);
		}
	}
	
	/// <summary>
	/// Binds a new owner, reactivates the object if it was hidden, then re-poses the arms for that
	/// owner.
	/// </summary>
	public override void Init(Hero newHero)
	{
		hero = newHero;
		
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		ResetHeroArmPositions();
	}
	
	public override void CreateSmoke()
	{
		// Spawns smoke at the hero's feet; teleport branches call it both before and after moving,
		// leaving smoke at the start and end points.
		GameObject.Instantiate(smokePrefab, hero.feetPosition.transform.position, Quaternion.identity);
	}
	
	public override void LateUpdate()
	{
		// A zero or negative time scale is treated as paused, so no pose, input or damage is
		// processed.
		if (Time.timeScale <= 0)
		{
			return;
		}
		
		if (transform.parent.gameObject.tag != "TreasureChestContents")
		{
			transform.localPosition = localPosition;
			
			if (hero.isAlive) 
			{
				String katanaString = "<color="+fontColor+">Katana</color>";
				bool hasClick1 = HeroInput.GetAction(MimAction.Attack, hero);
				bool hasClick2 = HeroInput.GetAction(MimAction.ShieldBlock, hero);
				// The pose and hits need attack held without block, the hero able to act, and the
				// weapon wheel closed; otherwise only the release branch can run.
				if (hasClick1 && !hasClick2 && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
				{
					hero.stats.attacksPerformed ++;
					
					transform.localPosition = new Vector3(-0.1787136f, -0.4721171f, 0f);
									
					float minRotZ = 47.90646f;
					Vector3 eulers = hero.rightArm.transform.localEulerAngles;
					eulers.z = minRotZ;
					hero.rightArm.transform.localEulerAngles = eulers;
					
					float minRotZ2 = -115.6472f;
					Vector3 eulers2 = transform.localEulerAngles;
					eulers2.z = minRotZ2;
					transform.localEulerAngles = eulers2;
					
					float minRotZ3 = 17.58525f;
					Vector3 eulers3 = hero.leftArm.transform.localEulerAngles;
					eulers3.z = minRotZ3;
					hero.leftArm.transform.localEulerAngles = eulers3;
					
					float xScale = 0.75f;
					Vector3 scale = hero.leftArm.transform.localScale;
					scale.y = xScale;
					hero.leftArm.transform.localScale = scale;
					
					// The pose above is reapplied every held frame, but teleport and damage happen
					// only on the frame the attack is first pressed.
					if (HeroInput.GetActionDown(MimAction.Attack, hero))
					{
						Collider2D[] monsterColliders = Physics2D.OverlapCircleAll(hero.transform.position, 8f, 256); // Layer 8 is the monster layer
						if (monsterColliders.Length > 0) {
							// When several monsters are in range, one is picked at random rather
							// than the nearest.
							GameObject creature = monsterColliders[UnityEngine.Random.Range(0, monsterColliders.Length)].gameObject;
							Monster tmpMonster = (Monster)creature.GetComponent(typeof(Monster));
							RhinoCatBoss rhinoCatBoss = null;
							// A collider on the monster layer without a Monster component is
							// checked for the boss component instead.
							if (!tmpMonster) {
								rhinoCatBoss = (RhinoCatBoss)creature.GetComponent(typeof(RhinoCatBoss));
							}
							if (rhinoCatBoss) {
								CreateSmoke();
								hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" teleported you beside "+CombatLog.FormatStringWithColorTag("Mr Bigguns")+"!", hero.ui.combatLog.katanaTexture);
								// A boss scaled non-negative on x puts the hero 1.5 collider
								// widths to the right of its head, facing left; otherwise the hero
								// goes to the left, facing right.
								if (rhinoCatBoss.transform.localScale.x >= 0)
								{
									hero.transform.localScale = new Vector3(-1f, hero.transform.localScale.y, hero.transform.localScale.z);
									hero.transform.position = rhinoCatBoss.head.transform.position+new Vector3(((BoxCollider2D)hero.GetComponent(typeof(BoxCollider2D))).size.x*1.5f, 0, 0);
								}
								else
								{
									hero.transform.localScale = new Vector3(1f, hero.transform.localScale.y, hero.transform.localScale.z);
									hero.transform.position = rhinoCatBoss.head.transform.position-new Vector3(((BoxCollider2D)hero.GetComponent(typeof(BoxCollider2D))).size.x*1.5f, 0, 0);
								}
								hero.rigidbody2D.velocity = Vector2.zero;
								CreateSmoke();
							}
							else {
								// Example: monster collider width 1.5 with xSide 1 gives 3 units
								// to the right, and the next teleport uses -1; a Zaerie multiplies
								// this to 8.4.
								float xDistance = ((BoxCollider2D)tmpMonster.GetComponent(typeof(BoxCollider2D))).size.x*2*xSide;
								xSide = xSide == 1 ? -1 : 1; // Flip itt
								
								hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" teleported you beside "+CombatLog.FormatStringWithColorTag(tmpMonster.gameObject.name)+"!", hero.ui.combatLog.katanaTexture);
								if (tmpMonster.monsterType == MonsterType.Zaerie) {
									xDistance *= 2.8f;
								}
								hero.transform.position = tmpMonster.transform.position+new Vector3(xDistance, 0, 0);
								hero.rigidbody2D.velocity = Vector2.zero;
								// The hero faces the monster: standing left of it gives scale x 1,
								// right of it gives -1.
								hero.transform.localScale = new Vector3(hero.transform.position.x < tmpMonster.transform.position.x ? 1 : -1, hero.transform.localScale.y, hero.transform.localScale.z);
								CreateSmoke();
							}
						}
						else if (Physics2D.OverlapCircle(hero.transform.position, 11f, 1073741824)) // Layer 30 is the bossBody layer
						{
							GameObject hydraManagerGameObject = GameObject.FindGameObjectWithTag("HydraManager");
							if (hydraManagerGameObject) {
								HydraManager hydraManager = (HydraManager)hydraManagerGameObject.GetComponent(typeof(HydraManager));
								Hydra closestLivingHydra = null;
								// Keeps the living hydra whose nose has the smallest x; on a tie
								// the earlier one in the list stays.
								foreach (Hydra hydra in hydraManager.hydras)
								{
									if (hydra.isAlive) {
										if (closestLivingHydra && hydra.head.nosePoint.transform.position.x >= closestLivingHydra.head.nosePoint.transform.position.x) {
											continue;
										}
										closestLivingHydra = hydra;
									}
								}
								if (closestLivingHydra) {
									CreateSmoke();
									hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" teleported you in front of the "+CombatLog.FormatStringWithColorTag("Hydra")+"!", hero.ui.combatLog.katanaTexture);
									hero.transform.localScale = new Vector3(1f, hero.transform.localScale.y, hero.transform.localScale.z);
									// Lands 2.5 hero collider widths left of and 0.5 below the
									// nose, facing right, matching the scale set just above.
									hero.transform.position = closestLivingHydra.head.nosePoint.transform.position-new Vector3(((BoxCollider2D)hero.GetComponent(typeof(BoxCollider2D))).size.x*2.5f, 0.5f, 0);
									hero.rigidbody2D.velocity = Vector2.zero;
									CreateSmoke();
								}
							}
							else {
								GameObject jazzaGameObject = GameObject.FindGameObjectWithTag("Jazza");
								if (jazzaGameObject) {
									// The tag is found on a child object, while the Jazza
									// component is read from its parent.
									Jazza jazza = (Jazza)jazzaGameObject.transform.parent.gameObject.GetComponent(typeof(Jazza));
									if (jazza.isAlive) {
										CreateSmoke();
										hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" teleported you beside "+CombatLog.FormatStringWithColorTag("Jazza")+"!", hero.ui.combatLog.katanaTexture);
										hero.transform.position = jazza.heroKatanaPosition.transform.position;
										if (jazza.transform.position.x > hero.transform.position.x) {
											hero.transform.localScale = new Vector3(1f, hero.transform.localScale.y, hero.transform.localScale.z);
										}
										else {
											hero.transform.localScale = new Vector3(-1f, hero.transform.localScale.y, hero.transform.localScale.z);
										}
										hero.rigidbody2D.velocity = Vector2.zero;
										CreateSmoke();
									}
								}
							}
						}
					
						// Effects
						float xA = pointA.transform.position.x;
						Vector3 iAmNotADumbfook = pointA.transform.position;
						Vector2 point1 = new Vector2(xA, iAmNotADumbfook.y);
						float xB = pointB.transform.position.x;
						Vector3 iAmNotADumbfook2 = pointB.transform.position;
						Vector2 point2 = new Vector2(xB, iAmNotADumbfook2.y);
						
						// Every collider crossed on the masked layers is returned, so one swing
						// can hit several targets.
						RaycastHit2D[] hits = Physics2D.LinecastAll(point1, point2, 1073742081); // Layers 0, 8 and 30
						Boss tmpBossVar = null;
						int _damage = hero.baseDamage+baseDamage+hero.passives.gear_katanaDamage+hero.passives.gear_baseDamage+hero.passives.gear_meleeDamage;
						int _damageToSet = hero.GetAdjustedDamage(_damage);
						// A hit counts as critical only when the adjusted damage is exactly
						// double: base 10 adjusted to 20 is a crit, but 10 or 19 is not.
						bool damageIsCrit = _damageToSet != _damage * 2 ? false : true;
						bool hasHitSomething = false;
						RaycastHit2D hitToUse = new RaycastHit2D();
						foreach (RaycastHit2D hit in hits) 
						{
							string hitColliderTag = hit.collider.gameObject.tag;
							
							if (hitColliderTag == "Monster")
							{
								Monster creature = (Monster)hit.transform.gameObject.GetComponent(typeof(Monster));
								// creaturesAttacked lasts until the attack is released, so each
								// monster takes damage once per press-and-hold even across
								// repeated press frames.
								if (creature && !creaturesAttacked.Contains(creature))
								{
									if (creature.health > 0)
									{
										Vector3 position = new Vector3();
										if (creature.floatingTextSpawnPoint) {
											position = creature.floatingTextSpawnPoint.transform.position;
										}
										else {
											position = hit.point;
										}
										// Critical hits draw the number 1.25 times larger; the
										// text is only shown while the monster still has health.
										FloatingText.CreateFloatingText(position, FloatingText.FormatDamageForText(_damageToSet), Color.white, (int)(!damageIsCrit ? FloatingText.DamageDealtFontSize : FloatingText.DamageDealtFontSize*1.25f), hero);
									}
									base.DealMeleeDamageToMonster(creature, hero, _damageToSet, damageIsCrit);
									
									hero.passives.GiveHealthOnHit();
									
									hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" sliced "+CombatLog.FormatStringWithColorTag(creature.gameObject.name)+" for "+_damageToSet+" damage.", hero.ui.combatLog.katanaTexture);
									creaturesAttacked.Add(creature);
								}
							}
							else if (hitColliderTag == "Spikes")
							{
								// Unlike walls, each spike collider crossed triggers the solid-hit
								// response and a log entry on its own.
								base.MeleeWeaponHitSomethingSolid(hero);
								String spikesColorized = CombatLog.FormatStringWithColorTag("Spike Trap");
								hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" hit a "+spikesColorized+".", hero.ui.combatLog.katanaTexture);
							}
							else if (hitColliderTag == "Block")
							{
								// Only the last Block or Pinwheel hit along the line is kept; it
								// is handled after the loop.
								hasHitSomething = true;
								hitToUse = hit;
							}
							else if (hitColliderTag == "Pinwheel")
							{
								hasHitSomething = true;
								hitToUse = hit;
							}
							else if (hitColliderTag == "BossBody")
							{
								BossBody bossBody = (BossBody)hit.collider.gameObject.GetComponent(typeof(BossBody));
								if (bossBody) {
									// Consecutive colliders belonging to the same boss deal damage
									// once per swing, since only the most recent boss is
									// remembered.
									if (bossBody.boss != tmpBossVar)
									{
										tmpBossVar = bossBody.boss;
										
										hero.passives.GiveHealthOnHit();
										
										hero.stats.damageDealt += _damageToSet;
										bossBody.DealDamageAndStuff(_damageToSet, hit.point, true, damageIsCrit);
									}
								}
								else {
									Debug.LogWarning("BossBody does not appear to exist on "+hit.collider.gameObject.name);
								}
							}
						}
						
						// A wall or cage hit gives feedback only when no monster has been struck
						// since the attack was last released.
						if (hasHitSomething && creaturesAttacked.Count == 0)
						{
							base.MeleeWeaponHitSomethingSolid(hero);
							if (hitToUse.collider.gameObject.name == "TheCage") {
								// The push follows the hero's facing: horizontal force is 300 to
								// 360 and vertical force is 200 to 220, applied at the hit point.
								float forceToApply = UnityEngine.Random.Range(100f, 120f);
								if (hero.transform.localScale.x < 0) {
									forceToApply *= -1;
								}
								hitToUse.collider.rigidbody2D.AddForceAtPosition(new Vector2(forceToApply*3, UnityEngine.Random.Range(200f, 220f)), hitToUse.point);
								hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" hit the cage.", hero.ui.combatLog.katanaTexture);
							}
							else {
								hero.ui.combatLog.AddEntryWithTextures("Your "+katanaString+" hit a wall.", hero.ui.combatLog.katanaTexture);
							}
						}
						
						// Don't indent before this, it will only play once per hit (if multiple hits)
						AudioSource sound = (AudioSource)GetComponent(typeof(AudioSource));
						// Random pitch between 0.8 and 1.0 varies the swing sound on each press.
						sound.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
						hero.ui.vm.PlaySoundEffect(sound);
					}
				}
				else if (HeroInput.GetActionUp(MimAction.Attack, hero))
				{
					// Releasing ends the hold, so the list of struck monsters and the solid-hit
					// flag are reset and the idle pose returns.
					creaturesAttacked.Clear();
					ResetHeroArmPositions();
					
					hasHitSomethingSolid = false;
				}
			}
		}
	}
}
