using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// The world's rooms: the home town and the rooms made behind its passage, waypoints, keys and doors, the elevator.
	public class RoomTests : World
	{
		/// <summary>
		/// Read on each use, so after Home() loads the scene these give the new hero and its
		/// creator.
		/// </summary>
		Hero hero => Hero.GetHero();
		LevelCreator lc => hero.levelCreator;

		// The hero steps onto a trigger (a passage's fade to black, a key, a waypoint).
		void StepOnto(Component c, int frames)
		{
			hero.transform.position = c.transform.position;
			Frames(frames);
		}

		// Room generation: the floor is one piece, walls close it on every side (and are built), each passage
		// runs from the floor to a wall at the room's edge with the hero's spawn tile on the floor.
		void AssertRoomIsWalledAndConnected()
		{
			// Flood fill over the four neighbours from any floor tile; First() throws if the floor
			// is empty.
			var floor = new HashSet<Vector2>(lc.floorVectors);
			var walls = new HashSet<Vector2>(lc.wallVectors);
			var reached = new HashSet<Vector2> { floor.First() };
			var todo = new Queue<Vector2>(reached);
			while (todo.Count > 0)
			{
				Vector2 v = todo.Dequeue();
				foreach (Vector2 d in new[] { Vector2.up, Vector2.right, Vector2.down, Vector2.left })
					if (floor.Contains(v + d) && reached.Add(v + d)) todo.Enqueue(v + d);
			}
			// Every floor tile reached means the floor is one piece.
			Assert.Equal(floor.Count, reached.Count);
			Assert.Empty(floor.Intersect(walls));
			// All eight neighbours, diagonals included: a floor tile with a neighbour that is
			// neither floor nor wall leaves the room open.
			foreach (Vector2 v in floor)
				for (int x = -1; x <= 1; x++)
					for (int y = -1; y <= 1; y++)
						Assert.True(floor.Contains(v + new Vector2(x, y)) || walls.Contains(v + new Vector2(x, y)), "open at " + (v + new Vector2(x, y)));
			// Each wall vector must be built as exactly one Wall(Clone) under the room.
			Assert.Equal(walls.Count, lc.currentLevelContainer.transform.Cast<Transform>().Count(t => t.name == "Wall(Clone)"));
			LevelCreatorRoom room = lc.currentLevelContainer.GetComponent<LevelCreatorRoom>();
			Assert.NotEmpty(room.passages);
			foreach (LevelCreatorPassage passage in room.passages)
			{
				// side is +1 for a right passage and -1 for a left one, so one set of checks
				// serves both.
				int side = passage.side == LevelCreatorPassageSide.Right ? 1 : -1;
				// World position divided by scale gives tile coordinates.
				Vector2 tile = (Vector2)passage.fadeToBlack.transform.position / lc.scale;
				Assert.Contains(passage.heroSpawnVector, floor);
				Assert.Contains(tile, floor);
				// The wall stands two tiles beyond the fade-to-black tile.
				Assert.Contains(tile + new Vector2(2 * side, 0), walls);
				// Multiplying by side turns "farther out" into "larger" on both sides: no floor in
				// that row lies more than one tile past the passage.
				Assert.DoesNotContain(floor, v => v.y == tile.y && v.x * side > tile.x * side + 1);
			}
		}

		// J22: the first room is the home town, made by the RoomCreator's steps.
		[Fact]
		public void TheHomeTownIsMadeAsTheFirstRoom()
		{
			Home();
			Assert.Equal(LevelCreatorState.Idle, lc.state);
			Assert.Equal("Home", hero.ui.roomName.guiText.text);
			Assert.DoesNotContain(Log(hero), e => e.StartsWith("You entered"));
			AssertRoomIsWalledAndConnected();
			// The town's single passage leads to a forest room.
			Assert.Equal(LevelCreatorRoomPrefab.Forest, lc.roomsCreated[0].passages.Single().nextRoom.prefab);
		}

		// J23: the passage out of town makes the next room; its left passage shows the home town again.
		[Fact]
		public void APassageMakesTheNextRoomAndLeadsBack()
		{
			Home();
			GameObject home = lc.currentLevelContainer;
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			Assert.Equal(2, lc.roomsCreated.Count);
			Assert.Equal("Room 1", hero.ui.roomName.guiText.text);
			Assert.Contains("You entered Room 1.", Log(hero));
			// The town is deactivated, not destroyed, so going back shows the same object.
			Assert.False(home.activeSelf);
			AssertRoomIsWalledAndConnected();
			LevelCreatorPassage left = lc.roomsCreated[1].passages.First(p => p.side == LevelCreatorPassageSide.Left);
			// Near allows 0.6 of slack.
			Assert.Equal(left.heroSpawnVector * lc.scale, (Vector2)hero.transform.position, new Near());

			EnterPassage(hero, LevelCreatorPassageSide.Left);
			Assert.Same(home, lc.currentLevelContainer);
			Assert.True(home.activeSelf);
			// Going back makes no new room.
			Assert.Equal(2, lc.roomsCreated.Count);
			Assert.Equal("You returned Home.", Log(hero).Last());
		}

		// Enemy level-ups: entering a set floor (5, 10, …) raises every enemy's stats once and says so.
		[Fact]
		public void EnemiesGrowStrongerOnTheSetFloorsOnly()
		{
			Home();
			// Four passes from the town end in Room 4.
			for (int room = 1; room < 5; room++) EnterPassage(hero, LevelCreatorPassageSide.Right);
			MonsterStats[] monsters = { lc.ogreStats, lc.archerStats, lc.zaerieStats, lc.hydraStats }, traps = { lc.spikeTrapStats, lc.poisonTrapStats };
			System.Func<int[]> stats = () => monsters.SelectMany(s => new[] { s.health, s.damage }).Concat(traps.Select(s => s.damage)).ToArray();
			int[] before = stats();
			// Stepping onto the fade directly, with 60 frames, catches the intermission text while
			// it is still shown; 240 frames later Room 5 is in place.
			StepOnto(Passage(hero, LevelCreatorPassageSide.Right).fadeToBlack, 60);
			Assert.True(hero.ui.intermissionText.text.enabled);
			Assert.Equal("Your enemies grow stronger...", hero.ui.intermissionText.text.text);
			Assert.Equal(2, lc.numberOfTimesEnemiesHaveLevelledUp);
			// Floor 5 is taken off the list, so it cannot level the enemies twice.
			Assert.DoesNotContain(5, lc.roomNumbersToLevelUpEnemyStats);
			int[] after = stats();
			// Every stat must strictly rise.
			Assert.All(before.Zip(after), p => Assert.True(p.Second > p.First));
			Frames(240);
			Assert.Equal("Room 5", hero.ui.roomName.guiText.text);

			EnterPassage(hero, LevelCreatorPassageSide.Right);
			Assert.StartsWith("Room 6", hero.ui.roomName.guiText.text);
			Assert.Equal(2, lc.numberOfTimesEnemiesHaveLevelledUp);
			// Room 6 is no set floor: the stats are unchanged.
			Assert.Equal(after, stats());
			Assert.False(hero.ui.intermissionText.text.enabled);
		}

		// J25: the key in town is picked up; the town's locked door takes it and rises.
		[Fact]
		public void AKeyOpensTheLockedDoor()
		{
			Home();
			StepOnto(GameObject.Find("SmallKey(Clone)").transform, 10);
			Assert.Equal(1, hero.smallKeys);
			Assert.Contains("You picked up a <color=#f0e34e>Key</color>.", Log(hero));
			Assert.Contains(Object.FindObjectsOfType<FloatingText>(), t => t.text.text == "+1 Key");
			GameObject door = lc.currentLevelContainer.transform.Cast<Transform>().Select(t => t.gameObject).First(g => g.name == "LockedBlock(Clone)");
			Vector3 shut = door.transform.position;
			// Left of the door and a little lower, where the hero's E reaches it.
			hero.transform.position = shut - new Vector3(2.1f, 0.25f, 0);
			Frames(10);
			Press(KeyCode.E);
			Frames(150);
			Assert.Equal(0, hero.smallKeys);
			// The door rises 2.66, checked to two decimals.
			Assert.Equal(shut.y + 2.66f, door.transform.position.y, 2);
			Assert.Contains("You used a <color=#f0e34e>Key</color> and unlocked the door.", Log(hero));
		}

		// J26: the elevator's button takes the cab and the hero in it 54 down the shaft; the bottom door opens and the
		// hero walks out onto the floor of the bottom passage, past the dead guard's head bits.
		[Fact]
		public void TheElevatorCarriesTheHeroDownTheShaft()
		{
			Home();
			Elevator elevator = Object.FindObjectOfType<Elevator>();
			Vector3 top = elevator.transform.position;
			hero.transform.position = elevator.buttonPanel.transform.position;
			Frames(10);
			Press(KeyCode.E);
			Assert.Contains("<color=#ebebc6>You activated the elevator.</color>", Log(hero));
			Frames(260);
			// After 260 frames the cab rests 54 below where it started.
			Assert.Equal(top.y - 54, elevator.transform.position.y, 2);
			Assert.False(elevator.isUp);
			Assert.True(elevator.bottomDoor.isOpen);
			Assert.False(elevator.topDoor.isOpen);
			// The hero is no longer a child of the cab once it arrives.
			Assert.Null(hero.transform.parent);
			float y = hero.transform.position.y;
			Engine.Press(KeyCode.D);
			Frames(90);
			Engine.Release(KeyCode.D);
			// Walking 90 frames to more than 10 past the cab at an unchanged height shows the
			// floor beyond is level with it.
			Assert.True(hero.transform.position.x > elevator.transform.position.x + 10);
			Assert.Equal(y, hero.transform.position.y, 2);
		}

		// J24: a hero who walked through a room's waypoint (room 2 on: a new run's room 1 has none) uses it and is taken
		// to the home town's waypoint.
		[Fact]
		public void AWaypointTakesTheHeroToTheOtherWaypoint()
		{
			Home();
			WaypointManager waypoints = hero.ui.waypointManager;
			GameObject home = lc.currentLevelContainer;
			Assert.Same(home.GetComponent<LevelCreatorRoom>(), waypoints.roomA);
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			// Room 1 of a new run has no waypoint, so the first one is met in Room 2.
			Waypoint far = WalkRightTo(hero, room => room.GetComponentInChildren<Waypoint>());
			Assert.Equal("Room 2", hero.ui.roomName.guiText.text);
			StepOnto(far, 10);
			// Stepping on the waypoint records it as B.
			Assert.Same(far, waypoints.waypointB);
			Press(KeyCode.E);
			Frames(150);
			Assert.Same(home, lc.currentLevelContainer);
			// The hero lands on the town waypoint's spawn tile.
			Assert.Equal(waypoints.waypointA.heroSpawnVector * lc.scale, (Vector2)hero.transform.position, new Near());
			Assert.Contains("You activated the <color=#64d6ff>Waypoint</color>.", Log(hero));
			Assert.Equal("You returned Home.", Log(hero).Last());
		}

		// J27: the home town's people and things are placed, Lady T and Mr Bigguns shown.
		[Fact]
		public void TheHomeTownHoldsItsPeople()
		{
			Home();
			HomeTownManager town = hero.ui.homeTownManager;
			Transform home = lc.currentLevelContainer.transform;
			Assert.Same(home, town.ladyT.transform.parent);
			Assert.Same(home, town.mrBigguns.transform.parent);
			Assert.Same(home, hero.homeTownMerchant.transform.parent);
			Assert.Same(home, hero.ui.punisher.transform.parent);
			Assert.Same(home, hero.ui.waypointManager.waypointA.transform.parent);
			foreach (System.Type type in new[] { typeof(OldMan1), typeof(CatLady), typeof(LevelUpStatue), typeof(PixelKittenBasket), typeof(Elevator) })
				Assert.NotNull(home.GetComponentInChildren(type));
			Assert.True(town.ladyT.gameObject.activeSelf && town.mrBigguns.gameObject.activeSelf);
		}

		/// <summary>
		/// Vectors count as equal within 0.6.
		/// </summary>
		class Near : IEqualityComparer<Vector2>
		{
			public bool Equals(Vector2 a, Vector2 b) { return Vector2.Distance(a, b) < 0.6f; }
			/// <summary>
			/// A constant hash sends every pair on to Equals; a real hash would split vectors that
			/// lie near each other.
			/// </summary>
			public int GetHashCode(Vector2 v) { return 0; }
		}
	}
}
