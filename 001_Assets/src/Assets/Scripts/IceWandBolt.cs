/*
 * Homes an ice wand bolt on a creature, or failing that on a boss body, and on arrival deals its
 * damage, logs the hit and explodes. If both targets are gone before arrival, the bolt explodes
 * without dealing damage. Explode plays a burst from a shared particle system and a sound at the
 * bolt, detaches the bolt's trail into the level and destroys the bolt.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class IceWandBolt : MonoBehaviour
{
	public Creature targetCreature;
	public BossBody targetBossBody;
	public float movementSpeed;
	public Hero hero;
	public float distanceThreshold;
	public AudioClip explosionClip;
	public int damage;
	public bool damageIsCrit;
	public ParticleSystem particleTrail;

	public virtual void Update()
	{
		if(!(Object)targetCreature && !(Object)targetBossBody)
		{
			Explode();
		}
		else
		{
			// The creature takes priority; the boss body is used only when the creature reference
			// is null.
			Vector3 targetPosition = ((Object)targetCreature == (Object)null) ? ((Component)targetBossBody).transform.position : ((Component)targetCreature).transform.position;
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, movementSpeed * Time.deltaTime);
			// The hit fires once the bolt is within distanceThreshold. MoveTowards stops exactly
			// on the target, so the check is reached even when the threshold is zero.
			if(!(Vector3.Distance(transform.position, targetPosition) > distanceThreshold))
			{
				string targetName = null;
				if((bool)(Object)targetCreature)
				{
					Monster monster = (Monster)((Component)targetCreature).GetComponent(typeof(Monster));
					// Text appears only for a monster above zero health, but the damage and push
					// still apply.
					if(monster.health > 0)
					{
						Vector3 textPosition = (!(Object)monster.floatingTextSpawnPoint) ? ((Component)monster).transform.position : monster.floatingTextSpawnPoint.transform.position;
						// Crits show larger text: e.g. a font size of 40 becomes (int)(40 * 1.25)
						// = 50.
						FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(damage), Color.white, (int)((!damageIsCrit) ? FloatingText.DamageDealtFontSize : FloatingText.DamageDealtFontSize * 1.25f), hero);
					}
					((Component)monster).rigidbody2D.mass = 1.5f;
					if((bool)(Object)(Zaerie)((Component)monster).GetComponent(typeof(Zaerie)))
					{
						((Component)monster).rigidbody2D.gravityScale = 0.02f;
					}
					// The stats record the bolt's full damage value.
					hero.stats.damageDealt += damage;
					monster.DealDamage(damage, DamageImpactType.Melee, ((Component)this).gameObject, damageIsCrit, hero);
					hero.passives.GiveHealthOnHit();
					((Component)monster).rigidbody2D.AddForce(new Vector2(0f, Random.Range(115f, 115f)));
					((Creature)monster).ActivateIcicles();
					targetName = CombatLog.FormatStringWithColorTag(((Object)((Component)monster).gameObject).name);
					hero.ui.combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", IceWand.fontColor), ">Ice Wand</color> chilled "), targetName), " for "), damage), " damage."), hero.ui.combatLog.iceWandTexture, null, null);
					Explode();
				}
				else
				{
					if((bool)(Object)targetBossBody)
					{
						hero.stats.damageDealt += damage;
						targetBossBody.DealDamageAndStuff(damage, transform.position, true, damageIsCrit);
						hero.passives.GiveHealthOnHit();
						targetName = CombatLog.FormatStringWithColorTag(((Object)((Component)targetBossBody.boss).gameObject).name);
						hero.ui.combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", IceWand.fontColor), ">Ice Wand</color> chilled "), targetName), " for "), damage), " damage."), hero.ui.combatLog.iceWandTexture, null, null);
						Explode();
					}
				}
			}
		}
	}

	public virtual void Explode()
	{
		((Component)hero.ui.iceWandBoltExplosion).transform.position = transform.position;
		hero.ui.iceWandBoltExplosion.Emit(45);
		// The volume is a tenth of the hero's effects level.
		AudioSource.PlayClipAtPoint(explosionClip, transform.position, hero.ui.vm.sfxLevel * 0.1f);
		hero.levelCreator.AddToCurrentLevel(((Component)particleTrail).gameObject);
		particleTrail.enableEmission = false;
		e selfDestructor = (e)((Component)particleTrail).gameObject.AddComponent(typeof(e));
		// The trail, now parented to the level, stays after the bolt is destroyed; the added
		// component's SelfDestruct is scheduled 0.75 s later.
		selfDestructor.Invoke("SelfDestruct", 0.75f);
		Object.Destroy((Object)((Component)this).gameObject);
	}
}
