/*
 * A melee weapon driven from LateUpdate. Pressing Attack, while not blocking, with the hero able
 * to act and the weapon wheel closed, poses the arm and runs Swing. Releasing Attack clears the
 * per-swing hit list and restores the rest pose. Swing does one overlap test around the axe head
 * and logs each hit. It damages each boss once per swing through the inherited creaturesAttacked
 * list. A wall hit is reported only when creaturesAttacked is still empty.
 */
using UnityEngine;
using System;

// The hero's starting weapon: a swing on Attack chops whatever is within reach of its head.
[Serializable]
public class Axe : Weapon2
{
	[NonSerialized]
	public static string fontColor = "#c9c9c9";

	public Hero hero;
	public GameObject point;	// The axe head, with a CircleCollider2D giving its reach.

	public override void Awake()
	{
		base.Awake();
		gameObject.name = "Axe";
	}

	public override void Init(Hero newHero)
	{
		hero = newHero;
		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
		}
		ResetHeroArmPositions();
	}

	public override void ResetHeroArmPositions()
	{
		if (hero)
		{
			SetLocalEulerZ(hero.rightArm.transform, 113.1344f);
			// The rest offset comes from the inherited localPosition field.
			transform.localPosition = localPosition;
			SetLocalEulerZ(transform, -90);
		}
	}

	public override void LateUpdate()
	{
		// Does nothing while paused (timeScale 0) or without a living hero.
		if (Time.timeScale <= 0 || !hero || !hero.isAlive)
		{
			return;
		}
		if (HeroInput.GetActionDown(MimAction.Attack, hero) && !HeroInput.GetAction(MimAction.ShieldBlock, hero) && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
		{
			Swing();
		}
		else if (HeroInput.GetActionUp(MimAction.Attack, hero))
		{
			// Runs on release even if the press was blocked. Clearing here is what lets the next
			// press hit the same targets again.
			creaturesAttacked.Clear();
			hasHitSomethingSolid = false;
			ResetHeroArmPositions();
		}
	}

	public virtual void Swing()
	{
		hero.stats.attacksPerformed++;
		SetLocalEulerZ(hero.rightArm.transform, 47.90646f);
		SetLocalEulerZ(transform, -115.6472f);
		AudioSource sound = (AudioSource)GetComponent(typeof(AudioSource));
		if (sound)
		{
			sound.pitch = UnityEngine.Random.Range(0.8f, 1f);
			hero.ui.vm.PlaySoundEffect(sound);
		}

		CombatLog combatLog = hero.ui.combatLog;
		string axeName = "<color=" + fontColor + ">Axe</color>";
		int damage = hero.GetCurrentBaseDamageWithWeapon();
		int adjustedDamage = hero.GetAdjustedDamage(damage);
		// A crit is detected only as exactly double damage: base 10 adjusted to 20 is a crit,
		// while 15 is not.
		bool isCrit = adjustedDamage == damage * 2;
		bool hitBlock = false;
		float radius = ((CircleCollider2D)point.GetComponent(typeof(CircleCollider2D))).radius;
		foreach (Collider2D coll in Physics2D.OverlapCircleAll(point.transform.position, radius, 1073742081)) // Layers 0, 8 and 30
		{
			// Midpoint of the axe head and the hit collider. With the head at (2, 0) and a monster
			// at (4, 0), this gives (3, 0).
			Vector3 hitPosition = (point.transform.position + coll.transform.position) * 0.5f;
			if (coll.gameObject.tag == "Monster")
			{
				Monster monster = (Monster)coll.gameObject.GetComponent(typeof(Monster));
				if (monster && !creaturesAttacked.Contains(monster))
				{
					// Damage text is shown only for monsters above zero health, but the log entry
					// and damage still happen.
					if (monster.health > 0)
					{
						Vector3 textPosition = monster.floatingTextSpawnPoint ? monster.floatingTextSpawnPoint.transform.position : hitPosition;
						// Crit text is drawn at 1.25 times the normal damage font size.
						FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(adjustedDamage), Color.white, (int)(isCrit ? FloatingText.DamageDealtFontSize * 1.25f : FloatingText.DamageDealtFontSize), hero);
					}
					combatLog.AddEntryWithTextures("Your " + axeName + " chopped " + CombatLog.FormatStringWithColorTag(monster.gameObject.name) + " for " + adjustedDamage + " damage.", combatLog.axeTexture, null, null);
					DealMeleeDamageToMonster(monster, hero, adjustedDamage, isCrit);
					hero.passives.GiveHealthOnHit();
				}
			}
			else if (coll.gameObject.tag == "BossBody")
			{
				BossBody bossBody = (BossBody)coll.gameObject.GetComponent(typeof(BossBody));
				if (bossBody && !creaturesAttacked.Contains(bossBody.boss))
				{
					// The boss is recorded before damage, so a boss made of several BossBody
					// colliders takes one hit per swing.
					creaturesAttacked.Add(bossBody.boss);
					combatLog.AddEntryWithTextures("Your " + axeName + " chopped " + CombatLog.FormatStringWithColorTag(bossBody.boss.gameObject.name) + " for " + adjustedDamage + " damage.", combatLog.axeTexture, null, null);
					hero.stats.damageDealt += adjustedDamage;
					bossBody.DealDamageAndStuff(adjustedDamage, hitPosition, true, isCrit);
					hero.passives.GiveHealthOnHit();
				}
			}
			else if (coll.gameObject.tag == "Block" || coll.gameObject.tag == "Spikes" || coll.gameObject.tag == "Pinwheel")
			{
				hitBlock = true;
			}
		}
		// Blocks, spikes and pinwheels count as a wall hit only when creaturesAttacked is empty.
		if (hitBlock && creaturesAttacked.Count == 0)
		{
			MeleeWeaponHitSomethingSolid(hero);
			combatLog.AddEntryWithTextures("Your " + axeName + " hit a wall.", combatLog.axeTexture, combatLog.wallTexture, null);
		}
	}

	/// <summary>
	/// localEulerAngles returns a Vector3 copy, so z is changed on the copy and the whole vector is
	/// written back.
	/// </summary>
	private static void SetLocalEulerZ(Transform target, float z)
	{
		Vector3 angles = target.localEulerAngles;
		angles.z = z;
		target.localEulerAngles = angles;
	}
}
