/*
 * A damageable Hydra segment that turns each frame toward the segment above it and routes hits to
 * its parent boss. A hit shows blood, flashes the sprites and subtracts health. It then either
 * slays the boss or plays a hit sound, and the head can also flinch.
 */
using UnityEngine;
using System;

[Serializable]
public class HydraBody : BossBody
{
	//----------------------
	
	public HydraBody bodyAbove;
	public HydraBodyPart part;

	//---------------------
	
	public virtual void Update()
	{
		// LookAt aims the segment at the one above, and its x angle is reused as a z rotation so
		// the sprite turns within the 2D plane.
		transform.LookAt(bodyAbove.transform.position);
		transform.localRotation = Quaternion.Euler( 0,0,transform.localEulerAngles.x );
	}
	
	//---------------------
	
	public override void DealDamage( int amount, bool flinch )
	{
		boss.health -= amount;
		
		((Hydra) boss.GetComponent(typeof(Hydra))).UpdateSpritesForBlood();
		
		boss.DropHalfwayHealthGlobeIfNeeded();
		
		// Health is clamped at 0, and isAlive is cleared before Slay runs.
		if( boss.health <= 0 )
		{
			boss.health = 0;
			
			boss.isAlive = false;
			boss.Slay();
		}
		else
		{
			HydraHead head = ((Hydra) boss.GetComponent(typeof(Hydra))).head;
			HydraBodyPart part = this.part;
			
			switch(part)
			{
				case HydraBodyPart.Head:
				
					if( flinch )
					{
						head.hitSound.pitch = UnityEngine.Random.Range( 0.9F, 1.2F );
						boss.hero.ui.vm.PlaySoundEffect( head.hitSound );
						
						// The timestamp lives on the Hydra, so a Hydra flinches at most once every
						// 2 seconds, while the hit sound still plays on every flinching hit.
						if( Time.time >= head.hydra.timeLastFlinched + 2F )
						{
							head.hydra.timeLastFlinched = Time.time;
							((HydraHeadFlinch) head.GetComponent(typeof(HydraHeadFlinch))).Flinch();
						}
					}
					break;
				
				case HydraBodyPart.Body:
					
					head.hitSound.pitch = UnityEngine.Random.Range( 0.8F, 0.9F );
					boss.hero.ui.vm.PlaySoundEffect( head.hitSound );
					break;
			}
		}
	}
	
	//----------------------
	
	public override void DealDamageAndStuff( int amount, Vector3 positionHit, bool flinch, bool isCrit )
	{
		// Hits on a dead boss are ignored; crits emit 20 blood particles instead of 10.
		if( boss.isAlive )
		{
			GameObject bloodSplat = boss.hero.ui.prefabMaster.CreateBloodSplat( positionHit );
			((SpriteRenderer) bloodSplat.GetComponent(typeof(SpriteRenderer))).color = boss.bloodColor;
			
			ParticleSystem ps = ((Hydra) boss.GetComponent(typeof(Hydra))).bloodSplash;
			ps.transform.position = positionHit;
			
			ps.Emit( !isCrit ? 10 : 20 );
			((SpriteHitFlasher) boss.GetComponent(typeof(SpriteHitFlasher))).FlashSprites();
			
			DealDamage( amount, flinch );
			
			FloatingText.CreateFloatingText( positionHit, FloatingText.FormatDamageForText( amount ), Color.white, FloatingText.DamageDealtFontSize, boss.hero );
		}
	}
}
