/*
 * Runs the death screen as a phase machine driven by Update. Show resets the overlay and freezes
 * the combat log, then waits two seconds before it accepts input. A first press starts a chain of
 * timed reveals, 0.2 s apart, that fill a new HighScore one statistic at a time while the
 * background fades in. The last reveal saves the score and allows a second press, which slides the
 * high-score table into view. A final press starts a new game, or a quick restart when Interact
 * was the input.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
[Serializable]
public class YouHaveDied : MonoBehaviour
{
	public GUIText enemiesSlain;
	public GUIText soulsAcquired;
	public GUIText roomsCleared;
	public GUIText timePlayed;
	public GUIText kittensSacrificed;
	public GUIText eventsCompleted;
	public GUIText punishmentsActivated;
	public AudioSource detailSound;
	public Hero hero;
	public MyUI ui;
	public GUITexture blackBackground;
	public SmoothStepHelper ssh;
	public HighScore score;
	/// <summary>
	/// Phase values: -2 ignores input, -1 waits for a press, 0 is the fade and stat reveal, 1 waits
	/// for a press, 2 slides the table, and 3 waits for the final press.
	/// </summary>
	public int phase;
	public float youHaveDiedOrigY;
	public float highScoresGuiOrigY;
	public AudioSource quickRestartSound;
	public virtual void  Show()
	{
		// Update has no case for -2, so input is ignored until SetPhaseToNegative1 runs two
		// seconds later.
		phase = -2;
		hero = Hero.GetHero();
		string quickRestartKey = null;
		// Keyboard players are shown the key code's name, while other input types get the
		// binding's display name.
		if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
		{
			quickRestartKey = hero.input.interact.keyboardKeyCode.ToString();
		}
		else
		{
			quickRestartKey = hero.input.interact.GetDisplayName(hero);
		}
		hero.ui.highScoresGUI.quickRestart.gameObject.SetActive(true);
		hero.ui.highScoresGUI.quickRestart.text = "Press <color=#" + Tutorial.blueColor + ">" + quickRestartKey + "</color> for a quick restart, or\npress anything else to return home.";
		// The shadow line repeats the prompt without the color tag.
		hero.ui.highScoresGUI.quickRestartShadow.text = "Press " + quickRestartKey + " for a quick restart, or\npress anything else to return home.";
		if (!hero.ui.devConsole.cheatLines.gameObject.activeSelf)
		{
			// The saved game file is deleted only while the cheat lines are hidden.
			GameSaver.DeleteSavedGameFile(hero.ui.gameInfo.heroes.Count);
		}
		hero.ui.combatLog.AddEntryWithTextures("<color=#f00000>You have died.</color>", hero.ui.combatLog.skullTexture, null, null);
		hero.ui.combatLog.isLocked = true;
		hero.ui.prefabMaster.enabled = false;
		Color backgroundColor = blackBackground.color;
		{
			// The alpha is reset to 0 so that the phase 0 fade starts from fully transparent.
			backgroundColor.a = 0;
			blackBackground.color = backgroundColor;
		}
		gameObject.SetActive(true);
		// This is a fresh record that the Show* chain fills field by field before SaveScore writes
		// it.
		score = new HighScore();
		score.dateTime = DateTime.Now;
		PlayerPrefs.Save();
		((YouHaveDied)(GetComponent(typeof(YouHaveDied)))).enabled = true;
		Invoke("SetPhaseToNegative1", 2.0f);
	}
	
	public virtual void  SetPhaseToNegative1()
	{
		phase = -1;
	}
	
	/// <summary>
	/// Each later check runs only while start is still false, so the first key, action or left
	/// mouse click pressed this frame decides the result.
	/// </summary>
	public virtual bool  PlayerPressedStart()
	{
		bool start = Input.GetKeyDown(KeyCode.Escape);
		if (!start)
		{
			start = Input.GetKeyDown(KeyCode.Space);
		}
		if (!start)
		{
			start = Input.GetKeyDown(KeyCode.Return);
		}
		if (!start)
		{
			start = HeroInput.GetActionDown(MimAction.Interact, hero);
		}
		if (!start)
		{
			start = HeroInput.GetActionDown(MimAction.Pause, hero);
		}
		if (!start)
		{
			start = HeroInput.GetActionDown(MimAction.GoBack, hero);
		}
		if (!start)
		{
			start = HeroInput.GetActionDown(MimAction.Confirm, hero);
		}
		if (!start)
		{
			start = HeroInput.GetActionDown(MimAction.Jump, hero);
		}
		if (!start)
		{
			start = Input.GetMouseButtonDown(0);
		}
		return start;
	}
	
	public virtual void  Update()
	{
		if (phase == -1)
		{
			if (PlayerPressedStart())
			{
				phase = 0;
				ShowRoomsCleared();
			}
		}
		else
		{
			switch (phase)
			{
				case 0:
					// The background fades from 0 to 98/255 (about 0.38) over the 1.2 s helper
					// made in ShowRoomsCleared. Phase stays 0, and ignores input, until
					// ShowPunishmentsActivated sets phase 1.
					float alpha = Mathf.SmoothStep(0, 98f / 255, ssh.GetPercentage());
					Color blackBackgroundColor = blackBackground.color;
					{
						blackBackgroundColor.a = alpha;
						blackBackground.color = blackBackgroundColor;
					}
					break;
				case 1:
					if (PlayerPressedStart())
					{
						// The original heights are recorded before the table is dropped one unit,
						// so phase 2 can slide it back up to where it began.
						youHaveDiedOrigY = transform.position.y;
						highScoresGuiOrigY = hero.ui.highScoresGUI.transform.position.y;
						float newHighScoresY = hero.ui.highScoresGUI.transform.position.y - 1;
						Vector3 highScoresGuiPosition = hero.ui.highScoresGUI.transform.position;
						{
							highScoresGuiPosition.y = newHighScoresY;
							hero.ui.highScoresGUI.transform.position = highScoresGuiPosition;
						}
						hero.ui.highScoresGUI.ClearCache();
						// The table shown is the one for this run's kitten count, matching the
						// per-count lists that SaveScore writes.
						hero.ui.highScoresGUI.ShowHighScores(hero.kittensSacrificed);
						ssh = SmoothStepHelper.CreateWithDuration(1.5f);
						phase = 2;
					}
					break;
				case 2:
					// Both objects use the same 1.5 s percentage, so the death text rises one unit
					// while the table climbs from one unit below back to its origin.
					float y = Mathf.SmoothStep(youHaveDiedOrigY, youHaveDiedOrigY + 1, ssh.GetPercentage());
					Vector3 position = transform.position;
					{
						position.y = y;
						transform.position = position;
					}
					float highScoresY = Mathf.SmoothStep(highScoresGuiOrigY - 1, highScoresGuiOrigY, ssh.GetPercentage());
					Vector3 highScoresPosition = hero.ui.highScoresGUI.transform.position;
					{
						highScoresPosition.y = highScoresY;
						hero.ui.highScoresGUI.transform.position = highScoresPosition;
					}
					if (ssh.IsDone())
					{
						phase = 3;
					}
					break;
				case 3:
					if (PlayerPressedStart())
					{
						// Only Interact triggers a quick restart. It leaves a tagged object that
						// survives the scene load and carries the kitten count, while any other
						// start input just begins a new game.
						if (HeroInput.GetActionDown(MimAction.Interact, hero))
						{
							GameObject quickRestartObject = new GameObject();
							{
								quickRestartObject.name = "QUICK_RESTART";
								quickRestartObject.tag = "QUICK_RESTART";
							}
							UnityEngine.Object.DontDestroyOnLoad(quickRestartObject);
							QuickRestart qr = (QuickRestart)(quickRestartObject.AddComponent(typeof(QuickRestart)));
							qr.kittensToKill = hero.kittensSacrificed;
							hero.ui.vm.PlaySoundEffect(quickRestartSound);
						}
						((YouHaveDied)(GetComponent(typeof(YouHaveDied)))).enabled = false;
						YouHaveDied.CreateNewGame();
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Does nothing unless the level creator is idle, so repeated calls during level creation are
	/// ignored. Otherwise it unpauses time and audio, removes the LevelModifier object, shows the
	/// black overlay and loads the next level once the overlay's duration has passed.
	/// </summary>
	public static void  CreateNewGame()
	{
		LevelCreator lc = LevelCreator.GetLevelCreator();
		if (lc.state == LevelCreatorState.Idle)
		{
			Hero h = Hero.GetHero();
			h.ui.cameraContainer.enabled = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
			UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("LevelModifier"));
			lc.state = LevelCreatorState.CreatingLevel;
			MyUI ui = h.ui;
			ui.bigBlackScreenOverlay.ShowOverlay();
			PlayerPrefs.Save();
			// A score is submitted only with no kittens sacrificed, a mobile button area or Steam
			// manager present, cheats hidden and more than 0 rooms by the same count
			// ShowRoomsCleared uses. For example, 0 previous rooms plus 3 created rooms minus 2
			// gives 1, so the score is submitted.
			if (h.kittensSacrificed == 0 && ((h.mobileButtonArea || h.ui.steamManager)))
			{
				if (!h.ui.devConsole.cheatLines.gameObject.activeSelf && ((h.levelCreator.roomsCreated.Count + h.levelCreator.roomsClearedInPreviousGame) - 2 > 0))
				{
					HighScoreSubmitter submitter = (HighScoreSubmitter)(new GameObject().AddComponent(typeof(HighScoreSubmitter)));
					submitter.gameObject.name = "HighScoreSubmitter";
					UnityEngine.Object.DontDestroyOnLoad(submitter.gameObject);
					Debug.Log("Telling submitter to submit");
					submitter.SubmitScore(h);
				}
			}
			lc.Invoke("LoadNewLevel", BigBlackScreenOverlay.duration);
		}
	}
	
	/// <summary>
	/// Starts the reveal chain. Each step shows one line, plays the detail sound and schedules the
	/// next step 0.2 s later, in the order rooms, souls, enemies, events, time, kittens and
	/// punishments.
	/// </summary>
	public virtual void  ShowRoomsCleared()
	{
		ssh = SmoothStepHelper.CreateWithDuration(1.2f);
		((YouHaveDied)(GetComponent(typeof(YouHaveDied)))).enabled = true;
		// Rooms cleared equals rooms from the previous save plus rooms created minus 2, clamped at
		// 0. For example, 1 + 4 − 2 gives 3.
		int roomsClearedNumber = hero.levelCreator.roomsClearedInPreviousGame + hero.levelCreator.roomsCreated.Count - 2;
		if (roomsClearedNumber < 0)
		{
			roomsClearedNumber = 0;
		}
		score.roomsCleared = roomsClearedNumber;
		roomsCleared.text = "Rooms cleared:  " + roomsClearedNumber;
		roomsCleared.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowSoulsAcquired", 0.2f);
	}
	
	public virtual void  ShowSoulsAcquired()
	{
		score.soulsAcquired = hero.stats.soulsEarned;
		soulsAcquired.text = "Souls acquired:  " + hero.stats.soulsEarned;
		soulsAcquired.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowEnemiesSlain", 0.2f);
	}
	
	public virtual void  ShowEnemiesSlain()
	{
		score.enemiesSlain = hero.stats.enemiesSlain;
		enemiesSlain.text = "Enemies slain:  " + hero.stats.enemiesSlain;
		enemiesSlain.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowEventsCompleted", 0.2f);
	}
	
	public virtual void  ShowEventsCompleted()
	{
		eventsCompleted.text = "Events completed:  " + hero.eventsCompleted;
		score.eventsCompleted = hero.eventsCompleted;
		eventsCompleted.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowTimePlayed", 0.2f);
	}
	
	public virtual void  ShowTimePlayed()
	{
		// This life's duration is added to the time carried over from a saved game and then
		// floored to whole seconds.
		int seconds = Mathf.FloorToInt((hero.timeDied - hero.timeSpawned) + hero.timeElapsedFromPreviousSavedGame);
		Debug.Log("Seconds played: " + seconds);
		score.secondsPlayed = seconds;
		int mins = Mathf.FloorToInt(seconds / 60f);
		string minutesString = null;
		if (mins > 0)
		{
			// For 125 seconds this gives "2 mins, " and then "5 secs". Below 60 seconds
			// minutesString stays null, which concatenates as empty, giving for example "59 secs".
			minutesString = mins + " " + ((mins == 1) ? "min, " : "mins, ");
		}
		int secondsLeftover = seconds - (mins * 60);
		string secondsString = secondsLeftover + " " + ((secondsLeftover == 1) ? "sec" : "secs");
		timePlayed.text = "Time played:  " + minutesString + secondsString;
		timePlayed.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowKittensSacrificed", 0.2f);
	}
	
	public virtual void  ShowKittensSacrificed()
	{
		score.kittensSacrificed = hero.kittensSacrificed;
		kittensSacrificed.text = "Kittens sacrificed:  " + hero.kittensSacrificed + " / 9";
		kittensSacrificed.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		Invoke("ShowPunishmentsActivated", 0.2f);
	}
	
	public virtual void  ShowPunishmentsActivated()
	{
		punishmentsActivated.text = "Punishments activated:  " + hero.ui.punisher.finalPunishments.activeCount + " / " + hero.ui.punisher.punishments.Count;
		score.punishmentsActivated = hero.ui.punisher.finalPunishments.activeCount;
		punishmentsActivated.gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(detailSound);
		// Coins are recorded here, just before SaveScore, so every field is set when the score is
		// written.
		score.coinsLeftover = hero.coins;
		SaveScore();
		// Phase 1 lets the next press bring up the high-score table.
		phase = 1;
	}
	
	/// <summary>
	/// Nothing is saved while the cheat lines are shown. roomReached subtracts 1 rather than 2, so
	/// it is one more than the rooms-cleared figure, and only a new maximum is stored.
	/// </summary>
	public virtual void  SaveScore()
	{
		if (!hero.ui.devConsole.cheatLines.gameObject.activeSelf)
		{
			score.tallowmereVersion = hero.levelCreator.versionChecker.thisVersion;
			int roomReached = hero.levelCreator.roomsClearedInPreviousGame + hero.levelCreator.roomsCreated.Count - 1;
			if (roomReached > PlayerPrefs.GetInt("highScoreRoomNumber"))
			{
				PlayerPrefs.SetInt("highScoreRoomNumber", roomReached);
			}
			if ((hero.mobileButtonArea))
			{
				// On mobile, SaveToPrefs stores the score and returns the row that the table
				// highlights.
				int row = score.SaveToPrefs();
				hero.ui.highScoresGUI.rowToHighlight = row;
			}
			else
			{
				// Otherwise the new score joins the list for its kitten count, and the list is
				// rebuilt by selection. Each pass moves the best remaining entry into the new
				// list, up to 11 entries, and any entries left over are not saved.
				HighScoreList currentHighScoreList = FileLoader.GetHighScoreList(score.kittensSacrificed);
				currentHighScoreList.highScores.Add(score);
				HighScoreList updatedHighScoreList = new HighScoreList();
				updatedHighScoreList.kittensSacrificed = score.kittensSacrificed;
				HighScore nextBestHighScore = null;
				while ((currentHighScoreList.highScores.Count > 0) && (updatedHighScoreList.highScores.Count < 11))
				{
					var highScoreIterator = UnityRuntimeServices.GetEnumerator(currentHighScoreList.highScores);
					while (highScoreIterator.MoveNext())
					{
						HighScore highScore = (HighScore) highScoreIterator.Current;
						// More rooms cleared ranks higher, and equal rooms are ranked by fewer
						// seconds played. For example, 5 rooms in 300 s beats 5 rooms in 400 s,
						// which beats 4 rooms in 100 s.
						if ((nextBestHighScore == null) || (highScore.roomsCleared > nextBestHighScore.roomsCleared) || ((highScore.roomsCleared == nextBestHighScore.roomsCleared) && (highScore.secondsPlayed < nextBestHighScore.secondsPlayed) || ((highScore.roomsCleared == nextBestHighScore.roomsCleared) && (highScore.secondsPlayed < nextBestHighScore.secondsPlayed) && (highScore.eventsCompleted > nextBestHighScore.eventsCompleted))))
						{
							nextBestHighScore = highScore;
							UnityRuntimeServices.Update(highScoreIterator, highScore);
						}
					}
					currentHighScoreList.highScores.Remove(nextBestHighScore);
					updatedHighScoreList.highScores.Add(nextBestHighScore);
					// The highlight is the 1-based position of the new score, such as 3 if it was
					// picked third. It is set only while the highlight is still -1, so a score
					// that misses the top 11 gets no row here.
					if (RuntimeServices.EqualityOperator(nextBestHighScore, score) && (hero.ui.highScoresGUI.rowToHighlight == -1))
					{
						hero.ui.highScoresGUI.rowToHighlight = updatedHighScoreList.highScores.Count;
					}
					// Clearing the pick lets the next pass search from scratch.
					nextBestHighScore = null;
				}
				// The list is written to a file named by kitten count, and a failed save only logs
				// a warning.
				string heroHighScoreListSavePath = GameSaver.GetSavePath() + "/HighScoreList_KittensSacrificed_" + score.kittensSacrificed.ToString() + ".tallowmere";
				if (!SaveLoad.SaveFile(heroHighScoreListSavePath, updatedHighScoreList))
				{
					Debug.LogWarning("Failed to save HighScoreList");
				}
			}
		}
	}
	
	public virtual void  Main()
	{
	}
	
}
