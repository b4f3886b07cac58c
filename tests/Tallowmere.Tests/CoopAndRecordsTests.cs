using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// Local co-op setup and HUDs, gamepad setup, saving a run, the death screen, high scores, the tutorial.
	public class CoopAndRecordsTests : World
	{
		static void Type(string text)
		{
			// Each character is parsed as a KeyCode name, ignoring case, so "ann" presses A, N, N;
			// a digit would parse as the enum's number rather than an Alpha key, and a space or
			// punctuation throws.
			foreach (char c in text) Press((KeyCode)Enum.Parse(typeof(KeyCode), c.ToString(), true));
		}

		// The co-op setup as two players go through it: "ann" on an Xbox gamepad, "bob" on the keyboard.
		static List<Hero> SetUpTwoPlayers()
		{
			Assert.Equal("How many players?", GameObject.Find("Directive").guiText.text);
			Press(KeyCode.Return);	// Two
			Assert.Equal("Please enter Player 1's name:", GameObject.Find("Directive").guiText.text);
			Type("ann");
			Press(KeyCode.Return);
			// Player 2's name is typed straight after the first Return; that prompt is not
			// checked.
			Type("bob");
			Press(KeyCode.Return);
			Assert.Equal("Choose input type for Player 1 (ann):", GameObject.Find("Directive").guiText.text);
			Press(KeyCode.Return);	// Xbox Gamepad
			Press(KeyCode.UpArrow);	// Keyboard & Mouse, the last choice for the last player
			Press(KeyCode.Return);
			// Callers expect the Dungeon scene to be current once this returns.
			Frames(3);
			// In player order: index 0 is ann, 1 is bob, which the tests rely on.
			return MyUI.GetUI().gameInfo.heroes;
		}

		// J5: from the menu, two players name themselves and pick inputs; the dungeon has one hero for each.
		[Fact]
		public void LocalCoopSetupMakesOneHeroPerPlayer()
		{
			Home();
			Press(KeyCode.Escape);
			Frames(20);
			Choose("New Game...");
			Choose("Start Local Co-op Game");
			Frames(120);
			Assert.Equal(LocalCoop, Engine.CurrentScene);
			// Two frames before the first prompt is read, as when the scene is loaded directly.
			Frames(2);
			List<Hero> heroes = SetUpTwoPlayers();
			Assert.Equal(Host.Scenes.Dungeon, Engine.CurrentScene);
			Assert.Equal(new[] { "ann", "bob" }, heroes.Select(h => h.player.displayName));
			Assert.Equal(new[] { LocalCoopSetupInputType.Xbox, LocalCoopSetupInputType.Keyboard }, heroes.Select(h => h.player.gamepadInputType));
			// The player's stored input type and the hero's own answer must agree.
			Assert.Equal(new[] { LocalCoopSetupInputType.Xbox, LocalCoopSetupInputType.Keyboard }, heroes.Select(h => h.GetPlayerInputType()));
			// Bob's name is kept in PlayerPrefs under the second player's key.
			Assert.Equal("bob", PlayerPrefs.GetString("PreviousPlayerName2"));
			Camera camera = heroes[0].ui.cameraContainer.cameras[0];	// the camera widens to keep both heroes in view, and closes in again
			// Thirty units apart on x; the camera must then widen past an orthographic size of 12.
			heroes[1].transform.position = heroes[0].transform.position + new Vector3(30, 0);
			Frames(300);
			float wide = camera.orthographicSize;
			Assert.True(wide > 12);
			heroes[1].transform.position = heroes[0].transform.position;
			Frames(600);
			// Only a shrink from the widened size is asserted, not a return to the starting size.
			Assert.True(camera.orthographicSize < wide);
		}

		// J6: each player's HUD shows that hero's name, health, souls, keys and coins; in a player's column the
		// colour, gender and skin tone cycle (opened from the menu's "Player Setup"), and the columns close once everyone is ready.
		[Fact]
		public void CoopHudsAndPlayerColumns()
		{
			Engine.LoadScene(LocalCoop);
			Frames(2);
			List<Hero> heroes = SetUpTwoPlayers();
			// These values show in bob's HUD below; souls and keys stay at 0.
			heroes[1].GiveCoins(12);
			heroes[1].health = 60;
			// The HUD is read only after two frames.
			Frames(2);
			MyUI ui = MyUI.GetUI();
			PlayerHud hud = ui.playerHudManager.huds[1];
			Assert.Same(heroes[1], hud.hero);
			// Health shows against a max of 100 and souls against 15.
			Assert.Equal(new[] { "bob", "60 / 100", "0 / 15", "0", "12" }, new[] { hud.nameText.text, hud.healthText.text, hud.soulText.text, hud.keyText.text, hud.coinText.text });
			Assert.Equal("100 / 100", ui.playerHudManager.huds[0].healthText.text);
			heroes[1].ShakeScreen();	// as at the elevator's stop: the HUD shakes, then comes back to rest
			Frames(30);
			// Thirty frames are enough for the shake to end and its component to be disabled.
			Assert.False(hud.isShaking.enabled);

			Press(KeyCode.Escape);	// bob, on the keyboard, opens the menu and his column from it
			Frames(20);
			Choose("Player Setup");
			Frames(1);
			// Time is stopped while the columns are open; the end of this test checks it is back
			// to 1.
			Assert.Equal(0, Time.timeScale);
			PlayerColumn column = ui.playerColumnManager.columns[1];
			Assert.Equal("bob", column.options[0].choice.text);
			Assert.Equal("Blue", column.options[1].choice.text);
			Press(KeyCode.DownArrow);
			// D steps bob's colour forward from Blue to Purple, and his HUD background follows.
			Press(KeyCode.D);
			Assert.Equal(PlayerColor.Purple, column.playerColor);
			Assert.Equal(hud.backgroundPurple, hud.background.color);
			Press(KeyCode.DownArrow);
			Press(KeyCode.D);
			Assert.Equal("Female", column.options[2].choice.text);
			Press(KeyCode.DownArrow);
			// A steps the skin tone the other way, and the hero's head takes the matching colour.
			Press(KeyCode.A);
			Assert.Equal("9", column.options[3].choice.text);
			Assert.Equal(column.skinTone9, heroes[1].head.color);
			// Still open until the ready option is set.
			Assert.True(ui.playerColumnManager.container.activeSelf);
			Press(KeyCode.DownArrow);
			Press(KeyCode.D);
			Assert.True(column.isReady);
			// The closing is checked one frame after ready, not on the key press itself.
			Frames(1);
			Assert.False(ui.playerColumnManager.container.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}

		// J16: the hero dies, alone: no revive trigger; the summary shows, the score is saved in order to its kittens'
		// list and its row is highlighted.
		[Fact]
		public void DeathShowsTheRunAndSavesTheScore()
		{
			// A kitten-0 list seeded with two runs: 0 rooms in 5000 s and 2 rooms in 900 s.
			var earlier = new HighScoreList { kittensSacrificed = 0 };
			earlier.highScores.Add(new HighScore { roomsCleared = 0, secondsPlayed = 5000, dateTime = new DateTime(2015, 1, 2) });
			earlier.highScores.Add(new HighScore { roomsCleared = 2, secondsPlayed = 900, dateTime = new DateTime(2015, 1, 3) });
			// The file name carries the kitten count, matching the list's kittensSacrificed.
			string listFile = Path.Combine(dataPath, "HighScoreList_KittensSacrificed_0.tallowmere");
			SaveLoad.SaveFile(listFile, earlier);
			Hero hero = Home();
			while (hero.isAlive)	// a hit takes at most a quarter of the hero's health
			{
				hero.DealDamage(hero.maxHealth, ElementType.Physical);
				Frames(1);
			}
			YouHaveDied died = hero.ui.youHaveDied;
			Assert.True(died.gameObject.activeSelf);
			// No one can revive him, and he can take no more damage.
			Assert.False(hero.reviveTrigger.activeSelf || hero.CanTakeDamage());
			Assert.Equal("<color=#f00000>You have died.</color>", hero.ui.combatLog.events.Last().description);
			Frames(130);
			Press(KeyCode.Return);
			Frames(90);
			Assert.Equal("Rooms cleared:  0", died.roomsCleared.text);
			Assert.Equal("Kittens sacrificed:  0 / 9", died.kittensSacrificed.text);
			Assert.StartsWith("Time played:  ", died.timePlayed.text);
			// Ranked by rooms cleared, then by the shorter time.
			var saved = (HighScoreList)SaveLoad.LoadFile(listFile);
			// Two rooms in 900 s come first; of the 0-room runs, the new one at 1 s comes before
			// the one at 5000 s.
			Assert.Equal(new[] { 900, 1, 5000 }, saved.highScores.Select(h => h.secondsPlayed));
			Press(KeyCode.Return);
			HighScoresGUI scores = hero.ui.highScoresGUI;
			Assert.True(scores.gameObject.activeSelf);
			// Ten rows for three scores; the fourth row's rooms text is empty.
			Assert.Equal(10, scores.highScoreRows.Count);
			Assert.Equal(new[] { "2", "0", "0", "" }, scores.highScoreRows.Take(4).Select(r => r.roomsCleared.text));
			// Row 1 is the new run, shown as h:mm:ss, and it is the highlighted one.
			Assert.Equal("0:00:01", scores.highScoreRows[1].timePlayed.text);
			Assert.Equal(scores.highlightColor, scores.highScoreRows[1].roomsCleared.color);
			Assert.Equal(Color.white, scores.highScoreRows[2].roomsCleared.color);
		}

		// J15: entering a room past a cleared one saves the run; the next run resumes it (hero, gear, coins, souls,
		// rooms); death deletes the save.
		[Fact]
		public void ARunIsSavedAndResumed()
		{
			Hero hero = Home();
			hero.GiveCoins(37);
			hero.souls = 6;
			hero.maxHealth = 130;
			string axe = hero.inventory.equippedItem.GetComponent<EquipmentAttributes>().equipmentName;
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			string file = Path.Combine(dataPath, "SavedGame_1Player.tallowmere");
			// One passage is not enough for a save; the second enters a room past a cleared one.
			Assert.False(File.Exists(file));
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			Assert.True(File.Exists(file));

			// A new run from home resumes the saved one.
			hero = Home();
			Assert.Equal(37, hero.coins);
			Assert.Equal(6, hero.souls);
			Assert.Equal(130, hero.maxHealth);
			Assert.Equal(axe, hero.inventory.equippedItem.GetComponent<EquipmentAttributes>().equipmentName);
			// Sorted by tag so the inventory's own order does not matter.
			Assert.Equal(new[] { "Axe", "HealthPotion" }, hero.inventory.items.Select(i => i.tag).OrderBy(t => t));
			// One room counted as cleared, so the next room entered is Room 2.
			Assert.Equal(1, hero.levelCreator.roomsClearedInPreviousGame);
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			Assert.Equal("Room 2", hero.ui.roomName.guiText.text);

			while (hero.isAlive)
			{
				hero.DealDamage(hero.maxHealth, ElementType.Physical);
				Frames(1);
			}
			// Death removes the save file.
			Assert.False(File.Exists(file));
		}

		static bool Held(KeyCode key, MimAction action, Hero hero)
		{
			// Pressed, read and released within one frame, so no key stays held for the next
			// check.
			Engine.Press(key);
			bool held = HeroInput.GetAction(action, hero);
			Engine.Release(key);
			return held;
		}

		// J8: the default keys, the mouse wheel and the gamepad buttons and D-pad ("P1 …") drive the hero's actions;
		// a rebound key takes its action over (MenuTests read the saved bindings back).
		[Fact]
		public void ActionsFollowTheDefaultsAndRebinding()
		{
			Hero hero = Home();
			var defaults = new Dictionary<MimAction, KeyCode>
			{
				{ MimAction.MoveLeft, KeyCode.A }, { MimAction.MoveRight, KeyCode.D }, { MimAction.Jump, KeyCode.Space },
				{ MimAction.Attack, KeyCode.LeftArrow }, { MimAction.ShieldBlock, KeyCode.RightArrow }, { MimAction.Interact, KeyCode.E },
				{ MimAction.ShowInventory, KeyCode.I }, { MimAction.CombatLog, KeyCode.Tab }, { MimAction.Pause, KeyCode.Escape },
			};
			foreach (var pair in defaults) Assert.True(Held(pair.Value, pair.Key, hero), pair.Key.ToString());
			// W is not a default jump key.
			Assert.False(Held(KeyCode.W, MimAction.Jump, hero));
			Engine.SetAxis("Mouse ScrollWheel", 1f);
			Assert.True(UserInput.CycleWeaponUp(hero));
			// A positive scroll cycles up only.
			Assert.False(UserInput.CycleWeaponDown(hero));
			// Reset so the scroll does not carry into later checks.
			Engine.SetAxis("Mouse ScrollWheel", 0f);

			hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.Xbox;	// as the menu's "Use Xbox gamepad" sets it
			Engine.SetButton("P1 A / Cross", true);
			Assert.True(HeroInput.GetAction(MimAction.Jump, hero));
			Engine.SetButton("P1 A / Cross", false);
			Engine.SetAxis("P1 D-Pad X Axis", 1f);
			// The D-pad axis is read one frame after it is set, and must stop counting a frame
			// after it is cleared.
			Frames(1);
			Assert.True(HeroInput.GetAction(MimAction.MoveRight, hero));
			Engine.SetAxis("P1 D-Pad X Axis", 0f);
			Frames(1);
			Assert.False(HeroInput.GetAction(MimAction.MoveRight, hero));
			// Back to the keyboard, so the rebinding checks below read keys.
			hero.ui.gameInfo.playerInputTypes[0] = LocalCoopSetupInputType.Keyboard;

			hero.input.jump.keyboardKeyCode = KeyCode.J;	// as EditControls binds the key pressed
			Assert.True(Held(KeyCode.J, MimAction.Jump, hero));
			// The old key stops jumping once rebound.
			Assert.False(Held(KeyCode.Space, MimAction.Jump, hero));
			// Other actions keep their keys.
			Assert.True(Held(KeyCode.E, MimAction.Interact, hero));
		}

		// J18: a first run teaches the moves one instruction at a time, each passed by doing it; then it is finished.
		[Fact]
		public void TheTutorialAdvancesWithThePlayersMoves()
		{
			Hero hero = Home();
			GUIText text = hero.ui.tutorial.instructionText;
			Assert.StartsWith("Welcome to Tallowmere.  To move, press <color=#00deff>A</color>", text.text);
			// Moving one way is not enough; the step passes only after D as well.
			Press(KeyCode.A);
			Assert.StartsWith("Welcome", text.text);
			Press(KeyCode.D);
			Assert.StartsWith("To jump, press <color=#00deff>Space</color>", text.text);
			// Five jumps pass the jump step.
			for (int i = 0; i < 5; i++) Press(KeyCode.Space);
			Assert.StartsWith("Blocking enemy attacks is important.", text.text);
			// Blocking must be held for 70 frames.
			Hold(KeyCode.RightArrow, 70);
			Assert.StartsWith("To attack or use an item", text.text);
			// Four attacks, each followed by 20 frames.
			for (int i = 0; i < 4; i++) { Press(KeyCode.LeftArrow); Frames(20); }
			Assert.StartsWith("To quickly switch weapons", text.text);
			// Switching up and down in turn, four times.
			for (int i = 0; i < 4; i++) Press(i % 2 == 0 ? KeyCode.UpArrow : KeyCode.DownArrow);
			Assert.StartsWith("To view your entire inventory", text.text);
			Press(KeyCode.I);	// the inventory opens; the instruction passes as the menu closes
			Frames(60);
			Press(KeyCode.Escape);
			Assert.StartsWith("Lastly, to access your Weapon Wheel", text.text);
			Frames(60);
			// Holding LeftShift for 30 frames passes the Weapon Wheel step.
			Hold(KeyCode.LeftShift, 30);
			Assert.Equal("Great, you're all set.  Good luck!", text.text);
			// The finished flag is not yet set while the last message shows; it is set within the
			// next 240 frames.
			Assert.False(PlayerPrefs.HasKey("FinishedTutorial"));
			Frames(240);
			Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));
			Assert.False(text.gameObject.activeSelf);
		}

		// J18 on the touch build: its list ends at the inventory (no weapon wheel), so the tutorial finishes there.
		[Fact]
		public void TheTouchBuildsTutorialFinishesAfterTheInventory()
		{
			// Makes this test's build the touch one.
			Engine.Platform = RuntimePlatform.IPhonePlayer;
			Hero hero = Home();
			GUIText text = hero.ui.tutorial.instructionText;
			// The touch build's wording differs: "To switch", not "To quickly switch weapons".
			string[] steps = { "Welcome", "To jump", "Blocking", "To attack", "To switch", "Lastly" };
			Vector2[] taps = { new Vector2(200, 200), new Vector2(1200, 100), new Vector2(1200, 300), new Vector2(1000, 100), new Vector2(50, 680), new Vector2(640, 360) };
			// Each step is tapped until its text changes, at most 10 times.
			for (int step = 0; step < steps.Length; step++)
				for (int i = 0; i < 10 && text.text.StartsWith(steps[step]); i++)
				{
					Engine.Touch(1, taps[step]);
					Frames(1);
					// On the welcome step each touch also slides 60 units, left and right in turn.
					if (step == 0) { Engine.Touch(1, taps[step] + new Vector2(i % 2 == 0 ? -60 : 60, 0)); Frames(5); }	// a swipe
					Engine.Lift(1);
					Frames(20);
				}
			Assert.Equal("Great, you're all set.  Good luck!", text.text);
			Frames(60);
			Engine.Touch(1, new Vector2(128, 680));	// the inventory's X closes it
			Frames(1);
			Engine.Lift(1);
			// The flag is only checked 240 frames after the inventory closes.
			Frames(240);
			Assert.Equal(1, PlayerPrefs.GetInt("FinishedTutorial"));
		}

		// Frames until Ixre Nex has finished saying the current sentence; returns it.
		static string Said(Conversation conversation)
		{
			// Waits at most 600 frames for the bubble's shown text to equal its full words; after
			// that the words are returned anyway, and null when there is no bubble.
			for (int i = 0; i < 600 && !(conversation.currentSpeechBubble && conversation.currentSpeechBubble.text.text == conversation.currentSpeechBubble.words); i++) Frames(1);
			return conversation.currentSpeechBubble ? conversation.currentSpeechBubble.words : null;
		}

		// J11: at the "ButtonsController" in the home town's corner Ixre Nex prompts for each button; the buttons pressed
		// (a joystick button, a D-pad axis, or skipped with Space) are kept under Player1_PS3Controller_<button>.
		[Fact]
		public void GamepadSetupKeepsThePressedButtons()
		{
			Hero hero = Home();
			ControllerSetup terminal = GameObject.FindWithTag("ButtonsController").GetComponent<ControllerSetup>();
			hero.transform.position = terminal.transform.position;	// on the ledge up from the start
			Conversation conversation = terminal.ixreNex.conversation;
			Frames(2);
			Press(KeyCode.E);
			Assert.Same(conversation, hero.currentConversation);
			Press(KeyCode.Return);
			Assert.Equal("Let's set up your gamepad!", Said(conversation));
			// Return through the opening lines, at most 10 times, until the first button prompt.
			for (int i = 0; i < 10 && Said(conversation) != "Please press D-PAD UP."; i++) Press(KeyCode.Return);
			Assert.Equal("Please press D-PAD UP.", Said(conversation));
			Press(KeyCode.Return);	// not a gamepad button: the prompt stays
			Assert.Equal("Please press D-PAD UP.", Said(conversation));
			Press(KeyCode.Joystick1Button4);
			Assert.Equal("Please press D-PAD DOWN.", Said(conversation));
			// Pushed down for one frame; Down is still saved as "None", as asserted below.
			Engine.SetAxis("Gamepad1 D-Pad Y-Axis", -1f);
			Frames(1);
			Engine.SetAxis("Gamepad1 D-Pad Y-Axis", 0f);
			Assert.Equal("Please press D-PAD LEFT.", Said(conversation));
			// Space skips Left, which is saved as "None".
			Press(KeyCode.Space);
			// Buttons 3 to 15, one for each remaining prompt, each pressed after the prompt is
			// fully said; Cross gets Button8 and R3, the last, Button15.
			for (int i = 3; i < 16; i++)
			{
				Said(conversation);
				Press(KeyCode.Joystick1Button0 + i);
			}
			Assert.Equal("...  Okay, my work here is done.", Said(conversation));
			// Return through the closing lines, at most 10 times, until the conversation ends.
			for (int i = 0; i < 10 && hero.currentConversation; i++) { Said(conversation); Press(KeyCode.Return); }
			Assert.Null(hero.currentConversation);
			Assert.Equal("Joystick1Button4", PlayerPrefs.GetString("Player1_PS3Controller_Up"));
			Assert.Equal("None", PlayerPrefs.GetString("Player1_PS3Controller_Down"));
			Assert.Equal("None", PlayerPrefs.GetString("Player1_PS3Controller_Left"));
			Assert.Equal("Joystick1Button8", PlayerPrefs.GetString("Player1_PS3Controller_Cross"));
			Assert.Equal("Joystick1Button15", PlayerPrefs.GetString("Player1_PS3Controller_R3"));
		}

		// J17: "High Scores" in the menu shows the table of the hero's kitten count; D and A (or the digits) pick another.
		[Fact]
		public void TheMenusHighScoresShowEachKittenCountsTable()
		{
			// A kitten-3 list with one run, shown when table 3 is picked.
			var three = new HighScoreList { kittensSacrificed = 3 };
			three.highScores.Add(new HighScore { roomsCleared = 7, secondsPlayed = 3725, soulsAcquired = 1200, kittensSacrificed = 3, dateTime = new DateTime(2015, 3, 9) });
			SaveLoad.SaveFile(Path.Combine(dataPath, "HighScoreList_KittensSacrificed_3.tallowmere"), three);
			Hero hero = Home();
			Press(KeyCode.Escape);
			Frames(20);
			Choose("High Scores");
			HighScoresGUI scores = hero.ui.highScoresGUI;
			Assert.True(scores.gameObject.activeSelf);
			Assert.Equal(0, Time.timeScale);
			// The hero's own table has no scores.
			Assert.Equal("", scores.highScoreRows[0].roomsCleared.text);
			Press(KeyCode.Alpha3);
			// 3725 s is shown as 1:02:05 and 1200 souls as 1,200.
			Assert.Equal(new[] { "7", "1:02:05", "1,200", "9 Mar '15" }, new[] { scores.highScoreRows[0].roomsCleared.text, scores.highScoreRows[0].timePlayed.text, scores.highScoreRows[0].soulsAcquired.text, scores.highScoreRows[0].dateAchieved.text });
			// Not highlighted: no new run was added.
			Assert.Equal(Color.white, scores.highScoreRows[0].roomsCleared.color);
			Assert.Contains("Kittens Sacrificed:", scores.kittens.text);
			// A steps from table 3 down to 2, which is empty.
			Press(KeyCode.A);
			Assert.Equal(2, scores.currentKittenNumber);
			Assert.Equal("", scores.highScoreRows[0].roomsCleared.text);
			Press(KeyCode.Escape);
			Assert.False(scores.gameObject.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}

		// J17: a run reaches Room 2 and dies; back home the hero walks up to the Scorekeeper and presses E: he greets
		// him by the time of day and tells the room his best run reached (saved by the death screen).
		[Fact]
		public void TheScorekeeperGreetsTheHeroAndTellsHisBestRoom()
		{
			Hero hero = Home();
			// Two passages, so the run reaches Room 2.
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			EnterPassage(hero, LevelCreatorPassageSide.Right);
			while (hero.isAlive)
			{
				hero.DealDamage(hero.maxHealth, ElementType.Physical);
				Frames(1);
			}
			Frames(130);
			Press(KeyCode.Return);	// the run's summary
			Frames(90);
			Press(KeyCode.Return);	// the high scores
			Frames(100);
			Press(KeyCode.Return);	// home
			Frames(120);
			hero = Hero.GetHero();
			// Expected greeting: 6:00 to 11:59 morning, 12:00 to 17:59 afternoon, otherwise
			// evening.
			int hour = DateTime.Now.Hour;
			string greeting = "Good " + (hour >= 6 && hour < 12 ? "morning" : hour >= 12 && hour < 18 ? "afternoon" : "evening") + ", sir.";
			hero.transform.position = GameObject.Find("Scorekeeper").transform.position;
			Frames(3);
			Press(KeyCode.E);
			Conversation conversation = hero.currentConversation;
			Assert.Equal("Conversation Scorekeeper", conversation.name);
			var heard = new List<string>();
			// Up to five lines, each heard in full before Return.
			for (int i = 0; i < 5 && hero.currentConversation; i++) { heard.Add(Said(conversation)); Press(KeyCode.Return); }
			Assert.Equal(new[] { greeting, "On your best run, you reached Room 2.", "I bet you can go even farther.  Keep trying!" }, heard);
			// The Scorekeeper's line also goes to the combat log.
			Assert.Contains(hero.ui.combatLog.events, e => e.description.EndsWith(":  On your best run, you reached Room 2."));
		}

		/// <summary>
		/// Scene name of the co-op setup, loaded directly or checked after the menu.
		/// </summary>
		const string LocalCoop = "LocalCoopSetup";
	}
}
