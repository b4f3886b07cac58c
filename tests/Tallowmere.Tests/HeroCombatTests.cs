using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// The hero in the dungeon, his gear and the monsters he meets, as the game hands them out.
	static class Fight
	{
		public static Hero Hero()
		{
			Engine.LoadScene(Host.Scenes.Dungeon);
			for (int i = 0; i < 62; i++) Engine.Step(Host.Program.FrameTime);
			return GameObject.Find("/Hero").GetComponent<Hero>();
		}

		public static void Hold(KeyCode key, int frames)
		{
			Engine.Press(key);
			Frames(frames);
			Engine.Release(key);
			Frames(1);
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Engine.Step(Host.Program.FrameTime);
		}

		// A treasure chest's loot of this kind, as the chest makes it and hands it over (equipped).
		public static GameObject Give(Hero hero, string tag)
		{
			TreasureChest chest = hero.ui.prefabMaster.treasureChest.GetComponent<TreasureChest>();
			GameObject loot = (GameObject)UnityEngine.Object.Instantiate(chest.possibleLoot.First(l => l.tag == tag));
			if (loot.GetComponent<Weapon2>()) loot.AddComponent<EquipmentAttributes>().AssignRandomAttributes(1, hero);
			TreasureChest.InitLootForHero(chest, loot, hero, true);
			Frames(2);
			return loot;
		}

		// A monster of the level creator's set, placed as the room creator places it, dx from the hero.
		public static Monster Spawn(Hero hero, float dx, string name = "Ogre")
		{
			GameObject prefab = hero.levelCreator.monsterPrefabs.First(m => m.name == name);
			Vector3 at = hero.transform.position + new Vector3(dx, 0.5f, 0);
			Monster monster = ((GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<Monster>();
			Monster.InitMonster(monster, hero, false);
			monster.transform.parent = hero.levelCreator.currentLevelContainer.transform;
			return monster;
		}

		public static bool Shows(string text)
		{
			return UnityEngine.Object.FindObjectsOfType<FloatingText>().Any(t => t.text.text == text);
		}

		public static bool Logged(Hero hero, string part)
		{
			return hero.ui.combatLog.events.Any(e => e.description.Contains(part));
		}

		// What an explosion at dx from the hero does, through the game's area damage.
		public static void Explode(Hero hero, float dx, int damage)
		{
			GameObject source = new GameObject("Blast");
			source.transform.position = hero.transform.position + new Vector3(dx, 0, 0);
			PrefabMaster.PushRigidbodiesFromExplosion(Physics2D.OverlapCircleAll(source.transform.position, 2, 4334336), source, damage, hero, false);
		}
	}

	// J39, J40: the hero's moves and his shield.
	public class HeroCombatTests : World
	{
		// J39: A/D walk at the hero's speed and stop at the room's wall; Space jumps, sometimes spinning, and he lands.
		[Fact]
		public void HeroWalksStopsAtWallsJumpsAndLands()
		{
			Hero hero = Fight.Hero();
			float x = hero.transform.position.x, y = hero.transform.position.y;
			Fight.Hold(KeyCode.D, 30);
			Assert.InRange(hero.transform.position.x - x, 2.9f, 3.1f);	// 6 units a second for half a second
			Fight.Hold(KeyCode.A, 120);
			float atWall = hero.transform.position.x;
			Assert.InRange(atWall, x - 0.5f, x + 0.5f);	// the home town's left wall, where he was put
			Fight.Hold(KeyCode.A, 30);
			Assert.Equal(atWall, hero.transform.position.x, 2);
			int spins = 0;
			for (int i = 0; i < 6; i++)
			{
				Press(KeyCode.Space);
				if (hero.GetComponent<HeroIsSpinning>().enabled) spins++;
				Fight.Frames(8);
				Assert.True(hero.transform.position.y > y + 1);
				Fight.Frames(60);
				Assert.Equal(y, hero.transform.position.y, 1);
			}
			Assert.InRange(spins, 1, 5);
		}

		// J40: held RightArrow raises the shield; a blast on the side he faces is "Blocked", one behind him hurts.
		[Fact]
		public void RaisedShieldBlocksHitsFromTheFacingSide()
		{
			Hero hero = Fight.Hero();
			Engine.Press(KeyCode.RightArrow);
			Fight.Frames(2);
			Assert.True(hero.shield.IsRaised());
			Assert.True(hero.shield.shieldCollider.gameObject.activeSelf);
			Fight.Explode(hero, 1.5f, 10);
			Assert.Equal(100, hero.health);
			Assert.True(Fight.Shows("Blocked"));
			Assert.True(Fight.Logged(hero, "Shield</color> blocked"));
			Fight.Frames(60);
			Fight.Explode(hero, -1.5f, 10);
			Assert.Equal(100 - hero.stats.damageTaken, hero.health);
			Assert.InRange(hero.health, 90, 99);	// 10 less the hero's fire resistance
			Assert.True(Fight.Logged(hero, "blasted you for " + (100 - hero.health) + " damage"));
			Engine.Release(KeyCode.RightArrow);
			Fight.Frames(30);	// once the flinch is over
			Assert.False(hero.shield.IsRaised());
		}

		// Blocking rests on the shield being raised and the hero facing the blast; he can't turn while it's up.
		[Fact]
		public void OnlyARaisedShieldFacingTheBlastBlocksIt()
		{
			Hero hero = Fight.Hero();
			Vector3 front = hero.transform.position + Vector3.right, back = hero.transform.position + Vector3.left;
			Assert.False(hero.CanBlockExplosion(front));
			Engine.Press(KeyCode.RightArrow);
			Fight.Frames(2);
			Assert.True(hero.CanBlockExplosion(front));
			Assert.False(hero.CanBlockExplosion(back));
			float x = hero.transform.position.x;
			Fight.Hold(KeyCode.D, 30);	// half speed behind the shield
			Assert.InRange(hero.transform.position.x - x, 1.4f, 1.6f);
			Fight.Hold(KeyCode.A, 10);
			Assert.True(hero.transform.localScale.x > 0);
			Assert.True(hero.CanBlockExplosion(hero.transform.position + Vector3.right));
			Engine.Release(KeyCode.RightArrow);
			Fight.Hold(KeyCode.A, 10);
			Assert.True(hero.CanBlockExplosion(hero.transform.position + Vector3.left) == false && hero.transform.localScale.x < 0);
		}
	}
}
