/*
 * Moves the heroes to the next room when they step onto a passage. OnTriggerEnter2D acts only for
 * a Hero while the level creator is Idle, and with several heroes only once every hero's collider
 * overlaps this passage. It then sets the creator to CreatingLevel and blacks out the screen. Next
 * it either hands over a prebuilt level container or instantiates the next room prefab, and uses
 * Invoke to schedule the matching creator call after the overlay time. The passage's collider is
 * switched off afterwards and back on in OnEnable.
 */
using UnityEngine;

[System.Serializable]
public class PassageFadeToBlack : MonoBehaviour
{
	public LevelCreatorPassage passage; //The passage that this object is currently positioned on

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Hero")
		{
			Hero hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
			LevelCreator lc = hero.levelCreator;

			if (lc.state == LevelCreatorState.Idle)
			{
				//Check to see if all heroes are on this passage before entering it
				bool allHeroesAreOnPassage = true;

				// A single hero needs no check. Otherwise every other hero's box must intersect
				// this trigger's bounds, so one hero alone cannot take the rest through.
				if (hero.ui.gameInfo.heroes.Count > 1)
				{
					Bounds passageBounds = ((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).bounds;

					foreach (Hero otherHero in hero.ui.gameInfo.heroes)
					{
						if (hero != otherHero && !passageBounds.Intersects(((BoxCollider2D)otherHero.GetComponent(typeof(BoxCollider2D))).bounds))
						{
							allHeroesAreOnPassage = false;
							break;
						}
					}
				}

				if (allHeroesAreOnPassage)
				{
					// Leaving Idle makes any further trigger entry skip this block until the
					// creator's state changes again.
					lc.state = LevelCreatorState.CreatingLevel;

					MyUI ui = hero.ui;

					GameObject existingRestartScreen = GameObject.FindWithTag("QUICK_RESTART");

					// An existing quick-restart screen already covers the view, so the overlay is
					// shown only when none is found.
					if (existingRestartScreen)
						Destroy(existingRestartScreen);
					else
						ui.bigBlackScreenOverlay.ShowOverlay();

					if (passage.nextLevelContainer) //If passage is supposed to spawn an already existing level - USED FOR LEVELS THAT SPAWN DIRECTLY FROM MAIN MENU
					{
						lc.containerToEnable = passage.nextLevelContainer;
						// The sister passage is where the heroes will appear in the enabled
						// container; no waypoint is used.
						lc.passageHeroIsEntering = passage.sisterPassage;
						lc.waypointHeroIsEntering = null;

						Invoke("SwitchLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
					}
					else //If passage is supposed to just spawn a new level - need to make sure level is a new one
					{
						lc.containerToEnable = null;
						PrefabMaster pm = hero.ui.prefabMaster;

						GameObject roomToLoad = null;

						switch (passage.nextRoom.prefab)
						{
							case LevelCreatorRoomPrefab.Encampment:
								roomToLoad = pm.encampmentRoom;
								break;
							case LevelCreatorRoomPrefab.Forest:
								roomToLoad = pm.forestRoom;
								break;
							case LevelCreatorRoomPrefab.HydraLair:
								roomToLoad = pm.hydraLairRoom;
								break;
							case LevelCreatorRoomPrefab.CTF:
								roomToLoad = pm.ctfRoom;
								break;
							case LevelCreatorRoomPrefab.JazzaLair:
								roomToLoad = pm.jazzaRoom;
								break;
							case LevelCreatorRoomPrefab.KidnappingRoom:
								roomToLoad = pm.kidnappingRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.KidnappingBoss:
								roomToLoad = pm.kidnappingBossRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.ScreenShotSaturday:
								roomToLoad = pm.screenShotSaturdayRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.AttackOfTheZaeries:
								roomToLoad = pm.attackOfTheZaeriesRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.TimeFlux:
								roomToLoad = pm.timeFluxRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.Vials:
								roomToLoad = pm.vialsRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.TreasureShop:
								roomToLoad = pm.treasureShopRoom.gameObject;
								break;
							case LevelCreatorRoomPrefab.Finale:
								roomToLoad = pm.finaleRoom.gameObject;
								break;
						}

						LevelCreatorRoom roomA = (LevelCreatorRoom)((GameObject)Object.Instantiate(roomToLoad)).GetComponent(typeof(LevelCreatorRoom));
						roomA.transform.parent = lc.transform;
						lc.roomToCreate = roomA;

						// The floor index counts rooms created in this run plus those cleared
						// earlier, so 3 created and 2 cleared gives 5. Removing 5 from the list
						// makes that level-up happen only once.
						int currentFloor = lc.roomsCreated.Count + lc.roomsClearedInPreviousGame;

						if (lc.roomNumbersToLevelUpEnemyStats.Contains(currentFloor))
						{
							lc.roomNumbersToLevelUpEnemyStats.Remove(currentFloor);
							lc.LevelUpEnemyStats();
						}

						if (lc.needToSayThatEnemiesAreStronger)
						{
							lc.needToSayThatEnemiesAreStronger = false;

							// The intermission text appears just after the overlay, and loading is
							// pushed back a further 2.6s so the text can be read.
							Invoke("ShowIntermission", BigBlackScreenOverlay.duration + 0.1f);
							Invoke("LoadNewLevel", 2.6f + BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
						}
						else
							Invoke("LoadNewLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay);
					}

					((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = false; //Disable this passage
				}
			}
		}
	}

	//For invoke
	public void ShowIntermission ()
	{
		// Each invoked method looks up the hero with Hero.GetHero() when it fires rather than
		// keeping the hero that entered.
		Hero.GetHero().ui.intermissionText.ShowText("Your enemies grow stronger...");
	}

	//For invoke
	public void LoadNewLevel ()
	{
		Hero.GetHero().levelCreator.CreateNewLevel();
	}

	//For invoke
	public void SwitchLevel ()
	{
		Hero.GetHero().levelCreator.SwitchLevel();
	}

	/// <summary>
	/// Re-arms the trigger, which was disabled on entry, whenever this object is enabled again.
	/// </summary>
	public void OnEnable ()
	{
		((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = true;
	}
}
