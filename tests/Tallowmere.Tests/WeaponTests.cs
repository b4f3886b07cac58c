using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// J41–J45, J51: the weapons, the bomb, the potions, hearts and globes, the weapon wheel; and their rules.
	public class WeaponTests : World
	{
		// J41: LeftArrow with each melee weapon hurts the monster in reach by the weapon's damage; the dagger
		// stabbing a monster's back (both facing right) deals double.
		[Theory]
		[InlineData("Axe", 1)]
		[InlineData("SpikedClub", 1)]
		[InlineData("Katana", 1)]
		[InlineData("EmeraldDagger", 2)]
		public void MeleeWeaponHurtsTheMonsterInReach(string weapon, int times)
		{
			Hero hero = Home();
			if (weapon != "Axe") Give(hero, weapon);
			// A crit chance of 0 keeps the damage fixed.
			hero.passives.critChance = 0;
			// 1.6 in front is within reach; hero and ogre both face right, so the dagger stabs the
			// back and deals double (times = 2).
			Monster ogre = Spawn(hero, "Ogre", 1.6f);
			ogre.maxHealth = ogre.health = 20;
			Frames(2);
			Press(KeyCode.LeftArrow);
			Frames(30);
			Assert.Equal(20 - times * hero.GetCurrentBaseDamageWithWeapon(), ogre.health);
			Assert.Equal(2, hero.GetCurrentBaseDamageWithWeapon());	// the hero's 0, the weapon's 1, its +1 Base Damage
		}

		// Crits: with a crit chance of 100% every hit deals double and shows bigger.
		[Fact]
		public void CritsDoubleTheDamage()
		{
			Hero hero = Home();
			hero.passives.critChance = 100;
			// 3 doubled is 6.
			Assert.Equal(6, hero.GetAdjustedDamage(3));
			Monster ogre = Spawn(hero, "Ogre", 1.6f);
			ogre.maxHealth = ogre.health = 20;
			Frames(2);
			Press(KeyCode.LeftArrow);
			// The base damage of 2, doubled: 20 - 4 = 16.
			Assert.Equal(16, ogre.health);
			Assert.True(Shows("-4 Health"));
			Give(hero, "RocketLauncher");	// a rocket's blast crits once: 3 becomes 6
			Frames(30);
			Hold(KeyCode.LeftArrow, 20);
			// 16 - 6 = 10.
			Assert.Equal(10, ogre.health);
			hero.passives.critChance = 0;
			// The gear's crit chance is cleared too, or a hit could still crit.
			hero.passives.gear_critChance = 0;
			Assert.Equal(3, hero.GetAdjustedDamage(3));
		}

		// J41: the katana teleports the hero beside a monster up to 8 away and slices it.
		[Fact]
		public void KatanaTeleportsBesideAMonsterAndSlicesIt()
		{
			Hero hero = Home();
			Give(hero, "Katana");
			Monster ogre = Spawn(hero, "Ogre", 6f);
			ogre.maxHealth = ogre.health = 20;
			Frames(2);
			float x = hero.transform.position.x;
			// Held for one frame only: the teleport and slice happen on the first frame.
			Engine.Press(KeyCode.LeftArrow);
			Frames(1);
			// Within 1 of two ogre widths.
			Assert.Equal(2 * ogre.GetComponent<BoxCollider2D>().size.x, Mathf.Abs(hero.transform.position.x - ogre.transform.position.x), 1);	// two widths off
			Assert.True(hero.transform.position.x > x + 2);
			Engine.Release(KeyCode.LeftArrow);
			Assert.True(ogre.health < 20);
			Assert.True(Logged(hero, "teleported you beside"));
		}

		// J41: standing still with the emerald dagger the hero fades into stealth; a stealthy stab in a monster's
		// back slays it outright, one from the front is a plain stab and ends the stealth.
		[Fact]
		public void EmeraldDaggerStealthBackstabSlays()
		{
			Hero hero = Home();
			Give(hero, "EmeraldDagger");
			hero.passives.critChance = 0;
			Assert.False(hero.isStealthed);
			Frames(150);
			Assert.True(hero.isStealthed);
			Monster front = Spawn(hero, "Ogre", 1.6f);
			front.maxHealth = front.health = 50;
			front.transform.localScale = new Vector3(-1, 1, 1);	// facing the hero
			Frames(1);
			Press(KeyCode.LeftArrow);
			// From the front it is a plain stab of 2, not doubled: 50 - 2 = 48.
			Assert.Equal(48, front.health);
			Assert.False(hero.isStealthed);
			UnityEngine.Object.Destroy(front.gameObject);
			// 150 frames standing still bring the stealth back.
			Frames(150);
			Assert.True(hero.isStealthed);
			Monster back = Spawn(hero, "Ogre", 1.6f);
			back.maxHealth = back.health = 50;
			Frames(1);
			Press(KeyCode.LeftArrow);
			Assert.True(Logged(hero, "shanked <color=#a061da>Ogre</color> for 50 damage"));
			// A destroyed Unity object compares false.
			Assert.False(back);
		}

		// J42: the ice wand's bolt chills (icicles), the rocket explodes and throws the monster back, the flame sets
		// it on fire; each for the weapon's damage.
		[Theory]
		[InlineData("IceWand", 5f)]
		[InlineData("RocketLauncher", 5f)]
		[InlineData("Flamethrower", 1.6f)]
		public void RangedWeaponHitsWithItsEffect(string weapon, float dx)
		{
			Hero hero = Home();
			Give(hero, weapon);
			hero.passives.critChance = 0;
			Monster ogre = Spawn(hero, "Ogre", dx);
			ogre.maxHealth = ogre.health = 20;
			// 30 frames let the spawned ogre settle.
			Frames(30);
			float x = ogre.transform.position.x;
			Hold(KeyCode.LeftArrow, 20);
			Frames(20);
			// At least the weapon's 2 damage.
			Assert.True(ogre.health <= 18);
			if (weapon == "IceWand") Assert.True(ogre.iciclesAreActive);
			if (weapon == "RocketLauncher") Assert.True(ogre.transform.position.x > x + 1);
			if (weapon == "Flamethrower")
			{
				Assert.True(ogre.onFire);
				int health = ogre.health;
				Frames(60);
				Assert.True(ogre.health < health);	// still burning
				Assert.True(Logged(hero, "was burnt for 2 damage"));
				ogre.maxHealth = ogre.health = 100;	// outlasts the fire, which goes out within 5 s of catching
				Frames(360);
				Assert.False(ogre.onFire);
				Assert.True(ogre.isAlive);
			}
		}

		// Area damage: a rocket's blast hurts each monster within its radius, not one farther away.
		[Fact]
		public void RocketBlastHurtsEveryMonsterNearIt()
		{
			Hero hero = Home();
			Give(hero, "RocketLauncher");
			hero.passives.critChance = 0;
			// 5 and 6 lie within the blast; 9.5 lies outside it.
			Monster first = Spawn(hero, "Ogre", 5f), second = Spawn(hero, "Ogre", 6f), far = Spawn(hero, "Ogre", 9.5f);
			foreach (Monster m in new[] { first, second, far }) m.maxHealth = m.health = 20;
			Frames(30);
			Hold(KeyCode.LeftArrow, 20);
			Assert.Equal(17, first.health);	// 3: the hero's 0, the launcher's 1, its +1 Base Damage, the outfit's +1 Explosion Damage
			Assert.Equal(first.health, second.health);
			Assert.Equal(20, far.health);
		}

		// J44: the health potion, equipped and used, restores half the max health over two seconds.
		[Fact]
		public void HealthPotionRestoresHealth()
		{
			Hero hero = Home();
			hero.health = 30;
			Press(KeyCode.UpArrow);	// the next item: the potion
			Assert.NotNull(hero.inventory.equippedItem.GetComponent<HealthPotion>());
			Press(KeyCode.LeftArrow);
			Assert.True(Shows("Restoring health..."));
			Frames(150);
			// 30 + 50, half of the max health of 100.
			Assert.Equal(80, hero.health);
			Assert.True(Logged(hero, "Health Potion</color> took effect"));
			Assert.NotNull(hero.inventory.equippedItem.GetComponent<Axe>());	// used up, back to the axe
		}

		// J44: the anti-stun potion makes the hero unstunnable for 300 s.
		[Fact]
		public void AntiStunPotionGivesStunImmunity()
		{
			Hero hero = Home();
			Give(hero, "AntiStunPotion");
			while (!hero.inventory.equippedItem.GetComponent<AntiStunPotion>()) Press(KeyCode.UpArrow);
			Press(KeyCode.LeftArrow);
			Assert.True(hero.buffs.antiStunPotionEnabled);
			// The range allows for the frame or two that pass after use.
			Assert.InRange(hero.buffs.antiStunPotionEndTime - Time.time, 299.9f, 300f);
			Assert.True(Shows("Unstunnable!"));
		}

		// J45: a slain monster drops a heart or a health globe (a sure drop here); walking into it heals, "+N Health".
		[Fact]
		public void HeartOrGlobeFromASlainMonsterHeals()
		{
			Hero hero = Home();
			hero.health = 40;
			hero.passives.extraHealthDropChance = 100;
			Monster ogre = Spawn(hero, "Ogre", 1.6f);
			ogre.health = 1;
			Frames(2);
			Press(KeyCode.LeftArrow);
			Assert.False(ogre);
			Component drop = (Component)UnityEngine.Object.FindObjectOfType<Heart>() ?? UnityEngine.Object.FindObjectOfType<HealthGlobe>();
			Assert.NotNull(drop);
			// A heart heals 10, a globe 34.
			int heal = drop is Heart ? 10 : 34;
			// Steps toward the drop two frames at a time, at most 300 times, and stops once health
			// changes.
			for (int i = 0; i < 300 && hero.health == 40; i++)
			{
				KeyCode key = drop.transform.position.x > hero.transform.position.x ? KeyCode.D : KeyCode.A;
				Hold(key, 2);
			}
			Assert.Equal(40 + heal, hero.health);
			Assert.True(Shows("+" + heal + " Health"));
		}

		// J51: held LeftShift shows the wheel; D picks the right-hand slot, letting go equips its weapon. Interact
		// while it is shown enters edit mode: S then puts the equipped weapon in the bottom slot.
		[Fact]
		public void WeaponWheelChoosesAndAssignsSlots()
		{
			Hero hero = Home();
			GameObject katana = Give(hero, "Katana");
			Press(KeyCode.DownArrow);
			WeaponWheel wheel = hero.ui.weaponWheel;
			Assert.Same(katana.GetComponent<Katana>(), wheel.slots[2].correspondingInventoryItem);
			Hold(KeyCode.D, 1);
			Engine.Press(KeyCode.LeftShift);
			Frames(2);
			Assert.True(wheel.IsActive());
			// D on the wheel picks the right-hand slot, slot 2, which holds the katana.
			Hold(KeyCode.D, 2);
			Engine.Release(KeyCode.LeftShift);
			Frames(20);
			Assert.False(wheel.IsActive());
			Assert.Same(katana.GetComponent<Katana>(), hero.inventory.equippedItem);

			Engine.Press(KeyCode.LeftShift);
			Frames(2);
			Press(KeyCode.E);
			Assert.Equal(WeaponWheelMode.Edit, wheel.mode);
			Hold(KeyCode.S, 2);
			Engine.Release(KeyCode.LeftShift);
			Frames(20);
			// Edit mode moved the katana into the bottom slot 4 and left slot 2 empty.
			Assert.Same(katana.GetComponent<Katana>(), wheel.slots[4].correspondingInventoryItem);
			Assert.Null(wheel.slots[2].correspondingInventoryItem);
		}
	}
}
