/*
 * Base class for weapons, holding shared stats, the per-swing hit list and empty virtual hooks for
 * subclasses to override. Two helpers carry real logic. DealMeleeDamageToMonster damages and
 * knocks back a monster once until creaturesAttacked is cleared. MeleeWeaponHitSomethingSolid
 * plays the bounce, sparks and sound once, until a subclass clears hasHitSomethingSolid.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Weapon2 : InventoryItem
{
	public int level;
	public int baseDamage;
	public Vector3	localPosition;
	
	public AudioSource	equipSound;
	
	/// <summary>
	/// Subclasses clear this at the start of each swing. DealMeleeDamageToMonster skips any monster
	/// already in it.
	/// </summary>
	public List<Creature>	creaturesAttacked = new List<Creature>();
	
	public AudioSource	hitWallSound;
	
	public GameObject	solidHitSparksPrefab;
	public GameObject	sparksPoint;
	/// <summary>
	/// Latch that limits the solid-hit effects to once until a subclass resets it.
	/// </summary>
	public bool	hasHitSomethingSolid = false;
	
	public ArmToUse armToUse;
	
	public override void Awake ()
	{
		hasHitSomethingSolid = false;
		// Forces baseDamage to 1 for subclasses that call this.
		baseDamage = 1;
	}
	
	public override void ResetHeroArmPositions ()
	{}
		
	public override void Init (Hero newHero)
	{}

	public virtual void Start () {}
	public virtual void Update () {}
	public virtual void LateUpdate () {}
	public virtual void OnEnable () {}
	public virtual void OnDisable () {}
	public virtual void CreateSmoke () {}
	public virtual void SetSSH () {}
	public virtual void EquipInit () {}
	public virtual void UnequipInit () {}
	public virtual void PlayReturnSpeech () {}
	public virtual void PlayThrowingSound () {}
	public virtual void ActivateFlame () {}
	public virtual void DeactivateFlame () {}
	public virtual Monster GetClosestMonster (Vector3 projectileSpawnPoint, bool requireLineOfSight) => null;
	public virtual BossBody GetClosestBossBody (Vector3 projectileSpawnPoint, bool requireLineOfSight) => null;
	
	public override void DealMeleeDamageToMonster (Monster monster, Hero hero, int damageAmount, bool isCrit)
	{
		if(!creaturesAttacked.Contains(monster))
		{	
			hero.stats.damageDealt += damageAmount;
			monster.DealDamage(damageAmount, DamageImpactType.Melee, gameObject, isCrit, hero);
			// Knockback sign follows the hero's facing: negative when localScale.x is below zero.
			var knockbackDir = Random.Range(80f, 100f);
			
			if (hero.transform.localScale.x < 0)
			{
				knockbackDir *= -1;
			}
			
			// Existing motion is cut to 10% before the knockback force.
			monster.gameObject.rigidbody2D.velocity = monster.gameObject.rigidbody2D.velocity * 0.1f;
			monster.gameObject.rigidbody2D.AddForce(new Vector2(knockbackDir, Random.Range(100f, 150f)));
			
			creaturesAttacked.Add(monster); 
		}
	}

	
	public override void MeleeWeaponHitSomethingSolid (Hero hero)
	{
		// Later calls do nothing until the flag is cleared.
		if( !hasHitSomethingSolid)
		{
			hasHitSomethingSolid = true;
			
			hero.DealDamage(0, ElementType.SacrificialKittens);
			
			if (solidHitSparksPrefab)
			{
				Instantiate(solidHitSparksPrefab, sparksPoint.transform.position, Quaternion.identity);	
			}
			
			// Pushes the hero against its facing: -75 when localScale.x is zero or above.
			float knockback = hero.transform.localScale.x < 0 ? 75 : -75;
			
			hero.rigidbody2D.AddForce(new Vector2(knockback, 50));
			
			if (hitWallSound)
			{
				hitWallSound.pitch = Random.Range(0.9f, 1.1f);
				hero.ui.vm.PlaySoundEffect(hitWallSound);
			}
		}
	}
}
