/*
 * Builds one dungeon room over several frames, as a state machine that Unity drives by calling
 * Update once per frame while this component is enabled. CreateRoom resets the per-room state,
 * sets step to -1 and enables the component; each later Update call runs one stage and moves step
 * on by one. The stages clear the shared LevelCreator lists, collect floor tiles, find spawnable
 * tiles, place the heroes, spawn the room's required objects by tag, derive and build walls and
 * background, spawn monsters, edge pieces, traps and zaeries, and then finish. The grid lists on
 * lc (floorVectors, spawnableVectors, wallVectors, passage lists, pinwheel rows and columns) are
 * the state shared between stages. Their order matters: walls are derived only after every floor
 * change in stage 3, and monsters use whatever spawnable tiles earlier stages left. The last stage
 * destroys this component, which stops Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class RoomCreator : MonoBehaviour
{
	/// <summary>
	/// LevelCreator whose lists this component fills in. CreateRoom finds it on the first call,
	/// from the hero's levelCreator or from LevelCreator.GetLevelCreator.
	/// </summary>
	public LevelCreator lc;
	public Hero hero;
	/// <summary>
	/// Current stage of Update. -1 is the idle first frame, 0 to 9 are build stages that each add
	/// one, and 10 finishes the room and destroys this component.
	/// </summary>
	public int step;
	/// <summary>
	/// CreateRoom sets this to 10, the index of the last stage.
	/// </summary>
	public int totalSteps;
	/// <summary>
	/// CreateRoom sets this true. Attack-of-the-zaeries rooms and the treasure shop, finale,
	/// kidnapping boss and hydra lair layouts set it false. Stage 9 reads it before scattering
	/// zaeries on floor tiles.
	/// </summary>
	public bool spawnZaeries;
	/// <summary>
	/// Rows where stage 9 places no side-facing poison trap. The finale and kidnapping boss layouts
	/// fill it, and CreateRoom clears it.
	/// </summary>
	public List<int> poisonlessRows = new List<int>();
	/// <summary>
	/// Columns where stage 9 places no downward-facing poison trap (one under a wall tile). The
	/// finale and kidnapping boss layouts fill it.
	/// </summary>
	public List<int> poisonlessCols = new List<int>();
	public GameObject roomName;
	public GameObject levelContainer;
	/// <summary>
	/// Monster count stage 0 works out from rooms created plus rooms cleared in the previous game.
	/// It is written into the room's monstersToSpawn unless the dev console overrides it.
	/// </summary>
	public int newMonstersToSpawn;
	/// <summary>
	/// True when the container's LevelCreatorRoom prefab is AttackOfTheZaeries. That thickens the
	/// floor in stage 0, skips normal monsters in stage 7, and in stage 9 forces traps on every
	/// free wall face and gives the small key to a zaerie.
	/// </summary>
	public bool attackOfTheZaeries;
	/// <summary>
	/// Scratch list for stage 0. It holds the three tiles stacked above each floor tile before they
	/// are merged into lc.floorVectors.
	/// </summary>
	public List<Vector2> extraFloorVectors = new List<Vector2>();
	/// <summary>
	/// Tile chosen for the required object being handled in stage 3. It starts as a random
	/// spawnable tile, and many tags replace it with the rightmost spawnable tile. If none are left
	/// it keeps its last value.
	/// </summary>
	public Vector2 spawnableVector;
	/// <summary>
	/// Tile where every hero is placed in stage 2. It is the leftmost spawnable tile whenever a
	/// room to create exists.
	/// </summary>
	public Vector2 heroVector;
	public GameObject lockedBlock;
	/// <summary>
	/// Bottom exit of an elevator shaft, five tiles right and eighteen down from where the shaft
	/// starts. A right-side Passage handled later in the same stage 3 loop uses this tile instead
	/// of the rightmost floor tile.
	/// </summary>
	public Vector2 elevatorPassageVector;
	/// <summary>
	/// Marks elevatorPassageVector as set. CreateRoom resets it, so a shaft from an earlier room
	/// never affects this one.
	/// </summary>
	public bool hasElevatorPassageVector;
	public GameObject leaperGibs;
	public GoGetLaxativeFromTownCC goGetLaxativeFromTownCC;
	public Vector3 keyholePosition;
	public Jazza jazza;
	public GameObject ladyT;
	public GameObject mrBigguns;
	public GameObject humanCage;
	public GameObject requiredObject;
	public Kidnapping kidnapping;
	/// <summary>
	/// Loop counter for the elevator shaft's rows, kept as a field. After the loop it holds -20.
	/// </summary>
	public int shaftRow;
	public Elevator elevator;
	public ElevatorDoor elevatorDoor;
	/// <summary>
	/// Column counter for the JazzaLair layout loops, kept as a field, together with row.
	/// </summary>
	public int col;
	public int row;
	public GameObject jazzaLairBackground;
	public GameObject jazzaLairLights;
	public TreasureChest treasureChest;
	public Vector2 topMostFloorVector;
	public OldMan1 oldMan;
	public GameObject keySparks;
	public GameObject soul;
	public SoulDoorSoul soulDoorSoul;
	public Vector2 vPos;
	public CameraPositioner vialsCameraPositioner;
	public int lwX;
	public int lwY;
	public LevelUpVial vial;
	public IxreNex wizard;
	public GameObject ps3Buttons;
	public GameObject ps3Controller;
	public ControllerButtons ps3ButtonsController;
	public ControllerSetup controllerSetup;
	public GameObject xboxButtons;
	public GameObject xboxGamepad;
	public ControllerButtons xboxButtonsController;
	public CatLady catLady;
	public PixelKittenBasket basket;
	public GameObject flag;
	public GameObject smallKey;
	public GameObject npc;
	public Door doorComponent;
	/// <summary>
	/// Counter for the three extra passage tiles laid in both the right and left Passage cases.
	/// </summary>
	public int x;
	public PassageFadeToBlack pftb;
	public LevelCreatorPassage requiredPassage;
	public LevelCreatorRoom previousRoom;
	public LevelCreatorPassageSide previousSideRequired;
	public LevelCreatorPassage previousRoomPassage;
	public Waypoint waypoint;
	public WaypointManager waypointManager;
	public Pinwheel pinwheel;
	public Vector2 wallVector;
	public GameObject wall;
	public GameObject floorTile;
	public int totalMonsters;
	/// <summary>
	/// Makes sure only the first monster spawned in stage 7 gets the room's small key when
	/// giveSmallKeyToRandomMonster is set.
	/// </summary>
	public bool smallKeyHasBeenGivenToAMonster;
	public int monstersToSpawn;
	public GameObject monster;
	/// <summary>
	/// Set when a jailed merchant cell is carved in stage 3. Stage 7 then gives one key to a
	/// monster and clears the flag. If no monster spawns, no key is given.
	/// </summary>
	public bool needToCreateKeyForJailedMerchant;

	/// <summary>
	/// Starts a new room build. It clears the per-room flags and lists, sets step to -1 and enables
	/// this component so that Update starts running stages on the following frames.
	/// </summary>
	public void CreateRoom()
	{
		// Hero, level creator and room-name object are only looked up while lc is null, so later
		// calls reuse the first lookup.
		if (lc == null) {
			hero = Hero.GetHero ();
			lc = hero.levelCreator == null ? LevelCreator.GetLevelCreator () : hero.levelCreator;
			roomName = hero.ui.roomName;
		}
		// Camera following stays off for the whole build. Stage 10 turns it back on after the
		// heroes are placed.
		hero.ui.cameraContainer.enabled = false;
		spawnZaeries = true;
		poisonlessRows.Clear ();
		poisonlessCols.Clear ();
		newMonstersToSpawn = 0;
		attackOfTheZaeries = false;
		needToCreateKeyForJailedMerchant = false;
		// Boss and character references from the last build are cleared here, so stage 10's check
		// that jazza is not null only sees a Jazza spawned in this room.
		jazza = null;
		ladyT = null;
		mrBigguns = null;
		elevatorPassageVector = Vector2.zero;
		hasElevatorPassageVector = false;
		// Starting at -1 gives one frame that only refreshes the loading bar before stage 0 starts
		// tearing down the old room.
		step = -1;
		totalSteps = 10;
		((RoomCreator)GetComponent (typeof(RoomCreator))).enabled = true;
	}

	/// <summary>
	/// Puts a spawned waypoint into the current room. If the WaypointManager on the hero's UI has
	/// no waypointA yet, this one and the room being built become waypointA and roomA. The waypoint
	/// keeps spawnVector as the tile where heroes appear, the room is flagged hasAWaypoint, and
	/// lc.chanceToSpawnWaypoint is set to 0.33.
	/// </summary>
	public void InitWaypoint(Waypoint waypoint, Vector2 spawnVector)
	{
		waypoint.transform.parent = lc.currentLevelContainer.transform;
		lc.spawnableVectors.Remove (spawnableVector);
		waypointManager = ((WaypointManager)hero.ui.GetComponent (typeof(WaypointManager)));
		// Only the first waypoint ever registered fills waypointA and roomA. Later waypoints leave
		// them as they are.
		if (waypointManager.waypointA == null) {
			waypointManager.waypointA = waypoint;
			waypointManager.roomA = lc.roomToCreate;
		}
		waypoint.heroSpawnVector = spawnVector;
		((LevelCreatorRoom)lc.currentLevelContainer.GetComponent (typeof(LevelCreatorRoom))).hasAWaypoint = true;
		lc.chanceToSpawnWaypoint = 0.33f;
	}

	/// <summary>
	/// For an elite monster, unless the final punishments forbid treasure chests, spawns a chest
	/// 1.5 world units below the monster's tile and links the two through eliteChest and
	/// lockedByElite. With scale 3 and tile (4, 2) the chest lands at (12, 4.5). Non-elite monsters
	/// get nothing.
	/// </summary>
	public void CreateEliteChestForMonster(Monster monster, Vector2 spawnableVector)
	{
		if (monster.isElite && !hero.ui.punisher.finalPunishments.NoTreasureChests()) {
			Vector3 chestposition = (Vector3)(spawnableVector * lc.scale - new Vector2 (0, 1.5f));
			var eliteTreasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, chestposition, Quaternion.identity)).GetComponent (typeof(TreasureChest));
			eliteTreasureChest.transform.parent = lc.currentLevelContainer.transform;
			eliteTreasureChest.lockedByElite = true;
			monster.eliteChest = eliteTreasureChest;
			eliteTreasureChest.Init (hero);
		}
	}

	/// <summary>
	/// Runs exactly one build stage per call, picked by step, and each stage ends by adding one to
	/// step. Stage 3 spawns all required objects in one frame. Stage 10 ends the build by
	/// destroying this component, so Update never runs past it.
	/// </summary>
	public void Update()
	{
		Hero createdHero = null;
		// Made fresh on each call, so the rows of right passages placed in stage 3 are only seen
		// by merchant-jail objects handled later in the same requiredObjects loop.
		List<int> rightPassageRows = new List<int>();
		Vector2 floorTile;
		// The loading bar is refreshed on every frame of the build, including the idle first
		// frame.
		hero.ui.loadingBar.SetBarSize ();
		var cStep = step;
		if (cStep == -1) {
			step = step + 1;
		} else if (cStep == 0) {
			// Stage 0: hides the old room, resets the level creator's lists for this room and
			// takes on roomToCreate as the new container.
			lc.state = LevelCreatorState.CreatingLevel;
			lc.vectorsWithHiddenSprites.Clear ();
			if (lc.currentLevelContainer != null) {
				lc.currentLevelContainer.SetActive (false);
			}
			// floorVectors and wallVectors get new list instances, while the other lists are
			// cleared in place.
			lc.floorVectors = new List<Vector2> ();
			lc.wallVectors = new List<Vector2> ();
			lc.spawnableVectors.Clear ();
			lc.pinwheelXs.Clear ();
			lc.pinwheelYs.Clear ();
			lc.passageFloorVectors.Clear ();
			lc.passageWallVectors.Clear ();
			if (lc.roomToCreate != null) {
				levelContainer = lc.roomToCreate.gameObject;
				lc.roomToCreate.transform.parent = this.transform;
			}
			// If roomToCreate is null, the container stays the levelContainer set in an earlier
			// build.
			lc.currentLevelContainer = levelContainer;
			// Scale is world units per tile: tile (x, y) is drawn at (3x, 3y).
			lc.scale = 3;
			if (lc.roomToCreate != null) {
				// Only rooms that ask for monsters get their count replaced. Example: 4 rooms
				// created and 2 cleared in the previous game gives (6, 6) unless the dev console
				// sets a positive number.
				if (lc.roomToCreate.monstersToSpawn.x > 0) {
					newMonstersToSpawn = 0 + lc.roomsCreated.Count + lc.roomsClearedInPreviousGame;
					if (hero.ui.devConsole.monstersToSpawn > 0)
						lc.roomToCreate.monstersToSpawn = new Vector2 (hero.ui.devConsole.monstersToSpawn, hero.ui.devConsole.monstersToSpawn);
					else
						lc.roomToCreate.monstersToSpawn = new Vector2 (newMonstersToSpawn, newMonstersToSpawn);
				}
				// The room lays out its own floor tiles first. These are copied into
				// lc.floorVectors, which every later stage reads and changes.
				lc.roomToCreate.CreateFloorVectors ();
				foreach (Vector2 floorVector in lc.roomToCreate.floorVectors) {
					lc.floorVectors.Add (floorVector);
				}
				lc.UpdateRoomNameGUI ();
			}

			// roomsCreated does not yet hold this room (stage 10 adds it), so this is true while
			// the second room is being built.
			if (lc.roomsCreated.Count == 1) {
				hero.ui.punisher.UpdateConversation ();
			}
			attackOfTheZaeries = ((LevelCreatorRoom)lc.currentLevelContainer.GetComponent (typeof(LevelCreatorRoom))).prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries;
			if (attackOfTheZaeries) {
				spawnZaeries = false;
				// Attack rooms become taller: each floor tile adds the three tiles above it, and
				// duplicates are filtered out. Floor (5, 0) adds (5, 1), (5, 2) and (5, 3).
				extraFloorVectors.Clear ();
				foreach (Vector2 floorVector in lc.floorVectors) {
					extraFloorVectors.Add (floorVector + new Vector2(0, 1));
					extraFloorVectors.Add (floorVector + new Vector2(0, 2));
					extraFloorVectors.Add (floorVector + new Vector2(0, 3));
				}
				foreach (Vector2 floorVector in extraFloorVectors) {
					if (!lc.floorVectors.Contains (floorVector)) {
						lc.floorVectors.Add (floorVector);
					}
				}
				// Ten random tries to carve holes. A picked tile is removed only if the listed
				// neighbours above, beside and below are all floor, so holes are only made inside
				// solid floor. A try that hits an edge tile or an already removed spot does
				// nothing.
				for (int i = 0; i < 10; i++) {
					floorTile = lc.floorVectors [UnityEngine.Random.Range (0, lc.floorVectors.Count)];
					bool upLeftFloor = lc.floorVectors.Contains (floorTile + new Vector2 (-1, 1));
					bool upFloor = lc.floorVectors.Contains (floorTile + new Vector2 (0, 1));
					bool upRightFloor = lc.floorVectors.Contains (floorTile + new Vector2 (1, 1));
					bool leftFloor = lc.floorVectors.Contains (floorTile + new Vector2 (-1, 0));
					bool rightFloor = lc.floorVectors.Contains (floorTile + new Vector2 (1, 0));
					bool lowerLeftFloor = lc.floorVectors.Contains (floorTile + new Vector2 (-1, -1));
					bool lowerFloor = lc.floorVectors.Contains (floorTile + new Vector2 (0, -1));
					bool higherFloor = lc.floorVectors.Contains (floorTile + new Vector2 (0, 1));
					if (upLeftFloor && upFloor && upRightFloor && leftFloor && rightFloor && lowerLeftFloor && lowerFloor && higherFloor) {
						lc.floorVectors.Remove (floorTile);
					}
				}
			}
			step = step + 1;
		} else if (cStep == 1) {
			// Stage 1: a floor tile is spawnable when the tile below it is not floor, so only the
			// bottom tile of each column of floor counts. Column x = 7 with floor at y = 0, 1, 2
			// gives only (7, 0).
			foreach (Vector2 floorVector in lc.floorVectors) {
				if (!lc.floorVectors.Contains (floorVector + new Vector2 (0, -1))) {
					lc.spawnableVectors.Add (floorVector);
				}
			}
			step = step + 1;
		} else if (cStep == 2) {
			// Stage 2: without a room to create, heroVector keeps its previous value.
			if (lc.roomToCreate != null)
				heroVector = lc.GetLeftMostSpawnableVector ();
			foreach(object o in hero.ui.gameInfo.heroes) {
				createdHero = (Hero)o;
				// Heroes are made kinematic so they do not fall while the room is built. Stage 10
				// turns this back off.
				createdHero.rigidbody2D.isKinematic = true;
				// Heroes stand 0.25 world units below the tile centre. Tile (2, 0) with scale 3
				// gives (6, -0.25).
				createdHero.transform.position = (Vector3)(heroVector * lc.scale - new Vector2(0, 0.25f));
			}
			hero.ui.cameraContainer.transform.position = hero.transform.position;
			// The hero tile leaves the spawnable pool so nothing spawned later lands on the
			// heroes.
			lc.spawnableVectors.Remove (heroVector);
			// Cleared here so that only a sister passage linked in stage 3 leads stage 10 to move
			// the heroes onto a passage.
			lc.passageHeroIsEntering = null;
			step = step + 1;
		} else {
			if (cStep == 3) {
				// Stage 3: each required object of the room is a prefab that is handled by its
				// tag. Branches that add floor tiles change the layout that later objects in the
				// same list see, for example the rightmost floor tile that a right Passage
				// searches for.
				if (lc.roomToCreate != null && lc.roomToCreate.requiredObjects.Count != 0) {
					foreach(object o in lc.roomToCreate.requiredObjects) {
						var createdObject = (GameObject)o;
						// A random spawnable tile is picked before the tag is checked. When none
						// remain, only a warning is logged and the previous spawnableVector is
						// used.
						if (lc.spawnableVectors.Count == 0)
							Debug.LogWarning ("Can't spawn " + createdObject.name);
						else
							spawnableVector = lc.spawnableVectors[UnityEngine.Random.Range (0, lc.spawnableVectors.Count)];
						var tag = createdObject.tag;
						if (tag == "LevelUpStatue") {
							var spawnStatue = false;
							foreach(object o2 in hero.ui.gameInfo.heroes) {
								createdHero = (Hero)o2;
								// A statue appears if any hero has a soul group or at least half
								// of maxSouls. With maxSouls 20, 10 souls are enough.
								if (createdHero.soulGroups.Count > 0 || createdHero.souls >= createdHero.maxSouls * 0.5f) {
									spawnStatue = true;
									break;
								}
							}
							if (spawnStatue ) {
								var levelUpStatue = (LevelUpStatue)((GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale - new Vector2 (0, 1.5f)), Quaternion.identity)).GetComponent (typeof(LevelUpStatue));
								levelUpStatue.transform.parent = lc.currentLevelContainer.transform;
								lc.spawnableVectors.Remove (spawnableVector);
							}
						} else if (tag == "MerchantJailPlaceholder") {
							// A jailed merchant needs progress of at least 2 (rooms created plus
							// rooms cleared before), at least 100 coins on the main hero, and
							// merchants not being forbidden.
							if (lc.roomsCreated.Count + lc.roomsClearedInPreviousGame >= 2 && hero.coins >= 100 && !hero.ui.punisher.finalPunishments.NoMerchants()) {
								var potentialSpawnVectors = new List<Vector2> ();
								var leftEdgeFloorVectors = new List<Vector2> ();
								// Collects floor tiles that have no floor directly to their right.
								foreach (Vector2 floorVector in lc.floorVectors) {
									if (!lc.floorVectors.Contains (floorVector + new Vector2(1, 0))) {
										leftEdgeFloorVectors.Add (floorVector);
									}
								}

								// Seven tiles to the right of a candidate, forming a three-wide
								// pocket, must all be free of floor for a two-tile cell plus its
								// walls to fit.
								var threeFloorTiles = new List<Vector2> ();
								foreach (Vector2 leftFloor in leftEdgeFloorVectors) {
									threeFloorTiles.Clear();
									threeFloorTiles.Add (leftFloor + new Vector2(1, 0));
									threeFloorTiles.Add (leftFloor + new Vector2(1, 1));
									threeFloorTiles.Add (leftFloor + new Vector2(1, -1));
									threeFloorTiles.Add (leftFloor + new Vector2(2, 0));
									threeFloorTiles.Add (leftFloor + new Vector2(2, 1));
									threeFloorTiles.Add (leftFloor + new Vector2(2, -1));
									threeFloorTiles.Add (leftFloor + new Vector2(3, 0));
									var threeFloorsAreOpen = true;
									foreach (Vector2 floorTileToCheck in threeFloorTiles) {
										if (lc.floorVectors.Contains (floorTileToCheck)) {
											threeFloorsAreOpen = false;
											break;
										}
									}
									// Rows already used by a right passage in this loop are
									// skipped, as is any candidate within 3 rows of any passage
									// floor tile. A candidate at y = 5 is rejected by passage
									// floor at y = 8 but not by one at y = 9.
									if (threeFloorsAreOpen && !rightPassageRows.Contains((int)leftFloor.y)) {
										var passageIsNearby = false;
										foreach (Vector2 passageFloor in lc.passageFloorVectors) {
											if (passageFloor.y > leftFloor.y + 3 || passageFloor.y < leftFloor.y - 3) {
												continue;
											}
											passageIsNearby = true;
											break;
										}
										if (!passageIsNearby) {
											potentialSpawnVectors.Add (leftFloor);
										}
									}
								}
								if (potentialSpawnVectors.Count != 0) {
									var vectorToSpawnAt = potentialSpawnVectors [UnityEngine.Random.Range (0, potentialSpawnVectors.Count)];
									// Carves the cell: two floor tiles marked as passage floor,
									// with their surrounding wall tiles marked as passage walls so
									// that stage 9 puts no traps on them.
									lc.floorVectors.Add (vectorToSpawnAt + new Vector2 (1, 0));
									lc.floorVectors.Add (vectorToSpawnAt + new Vector2 (2, 0));
									lc.passageFloorVectors.Add (vectorToSpawnAt + new Vector2 (1, 0));
									lc.passageFloorVectors.Add (vectorToSpawnAt + new Vector2 (2, 0));
									lc.passageWallVectors.Add (vectorToSpawnAt + new Vector2 (1, 1));
									lc.passageWallVectors.Add (vectorToSpawnAt + new Vector2 (1, -1));
									lc.passageWallVectors.Add (vectorToSpawnAt + new Vector2 (2, 1));
									lc.passageWallVectors.Add (vectorToSpawnAt + new Vector2 (2, -1));
									lc.passageWallVectors.Add (vectorToSpawnAt + new Vector2 (3, 0));
									// The locked block at the cell's first tile keeps the
									// merchant, placed on the second tile, shut in until a key is
									// found.
									lockedBlock = (GameObject)Instantiate (lc.lockedBlockPrefab, (Vector3)(vectorToSpawnAt + new Vector2 (1, 0)) * lc.scale, Quaternion.identity);
									lockedBlock.name = "JailedMerchantDoor";
									lockedBlock.transform.parent = lc.currentLevelContainer.transform;
									var wanderingMerchant = (GameObject)Instantiate (lc.prefabMaster.wanderingMerchant, (Vector3)(vectorToSpawnAt + new Vector2 (2, 0)) * lc.scale, Quaternion.identity);
									// Negating the x scale mirrors the merchant horizontally.
									wanderingMerchant.transform.localScale = new Vector3(wanderingMerchant.transform.localScale.x * -1, wanderingMerchant.transform.localScale.y, wanderingMerchant.transform.localScale.z);
									wanderingMerchant.transform.parent = lc.currentLevelContainer.transform;
									((Merchant)wanderingMerchant.GetComponent (typeof(Merchant))).InitWithType (MerchantType.Jail, hero);
									// Stage 7 reads this flag and gives one spawned monster the
									// key for the cell.
									needToCreateKeyForJailedMerchant = true;
									lc.pinwheelYs.Add ((int)vectorToSpawnAt.y);
								}
							}
							continue;
						} else if (tag == "TreasureShopPlaceholder") {
							// The treasure shop only moves spawnableVector to the rightmost
							// spawnable tile and turns off zaeries. Nothing is spawned here.
							spawnableVector = lc.GetRightMostSpawnableVector ();
							spawnZaeries = false;
						} else if (tag == "FinaleRoom") {
							// The finale extends from the rightmost spawnable tile: a three-tile
							// corridor, then a block 7 wide and 10 high (x + 4 to x + 10, y to y +
							// 9). Nine single tiles are then removed in rows 7, 5, 3 and 1. From
							// (20, 0) the block covers x 24 to 30.
							spawnableVector = lc.GetRightMostSpawnableVector ();
							spawnZaeries = false;
							lc.floorVectors.Add (spawnableVector + new Vector2 (1, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (2, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (3, 0));
							for (int xx = 4; xx <= 10; xx++) {
								for (int yy = 0; yy <= 9; yy++) {
									lc.floorVectors.Add (spawnableVector + new Vector2(xx, yy));
								}
							}
							lc.floorVectors.Remove (spawnableVector + new Vector2 (6, 7));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (7, 7));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (8, 7));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (5, 5));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (9, 5));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (5, 3));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (9, 3));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (5, 1));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (9, 1));
							FinaleManager finaleManager = (FinaleManager)((GameObject)Instantiate (lc.prefabMaster.finaleManager)).GetComponent (typeof(FinaleManager));
							finaleManager.transform.parent = lc.currentLevelContainer.transform;
							finaleManager.hero = hero;
							// The six monster spawn points are the tiles just above the removed
							// tiles in columns 5 and 9.
							finaleManager.monsterSpawnPoints.Add (spawnableVector + new Vector2 (5, 6));
							finaleManager.monsterSpawnPoints.Add (spawnableVector + new Vector2 (9, 6));
							finaleManager.monsterSpawnPoints.Add (spawnableVector + new Vector2 (5, 4));
							finaleManager.monsterSpawnPoints.Add (spawnableVector + new Vector2 (9, 4));
							finaleManager.monsterSpawnPoints.Add (spawnableVector + new Vector2 (5, 2));
							finaleManager.monsterSpawnPoints.Add (spawnableVector + new Vector2 (9, 2));
							// A locked block seals the corridor's last tile, three tiles right of
							// the start.
							var lockedBlockToSpawn = (GameObject)Instantiate (lc.prefabMaster.lockedBlock, (Vector3)(spawnableVector + new Vector2 (3, 0)) * lc.scale, Quaternion.identity);
							lockedBlockToSpawn.transform.parent = lc.currentLevelContainer.transform;
							// Poison traps are kept off the row just above the block's top and off
							// the corridor end and columns 6 to 8, where the middle holes are.
							poisonlessRows.Add ((int)spawnableVector.y + 10);
							poisonlessCols.Add ((int)spawnableVector.x + 3);
							poisonlessCols.Add ((int)spawnableVector.x + 3 + 3);
							poisonlessCols.Add ((int)spawnableVector.x + 3 + 4);
							poisonlessCols.Add ((int)spawnableVector.x + 3 + 5);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 0);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 1);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 2);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 3);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 3 + 3);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 3 + 4);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 3 + 5);
							lc.pinwheelYs.Add ((int)spawnableVector.y + 0);
							lc.pinwheelYs.Add ((int)spawnableVector.y + 10);
							// The finale cutscene gets the quest giver and old man spawned next,
							// both placed above the middle of the block.
							var finaleController = (FinaleCC)((GameObject)Instantiate (lc.prefabMaster.finaleCutsceneController)).GetComponent (typeof(FinaleCC));
							finaleController.transform.parent = lc.currentLevelContainer.transform;
							var ladyTToSpawn = (QuestGiver)((GameObject)Instantiate (lc.prefabMaster.questGiver, (Vector3)(spawnableVector + new Vector2(7, 8)) * lc.scale, Quaternion.identity)).GetComponent (typeof(QuestGiver));
							// The quest giver's conversation is turned off and its finaleTrigger
							// turned on. The facing component is disabled so that the mirrored x
							// scale set next stays in place.
							ladyTToSpawn.conversation.gameObject.SetActive (false);
							ladyTToSpawn.transform.parent = lc.currentLevelContainer.transform;
							ladyTToSpawn.finaleTrigger.SetActive (true);
							((ObjectAlwaysFacesHero)ladyTToSpawn.GetComponent (typeof(ObjectAlwaysFacesHero))).enabled = false;
							ladyTToSpawn.transform.localScale = new Vector3(-1, ladyTToSpawn.transform.localScale.y, ladyTToSpawn.transform.localScale.z);
							ladyTToSpawn.Init (hero);
							var oldManToSpawn = (OldMan1)((GameObject)Instantiate (lc.oldMan1Prefab, (Vector3)(spawnableVector + new Vector2(6, 8)) * lc.scale, Quaternion.identity)).GetComponent (typeof(OldMan1));
							oldManToSpawn.conversation.gameObject.SetActive (false);
							finaleController.oldMan = oldManToSpawn;
							oldManToSpawn.transform.parent = lc.currentLevelContainer.transform;
							((ObjectAlwaysFacesHero)oldManToSpawn.GetComponent (typeof(ObjectAlwaysFacesHero))).enabled = false;
							oldManToSpawn.Init (hero);
							finaleController.ladyT = ladyTToSpawn;
						} else if (tag == "KidnappingBossRoom") {
							spawnableVector = lc.GetRightMostSpawnableVector ();
							spawnZaeries = false;
							for (int xx = 1; xx <= 7; xx++) {
								for (int yy = 0; yy <= 1; yy++) {
									lc.floorVectors.Add (spawnableVector + new Vector2(xx, yy));
								}
							}
							for (int xx = 4; xx <= 5; xx++) {
								for (int yy = 2; yy <= 4; yy++) {
									lc.floorVectors.Add (spawnableVector + new Vector2(xx, yy));
								}
							}
							for (int xx = 4; xx <= 13; xx++) {
								for (int yy = 5; yy <= 11; yy++) {
									lc.floorVectors.Add (spawnableVector + new Vector2(xx, yy));
								}
							}
							lc.floorVectors.Remove (spawnableVector + new Vector2 (6, 7));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (7, 7));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (10, 7));
							lc.floorVectors.Remove (spawnableVector + new Vector2 (11, 7));
							// Row 8 and the four columns above the removed tiles get no poison
							// traps. Those same columns, plus 8 and 9, are added to the pinwheel
							// columns.
							poisonlessRows.Add ((int)spawnableVector.y + 8);
							poisonlessCols.Add ((int)spawnableVector.x + 6);
							poisonlessCols.Add ((int)spawnableVector.x + 7);
							poisonlessCols.Add ((int)spawnableVector.x + 10);
							poisonlessCols.Add ((int)spawnableVector.x + 11);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 6);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 7);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 8);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 9);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 10);
							lc.pinwheelXs.Add ((int)spawnableVector.x + 11);
							lc.pinwheelYs.Add ((int)spawnableVector.y + 8);
							// The cage hangs near the chamber ceiling at (8.5, 11.5) tiles,
							// lowered by a small world offset.
							humanCage = (GameObject)Instantiate (lc.prefabMaster.humanCage, (Vector3)(spawnableVector + new Vector2(8.5f, 11.5f)) * lc.scale - new Vector3(0, 0.16137f, 0), Quaternion.identity);
							humanCage.transform.parent = lc.currentLevelContainer.transform;
							mrBigguns = (GameObject)Instantiate (lc.prefabMaster.rhinoCat, (Vector3)(spawnableVector + new Vector2(10.75f, 8f)) * lc.scale, Quaternion.identity);
							mrBigguns.transform.parent = lc.currentLevelContainer.transform;
							// The rhino cat is mirrored. Its facing component and conversation
							// collider are turned off so it neither turns nor starts talking.
							mrBigguns.transform.localScale = new Vector3 (mrBigguns.transform.localScale.x * -1, mrBigguns.transform.localScale.y, mrBigguns.transform.localScale.z);
							((ObjectAlwaysFacesHero)mrBigguns.GetComponent (typeof(ObjectAlwaysFacesHero))).enabled = false;
							((CircleCollider2D)((RhinoCat)mrBigguns.GetComponent (typeof(RhinoCat))).conversation.GetComponent (typeof(CircleCollider2D))).enabled = false;
							((RhinoCat)mrBigguns.GetComponent (typeof(RhinoCat))).Init (hero);
							var exclamationMark = (ExclamationMark)((GameObject)Instantiate (lc.prefabMaster.exclamationMark)).GetComponent (typeof(ExclamationMark));
							exclamationMark.transform.parent = mrBigguns.transform;
							exclamationMark.talkingPoint = (TalkingPoint)mrBigguns.transform.Find ("TalkingPoint").GetComponent (typeof(TalkingPoint));
							// The exclamation mark is turned off and on after talkingPoint is set,
							// so its enable callbacks run with that reference in place.
							exclamationMark.gameObject.SetActive (false);
							exclamationMark.gameObject.SetActive (true);
							// Gibs from the leaper monster prefab are placed near the rhino cat.
							// The hero is set before activation, and the GibContainer component is
							// then destroyed. Unity carries out that destruction at the end of the
							// frame, after the activation callbacks have run.
							leaperGibs = (GameObject)Instantiate (((Monster)lc.prefabMaster.leaper.GetComponent (typeof(Monster))).gibs, (Vector3)(spawnableVector + new Vector2(10, 7.8f)) * lc.scale, Quaternion.identity);
							((GibContainer)leaperGibs.GetComponent (typeof(GibContainer))).hero = hero;
							leaperGibs.SetActive (true);
							UnityEngine.Object.Destroy ((GibContainer)leaperGibs.GetComponent (typeof(GibContainer)));
							leaperGibs.transform.parent = lc.currentLevelContainer.transform;
							hero.ui.prefabMaster.CreateBloodSplat (leaperGibs.transform.position);
							// Two splats fall within 1 unit sideways and up to 2 units below the
							// gibs, and two more within 3 units in any direction.
							hero.ui.prefabMaster.CreateBloodSplat (leaperGibs.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
							hero.ui.prefabMaster.CreateBloodSplat (leaperGibs.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
							hero.ui.prefabMaster.CreateBloodSplat (leaperGibs.transform.position + new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
							hero.ui.prefabMaster.CreateBloodSplat (leaperGibs.transform.position + new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
							// The quest giver sits inside the cage's TheCage child with physics
							// removed, its collider and conversation trigger off, and line of
							// sight not required for facing. cageEscapeLandingPosition marks where
							// it ends up after escaping.
							ladyT = (GameObject)Instantiate (lc.prefabMaster.questGiver);
							((QuestGiver)ladyT.GetComponent (typeof(QuestGiver))).Init (hero);
							UnityEngine.Object.Destroy (ladyT.rigidbody2D);
							((BoxCollider2D)ladyT.GetComponent (typeof(BoxCollider2D))).enabled = false;
							((ObjectAlwaysFacesHero)ladyT.GetComponent (typeof(ObjectAlwaysFacesHero))).requireLineOfSight = false;
							ladyT.transform.parent = humanCage.transform.Find ("TheCage");
							ladyT.transform.localPosition = new Vector3 (0f, -0.22f, 0f);
							ladyT.transform.localRotation = Quaternion.identity;
							((CircleCollider2D)((QuestGiver)ladyT.GetComponent (typeof(QuestGiver))).conversation.GetComponent (typeof(CircleCollider2D))).enabled = false;
							((QuestGiver)ladyT.GetComponent (typeof(QuestGiver))).cageEscapeLandingPosition = (Vector3)(spawnableVector + new Vector2(6.5f, 8)) * lc.scale;
							// The cutscene controller receives every object spawned in this
							// branch, and its trigger is moved next to the rhino cat.
							goGetLaxativeFromTownCC = (GoGetLaxativeFromTownCC)((GameObject)Instantiate (lc.prefabMaster.goGetLaxativeFromTownCC.gameObject)).GetComponent (typeof(GoGetLaxativeFromTownCC));
							goGetLaxativeFromTownCC.transform.parent = lc.currentLevelContainer.transform;
							goGetLaxativeFromTownCC.ladyT = (QuestGiver)ladyT.GetComponent (typeof(QuestGiver));
							goGetLaxativeFromTownCC.mrBigguns = (RhinoCat)mrBigguns.GetComponent (typeof(RhinoCat));
							goGetLaxativeFromTownCC.humanCage = humanCage;
							goGetLaxativeFromTownCC.leaperGibs = leaperGibs;
							goGetLaxativeFromTownCC.exclamationMark = exclamationMark;
							goGetLaxativeFromTownCC.trigger.transform.position = (Vector3)(spawnableVector + new Vector2(10.5f, 7.5f)) * lc.scale;
							if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
								var heroTreasureChest = (TreasureChest)null;
								var vectorForTreasureChest = new Vector2();
								// One boss-locked chest is placed per hero, going left from column
								// 12 in row 6. The 1.5 is taken off in tiles before scaling, which
								// is 4.5 world units at scale 3. Two heroes from (20, 0) give
								// tiles (32, 6) and (31, 6).
								for (int heroIndex = 0; heroIndex < hero.ui.gameInfo.heroes.Count; heroIndex++) {
									vectorForTreasureChest = (spawnableVector + new Vector2(12 - heroIndex, 6) - new Vector2(0, 1.5f)) * lc.scale;
									heroTreasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, (Vector3)vectorForTreasureChest, Quaternion.identity)).GetComponent (typeof(TreasureChest));
									heroTreasureChest.transform.parent = lc.currentLevelContainer.transform;
									heroTreasureChest.lockedByBoss = true;
									heroTreasureChest.Init (hero);
								}
							}
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "KidnappingScene") {
							// The kidnapping scene adds three floor tiles right of the rightmost
							// spawnable tile. The quest giver stands on the middle one, turned
							// toward smaller x, with the rhino cat 1.5 units right of the first
							// one.
							spawnableVector = lc.GetRightMostSpawnableVector ();
							lc.floorVectors.Add (spawnableVector + new Vector2 (1, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (2, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (3, 0));
							ladyT = (GameObject)Instantiate (lc.prefabMaster.questGiver, (Vector3)(spawnableVector + new Vector2(2, 0)) * lc.scale, Quaternion.identity);
							ladyT.transform.parent = lc.currentLevelContainer.transform;
							((ObjectIsFlipping)ladyT.GetComponent (typeof(ObjectIsFlipping))).FlipTowardsX (ladyT.transform.position.x - 10);
							((QuestGiver)ladyT.GetComponent (typeof(QuestGiver))).Init (hero);
							mrBigguns = (GameObject)Instantiate (lc.prefabMaster.rhinoCat, (Vector3)(spawnableVector + new Vector2(1, 0)) * lc.scale + new Vector3(1.5f, 0, 0), Quaternion.identity);
							mrBigguns.transform.parent = lc.currentLevelContainer.transform;
							((RhinoCat)mrBigguns.GetComponent (typeof(RhinoCat))).Init (hero);
							kidnapping = (Kidnapping)((GameObject)Instantiate (lc.prefabMaster.kidnappingCutsceneController)).GetComponent (typeof(Kidnapping));
							kidnapping.transform.parent = lc.currentLevelContainer.transform;
							// The kidnapping trigger is moved onto the quest giver's origin so
							// that it goes wherever the quest giver goes.
							kidnapping.trigger.transform.parent = ladyT.transform;
							kidnapping.trigger.transform.localPosition = Vector3.zero;
							kidnapping.ladyT = (NPC)ladyT.GetComponent (typeof(NPC));
							kidnapping.mrBigguns = (RhinoCat)mrBigguns.GetComponent (typeof(RhinoCat));
							// Both characters are hidden from the home town while this scene is in
							// play.
							hero.ui.homeTownManager.showLadyT = false;
							hero.ui.homeTownManager.showMrBigguns = false;
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "ElevatorShaft") {
							// The elevator shaft starts one tile right of the rightmost spawnable
							// tile. It adds a short ledge at row 1, then three columns (x + 2 to
							// 4) running 20 rows down from row 0 to row -19.
							spawnableVector = lc.GetRightMostSpawnableVector ();
							lc.floorVectors.Add (spawnableVector + new Vector2 (2, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (3, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (4, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (1, 0));
							for (shaftRow = 0; shaftRow > -20; shaftRow--) {
								lc.floorVectors.Add (spawnableVector + new Vector2 (2, shaftRow));
								lc.floorVectors.Add (spawnableVector + new Vector2 (3, shaftRow));
								lc.floorVectors.Add (spawnableVector + new Vector2 (4, shaftRow));
							}
							// The car starts just below the top of the shaft. The top door is open
							// and the bottom door, 18 rows down, is closed, and each is linked to
							// the elevator as topDoor and bottomDoor.
							elevator = (Elevator)((GameObject)Instantiate (lc.prefabMaster.elevator, (Vector3)(spawnableVector + new Vector2(3, -1)) * lc.scale + new Vector3(0, 1, 0), Quaternion.identity)).GetComponent (typeof(Elevator));
							elevator.transform.parent = lc.currentLevelContainer.transform;
							elevatorDoor = (ElevatorDoor)((GameObject)Instantiate (lc.prefabMaster.elevatorDoor, (Vector3)(spawnableVector + new Vector2(1, 0)) * lc.scale + new Vector3(1.222f, 0f, 0f), Quaternion.identity)).GetComponent (typeof(ElevatorDoor));
							elevatorDoor.transform.localEulerAngles = new Vector3 (0, 0, 270);
							elevatorDoor.transform.parent = lc.currentLevelContainer.transform;
							elevatorDoor.InitOpen ();
							elevator.topDoor = elevatorDoor;
							elevatorDoor = (ElevatorDoor)((GameObject)Instantiate (lc.prefabMaster.elevatorDoor, (Vector3)(spawnableVector + new Vector2(5, -18)) * lc.scale + new Vector3(-1.222f, 0f, 0f), Quaternion.identity)).GetComponent (typeof(ElevatorDoor));
							elevatorDoor.transform.localEulerAngles = new Vector3 (0, 0, 270);
							elevatorDoor.transform.parent = lc.currentLevelContainer.transform;
							elevatorDoor.InitClosed ();
							elevator.bottomDoor = elevatorDoor;
							// The tile beside the bottom door becomes floor and becomes the start
							// of a right passage handled later in this loop. From (30, 2) that is
							// (35, -16).
							elevatorPassageVector = spawnableVector + new Vector2 (5, -18);
							lc.floorVectors.Add (elevatorPassageVector);
							hasElevatorPassageVector = true;
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "JazzaLair") {
							// Jazza is first placed five tiles right of the randomly picked tile,
							// before spawnableVector moves to the rightmost tile. The final
							// position is a random waypoint set further down.
							jazza = (Jazza)((GameObject)Instantiate (lc.prefabMaster.jazza, (Vector3)(spawnableVector + new Vector2(5, 0)) * lc.scale, Quaternion.identity)).GetComponent (typeof(Jazza));
							jazza.hero = hero;
							jazza.transform.parent = lc.currentLevelContainer.transform;
							jazza.baseDamage = lc.jazzaStats.damage;
							// Health scales with the number of heroes. A stat of 100 with three
							// heroes gives 300.
							jazza.maxHealth = lc.jazzaStats.health * hero.ui.gameInfo.heroes.Count;
							jazza.health = jazza.maxHealth;
							spawnableVector = lc.GetRightMostSpawnableVector ();
							// The lair is a roughly round chamber on the rightmost spawnable tile,
							// built row by row: row 5 at x + 4 to 7, rows 3 to 4 at x + 2 to 9,
							// rows -1 to 2 at x + 1 to 10, rows -3 to -2 at x + 2 to 9, and row -4
							// at x + 4 to 7.
							for (col = 4; col < 8; col++) {
								lc.floorVectors.Add (spawnableVector + new Vector2 (col, 5));
							}
							for (col = 2; col < 10; col++) {
								for (row = 3; row < 5; row++) {
									lc.floorVectors.Add (spawnableVector + new Vector2 (col, row));
									// Waypoints cover the central columns. Single extra waypoints
									// are added at columns 3 and 8 in rows 3 and -2, widening the
									// outer rows by one tile each side.
									if (col >= 4 && col <= 7) {
										jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2 (col, row)) * lc.scale);
										if (row == 3 && col == 4) {
											jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2 (col - 1, row)) * lc.scale);
										} else if (row == 3 && col == 7) {
											jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2 (col + 1, row)) * lc.scale);
										}
									}
								}
							}
							for (col = 1; col < 11; col++) {
								for (row = -1; row < 3; row++) {
									lc.floorVectors.Add (spawnableVector + new Vector2 (col, row));
									if (col >= 2 && col <= 9)
										jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2(col, row)) * lc.scale);
								}
							}
							for (col = 2; col < 10; col++) {
								for (row = -2; row > -4; row--) {
									lc.floorVectors.Add (spawnableVector + new Vector2 (col, row));
									if (col >= 4 && col <= 7) {
										jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2 (col, row)) * lc.scale);
										if (row == -2 && col == 4) {
											jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2 (col - 1, row)) * lc.scale);
										} else if (row == -2 && col == 7) {
											jazza.CreateWaypointAtPosition((Vector3)(spawnableVector + new Vector2 (col + 1, row)) * lc.scale);
										}
									}
								}
							}
							for (col = 4; col < 8; col++) {
								lc.floorVectors.Add (spawnableVector + new Vector2 (col, -4));
							}
							if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
								var heroTreasureChest = (TreasureChest)null;
								var vectorForTreasureChest = new Vector2();
								var heroCount3 = hero.ui.gameInfo.heroes.Count;
								// Boss chests are centred on column 5.5 of row -3. One hero uses
								// 5.5, two use 5 and 6, three use 4.5 to 6.5, and four use 4 to 7.
								// Other hero counts match no branch and get no chests.
								if (heroCount3 == 1) {
									vectorForTreasureChest = (spawnableVector + new Vector2(5.5f, -3) - new Vector2(0, 1.5f)) * lc.scale;
									heroTreasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, (Vector3)vectorForTreasureChest, Quaternion.identity)).GetComponent (typeof(TreasureChest));
									heroTreasureChest.transform.parent = lc.currentLevelContainer.transform;
									heroTreasureChest.lockedByBoss = true;
									jazza.treasureChests.Add (heroTreasureChest);
									heroTreasureChest.Init (hero);
								} else if (heroCount3 == 2) {
									for (int heroIndex = 0; heroIndex < 2; heroIndex++) {
										vectorForTreasureChest = (spawnableVector + new Vector2 (5 + heroIndex, -3) - new Vector2 (0, 1.5f)) * lc.scale;
										heroTreasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, (Vector3)vectorForTreasureChest, Quaternion.identity)).GetComponent (typeof(TreasureChest));
										heroTreasureChest.transform.parent = lc.currentLevelContainer.transform;
										heroTreasureChest.lockedByBoss = true;
										jazza.treasureChests.Add (heroTreasureChest);
										heroTreasureChest.Init (hero);
									}
								} else if (heroCount3 == 3) {
									for (int heroIndex = 0; heroIndex < 3; heroIndex++) {
										vectorForTreasureChest = (spawnableVector + new Vector2 (4.5f + heroIndex, -3) - new Vector2 (0, 1.5f)) * lc.scale;
										heroTreasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, (Vector3)vectorForTreasureChest, Quaternion.identity)).GetComponent (typeof(TreasureChest));
										heroTreasureChest.transform.parent = lc.currentLevelContainer.transform;
										heroTreasureChest.lockedByBoss = true;
										jazza.treasureChests.Add (heroTreasureChest);
										heroTreasureChest.Init (hero);
									}
								} else if (heroCount3 == 4) {
									for (int heroIndex = 0; heroIndex < 4; heroIndex++) {
										vectorForTreasureChest = (spawnableVector + new Vector2 (4 + heroIndex, -3) - new Vector2 (0, 1.5f)) * lc.scale;
										heroTreasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, (Vector3)vectorForTreasureChest, Quaternion.identity)).GetComponent (typeof(TreasureChest));
										heroTreasureChest.transform.parent = lc.currentLevelContainer.transform;
										heroTreasureChest.lockedByBoss = true;
										jazza.treasureChests.Add (heroTreasureChest);
										heroTreasureChest.Init (hero);
									}
								}
							}
							jazzaLairBackground = (GameObject)Instantiate (lc.prefabMaster.jazzaLairBackground, (Vector3)(spawnableVector + new Vector2 (5.5f, 0.5f)) * lc.scale, Quaternion.identity);
							// The background gets a random rotation. The background and the lights
							// both sit at the middle of the lair.
							jazzaLairBackground.transform.localEulerAngles = new Vector3 (0, 0, UnityEngine.Random.Range (0f, 360f));
							jazzaLairBackground.transform.parent = lc.currentLevelContainer.transform;
							jazzaLairLights = (GameObject)Instantiate (lc.prefabMaster.jazzaLairLights, (Vector3)(spawnableVector + new Vector2 (5.5f, 0.5f)) * lc.scale, Quaternion.identity);
							jazzaLairLights.transform.parent = lc.currentLevelContainer.transform;
							// Jazza is moved to a random waypoint that it built itself and is
							// given its first target. Jazza.Init waits until stage 10.
							jazza.transform.position = jazza.waypoints [UnityEngine.Random.Range (0, jazza.waypoints.Count)].transform.position;
							jazza.SetNewTargetPosition ();
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "TreasureChest") {
							if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
								// A chest needs progress of at least 3 with no chest in the last
								// finished room, or else progress of at least 2 and a random roll
								// of at most 0.666. At progress 2 only the roll applies.
								if ((lc.roomsCreated.Count + lc.roomsClearedInPreviousGame >= 3 && !lc.roomsCreated [lc.roomsCreated.Count - 1].containsATreasureChest) ||
									(lc.roomsCreated.Count + lc.roomsClearedInPreviousGame >= 2 && !(UnityEngine.Random.Range (0f, 1f) > 0.666f))) {
									treasureChest = (TreasureChest)((GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale - new Vector2 (0, 1.5f)), Quaternion.identity)).GetComponent (typeof(TreasureChest));
									treasureChest.Init (hero);
									treasureChest.transform.parent = lc.currentLevelContainer.transform;
									lc.spawnableVectors.Remove (spawnableVector);
									// When the tile to the left is not floor and the tile to the
									// right is, the chest sprites are mirrored.
									if (!lc.floorVectors.Contains (spawnableVector - new Vector2 (1, 0)) && lc.floorVectors.Contains (spawnableVector + new Vector2 (1, 0))) {
										treasureChest.sprites.transform.localScale = new Vector3(treasureChest.sprites.transform.localScale.x * -1, treasureChest.sprites.transform.localScale.y, treasureChest.sprites.transform.localScale.z);
									}
								}
							}
						} else if (tag == "VialsArea") {
							// The vials area is built around the topmost floor tile. A column goes
							// up three tiles, then a row to the right holds the old man, a locked
							// Soul Door and a level-up statue. The column continues up two more
							// tiles to a row with the cat lady and her basket.
							topMostFloorVector = lc.GetTopMostFloorVector ();
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (0, 1));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (0, 2));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (0, 3));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (1, 3));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (2, 3));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (3, 3));
							oldMan = (OldMan1)((GameObject)Instantiate (lc.oldMan1Prefab, (Vector3)(topMostFloorVector + new Vector2 (2, 3)) * lc.scale, Quaternion.identity)).GetComponent (typeof(OldMan1));
							oldMan.Init (hero);
							oldMan.transform.parent = lc.currentLevelContainer.transform;
							oldMan.transform.localScale = new Vector3 (-1, oldMan.transform.localScale.y, oldMan.transform.localScale.z);
							lockedBlock = (GameObject)Instantiate (lc.lockedBlockPrefab, (Vector3)(topMostFloorVector + new Vector2 (3, 3)) * lc.scale, Quaternion.identity);
							lockedBlock.name = "Soul Door";
							lockedBlock.transform.parent = lc.currentLevelContainer.transform;
							((BoxCollider2D)lockedBlock.transform.Find ("InteractionTrigger").gameObject.GetComponent (typeof(BoxCollider2D))).enabled = false;
							lockedBlock.transform.localScale = new Vector3 (lockedBlock.transform.localScale.x * 1, lockedBlock.transform.localScale.y, lockedBlock.transform.localScale.z);
							((SpriteRenderer)lockedBlock.GetComponent (typeof(SpriteRenderer))).sprite = lc.lockedDoorDesaturatedSprite;
							lockedBlock.transform.position = new Vector3(lockedBlock.transform.position.x, lockedBlock.transform.position.y + 2.66f, lockedBlock.transform.position.z);
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (4, 3));
							var levelUpStatue = (LevelUpStatue)((GameObject)Instantiate (hero.ui.prefabMaster.levelUpStatue, (Vector3)((topMostFloorVector + new Vector2(4, 3)) * lc.scale - new Vector2(0, 1.5f)), Quaternion.identity)).GetComponent (typeof(LevelUpStatue));
							levelUpStatue.transform.parent = lc.currentLevelContainer.transform;
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (0, 4));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (0, 5));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (1, 5));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (2, 5));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (3, 5));
							catLady = (CatLady)((GameObject)Instantiate (lc.prefabMaster.catLady, (Vector3)((topMostFloorVector + new Vector2 (2, 5)) * lc.scale + new Vector2 (0, 0)), Quaternion.identity)).GetComponent (typeof(CatLady));
							catLady.hero = hero;
							catLady.transform.parent = lc.currentLevelContainer.transform;
							basket = (PixelKittenBasket)((GameObject)Instantiate (lc.prefabMaster.pixelKittenBasket, (Vector3)((topMostFloorVector + new Vector2 (3, 5)) * lc.scale - new Vector2(0, 1.5f)), Quaternion.identity)).GetComponent (typeof(PixelKittenBasket));
							basket.transform.parent = lc.currentLevelContainer.transform;
							basket.Init (hero);
							catLady.basket = basket;
							// A block 7 wide and 3 high around the topmost tile is filled in. Then
							// two bottom corners and the three middle tiles of the centre row are
							// removed again. The tile (0, 0) is removed twice.
							for (int xx = -3; xx <= 3; xx++) {
								for (int yy = -1; yy <= 1; yy++) {
									lc.floorVectors.Add (topMostFloorVector + new Vector2(xx, yy));
								}
							}
							lc.floorVectors.Remove (topMostFloorVector + new Vector2 (-3, -1));
							lc.floorVectors.Remove (topMostFloorVector + new Vector2 (3, -1));
							lc.floorVectors.Remove (topMostFloorVector + new Vector2 (-1, 0));
							lc.floorVectors.Remove (topMostFloorVector + new Vector2 (0, 0));
							lc.floorVectors.Remove (topMostFloorVector + new Vector2 (0, 0));
							lc.floorVectors.Remove (topMostFloorVector + new Vector2 (1, 0));
							// Three tiles to the right are added to the spawnable pool, and (4, 0)
							// also becomes floor.
							lc.spawnableVectors.Add (topMostFloorVector + new Vector2 (2, 0));
							lc.spawnableVectors.Add (topMostFloorVector + new Vector2 (3, 0));
							lc.spawnableVectors.Add (topMostFloorVector + new Vector2 (4, 0));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (4, 0));
							// The waypoint sits one tile above the topmost floor tile and is
							// registered through InitWaypoint.
							var waypointVector = (topMostFloorVector + new Vector2 (0, 1));
							Waypoint waypointToSpawn = (Waypoint)((GameObject)Instantiate (lc.prefabMaster.waypoint, (Vector3)(waypointVector * lc.scale), Quaternion.identity)).GetComponent (typeof(Waypoint));
							InitWaypoint (waypointToSpawn, waypointVector);
							var smallKeyToCreate = (GameObject)Instantiate (lc.prefabMaster.smallKey, (Vector3)((topMostFloorVector + new Vector2 (-1, 1)) * lc.scale - new Vector2 (0, 1.1225f)), Quaternion.identity);
							((SmallKey)smallKeyToCreate.GetComponent (typeof(SmallKey))).Init (hero);
							smallKeyToCreate.transform.parent = lc.currentLevelContainer.transform;
							smallKeyToCreate.rigidbody2D.fixedAngle = true;
							smallKeyToCreate.audio.volume = 0f;
							var questGiverToSpawn = (QuestGiver)((GameObject)Instantiate (lc.prefabMaster.questGiver, (Vector3)(topMostFloorVector + new Vector2(1, 1)) * lc.scale, Quaternion.identity)).GetComponent (typeof(QuestGiver));
							questGiverToSpawn.Init (hero);
							questGiverToSpawn.transform.parent = lc.currentLevelContainer.transform;
							// The quest giver and the rhino cat spawned here are stored on
							// homeTownManager, replacing any earlier references.
							questGiverToSpawn.transform.localScale = new Vector3(1, questGiverToSpawn.transform.localScale.y, questGiverToSpawn.transform.localScale.z);
							hero.ui.homeTownManager.ladyT = questGiverToSpawn;
							// The vsync terminal is only spawned when the hero has no mobile
							// button area. The punisher then moves one tile right of the
							// terminal's spot: (1, -1) instead of (0, -1).
							if (hero.mobileButtonArea == null) {
								var terminal = (GameObject)Instantiate (lc.prefabMaster.vsyncTerminal, (Vector3)(topMostFloorVector + new Vector2(0, -1)) * lc.scale, Quaternion.identity);
								terminal.transform.parent = lc.currentLevelContainer.transform;
							}
							var cornerMultiplier = hero.mobileButtonArea != null ? 0 : 1;
							var punisher = (Punisher)((GameObject)Instantiate (lc.prefabMaster.punisher, (Vector3)(topMostFloorVector + new Vector2 (cornerMultiplier, -1)) * lc.scale, Quaternion.identity)).GetComponent (typeof(Punisher));
							punisher.transform.parent = lc.currentLevelContainer.transform;
							// This punisher becomes hero.ui.punisher, the one whose
							// finalPunishments the later branches and stages 7 and 9 read.
							hero.ui.punisher = punisher;
							punisher.Init (hero);
							// Another object is only spawned when the scene holds an object tagged
							// SHOW_VERSIONIA.
							if (GameObject.FindWithTag ("SHOW_VERSIONIA") != null) {
								var versionIA = (GameObject)Instantiate (lc.prefabMaster.versionia, (Vector3)(topMostFloorVector + new Vector2 (-1, -1)) * lc.scale, Quaternion.identity);
								versionIA.transform.parent = lc.currentLevelContainer.transform;
							}
							// A local named mrBigguns hides the field of the same name, so the
							// field is not changed here.
							var mrBigguns = (RhinoCat)((GameObject)Instantiate (lc.prefabMaster.mrBigguns, (Vector3)(topMostFloorVector + new Vector2 (-2, -1)) * lc.scale, Quaternion.identity)).GetComponent (typeof(RhinoCat));
							mrBigguns.transform.parent = lc.currentLevelContainer.transform;
							mrBigguns.transform.localScale = new Vector3 (mrBigguns.transform.localScale.x * -1, mrBigguns.transform.localScale.y, mrBigguns.transform.localScale.z);
							hero.ui.homeTownManager.mrBigguns = mrBigguns;
							mrBigguns.Init (hero);
							var wanderingMerchant = (GameObject)Instantiate (lc.prefabMaster.wanderingMerchant, (Vector3)(topMostFloorVector + new Vector2 (2, -1)) * lc.scale, Quaternion.identity);
							wanderingMerchant.transform.parent = lc.currentLevelContainer.transform;
							wanderingMerchant.transform.localScale = new Vector3 (-1, wanderingMerchant.transform.localScale.y, wanderingMerchant.transform.localScale.z);
							((Merchant)wanderingMerchant.GetComponent (typeof(Merchant))).InitWithType (MerchantType.Home, hero);
							// The home merchant is kept on the hero as homeTownMerchant.
							hero.homeTownMerchant = (Merchant)wanderingMerchant.GetComponent (typeof(Merchant));
							var homeBigGreenDoor = (GameObject)Instantiate (lc.prefabMaster.lockedBlock, (Vector3)(topMostFloorVector + new Vector2 (4, 0)) * lc.scale, Quaternion.identity);
							homeBigGreenDoor.transform.parent = lc.currentLevelContainer.transform;
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (4, 0));
							lc.floorVectors.Add (topMostFloorVector + new Vector2 (5, 0));
							// A guard stands 18 rows below the area, next to gibs chosen at random
							// from the common gib containers. ObjectAlwaysFacesObject keeps the
							// guard turned toward them.
							var guardToSpawn = (GameObject)Instantiate (lc.prefabMaster.guard, (Vector3)(topMostFloorVector + new Vector2 (9, -18)) * lc.scale, Quaternion.identity);
							guardToSpawn.transform.parent = lc.currentLevelContainer.transform;
							var headBitsContainer = lc.prefabMaster.commonGibContainers [UnityEngine.Random.Range (0, lc.prefabMaster.commonGibContainers.Count)];
							headBitsContainer = (GibContainer)((GameObject)Instantiate (headBitsContainer.gameObject, (Vector3)(topMostFloorVector + new Vector2 (9.75f, -18)) * lc.scale, Quaternion.identity)).GetComponent (typeof(GibContainer));
							headBitsContainer.transform.parent = lc.currentLevelContainer.transform;
							headBitsContainer.hero = hero;
							var headBitsContainerGo = headBitsContainer.gameObject;
							// The gib container's audio is muted before activation, and its
							// GibContainer component is then destroyed, as with the leaper gibs.
							headBitsContainerGo.audio.volume = 0f;
							headBitsContainerGo.SetActive (true);
							UnityEngine.Object.Destroy ((GibContainer)headBitsContainerGo.GetComponent (typeof(GibContainer)));
							hero.ui.prefabMaster.CreateBloodSplat (headBitsContainer.transform.position);
							hero.ui.prefabMaster.CreateBloodSplat (headBitsContainer.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
							hero.ui.prefabMaster.CreateBloodSplat (headBitsContainer.transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-2f, 0), 0));
							hero.ui.prefabMaster.CreateBloodSplat (headBitsContainer.transform.position + new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
							hero.ui.prefabMaster.CreateBloodSplat (headBitsContainer.transform.position + new Vector3(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f), 0));
							((ObjectAlwaysFacesObject)guardToSpawn.GetComponent (typeof(ObjectAlwaysFacesObject))).targetObject = headBitsContainerGo;
							var gibsWithParticles = 0;
							// Every Gib under the container, including inactive children, has its
							// particle systems destroyed.
							for (gibsWithParticles = 0; gibsWithParticles < ((System.Array)headBitsContainerGo.GetComponentsInChildren (typeof(Gib), true)).Length; gibsWithParticles++) {
								((Gib)headBitsContainerGo.GetComponentsInChildren (typeof(Gib), true) [gibsWithParticles].GetComponent (typeof(Gib))).DestroyParticleSystems ();
							}
							// Builds the queue of upcoming rooms from a random sequence. Right
							// passages take their next room from this queue.
							lc.SetUpcomingRoomsFromRandomSequence ();
						} else if (tag == "FlagBanner") {
							flag = (GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale), Quaternion.identity);
							flag.transform.parent = lc.currentLevelContainer.transform;
							((FlagBanner)flag.GetComponent (typeof(FlagBanner))).Init (hero);
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "SmallKey") {
							// The key is lowered slightly below the tile centre, its rotation is
							// locked and its audio muted.
							smallKey = (GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale + new Vector2(0, -1.114462f)), Quaternion.identity);
							smallKey.rigidbody2D.fixedAngle = true;
							smallKey.audio.volume = 0f;
							smallKey.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "NPC") {
							npc = (GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale), Quaternion.identity);
							npc.transform.parent = lc.currentLevelContainer.transform;
							// NPCs are mirrored horizontally.
							npc.transform.localScale = new Vector3(npc.transform.localScale.x * -1, npc.transform.localScale.y, npc.transform.localScale.z);
							lc.spawnableVectors.Remove (spawnableVector);
							// In Encampment rooms the NPC is registered on homeTownManager as
							// ladyT or mrBigguns, depending on which component it has.
							if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.Encampment) {
								if ((QuestGiver)npc.GetComponent (typeof(QuestGiver)) != null) {
									hero.ui.homeTownManager.ladyT = (QuestGiver)npc.GetComponent (typeof(QuestGiver));
								} else if ((RhinoCat)npc.GetComponent (typeof(RhinoCat)) != null) {
									hero.ui.homeTownManager.mrBigguns = (RhinoCat)npc.GetComponent (typeof(RhinoCat));
								}
							}
							var questGiverApparition = (QuestGiverApparition)npc.GetComponent (typeof(QuestGiverApparition));
							if (questGiverApparition != null)
								questGiverApparition.Init (hero);
						} else if (tag == "Door") {
							doorComponent = (Door)((GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale), Quaternion.identity)).GetComponent (typeof(Door));
							doorComponent.transform.parent = lc.currentLevelContainer.transform;
							// Doors are lowered slightly below the tile centre.
							doorComponent.transform.position = new Vector3(doorComponent.transform.position.x, doorComponent.transform.position.y - 0.1121213f, doorComponent.transform.position.z);
							lc.spawnableVectors.Remove (spawnableVector);
						} else if (tag == "Passage") {
							// The passage prefab is spawned at the origin and added to the room's
							// passages. Its floor tiles are laid out in the side case below.
							requiredPassage = (LevelCreatorPassage)((GameObject)Instantiate (createdObject)).GetComponent (typeof(LevelCreatorPassage));
							requiredPassage.transform.parent = lc.currentLevelContainer.transform;
							((LevelCreatorRoom)lc.currentLevelContainer.GetComponent (typeof(LevelCreatorRoom))).passages.Add (requiredPassage);
							// A sister passage links this one to the last finished room. The first
							// passage there on the opposite side (Left, unless this one is Left)
							// is linked both ways, and each passage's nextLevelContainer points at
							// the other room.
							if (requiredPassage.createSisterPassageFromPreviousRoom) {
								previousRoom = lc.roomsCreated [lc.roomsCreated.Count - 1];
								requiredPassage.nextRoom = previousRoom;
								previousSideRequired = requiredPassage.side != LevelCreatorPassageSide.Left ? LevelCreatorPassageSide.Left : LevelCreatorPassageSide.Right;
								foreach (object o2 in previousRoom.passages) {
									previousRoomPassage = (LevelCreatorPassage)o2;
									if (previousRoomPassage.side == previousSideRequired) {
										requiredPassage.sisterPassage = previousRoomPassage;
										requiredPassage.nextLevelContainer = requiredPassage.nextRoom.gameObject;
										((LevelCreatorPassage)requiredPassage.sisterPassage.GetComponent (typeof(LevelCreatorPassage))).sisterPassage = requiredPassage;
										((LevelCreatorPassage)requiredPassage.sisterPassage.GetComponent (typeof(LevelCreatorPassage))).nextLevelContainer = lc.currentLevelContainer;
										break;
									}
								}
								// Stage 10 puts the heroes at this passage. This is set even when
								// no passage on the opposite side was found.
								lc.passageHeroIsEntering = requiredPassage;
							}
							switch (requiredPassage.side) {
							case LevelCreatorPassageSide.Right:
								Vector2 vectorToUse = default(Vector2);
								bool bOK = false;
								// Finds the floor tile with the largest x. On ties the first one
								// in list order wins, because the comparison is strict. Floor
								// added by earlier required objects counts.
								foreach (Vector2 floorVector in lc.floorVectors) {
									if (!bOK || floorVector.x > vectorToUse.x) {
										vectorToUse = floorVector;
										bOK = true;
									}
								}
								// In hydra lair rooms the right passage is moved up two rows.
								if (lc.roomToCreate.prefab == LevelCreatorRoomPrefab.HydraLair) {
									vectorToUse += new Vector2 (0, 2);
								}
								if (hasElevatorPassageVector) {
									vectorToUse = elevatorPassageVector;
								}
								// The exit tile and three more to its right become passage floor,
								// and the three new tiles are added as floor. From (20, 4) that
								// gives (20, 4) to (23, 4), with rightMostPassageFloorVector at
								// (23, 4).
								lc.passageFloorVectors.Add (vectorToUse);
								lc.pinwheelYs.Add ((int)vectorToUse.y);
								for (x = 0; x < 3; x++) {
									lc.passageFloorVectors.Add (vectorToUse + new Vector2 (1 + x, 0));
									lc.floorVectors.Add (vectorToUse + new Vector2 (1 + x, 0));
								}
								lc.rightMostPassageFloorVector = vectorToUse + new Vector2 (3, 0);
								LevelCreatorRoom nextRoom = null;
								// The next room is taken from the front of upcomingRoomsToCreate,
								// which is refilled from the random sequence when it is empty.
								if (lc.upcomingRoomsToCreate.Count == 0) {
									lc.SetUpcomingRoomsFromRandomSequence ();
								}
								nextRoom = lc.upcomingRoomsToCreate [0];
								lc.upcomingRoomsToCreate.RemoveAt (0);
								requiredPassage.nextRoom = nextRoom;
								pftb = (PassageFadeToBlack)((GameObject)Instantiate (lc.passageFadeToBlackPrefab, (Vector3)(vectorToUse + new Vector2 (2, 0)) * lc.scale, Quaternion.identity)).GetComponent (typeof(PassageFadeToBlack));
								pftb.gameObject.name = "PassageFadeToBlack Right";
								pftb.transform.parent = lc.currentLevelContainer.transform;
								pftb.transform.localEulerAngles = new Vector3 (0, 0, 270);
								pftb.passage = requiredPassage;
								// The three wall tiles just past the passage end are listed so
								// that stage 5 hides their sprites: (24, 5), (24, 4) and (24, 3)
								// in the example above.
								lc.vectorsWithHiddenSprites.Add (lc.rightMostPassageFloorVector + new Vector2 (1, 1));
								lc.vectorsWithHiddenSprites.Add (lc.rightMostPassageFloorVector + new Vector2 (1, 0));
								lc.vectorsWithHiddenSprites.Add (lc.rightMostPassageFloorVector + new Vector2 (1, -1));
								// Heroes come in one tile inside the passage. A startLocked
								// passage also gets a locked block on that tile.
								requiredPassage.heroSpawnVector = vectorToUse + new Vector2 (1, 0);
								requiredPassage.fadeToBlack = pftb;
								if (requiredPassage.startLocked) {
									lockedBlock = (GameObject)Instantiate (lc.lockedBlockPrefab, (Vector3)(vectorToUse + new Vector2 (1, 0)) * lc.scale, Quaternion.identity);
									lockedBlock.transform.parent = lc.currentLevelContainer.transform;
								}
								var invisibleCoinWall = (InvisibleCoinWall)((GameObject)Instantiate (lc.prefabMaster.invisibleCoinWall, (Vector3)(vectorToUse + new Vector2(1, 0)) * lc.scale, Quaternion.identity)).GetComponent (typeof(InvisibleCoinWall));
								invisibleCoinWall.sideOfRoom = "right";
								invisibleCoinWall.transform.parent = lc.currentLevelContainer.transform;
								// Recorded so that merchant cells handled later in this loop avoid
								// this row.
								rightPassageRows.Add ((int)vectorToUse.y);
								break;
							case LevelCreatorPassageSide.Left:
								Vector2 vectorToUse2 = default(Vector2);
								bool bOK2 = false;
								// The left case mirrors the right one. It uses the smallest-x
								// tile, three tiles to its left, a fade rotated 90 and a mirrored
								// coin wall. It does not pick a next room or add a locked block.
								foreach (Vector2 floorVector in lc.floorVectors) {
									if (!bOK2 || floorVector.x < vectorToUse2.x) {
										vectorToUse2 = floorVector;
										bOK2 = true;
									}
								}
								lc.passageFloorVectors.Add (vectorToUse2);
								for (x = 0; x < 3; x++) {
									lc.passageFloorVectors.Add (vectorToUse2 - new Vector2 (1 + x, 0));
									lc.floorVectors.Add (vectorToUse2 - new Vector2 (1 + x, 0));
								}
								lc.leftMostPassageFloorVector = vectorToUse2 - new Vector2 (3, 0);
								lc.pinwheelYs.Add ((int)lc.leftMostPassageFloorVector.y);
								pftb = (PassageFadeToBlack)((GameObject)Instantiate (lc.passageFadeToBlackPrefab, (Vector3)(vectorToUse2 - new Vector2 (2, 0)) * lc.scale, Quaternion.identity)).GetComponent (typeof(PassageFadeToBlack));
								pftb.transform.parent = lc.currentLevelContainer.transform;
								pftb.transform.localEulerAngles = new Vector3 (0, 0, 90);
								pftb.passage = requiredPassage;
								lc.vectorsWithHiddenSprites.Add (lc.leftMostPassageFloorVector + new Vector2 (-1, 1));
								lc.vectorsWithHiddenSprites.Add (lc.leftMostPassageFloorVector + new Vector2 (-1, 0));
								lc.vectorsWithHiddenSprites.Add (lc.leftMostPassageFloorVector + new Vector2 (-1, -1));
								requiredPassage.heroSpawnVector = vectorToUse2 - new Vector2 (1, 0);
								requiredPassage.fadeToBlack = pftb;
								var invisibleCoinWall2 = (InvisibleCoinWall)((GameObject)Instantiate (lc.prefabMaster.invisibleCoinWall, (Vector3)(vectorToUse2 - new Vector2(1, 0)) * lc.scale, Quaternion.identity)).GetComponent (typeof(InvisibleCoinWall));
								invisibleCoinWall2.sideOfRoom = "left";
								invisibleCoinWall2.transform.localScale = new Vector3(invisibleCoinWall2.transform.localScale.x * -1, invisibleCoinWall2.transform.localScale.y, invisibleCoinWall2.transform.localScale.z);
								invisibleCoinWall2.transform.parent = lc.currentLevelContainer.transform;
								break;
							}
						} else if (tag == "Waypoint") {
							// No waypoint is spawned while the second room of a fresh game is
							// being built (one room finished, none cleared before).
							if (lc.roomsCreated.Count == 1 && lc.roomsClearedInPreviousGame == 0) {
								continue;
							}
							waypoint = (Waypoint)((GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale), Quaternion.identity)).GetComponent (typeof(Waypoint));
							InitWaypoint (waypoint, spawnableVector);
						} else if (tag == "Pinwheel") {
							pinwheel = (Pinwheel)((GameObject)Instantiate (createdObject)).GetComponent (typeof(Pinwheel));
							// Pinwheels are spawned without a position and placed by
							// lc.InitialisePinwheel, which does not use spawnableVector.
							lc.InitialisePinwheel (pinwheel);
						} else if (tag == "HydraLair") {
							// The hydra lair adds a block right of the rightmost spawnable tile:
							// columns 1 to 4 in rows 0 to 2, and columns 5 to 8 in rows -1 to 2,
							// so those four columns reach one row lower for the water.
							spawnZaeries = false;
							spawnableVector = lc.GetRightMostSpawnableVector ();
							lc.floorVectors.Add (spawnableVector + new Vector2 (1, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (1, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (1, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (2, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (2, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (2, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (3, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (3, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (3, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (4, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (4, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (4, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (5, -1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (5, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (5, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (5, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (6, -1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (6, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (6, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (6, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (7, -1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (7, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (7, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (7, 2));
							lc.floorVectors.Add (spawnableVector + new Vector2 (8, -1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (8, 0));
							lc.floorVectors.Add (spawnableVector + new Vector2 (8, 1));
							lc.floorVectors.Add (spawnableVector + new Vector2 (8, 2));
							List<TreasureChest> treasureChests = new List<TreasureChest>();
							TreasureChest treasureChest = null;
							if (!hero.ui.punisher.finalPunishments.NoTreasureChests()) {
								// One boss-locked chest is placed per hero, going left from column
								// 3 in row 1, with 1.5 tiles taken off before scaling as in the
								// kidnapping boss room.
								for (int heroIndex = 0; heroIndex < hero.ui.gameInfo.heroes.Count; heroIndex++) {
									Vector2 vectorToSpawnChest = (spawnableVector + new Vector2 (3 - heroIndex, 1) - new Vector2 (0, 1.5f)) * lc.scale;
									treasureChest = (TreasureChest)((GameObject)Instantiate (lc.prefabMaster.treasureChest, (Vector3)vectorToSpawnChest, Quaternion.identity)).GetComponent (typeof(TreasureChest));
									treasureChest.transform.parent = lc.currentLevelContainer.transform;
									treasureChest.lockedByBoss = true;
									treasureChest.Init (hero);
									treasureChests.Add (treasureChest);
								}
							}
							var hydraLair = (HydraLairRoom)lc.roomToCreate.GetComponent (typeof(HydraLairRoom));
							// An invisible wall block over the pool ceiling, stretched to an x
							// scale of 5.25.
							var ceilingBlock = (GameObject)Instantiate (hydraLair.wallBlockPrefab, (Vector3)(spawnableVector + new Vector2 (5, 3)) * lc.scale, Quaternion.identity);
							ceilingBlock.name = "HydraCeilingBlock";
							ceilingBlock.transform.localScale = new Vector3 (5.25f, ceilingBlock.transform.localScale.y, ceilingBlock.transform.localScale.z);
							((SpriteRenderer)ceilingBlock.GetComponent (typeof(SpriteRenderer))).enabled = false;
							ceilingBlock.transform.parent = lc.currentLevelContainer.transform;
							var grimeContainer = (GameObject)Instantiate (hydraLair.grimeContainerPrefab, (Vector3)(spawnableVector + new Vector2 (4, -1)) * lc.scale, Quaternion.identity);
							grimeContainer.transform.parent = lc.currentLevelContainer.transform;
							var grimeOnWall = (GameObject)Instantiate (hydraLair.grimeOnBlocksPrefab, (Vector3)((spawnableVector + new Vector2 (4, -1)) * lc.scale + new Vector2(0.75f, 0)), Quaternion.identity);
							grimeOnWall.transform.localEulerAngles = new Vector3 (0, 0, 270);
							grimeOnWall.transform.parent = lc.currentLevelContainer.transform;
							grimeOnWall = (GameObject)Instantiate (hydraLair.grimeOnBlocksPrefab, (Vector3)((spawnableVector + new Vector2 (9, -1)) * lc.scale - new Vector2 (0.75f, 0)), Quaternion.identity);
							grimeOnWall.transform.localEulerAngles = new Vector3 (0, 0, 90);
							grimeOnWall.transform.parent = lc.currentLevelContainer.transform;
							grimeOnWall = (GameObject)Instantiate (hydraLair.grimeOnBlocksPrefab, (Vector3)((spawnableVector + new Vector2 (6, -2)) * lc.scale + new Vector2 (1.5f, 0.75f)), Quaternion.identity);
							grimeOnWall.transform.localScale = new Vector3 (12, grimeOnWall.transform.localScale.y, grimeOnWall.transform.localScale.z);
							grimeOnWall.transform.parent = lc.currentLevelContainer.transform;
							var splashCreator = (GameObject)Instantiate (hydraLair.splashCreatorPrefab, (Vector3)(spawnableVector + new Vector2 (4, 0)) * lc.scale, Quaternion.identity);
							splashCreator.transform.parent = lc.currentLevelContainer.transform;
							var waterBubble = (GameObject)Instantiate (hydraLair.waterBubblesPrefab, (Vector3)((spawnableVector + new Vector2 (4, 0)) * lc.scale + new Vector2 (7.018991f, -4.224271f)), Quaternion.identity);
							waterBubble.transform.parent = lc.currentLevelContainer.transform;
							var waterContainer = (GameObject)Instantiate (hydraLair.waterContainerPrefab, (Vector3)(spawnableVector + new Vector2 (4, 0)) * lc.scale, Quaternion.identity);
							waterContainer.transform.parent = lc.currentLevelContainer.transform;
							var waterSurfacePopping = (GameObject)Instantiate (hydraLair.waterSurfacePoppingPrefab, (Vector3)((spawnableVector + new Vector2 (6, 0)) * lc.scale + new Vector2 (1.5f, -1.5f)), Quaternion.identity);
							waterSurfacePopping.transform.parent = lc.currentLevelContainer.transform;
							// Three fade-to-black pieces frame the pool: on both sides, rotated
							// toward each other, and a stretched one below it.
							var fadeToBlack = (GameObject)Instantiate (hydraLair.fadeToBlackPrefab, (Vector3)(spawnableVector + new Vector2 (5, -1)) * lc.scale, Quaternion.identity);
							fadeToBlack.transform.localEulerAngles = new Vector3 (0, 0, -270);
							fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
							fadeToBlack = (GameObject)Instantiate (hydraLair.fadeToBlackPrefab, (Vector3)(spawnableVector + new Vector2 (8, -1)) * lc.scale, Quaternion.identity);
							fadeToBlack.transform.localEulerAngles = new Vector3 (0, 0, 270);
							fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
							fadeToBlack = (GameObject)Instantiate (hydraLair.fadeToBlackPrefab, (Vector3)((spawnableVector + new Vector2 (6, -1)) * lc.scale + new Vector2 (1.5f, 0)), Quaternion.identity);
							fadeToBlack.transform.localEulerAngles = new Vector3 (0, 0, 180);
							fadeToBlack.transform.localScale = new Vector3 (12, fadeToBlack.transform.localScale.y, fadeToBlack.transform.localScale.z);
							fadeToBlack.transform.parent = lc.currentLevelContainer.transform;
							// The water damage trigger deals the hydra's damage stat.
							var waterDamager = (GameObject)Instantiate (hydraLair.waterDamageTriggerPrefab, (Vector3)((spawnableVector + new Vector2 (6, -1)) * lc.scale + new Vector2 (1.5f, 0)), Quaternion.identity);
							waterDamager.transform.localEulerAngles = new Vector3 (0, 0, -180);
							waterDamager.transform.parent = lc.currentLevelContainer.transform;
							((HydraWaterDamageTrigger)waterDamager.GetComponent (typeof(HydraWaterDamageTrigger))).damage = lc.hydraStats.damage;
							var waterGlow = (GameObject)Instantiate (hydraLair.waterGlowPrefab, (Vector3)((spawnableVector + new Vector2 (6, 0)) * lc.scale + new Vector2 (1.5f, -1.432495f)), Quaternion.identity);
							waterGlow.transform.parent = lc.currentLevelContainer.transform;
							var hydraManager = (HydraManager)((GameObject)Instantiate (hydraLair.managerPrefab, (Vector3)(spawnableVector + new Vector2 (4, 0)) * lc.scale, Quaternion.identity)).GetComponent (typeof(HydraManager));
							hydraManager.transform.parent = lc.currentLevelContainer.transform;
							Hydra hydra = null;
							// Three hydras are made from one prefab with the same stats and chest
							// list. Health is the stat times the number of heroes. They fill
							// hydraManager.hydras from slot 2 down to 0, and the head spot is
							// lowered 2 on the first and raised 2 on the last.
							hydra = (Hydra)((GameObject)Instantiate (hydraLair.hydraPrefab, (Vector3)((spawnableVector + new Vector2 (6, -2)) * lc.scale + new Vector2 (-0.87f, 0.8f)), Quaternion.identity)).GetComponent (typeof(Hydra));
							hydra.hero = hero;
							hydra.head.hydra = hydra;
							hydra.baseDamage = lc.hydraStats.damage;
							hydra.maxHealth = lc.hydraStats.health * hero.ui.gameInfo.heroes.Count;
							hydra.health = hydra.maxHealth;
							hydra.transform.parent = lc.currentLevelContainer.transform;
							hydra.head.headSpot.transform.localPosition = new Vector3(hydra.head.headSpot.transform.localPosition.x, hydra.head.headSpot.transform.localPosition.y - 2, hydra.head.headSpot.transform.localPosition.z);
							foreach (var o2 in treasureChests) {
								treasureChest = (TreasureChest)o2;
								hydra.treasureChests.Add (treasureChest);
							}
							hydraManager.hydras [2] = hydra;
							hydra = (Hydra)((GameObject)Instantiate (hydraLair.hydraPrefab, (Vector3)((spawnableVector + new Vector2 (6, -2)) * lc.scale + new Vector2 (1.5f, 0.8f)), Quaternion.identity)).GetComponent (typeof(Hydra));
							hydra.hero = hero;
							hydra.head.hydra = hydra;
							hydra.baseDamage = lc.hydraStats.damage;
							hydra.maxHealth = lc.hydraStats.health * hero.ui.gameInfo.heroes.Count;
							hydra.health = hydra.maxHealth;
							hydra.transform.parent = lc.currentLevelContainer.transform;
							foreach (var o2 in treasureChests) {
								treasureChest = (TreasureChest)o2;
								hydra.treasureChests.Add (treasureChest);
							}
							hydraManager.hydras [1] = hydra;
							hydra = (Hydra)((GameObject)Instantiate (hydraLair.hydraPrefab, (Vector3)((spawnableVector + new Vector2 (7, -2)) * lc.scale + new Vector2 (0.8f, 0.8f)), Quaternion.identity)).GetComponent (typeof(Hydra));
							hydra.hero = hero;
							hydra.head.hydra = hydra;
							hydra.baseDamage = lc.hydraStats.damage;
							hydra.maxHealth = lc.hydraStats.health * hero.ui.gameInfo.heroes.Count;
							hydra.health = hydra.maxHealth;
							hydra.transform.parent = lc.currentLevelContainer.transform;
							hydra.head.headSpot.transform.localPosition = new Vector3(hydra.head.headSpot.transform.localPosition.x, hydra.head.headSpot.transform.localPosition.y + 2, hydra.head.headSpot.transform.localPosition.z);
							foreach (var o2 in treasureChests) {
								treasureChest = (TreasureChest)o2;
								hydra.treasureChests.Add (treasureChest);
							}
							hydraManager.hydras [0] = hydra;
							// The manager is initialised only after all three hydra slots are
							// filled.
							hydraManager.Init (hero);
							lc.spawnableVectors.Remove (spawnableVector);
						} else {
							// Any other tag is spawned at the tile centre. It is treated as a
							// monster only if it has a Monster component, and elite ones get a
							// chest.
							var spawnedEnemy = (GameObject)Instantiate (createdObject, (Vector3)(spawnableVector * lc.scale), Quaternion.identity);
							Monster createdMonster = (Monster)spawnedEnemy.GetComponent (typeof(Monster));
							if (createdMonster != null) {
								Monster.InitMonster (createdMonster, hero, true);
								CreateEliteChestForMonster (createdMonster, spawnableVector);
							}
							spawnedEnemy.transform.parent = lc.currentLevelContainer.transform;
							lc.spawnableVectors.Remove (spawnableVector);
						}
					}
				}
				step = step + 1;
			} else if (cStep == 4) {
				// Stage 4: all eight neighbour offsets of each floor tile go to
				// lc.AddWallVectorIfNeeded, which builds lc.wallVectors for stages 5, 8 and 9. It
				// has to run after every floor change made in stage 3.
				foreach (Vector2 floorVector in lc.floorVectors) {
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(0, 1));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(1, 1));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(1, 0));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(1, -1));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(0, -1));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(-1, -1));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(-1, 0));
					lc.AddWallVectorIfNeeded (floorVector, new Vector2(-1, 1));
				}
				step = step + 1;
			} else if (cStep == 5) {
				// Stage 5: one wall object per wall tile. Tiles listed by the passages in
				// vectorsWithHiddenSprites keep their collider object but have the sprite renderer
				// turned off.
				foreach (Vector2 floorVector in lc.wallVectors) {
					wall = (GameObject)Instantiate (lc.wallPrefab, new Vector3(floorVector.x * lc.scale, floorVector.y * lc.scale, 0), Quaternion.identity);
					wall.transform.parent = lc.currentLevelContainer.transform;
					if (lc.vectorsWithHiddenSprites.Contains (floorVector)) {
						((SpriteRenderer)wall.GetComponent (typeof(SpriteRenderer))).enabled = false;
					}
				}
				step = step + 1;
			} else if (cStep == 6) {
				foreach (Vector2 floorVector in lc.floorVectors) {
					// Stage 6: one background tile per floor tile. this. is needed because a local
					// Vector2 named floorTile is declared at the top of Update.
					this.floorTile = (GameObject)Instantiate (lc.backgroundRoomTilePrefab, new Vector3(floorVector.x * lc.scale, floorVector.y * lc.scale, 0), Quaternion.identity);
					this.floorTile.transform.parent = lc.currentLevelContainer.transform;
				}
				step = step + 1;
			} else if (cStep == 7) {
				// Stage 7: normal monsters only spawn for rooms that ask for them and are not
				// attack-of-the-zaeries rooms.
				if (lc.roomToCreate != null && lc.roomToCreate.monstersToSpawn != Vector2.zero && !attackOfTheZaeries) {
					totalMonsters = 0;
					smallKeyHasBeenGivenToAMonster = false;
					if (hero.ui.devConsole.monstersToSpawn > 0) {
						monstersToSpawn = hero.ui.devConsole.monstersToSpawn;
					} else if (lc.roomToCreate != null && lc.roomToCreate.monstersToSpawn != Vector2.zero) {
						// The count is the progress, doubled under the RoomsContainDoubleEnemies
						// punishment. Three rooms created and one cleared before gives 4, or 8
						// when doubled.
						monstersToSpawn = lc.roomsCreated.Count + lc.roomsClearedInPreviousGame;
						if (hero.ui.punisher.finalPunishments.RoomsContainDoubleEnemies()) {
							monstersToSpawn *= 2;
						}
					} else {
						monstersToSpawn = Mathf.RoundToInt (lc.spawnableVectors.Count * UnityEngine.Random.Range (0.5f, 0.666f));
					}
					// Stops when the count is reached or the spawnable tiles run out. A picked
					// pinwheel prefab uses no tile and does not add to totalMonsters.
					while (totalMonsters < monstersToSpawn && lc.spawnableVectors.Count != 0) {
						monster = lc.monsterPrefabs [UnityEngine.Random.Range (0, lc.monsterPrefabs.Count)];
						if (monster.tag == "Pinwheel") {
							lc.InitialisePinwheel ((Pinwheel)((GameObject)Instantiate (monster)).GetComponent (typeof(Pinwheel)));
						} else {
							spawnableVector = lc.spawnableVectors [UnityEngine.Random.Range (0, lc.spawnableVectors.Count)];
							var createdMonster = (Monster)((GameObject)Instantiate (monster, (Vector3)(spawnableVector * lc.scale - new Vector2(0, 0.25f)), Quaternion.identity)).GetComponent (typeof(Monster));
							Monster.InitMonster (createdMonster, hero, true);
							createdMonster.transform.parent = lc.currentLevelContainer.transform;
							CreateEliteChestForMonster (createdMonster, spawnableVector);
							lc.spawnableVectors.Remove (spawnableVector);
							totalMonsters++;
							// Each monster is moved sideways at random by up to half a unit, so
							// monsters on neighbouring tiles do not line up.
							createdMonster.transform.position = new Vector3(createdMonster.transform.position.x + UnityEngine.Random.Range(-0.5f, +0.5f), createdMonster.transform.position.y, createdMonster.transform.position.z);
							// The first monster gets the room's small key when asked for. A
							// pending jailed-merchant key goes to the next monster that does not
							// take the room key, so with both set the second monster carries it.
							if (!smallKeyHasBeenGivenToAMonster && lc.roomToCreate.giveSmallKeyToRandomMonster) {
								lc.GiveSmallKeyToMonster (createdMonster);
								smallKeyHasBeenGivenToAMonster = true;
							} else if (needToCreateKeyForJailedMerchant) {
								lc.GiveSmallKeyToMonster (createdMonster);
								needToCreateKeyForJailedMerchant = false;
							}
						}
					}
				}
				step = step + 1;
			} else if (cStep == 8) {
				// Stage 8: for each wall tile, an edge piece is placed 2 world units out on each
				// side with no wall neighbour, and a corner piece on each diagonal where both
				// neighbouring sides and the diagonal are free. Edges face up 180, right 90, down
				// 0 and left 270; corners up-right 270, down-right 180, down-left 90 and up-left
				// 0.
				foreach (Vector2 wallVector in lc.wallVectors) {
					GameObject spawnedPassage = null;
					GameObject spawnedCorner = null;
					if (!lc.wallVectors.Contains (wallVector + new Vector2(0, 1))) {
						spawnedPassage = (GameObject)Instantiate (lc.fadeToBlackPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (0, 2)), Quaternion.identity);
						spawnedPassage.transform.localEulerAngles = new Vector3 (0, 0, 180);
						spawnedPassage.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(1, 1)) && !lc.wallVectors.Contains (wallVector + new Vector2(0, 1)) && !lc.wallVectors.Contains (wallVector + new Vector2(1, 0))) {
						spawnedCorner = (GameObject)Instantiate (lc.fadeToBlackCornerPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (2, 2)), Quaternion.identity);
						spawnedCorner.transform.localEulerAngles = new Vector3 (0, 0, 270);
						spawnedCorner.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(1, 0))) {
						spawnedPassage = (GameObject)Instantiate (lc.fadeToBlackPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (2, 0)), Quaternion.identity);
						spawnedPassage.transform.localEulerAngles = new Vector3 (0, 0, 90);
						spawnedPassage.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(1, -1)) && !lc.wallVectors.Contains (wallVector + new Vector2(1, 0)) && !lc.wallVectors.Contains (wallVector + new Vector2(0, -1))) {
						spawnedCorner = (GameObject)Instantiate (lc.fadeToBlackCornerPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (2, -2)), Quaternion.identity);
						spawnedCorner.transform.localEulerAngles = new Vector3 (0, 0, 180);
						spawnedCorner.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(0, -1))) {
						spawnedPassage = (GameObject)Instantiate (lc.fadeToBlackPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (0, -2)), Quaternion.identity);
						spawnedPassage.transform.localEulerAngles = new Vector3 (0, 0, 0);
						spawnedPassage.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(-1, -1)) && !lc.wallVectors.Contains (wallVector + new Vector2(0, -1)) && !lc.wallVectors.Contains (wallVector + new Vector2(-1, 0))) {
						spawnedCorner = (GameObject)Instantiate (lc.fadeToBlackCornerPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (-2, -2)), Quaternion.identity);
						spawnedCorner.transform.localEulerAngles = new Vector3 (0, 0, 90);
						spawnedCorner.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(-1, 0))) {
						spawnedPassage = (GameObject)Instantiate (lc.fadeToBlackPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (-2, 0)), Quaternion.identity);
						spawnedPassage.transform.localEulerAngles = new Vector3 (0, 0, 270);
						spawnedPassage.transform.parent = lc.currentLevelContainer.transform;
					}
					if (!lc.wallVectors.Contains (wallVector + new Vector2(-1, 1)) && !lc.wallVectors.Contains (wallVector + new Vector2(-1, 0)) && !lc.wallVectors.Contains (wallVector + new Vector2(0, 1))) {
						spawnedCorner = (GameObject)Instantiate (lc.fadeToBlackCornerPrefab, (Vector3)(wallVector * lc.scale + new Vector2 (-2, 2)), Quaternion.identity);
						spawnedCorner.transform.localEulerAngles = new Vector3 (0, 0, 0);
						spawnedCorner.transform.parent = lc.currentLevelContainer.transform;
					}
				}
				step = step + 1;
			} else if (cStep == 9) {
				// Stage 9 only runs for rooms with spawnTraps. Zaerie spawning is inside this
				// check too, so rooms without traps get no zaeries.
				if (lc.roomToCreate != null && lc.roomToCreate.spawnTraps) {
					GameObject trap = null;
					GameObject trapToSpawn = null;
					// Distinct rows of passage floor, where side-facing poison traps are not
					// allowed.
					List<int> passageFloorRows = new List<int>();
					foreach (Vector2 floorVector in lc.passageFloorVectors) {
						if (!passageFloorRows.Contains ((int)floorVector.y)) {
							passageFloorRows.Add ((int)floorVector.y);
						}
					}
					var spawnTrap = false;
					foreach (Vector2 wallTile in lc.wallVectors) {
						// Passage walls (the merchant cell's walls) never get traps.
						if (!lc.passageWallVectors.Contains (wallTile)) {
							trap = null;
							// Each wall face (below, left, right) makes its own
							// TrapShouldBeCreated roll. In attack rooms every face next to floor
							// gets blockTrapPrefabs[0] whatever the roll.
							spawnTrap = lc.TrapShouldBeCreated ();
							if (lc.floorVectors.Contains (wallTile + new Vector2(0, -1))) {
								if (spawnTrap || attackOfTheZaeries) {
									if (attackOfTheZaeries) {
										trapToSpawn = lc.blockTrapPrefabs [0];
									} else if (spawnTrap) {
										trapToSpawn = lc.GetRandomBlockTrap ();
									}
									var trapTag = trapToSpawn.tag;
									// A downward trap hangs 1.5 units under the wall tile, turned
									// 180 and mirrored. Poison is left out in the columns listed
									// in poisonlessCols.
									if (trapTag == "Spikes") {
										trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (0, -1.5f)), Quaternion.identity);
										trap.transform.localEulerAngles = new Vector3 (0, 0, 180);
										trap.transform.localScale = new Vector3(-1, trap.transform.localScale.y, trap.transform.localScale.z);
										((Spikes)trap.GetComponent (typeof(Spikes))).damage = lc.spikeTrapStats.damage;
									} else if (trapTag == "PoisonTrap") {
										if (!poisonlessCols.Contains ((int)wallTile.x)) {
											trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (0, -1.312637f)), Quaternion.identity);
											((PoisonTrap)trap.GetComponent (typeof(PoisonTrap))).damage = lc.poisonTrapStats.damage;
											((PoisonTrap)trap.GetComponent (typeof(PoisonTrap))).Init (hero);
										}
									}
									if (trap != null)
										trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
							spawnTrap = lc.TrapShouldBeCreated ();
							if (lc.floorVectors.Contains (wallTile + new Vector2(-1, 0))) {
								if (spawnTrap || attackOfTheZaeries) {
									if (attackOfTheZaeries) {
										trapToSpawn = lc.blockTrapPrefabs [0];
									} else if (spawnTrap) {
										trapToSpawn = lc.GetRandomBlockTrap ();
									}
									var trapTag = trapToSpawn.tag;
									if (trapTag == "Spikes") {
										// A trap on the wall's left face points west. Poison here
										// is left out on passage floor rows and the rows in
										// poisonlessRows.
										trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (-1.5f, 0)), Quaternion.identity);
										trap.transform.localEulerAngles = new Vector3 (0, 0, 90);
										trap.transform.localScale = new Vector3(-1, trap.transform.localScale.y, trap.transform.localScale.z);
										Spikes spikes = (Spikes)trap.GetComponent (typeof(Spikes));
										spikes.damage = lc.spikeTrapStats.damage;
										spikes.facingWest = true;
									} else if (trapTag == "PoisonTrap") {
										if (!passageFloorRows.Contains ((int)wallTile.y) && !poisonlessRows.Contains ((int)wallTile.y)) {
											trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (-1.312637f, 0)), Quaternion.identity);
											trap.transform.localEulerAngles = new Vector3 (0, 0, 270);
											((PoisonTrap)trap.GetComponent (typeof(PoisonTrap))).damage = lc.poisonTrapStats.damage;
											((PoisonTrap)trap.GetComponent (typeof(PoisonTrap))).Init (hero);
										}
									}
									if (trap != null)
										trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
							spawnTrap = lc.TrapShouldBeCreated ();
							if (lc.floorVectors.Contains (wallTile + new Vector2(1, 0))) {
								if (spawnTrap || attackOfTheZaeries) {
									if (attackOfTheZaeries) {
										trapToSpawn = lc.blockTrapPrefabs [0];
									} else if (spawnTrap) {
										trapToSpawn = lc.GetRandomBlockTrap ();
									}
									var trapTag = trapToSpawn.tag;
									if (trapTag == "Spikes") {
										// A trap on the wall's right face points east, with the
										// same row limits for poison as the left face.
										trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (1.5f, 0)), Quaternion.identity);
										trap.transform.localEulerAngles = new Vector3 (0, 0, 270);
										Spikes spikes = (Spikes)trap.GetComponent (typeof(Spikes));
										spikes.damage = lc.spikeTrapStats.damage;
										spikes.facingEast = true;
									} else if (trapTag == "PoisonTrap") {
										if (!passageFloorRows.Contains ((int)wallTile.y) && !poisonlessRows.Contains ((int)wallTile.y)) {
											trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (1.312637f, 0)), Quaternion.identity);
											trap.transform.localEulerAngles = new Vector3 (0, 0, 90);
											((PoisonTrap)trap.GetComponent (typeof(PoisonTrap))).damage = lc.poisonTrapStats.damage;
											((PoisonTrap)trap.GetComponent (typeof(PoisonTrap))).Init (hero);
										}
									}
									if (trap != null)
										trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
							// Attack rooms also put upward spikes on wall tiles that have floor
							// directly above them, covering floors as well.
							if (attackOfTheZaeries) {
								if (lc.floorVectors.Contains (wallTile + new Vector2(0, 1))) {
									trapToSpawn = lc.blockTrapPrefabs [0];
									trap = (GameObject)Instantiate (trapToSpawn, (Vector3)(wallTile * lc.scale + new Vector2 (0, 1.5f)), Quaternion.identity);
									trap.transform.localEulerAngles = new Vector3 (0, 0, 0);
									trap.transform.localScale = new Vector3(1, trap.transform.localScale.y, trap.transform.localScale.z);
									((Spikes)trap.GetComponent (typeof(Spikes))).damage = lc.spikeTrapStats.damage;
									trap.transform.parent = lc.currentLevelContainer.transform;
								}
							}
						}
					}
					Monster zaerie = null;
					if (spawnZaeries) {
						foreach (Vector2 floorVector in lc.floorVectors) {
							// A zaerie can appear on any floor tile that is not directly above a
							// wall, when lc.WeShouldSpawnAZaerie agrees.
							if (!lc.wallVectors.Contains (floorVector - new Vector2(0, 1)) && lc.WeShouldSpawnAZaerie ()) {
								zaerie = (Monster)((GameObject)Instantiate (lc.zaeriePrefab, (Vector3)(floorVector * lc.scale), Quaternion.identity)).GetComponent (typeof(Monster));
								zaerie.transform.parent = lc.currentLevelContainer.transform;
								Monster.InitMonster ((Monster)zaerie.GetComponent (typeof(Monster)), hero, true);
							}
						}
					}
					if (attackOfTheZaeries) {
						var spawnedZaeries = new List<Monster>();
						foreach (Vector2 floorVector in lc.floorVectors) {
							if (lc.wallVectors.Contains (floorVector - new Vector2(0, 1)))
								continue;
							// In attack rooms each eligible tile gets a zaerie with a chance of
							// about 30%, and one of the spawned zaeries, chosen at random, carries
							// the small key.
							if (UnityEngine.Random.Range (0f, 1f) > 0.3f)
								continue;
							zaerie = (Monster)((GameObject)Instantiate (lc.zaeriePrefab, (Vector3)(floorVector * lc.scale), Quaternion.identity)).GetComponent (typeof(Monster));
							spawnedZaeries.Add (zaerie);
							zaerie.transform.parent = lc.currentLevelContainer.transform;
							Monster.InitMonster ((Monster)zaerie.GetComponent (typeof(Monster)), hero, true);
						}
						lc.GiveSmallKeyToMonster (spawnedZaeries [UnityEngine.Random.Range (0, spawnedZaeries.Count)]);
					}
				}
				step = step + 1;
			} else if (cStep == 10) {
				// Stage 10: the finished room joins roomsCreated, which the progress counts in the
				// next build depend on.
				lc.roomsCreated.Add ((LevelCreatorRoom)lc.currentLevelContainer.GetComponent (typeof(LevelCreatorRoom)));
				lc.roomToCreate.transform.parent = this.transform;
				// When a sister passage was linked in stage 3, the heroes are moved onto it
				// instead of staying at the leftmost tile.
				if (lc.passageHeroIsEntering != null) {
					lc.PositionHeroOnPassage ();
				}
				// Jazza is initialised only now, after the lair and its waypoints are complete.
				if (jazza != null)
					jazza.Init (hero);
				lc.UpdateRoomNameGUI ();
				// Every room except Home gets a blank line and an entry message in the combat log.
				// The debug log records every room.
				if (hero.ui.roomName.guiText.text != "Home") {
					CombatLog combatLog2 = hero.ui.combatLog;
					combatLog2.AddEntry (string.Empty);
					combatLog2.AddEntryWithTextures ("You entered " + hero.ui.roomName.guiText.text + ".", combatLog2.wallTexture, combatLog2.heroTexture, combatLog2.wallTexture);
				}
				Debug.Log ("Entered " + hero.ui.roomName.guiText.text + ".");
				foreach (object o2 in hero.ui.gameInfo.heroes) {
					createdHero = (Hero)o2;
					// Heroes get their physics back, undoing the freeze from stage 2.
					createdHero.rigidbody2D.isKinematic = false;
				}
				// The loading bar hides after 0.1 seconds and the camera follows again before the
				// room is revealed.
				hero.ui.loadingBar.Invoke ("Hide", 0.1f);
				hero.ui.cameraContainer.enabled = true;
				lc.FinishCreatingRoomAndReveal ();
				// Removing this component ends the per-frame build, so Update runs no further
				// stages.
				UnityEngine.Object.Destroy ((RoomCreator)GetComponent (typeof(RoomCreator)));
			}
		}
	}
}
