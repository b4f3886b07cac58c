/*
 * A Hydra boss that targets the rightmost living hero when several heroes play and swaps its body
 * and head sprites through four damage stages. When slain, it first disables its head. Only once
 * HydraManager reports no Hydra alive does it open the chests and scatter souls, coins, hearts and
 * a small key. attackSpeed, set in Start, scales every delay in HydraHead's attack cycle.
 */
using UnityEngine;
using System;

[Serializable]
public class Hydra : Boss
{
	//------------------------------
	
	public HydraHead head;
	public ParticleSystem bloodSplash;
	public ParticleSystem vomitExplosion;
	public SpriteRenderer[] bodySpriteRenderers;
	
	public Sprite[] bodySprites;
	public Sprite[] headSprites;
	
	public float attackSpeed;
	public float timeLastFlinched;
	
	//------------------------------
	
	[NonSerialized]
	public static string fontColor = "#849862";
	
	//------------------------------
	
	public virtual void Start()
	{
		gameObject.name = "Hydra";
		// 1 keeps the normal timings; 0.5 halves all of HydraHead's delays, so attacks come twice
		// as often.
		attackSpeed = !hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 1 : 0.5F;
	}
	
	//------------------------------

	public virtual void Update()
	{
		// With several heroes, the target is the living hero with the greatest x; ties keep the
		// first one found, and if none is alive the current target stays.
		if( hero.ui.gameInfo.heroes.Count > 1 )
		{
			Hero heroToAttack = null;
			
			foreach( Hero h in hero.ui.gameInfo.heroes )
			{
				if( h.isAlive )
				{
					if( heroToAttack )
					if( h.transform.position.x <= heroToAttack.transform.position.x )
					{
						continue;
					}
					
					heroToAttack = h;
				}
			}
			
			if( heroToAttack )
			{
				hero = heroToAttack;
			}
		}
	}
	
	//------------------------------
	
	public virtual void UpdateSpritesForBlood()
	{
		// The 1.0F factor avoids integer division. Full health uses index 0, a ratio of 0.66 or
		// more uses 1, 0.33 or more uses 2, and anything lower uses 3; 50 of 100 gives 0.5 and
		// index 2. Both sprite arrays need four entries.
		float p = ( health * 1.0F / maxHealth );
		
		Sprite bodySpriteToUse = null;
		
		if( health == maxHealth )
		{
			bodySpriteToUse = bodySprites[0];
			((SpriteRenderer) head.GetComponent(typeof(SpriteRenderer))).sprite = headSprites[0];
		}
		else if( p >= 0.66F )
		{
			bodySpriteToUse = bodySprites[1];
			((SpriteRenderer) head.GetComponent(typeof(SpriteRenderer))).sprite = headSprites[1];
		}
		else if( p >= 0.33F )
		{
			bodySpriteToUse = bodySprites[2];
			((SpriteRenderer) head.GetComponent(typeof(SpriteRenderer))).sprite = headSprites[2];
		}
		else
		{
			bodySpriteToUse = bodySprites[3];
			((SpriteRenderer) head.GetComponent(typeof(SpriteRenderer))).sprite = headSprites[3];
		}
		
		foreach( SpriteRenderer sr in bodySpriteRenderers )
		{
		    sr.sprite = bodySpriteToUse;
		}
	}
	
	//------------------------------
	
	// A Hydra stops vomiting when slain; the last one's death opens the chests, drops the loot and plays the fanfare.
	public override void Slay()
	{
		head.enabled = false;
		hero.ui.vm.PlaySoundEffect( head.deathSound );
		hero.stats.enemiesSlain++;
		if( healthBar ) Destroy( healthBar.gameObject );
		
		HydraManager manager = (HydraManager) GameObject.FindGameObjectWithTag("HydraManager").GetComponent(typeof(HydraManager));
		if( manager.HydrasAreAlive() ) return;
		
		OpenTreasureChests();
		hero.eventsCompleted++;
		Vector3 lootPosition = head.transform.position;
		// Each hero gets 6 souls plus both extra-soul passives, placed within one unit of the
		// head; coins number 12 to 22 because Random.Range excludes its int upper bound, plus
		// passive extras.
		foreach( Hero h in hero.ui.gameInfo.heroes )
			for( int i = 0; i < 6 + h.passives.extraSouls + h.passives.gear_extraSouls; i++ )
				hero.ui.poolManager.PutSoulAtPosition( lootPosition + new Vector3( UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0 ), h );
		if( !hero.ui.punisher.finalPunishments.NoCoinsFromSlainEnemies() )
			for( int i = UnityEngine.Random.Range(12, 23) + Coin.GetExtraCoinsFromAllHeroPassives(hero); i > 0; i-- )
				Monster.MakeLootFly( hero.ui.poolManager.PutCoinAtPosition( lootPosition, 1 ).gameObject );
		if( !hero.ui.punisher.finalPunishments.NoHeartsFromSlainEnemies() )
			for( int i = 0; i < 3; i++ )
				Monster.MakeLootFly( hero.ui.poolManager.PutHeartAtPosition( lootPosition ).gameObject );
		hero.ui.gameInfo.ExecuteHealthOnKillForAllHeroes();
		GameObject key = (GameObject) Instantiate( hero.ui.prefabMaster.smallKey, lootPosition, Quaternion.identity );
		((SmallKey) key.GetComponent(typeof(SmallKey))).Init( hero );
		Monster.MakeLootFly( key );
		manager.PlayFanfare();
	}
}
