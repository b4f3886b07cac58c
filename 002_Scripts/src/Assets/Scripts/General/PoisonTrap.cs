/*
 * Init reads the attack-speed punishment and starts a timed loop. ReleaseCloud spawns a cloud into
 * the current level, and ShrinkCloud shrinks it 4 s later. The cloud is destroyed 2.5 s after
 * that, and the next release follows 4 to 6 s on. Every frame, Update looks for heroes inside the
 * cloud's circle, then damages each one, logs the hit and shows floating text.
 */
using UnityEngine;
using System;

// A ceiling trap that lets out a poison cloud now and then; a hero inside the cloud is hurt, at most once
// every 0.75 s (half that when enemies attack twice as fast), as the spikes do.
[Serializable]
public class PoisonTrap : MonoBehaviour
{
	[NonSerialized]
	public static string fontColor = "#8fd14f";

	public int damage;
	public Hero hero;
	public GameObject poisonCloudPrefab;
	public PoisonCloudColliderResizer cloud;
	public AudioSource releaseSound;
	public float attackSpeed = 1;
	/// <summary>
	/// Starts at -2 so the first hit is never held back by the cooldown.
	/// </summary>
	public float timeLastHitAHero = -2;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		attackSpeed = hero.ui.punisher.finalPunishments.EnemiesAttackTwiceAsFast() ? 0.5f : 1;
		Invoke("ReleaseCloud", UnityEngine.Random.Range(1f, 4f));
	}

	public virtual void ReleaseCloud()
	{
		cloud = (PoisonCloudColliderResizer)((GameObject)Instantiate(poisonCloudPrefab, transform.position, Quaternion.identity)).GetComponent(typeof(PoisonCloudColliderResizer));
		hero.levelCreator.AddToCurrentLevel(cloud.gameObject);
		if (releaseSound)
		{
			hero.ui.vm.PlaySoundEffect(releaseSound);
		}
		Invoke("ShrinkCloud", 4f);
	}

	public virtual void ShrinkCloud()
	{
		cloud.Shrink();
		Destroy(cloud.gameObject, 2.5f);
		Invoke("ReleaseCloud", UnityEngine.Random.Range(4f, 6f));
	}

	public virtual void Update()
	{
		// With attackSpeed 0.5 the gap is 0.375 s. A cloud whose circle is disabled, such as one
		// being shrunk if its circle is switched off, does no harm.
		if (cloud && cloud.circle.enabled && Time.time >= timeLastHitAHero + 0.75f * attackSpeed)
		{
			// The world radius is the collider radius times the absolute x scale: radius 1.5 at
			// scale -2 gives 3.
			float radius = cloud.circle.radius * Mathf.Abs(cloud.circle.transform.lossyScale.x);
			foreach (Collider2D coll in Physics2D.OverlapCircleAll(cloud.circle.transform.position, radius, 8192))
			{
				Hero h = (Hero)coll.GetComponent(typeof(Hero));
				if (h && h.CanTakeDamage())
				{
					// One timestamp for all heroes: every hero in the circle this frame is hit,
					// and then the shared cooldown starts.
					timeLastHitAHero = Time.time;
					int totalDamage = h.DealDamage(damage, ElementType.Acid);
					h.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor("<color=" + fontColor + ">Poison Trap</color> poisoned you for " + totalDamage + " damage."), h.ui.combatLog.skullTexture, null, null);
					Vector3 textPosition = h.floatingTextSpawnPoint ? h.floatingTextSpawnPoint.transform.position : h.transform.position;
					FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(totalDamage), Color.white, FloatingText.HeroTookDamageFontSize, h);
				}
			}
		}
	}
}
