// The room prefabs the LevelCreator and the PrefabMaster name beyond the home town's people and the monsters
// (Host/MonsterPrefabs.cs, with the block traps): the sparkles of a picked-up key, the zaerie a room lets fly in.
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
		}
	}
}
