/*
 * The saw on a Zaerie's arm handles contact damage and shield blocks. Each hit or block knocks the
 * Zaerie back, and visible collisions throw sparks and play a throttled sound. When the saw
 * becomes visible it can also wake the Zaerie and its facing script.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
[Serializable]
public class ZaerieHandSaw : MonoBehaviour
{
	public Zaerie zaerie;
	public ParticleSystem sparks;
	public Hero hero;
	public float timeSoundLastPlayed;
	public virtual void  Start()
	{
		// Each saw gets a slightly different pitch, between 0.9 and 1.1.
		audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
	}
	
	public virtual void  OnBecameVisible()
	{
		// The saw can come on screen before the body does, so it wakes the Zaerie itself.
		if (!zaerie.enabled)
		{
			zaerie.enabled = true;
			((MonsterAlwaysFacesHero)(zaerie.GetComponent(typeof(MonsterAlwaysFacesHero)))).enabled = true;
		}
	}
	
	public virtual void  OnCollisionEnter2D( Collision2D coll)
	{
		Vector2 collPoint = coll.contacts[0].point;
		string collTag = coll.gameObject.tag;
		switch (collTag)
		{
			case "Hero":
				// A hit needs a hero who can take damage, at least 0.85 s since the Zaerie's last
				// hit, and no block from the saw's position. For example, after a hit at 10.0 s
				// the next can land at 10.85 s.
				if (((hero.CanTakeDamage()) && (!(Time.time < zaerie.lastTimeHitHero + 0.85f))) && !(hero.CanBlockExplosion(transform.position)))
				{
					int netDamage = ((Monster)(zaerie.GetComponent(typeof(Monster)))).baseDamage;
					int damageReceived = hero.DealDamage(netDamage, ElementType.Physical);
					hero.ui.prefabMaster.CreateBloodSplat(collPoint);
					hero.ui.EmitBloodSplashAtPosition(collPoint);
					FloatingText.CreateFloatingText(collPoint, FloatingText.FormatDamageForText(damageReceived), Color.white, FloatingText.HeroTookDamageFontSize, hero);
					zaerie.lastTimeHitHero = Time.time;
					BounceBackFromCollision(coll);
					hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + Zaerie.fontColor + ">Zaerie's Buzzsaw</color> cut you for " + damageReceived + " damage."), hero.ui.combatLog.zaerieTexture, null, null);
				}
				break;
			case "Shield":
				hero.ShakeScreen();
				hero.stats.shieldBlocks++;
				FloatingText.CreateFloatingText(collPoint, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
				BounceBackFromCollision(coll);
				string shieldTextForLog = "Your <color=" + Shield.fontColor + ">Shield</color> blocked <color=" + Zaerie.fontColor + ">Zaerie's Buzzsaw</color>.";
				// The shield entry is skipped if it matches the last log line, so repeated blocks
				// don't flood the log.
				if ((hero.ui.combatLog.GetLastEntry() != shieldTextForLog))
				{
					hero.ui.combatLog.AddEntryWithTextures(shieldTextForLog, hero.ui.combatLog.shieldTexture, null, null);
				}
				break;
		}
		if (((SpriteRenderer)(GetComponent(typeof(SpriteRenderer)))).isVisible)
		{
			// The spark count scales with frame time. At 60 fps, 150/60 = 2.5, which
			// Mathf.RoundToInt rounds to 2, and at 30 fps it gives 5.
			sparks.Emit(Mathf.RoundToInt(150 * Time.deltaTime));
			// The sound plays at most once every 0.1 s.
			if (!(Time.time < timeSoundLastPlayed + 0.1f))
			{
				hero.ui.vm.PlaySoundEffect(audio);
				timeSoundLastPlayed = Time.time;
			}
		}
	}
	
	public virtual void  BounceBackFromCollision( Collision2D coll)
	{
		float pushedXAmount = default(float);
		// The velocity is cut to at most 2 % before the push, so the bounce does not depend on the
		// incoming speed.
		zaerie.rigidbody2D.velocity = zaerie.rigidbody2D.velocity * UnityEngine.Random.Range(0, 0.02f);
		float bouncebackPushXAmount = UnityEngine.Random.Range(125f, 145f);
		// If the saw is left of the object it struck, it is pushed left, and otherwise right, by
		// 125 to 145, plus 20 to 25 upward.
		pushedXAmount = (transform.position.x < coll.gameObject.transform.position.x) ? -(bouncebackPushXAmount) : bouncebackPushXAmount;
		zaerie.rigidbody2D.AddForce(new Vector2(pushedXAmount, UnityEngine.Random.Range(20f, 25f)));
	}
	
	public virtual void  Main()
	{
	}
	
}
