// The room prefabs the LevelCreator and the PrefabMaster name beyond the home town's people and the monsters
// (Host/MonsterPrefabs.cs, with the block traps): the sparkles of a picked-up key, the zaerie a room lets fly in,
// the pinwheel trap, the zones' rooms and the room sequences the level creator takes them from.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class RoomPrefabs
	{
		public static void Build(PrefabMaster pm, LevelCreator lc, Prefabs p)
		{
			SmallKeyPickupSparkles sparkles = p.Make<SmallKeyPickupSparkles>("SmallKeyPickupSparkles");
			sparkles.gameObject.AddComponent<ParticleSystem>();
			pm.smallKey.GetComponent<SmallKey>().pickupSparklesPrefab = sparkles.gameObject;

			// The RoomCreator's last step lets a zaerie (one of the monsters) fly in over the odd floor tile.
			lc.zaeriePrefab = lc.monsterPrefabs.Find(m => m.name == "Zaerie");
			lc.monsterPrefabs.Add(Pinwheel(p));

			// The zones' rooms.
			pm.encampmentRoom = Rooms.Zone(p, "EncampmentRoom", LevelCreatorRoomPrefab.Encampment, "Encampment", pm.questGiver, pm.mrBigguns).gameObject;
			pm.jazzaLairBackground = Decor(p, "JazzaLairBackground", -9);
			pm.jazzaLairLights = Decor(p, "JazzaLairLights", 9);
			pm.jazzaRoom = Rooms.Zone(p, "JazzaRoom", LevelCreatorRoomPrefab.JazzaLair, "Jazza's Lair", p.Make("JazzaLairPlaceholder", "JazzaLair")).gameObject;
			pm.screenShotSaturdayRoom = Fighting(Rooms.Zone(p, "ScreenShotSaturdayRoom", LevelCreatorRoomPrefab.ScreenShotSaturday, "Screenshot Saturday"));
			LevelCreatorRoom zaeries = Rooms.Zone(p, "AttackOfTheZaeriesRoom", LevelCreatorRoomPrefab.AttackOfTheZaeries, "Attack of the Zaeries");
			zaeries.requiredObjects[zaeries.requiredObjects.Count - 1].GetComponent<LevelCreatorPassage>().startLocked = true;	// a zaerie holds its key
			pm.attackOfTheZaeriesRoom = Fighting(zaeries);
			pm.timeFluxRoom = Fighting(Rooms.Zone(p, "TimeFluxRoom", LevelCreatorRoomPrefab.TimeFlux, "Time Flux"));
			// The vials room holds Old Man Mazaar's three vials, each placed by the RoomCreator's last step on a floor spot of its
			// own (beside him they could stand in its walls); the "VialsArea" step builds the home town.
			List<GameObject> vials = lc.oldMan1Prefab.GetComponent<OldMan1>().vialsSpawned.ConvertAll(v => v.gameObject);
			pm.vialsRoom = Rooms.Zone(p, "VialsRoom", LevelCreatorRoomPrefab.Vials, "Vials", vials.ToArray()).gameObject;
			pm.treasureShopRoom = Rooms.Zone(p, "TreasureShopRoom", LevelCreatorRoomPrefab.TreasureShop, "Treasure Shop", p.Make("TreasureShopPlaceholder", "TreasureShopPlaceholder")).gameObject;

			// The room sequences (LevelCreator.roomSequences; LevelCreatorRoom.Start and GameSaver.LoadGame know them by
			// these names). The scene file is not in the first commit, so their make-up is chosen plainly: a forest room,
			// then the zone's room. The kidnapping sequence goes on past another forest room to the kidnapping boss room,
			// and ends with the finale room (Mr Bigguns is gone by then, as the finale tells).
			GameObject forest = pm.forestRoom;
			Sequence(lc, p, "HydraRoomSequence", forest, pm.hydraLairRoom);
			Sequence(lc, p, "CTFRoomSequence", forest, pm.ctfRoom);
			Sequence(lc, p, "JazzaRoomSequence", forest, pm.jazzaRoom);
			Sequence(lc, p, "KidnappingRoomSequence", forest, pm.kidnappingRoom, forest, pm.kidnappingBossRoom, pm.finaleRoom);
			Sequence(lc, p, "SSSRoomSequence", forest, pm.screenShotSaturdayRoom);
			Sequence(lc, p, "TimeFluxRoomSequence", forest, pm.timeFluxRoom);
			Sequence(lc, p, "ZaerieRoomSequence", forest, pm.attackOfTheZaeriesRoom);
			Sequence(lc, p, "VialsRoomSequence", forest, pm.vialsRoom);
			Sequence(lc, p, "TreasureShopRoomSequence", forest, pm.treasureShopRoom);
		}

		static void Sequence(LevelCreator lc, Prefabs p, string name, params GameObject[] rooms)
		{
			LevelCreatorRoomSequence sequence = p.Make<LevelCreatorRoomSequence>(name);
			foreach (GameObject room in rooms) sequence.rooms.Add(room.GetComponent<LevelCreatorRoom>());
			lc.roomSequences.Add(sequence);
		}

		// A zone room of the dungeon's fights: monsters and traps, as in a forest room.
		static GameObject Fighting(LevelCreatorRoom room)
		{
			room.monstersToSpawn = new Vector2(1, 1);
			room.spawnTraps = true;
			return room.gameObject;
		}

		static GameObject Decor(Prefabs p, string name, int sortingOrder)
		{
			GameObject go = p.Make(name);
			Kit.Sprite(go, sortingOrder);
			return go;
		}

		// The pinwheel: a spinning blade (its main sprite turns) that sweeps to and fro along a row or column of the
		// room. Init scales it down to a fifth or a third; its collider is on while it is seen. Its own layer: the
		// blocks' mask (Default) must not find it.
		static GameObject Pinwheel(Prefabs p)
		{
			Pinwheel pinwheel = p.Make<Pinwheel>("Pinwheel", "Pinwheel", 14);
			Kit.Sprite(pinwheel.gameObject, 7);
			pinwheel.mainSprite = Kit.Sprite(Kit.Go("MainSprite", pinwheel.transform), 8);
			PolygonCollider2D blade = pinwheel.gameObject.AddComponent<PolygonCollider2D>();
			blade.points = new[] { new Vector2(-4, -4), new Vector2(4, -4), new Vector2(4, 4), new Vector2(-4, 4) };
			blade.isTrigger = true;
			blade.enabled = false;
			pinwheel.rotationSpeed = 360;
			pinwheel.hitSound = pinwheel.gameObject.AddComponent<AudioSource>();
			pinwheel.aboutFaceSound = pinwheel.gameObject.AddComponent<AudioSource>();
			return pinwheel.gameObject;
		}
	}
}
