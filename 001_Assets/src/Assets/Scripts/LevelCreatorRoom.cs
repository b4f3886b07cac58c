using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelCreatorRoom : MonoBehaviour
{
	public List<Decal> decals = new List<Decal>(); //A list of the decals created in this level

	public LevelCreatorRoomPrefab prefab; //What type of room this is
	public string roomName; //The name of this level
	public LevelCreatorRoomType roomType; //What type of room this is
	public Color subtitleTextColor; //The color of text used for this room's speech bubbles
	public Color subtitleBackgroundColor; //The color of the backgound used for this room's speech bubbles
	public List<GameObject> requiredObjects = new List<GameObject>(); //A list of the objects that this level needs to spawn
	public Vector2 monstersToSpawn; //The minimum and maximum amount of monsters to spawn in this room
	public bool spawnTraps; //Should traps be spawned in this room?
	public List<Vector2> floorVectors = new List<Vector2>(); //A list of vectors representing the floor tiles that should be created in this room
	public List<Vector2> wallVectors = new List<Vector2>(); //A list of vectors representing the wall tiles that should be created in this room
	public List<Vector2> spawnableVectors = new List<Vector2>(); //A list of vectors representing the floor tiles that can be used to spawn things in this room
	public bool hasBeenCreated; //Has this room been created? A room cannot be created more than once, so this is simply a safeguard
	public AudioSource speechSource; //The audio source this rom will use to play intro speech
	public List<AudioClip> introSpeechClips = new List<AudioClip>(); //A list of the clips that this room could possibly use to play its intro speech - a random one will be chosen from this list when the room speech clip is generated
	public List<LevelCreatorPassage> passages = new List<LevelCreatorPassage>(); //A list of the passages that lead out of this room
	public bool hasAWaypoint; //Does this room create a waypoint? A waypoint is created in place of the room's first passage
	public int floorNumber; //An int signifying the floor number this room takes place on. Not presently used for anything
	public bool giveSmallKeyToRandomMonster; //Should a random monster in this room give a small key?
	public bool containsATreasureChest; //Should this room contain a treasure key?
	public List<AudioClip> possibleMusicClips = new List<AudioClip>(); //The different music clips this room could possibly play - one will be chosen at random when this room is loaded

	void Start ()
	{
		bool atLeastOneHeroIsAlive = false;

		foreach (Hero hero in GameInfo.global.heroes)
		{
			if (hero.health > 0 && hero.isAlive)
			{
				atLeastOneHeroIsAlive = true;
				break;
			}
		}

		if (atLeastOneHeroIsAlive)
		{
			LevelCreator lc = GameInfo.global.heroes[0].levelCreator;

			if (lc.roomsCreated.Count > 1)
			{
				LevelCreatorRoom previousRoom = lc.roomsCreated[lc.roomsCreated.Count - 2];

				if (previousRoom.prefab == LevelCreatorRoomPrefab.HydraLair || previousRoom.prefab == LevelCreatorRoomPrefab.CTF || previousRoom.prefab == LevelCreatorRoomPrefab.JazzaLair || previousRoom.prefab == LevelCreatorRoomPrefab.KidnappingBoss || previousRoom.prefab == LevelCreatorRoomPrefab.ScreenShotSaturday || previousRoom.prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries || previousRoom.prefab == LevelCreatorRoomPrefab.TimeFlux || previousRoom.prefab == LevelCreatorRoomPrefab.Vials || previousRoom.prefab == LevelCreatorRoomPrefab.TreasureShop || previousRoom.prefab == LevelCreatorRoomPrefab.Finale || previousRoom.prefab == LevelCreatorRoomPrefab.Forest) //If you just cleared a boss level
				{
					string zoneSequenceString = string.Empty;

					switch (previousRoom.prefab)
					{
						case LevelCreatorRoomPrefab.HydraLair:
							zoneSequenceString = "HydraRoomSequence";
							break;
						case LevelCreatorRoomPrefab.CTF:
							zoneSequenceString = "CTFRoomSequence";
							break;
						case LevelCreatorRoomPrefab.JazzaLair:
							zoneSequenceString = "JazzaRoomSequence";
							break;
						case LevelCreatorRoomPrefab.KidnappingBoss:
							zoneSequenceString = "KidnappingRoomSequence";
							break;
						case LevelCreatorRoomPrefab.ScreenShotSaturday:
							zoneSequenceString = "SSSRoomSequence";
							break;
						case LevelCreatorRoomPrefab.TimeFlux:
							zoneSequenceString = "TimeFluxRoomSequence";
							break;
						case LevelCreatorRoomPrefab.AttackOfTheZaeries:
							zoneSequenceString = "ZaerieRoomSequence";
							break;
						case LevelCreatorRoomPrefab.Vials:
							zoneSequenceString = "VialsRoomSequence";
							break;
						case LevelCreatorRoomPrefab.TreasureShop:
							zoneSequenceString = "TreasureShopRoomSequence";
							break;
					}

					if (zoneSequenceString != string.Empty)
						GameInfo.global.roomSequencesCompleted.Add(zoneSequenceString);

					GameSaver.global.SaveGame();
				}
			}
		}
		else
			Debug.Log("Not saving game because no heroes are alive.");
	}

	void Update ()
	{
		while (decals.Count > GameInfo.global.heroes[0].levelCreator.decalLimit)
		{
			Decal decal = decals[0];
			decals.RemoveAt(0);
			decal.FadeOut();
		}
	}

	void Awake ()
	{
		if (possibleMusicClips.Count > 0)
			audio.clip = possibleMusicClips[Random.Range(0, possibleMusicClips.Count)];
	}

	public void CreateFloorVectors ()
	{
		int extraFloorTiles = 1;

		switch (roomType)
		{
			case LevelCreatorRoomType.PoisonTest:
				for (int y = 0; y < 4; y++)
				{
					for (int x = 0; x < 3; x++)
						floorVectors.Add(new Vector2(y, x));
				}

				SetSpawnableVectors();

				hasBeenCreated = true;
				break;
			case LevelCreatorRoomType.HomeTown:
				floorVectors.Add(new Vector2(0, 0));
				floorVectors.Add(new Vector2(-3, 0));

				SetSpawnableVectors();

				hasBeenCreated = true;
				break;
			case LevelCreatorRoomType.DrunkenWalk:
				Vector2 floorVectorToCreateFrom = Vector2.zero;
				floorVectors.Add(floorVectorToCreateFrom);
				Vector2 vectorToFindFrom = Vector2.zero;
				int totalFloorVectors = Mathf.RoundToInt(requiredObjects.Count + monstersToSpawn.y + extraFloorTiles);

				for (int floorVectorsCreated = 0; spawnableVectors.Count < totalFloorVectors; floorVectorsCreated = 0)
				{
					while (floorVectorsCreated < totalFloorVectors)
					{
						Vector2 newSpawnableVector = Vector2.zero;
						int directionToDraw = Random.Range(0, 4);

						if (directionToDraw == 0)
							newSpawnableVector = new Vector2(0, 1);
						else if (directionToDraw == 1)
							newSpawnableVector = new Vector2(1, 0);
						else if (directionToDraw == 2)
							newSpawnableVector = new Vector2(0, -1);
						else if (directionToDraw == 3)
							newSpawnableVector = new Vector2(-1, 0);

						vectorToFindFrom += newSpawnableVector;

						if (!floorVectors.Contains(vectorToFindFrom))
						{
							floorVectors.Add(vectorToFindFrom);

							if (prefab == LevelCreatorRoomPrefab.CTF && !floorVectors.Contains(vectorToFindFrom + new Vector2(0, 1))) //If CTF, need to have two floor spaces next to one another, so they don't run into eachother as heros spawn.
								floorVectors.Add(vectorToFindFrom + new Vector2(0, 1));

							floorVectorsCreated++;
						}
					}

					SetSpawnableVectors();
				}

				hasBeenCreated = true;
				break;
		}
	}

	public void SetSpawnableVectors ()
	{
		spawnableVectors.Clear();

		foreach (Vector2 vector in floorVectors)
		{
			if (!floorVectors.Contains(vector + new Vector2(0, -1)))
				spawnableVectors.Add(vector);
		}
	}
}
