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
		attackSpeed = !hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 1 : 0.5F;
	}
	
	//------------------------------

	public virtual void Update()
	{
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
}
