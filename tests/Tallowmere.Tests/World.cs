// A fresh engine world for each test: its own data folder, the host's scenes registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tallowmere.Tests
{
	/// <summary>
	/// xUnit makes a new instance per test, so this constructor and Dispose run around each test.
	/// Engine is shared and static, which is why parallel runs are turned off above.
	/// </summary>
	public abstract class World : IDisposable
	{
		protected readonly string dataPath;

		protected World()
		{
			// A fresh folder for each test, so no saved file or pref outlives it.
			dataPath = Path.Combine(Path.GetTempPath(), "tallowmere-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			// Points the game's data at that folder.
			Environment.SetEnvironmentVariable("TALLOWMERE_DATA", dataPath);
			Engine.Reset();
			// A fixed seed makes rooms, drops and crits the same on every run.
			UnityEngine.Random.seed = 1;
			Host.Scenes.Register();
		}

		protected static void Frames(int count)
		{
			// Every frame advances by the host's fixed frame time.
			for (int i = 0; i < count; i++) Engine.Step(Host.Program.FrameTime);
		}

		/// <summary>
		/// Down and up each get a frame, so both the key-down and the key-up are seen.
		/// </summary>
		protected static void Press(KeyCode key)
		{
			Engine.Press(key);
			Frames(1);
			Engine.Release(key);
			Frames(1);
		}

		protected static void Hold(KeyCode key, int frames)
		{
			Engine.Press(key);
			Frames(frames);
			Engine.Release(key);
			Frames(1);
		}

		// Moves down the menu's current category until the item is selected.
		protected static void Select(string item)
		{
			MassiveGui gui = MyUI.GetUI().massiveGui;
			// At most Count + 1 presses, enough to wrap the whole list; the assert reports an item
			// that is not there.
			for (int i = 0; i <= gui.currentCategory.items.Count && gui.currentCategory.selectedItem.textOrig != item; i++) Press(KeyCode.DownArrow);
			Assert.Equal(item, gui.currentCategory.selectedItem.textOrig);
		}

		protected static void Choose(string item)
		{
			Select(item);
			Press(KeyCode.Return);
		}

		// The dungeon with its first room, the home town, made.
		protected static Hero Home()
		{
			Engine.LoadScene(Host.Scenes.Dungeon);
			// 60 frames let the home town be built.
			Frames(60);
			return Hero.GetHero();
		}

		// From the home town the hero walks right through the passages to the first room of that prefab: past the
		// town's forest rooms into the one room sequence kept to come (the level creator picks no other).
		protected static Hero WalkToRoom(string sequence, LevelCreatorRoomPrefab prefab)
		{
			LevelCreator lc = Home().levelCreator;
			// Only the named sequence is left for the creator to pick; the walk gives up after 12
			// rooms.
			lc.roomSequences.RemoveAll(s => s.name != sequence);
			for (int n = 0; n < 12 && lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().prefab != prefab; n++)
				EnterPassage(lc.hero, LevelCreatorPassageSide.Right);
			Assert.Equal(prefab, lc.currentLevelContainer.GetComponent<LevelCreatorRoom>().prefab);
			return lc.hero;
		}

		// The hero walks right through the passages until the current room holds what find looks for there.
		protected static T WalkRightTo<T>(Hero hero, Func<GameObject, T> find) where T : Component
		{
			T found = null;
			// found is assigned in the condition and tested with Unity's object-to-bool rule; at
			// most 8 rooms are tried.
			for (int n = 0; n < 8 && !(found = find(hero.levelCreator.currentLevelContainer)); n++)
				EnterPassage(hero, LevelCreatorPassageSide.Right);
			Assert.True(found, "no room holds a " + typeof(T).Name);
			return found;
		}

		// The current room's passage on that side.
		protected static LevelCreatorPassage Passage(Hero hero, LevelCreatorPassageSide side)
		{
			return hero.levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>().passages.Find(p => p.side == side);
		}

		// The hero walks up to the current room's passage on that side (watching through a cutscene that starts on the
		// way, a key for each line), steps into it and waits for the next room to be shown.
		protected static void EnterPassage(Hero hero, LevelCreatorPassageSide side)
		{
			LevelCreator lc = hero.levelCreator;
			GameObject before = lc.currentLevelContainer;
			LevelCreatorPassage passage = Passage(hero, side);
			// Tile vector times scale gives world position.
			hero.transform.position = passage.heroSpawnVector * lc.scale;
			Frames(10);
			if (hero.cutsceneController && hero.cutsceneController.isRunning)
			{
				// Space every 10 frames, at most 300 times, then 150 frames for the cutscene to
				// end.
				for (int i = 0; i < 300 && hero.cutsceneController.isRunning; i++) { Frames(10); Press(KeyCode.Space); }
				Frames(150);
			}
			hero.transform.position = passage.fadeToBlack.transform.position;
			// Waits up to 600 frames for a different room and an idle creator, then 30 more.
			for (int i = 0; i < 60 && (lc.currentLevelContainer == before || lc.state != LevelCreatorState.Idle); i++) Frames(10);
			Frames(30);
		}

		// A treasure chest's loot of this kind, as the chest makes it and hands it over (equipped).
		protected static GameObject Give(Hero hero, string tag)
		{
			TreasureChest chest = hero.ui.prefabMaster.treasureChest.GetComponent<TreasureChest>();
			GameObject loot = (GameObject)UnityEngine.Object.Instantiate(chest.possibleLoot.First(l => l.tag == tag));
			// Weapons get level 1 random attributes, as a chest gives them.
			if (loot.GetComponent<Weapon2>()) loot.AddComponent<EquipmentAttributes>().AssignRandomAttributes(1, hero);
			TreasureChest.InitLootForHero(chest, loot, hero, true);
			Frames(2);
			return loot;
		}

		// A monster of the level creator's set, made as the room creator makes it, dx from the hero.
		protected static Monster Spawn(Hero hero, string name, float dx)
		{
			GameObject prefab = hero.levelCreator.monsterPrefabs.First(m => m.name == name);
			// 0.5 up so the monster does not start inside the floor.
			Monster monster = ((GameObject)UnityEngine.Object.Instantiate(prefab, hero.transform.position + new Vector3(dx, 0.5f, 0), Quaternion.identity)).GetComponent<Monster>();
			Monster.InitMonster(monster, hero, false);
			// Parented to the room so it goes away with it.
			monster.transform.parent = hero.levelCreator.currentLevelContainer.transform;
			return monster;
		}

		protected static bool Shows(string text)
		{
			return UnityEngine.Object.FindObjectsOfType<FloatingText>().Any(t => t.text.text == text);
		}

		protected static List<string> Log(Hero hero)
		{
			return hero.ui.combatLog.events.Select(e => e.description).ToList();
		}

		protected static bool Logged(Hero hero, string part)
		{
			return Log(hero).Any(e => e.Contains(part));
		}

		public void Dispose()
		{
			Engine.Reset();
			// An IOException from a file still held open is ignored; the folder is then left
			// behind.
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}
	}
}
