using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// The in-game menu (MassiveGui) and what it opens: news, new game, quit, input type, controls, options;
	// the combat log, warnings and the developer console.
	public class MenuTests : World, IDisposable
	{
		// The game's news and version server: a feed file of the test's own.
		readonly string feed;

		public MenuTests()
		{
			// Each test writes its own feed, so news counts and the version notice don't depend on
			// earlier tests.
			feed = Path.Combine(dataPath, "feed.txt");
			// Tab-separated, one record per line: "version" and a number, or "news", an id, a
			// title and a text.
			File.WriteAllText(feed, "version\t303\nnews\t1\tWeapon Wheel\tHold Left Shift.\nnews\t2\tSouls\tCollect souls.\nnews\t3\tPunishments\tSeek out the Punisher.\n");
			// A file URI, so the feed is read without any network.
			Environment.SetEnvironmentVariable("TALLOWMERE_SERVER_URL", new Uri(feed).AbsoluteUri);
		}

		void IDisposable.Dispose()
		{
			// The variable is cleared so a later test doesn't read this test's feed. The
			// unqualified Dispose() below is World's, not this explicit one.
			Environment.SetEnvironmentVariable("TALLOWMERE_SERVER_URL", null);
			Dispose();
		}

		static MyUI UI => MyUI.GetUI();
		static MassiveGui Gui => UI.massiveGui;

		// Opens the menu with a key and lets it slide up.
		static void Open(KeyCode key = KeyCode.Escape)
		{
			Press(key);
			// 20 frames, a third of a second, let the menu slide up.
			Frames(20);
		}

		// J2
		[Fact]
		public void EscOpensTheMenuWhoseTextsFollowTheSelectionAndEscGoesBackThenCloses()
		{
			Home();
			Assert.False(Gui.gameObject.activeSelf);
			Open();
			Assert.True(Gui.gameObject.activeSelf);
			Assert.Equal("Tallowmere", Gui.titleText.text);
			Assert.Equal("Main Menu", Gui.breadcrumbTrail.text.text);
			Assert.Equal("Adjust your game's preferences.", Gui.rightPanel.text.text);
			// The right panel follows the selection at once, with no frame passing.
			Press(KeyCode.DownArrow);
			Assert.Equal("View the stats of your best runs.", Gui.rightPanel.text.text);
			Choose("Game Options...");
			Assert.Equal("Options", Gui.titleText.text);
			Assert.Equal("Main Menu \u2192 Options", Gui.breadcrumbTrail.text.text);
			// Escape steps back one level; from the main menu it closes, which also takes a slide.
			Press(KeyCode.Escape);
			Assert.Equal("Tallowmere", Gui.titleText.text);
			Press(KeyCode.Escape);
			Frames(20);
			Assert.False(Gui.gameObject.activeSelf);
		}

		[Fact]
		public void AboutShowsTheVersionAndIOpensTheInventory()
		{
			Home();
			Open();
			Select("About");
			Assert.Contains("Version 303", Gui.rightPanel.text.text);
			Press(KeyCode.Escape);
			Frames(20);
			Open(KeyCode.I);
			Assert.Equal("Inventory", Gui.titleText.text);
			Assert.Equal("View your weapons.", Gui.rightPanel.text.text);
		}
		// J3
		[Fact]
		public void TipsAndTricksCountNewsUntilEachIsRead()
		{
			Home();
			Open();
			// "(3 new)" counts the feed's three unread items.
			Select("Tips & Tricks... (3 new)");
			// Return shows the first item, which is then read, so the count drops to 2.
			Press(KeyCode.Return);	// the first tip, shown, counts as read
			Assert.Equal("Tips & Tricks", Gui.titleText.text);
			Assert.Equal(new[] { "Weapon Wheel", "Souls", "Punishments" }, Gui.newsCat.items.Select(i => i.textOrig));
			Assert.Equal("Hold Left Shift.", Gui.rightPanel.text.text);
			Assert.Equal("Tips & Tricks... (2 new)", Gui.newsPanelItem.textOrig);
			Press(KeyCode.DownArrow);
			Assert.Equal("Tips & Tricks... (1 new)", Gui.newsPanelItem.textOrig);
			// Once all three are read the suffix is dropped entirely, not shown as "(0 new)".
			Press(KeyCode.DownArrow);
			Assert.True(PlayerPrefs.HasKey("NewsUpdate_3"));
			Assert.Equal("Tips & Tricks...", Gui.newsPanelItem.textOrig);

			// Reloading home keeps the read marks, which are stored in PlayerPrefs.
			Home();
			Frames(5);
			Assert.Equal("Tips & Tricks...", Gui.newsPanelItem.textOrig);
		}

		// J4
		[Fact]
		public void StartSingleplayerGameShowsGeneratingAndReloadsTheDungeon()
		{
			Home();
			Hero oldHero = Hero.GetHero();
			Open();
			Choose("New Game...");
			Assert.Equal("New Game", Gui.titleText.text);
			Choose("Start Singleplayer Game");
			bool generatingShown = false;
			// The loop ends once the old hero is destroyed. The text is sampled every frame
			// because it may show only briefly.
			for (int i = 0; i < 60 && oldHero; i++)
			{
				Frames(1);
				GameObject text = GameObject.FindWithTag("GeneratingNewDungeon");
				generatingShown |= text && text.guiText.enabled && text.guiText.text.StartsWith("Generating new dungeon");
			}
			Assert.True(generatingShown);
			Assert.False(oldHero);
			Assert.Equal(Host.Scenes.Dungeon, Engine.CurrentScene);
			Frames(60);
			// A second later the generating text is hidden again.
			Assert.False(GameObject.FindWithTag("GeneratingNewDungeon").guiText.enabled);
			Assert.NotNull(Hero.GetHero());
			Assert.Equal("Home", UI.roomName.guiText.text);
		}

		[Fact]
		public void QuickRestartFromTheDeathScreenKeepsTheKittens()
		{
			Home();
			Hero hero = Hero.GetHero();
			hero.kittensSacrificed = 2;	// The run that ends had sacrificed two kittens.
			hero.Die();
			Assert.True(UI.youHaveDied.gameObject.activeSelf);
			Frames(125);	// "You have died." stands 2 s before a key shows the run's details,
			Press(KeyCode.Return);
			Frames(80);
			Press(KeyCode.Return);	// then the high scores slide in,
			Frames(95);
			Press(KeyCode.E);	// and Interact restarts quickly.
			Assert.NotNull(GameObject.FindWithTag("QUICK_RESTART"));
			Frames(100);
			Assert.False(hero);
			Hero next = Hero.GetHero();
			Assert.Equal(2, next.kittensSacrificed);
			Assert.Equal(120, next.maxHealth);
		}

		// J7
		[Fact]
		public void ExitTallowmereQuitsAfterTheFade()
		{
			Home();
			Open();
			Choose("Exit Tallowmere");
			// Quitting is not requested at once; the black overlay fades in first, within 50
			// frames.
			Assert.False(Engine.QuitRequested);
			Assert.Equal(BigBlackScreenOverlayState.ShowingOverlay, UI.bigBlackScreenOverlay.state);
			Frames(50);
			Assert.True(Engine.QuitRequested);
		}

		static void OpenOptions()
		{
			Open();
			Choose("Game Options...");
		}

		// J9
		[Fact]
		public void ChangingTheInputTypeAlertsAndIsSavedWithTheBindings()
		{
			Home();
			OpenOptions();
			Choose("Change Input Type...");
			Choose("Xbox Gamepad");
			Assert.True(Gui.alert.gameObject.activeSelf);
			Assert.Equal("Now using Xbox gamepad.", Gui.alert.text.text);
			Assert.Equal(LocalCoopSetupInputType.Xbox, UI.gameInfo.playerInputTypes[0]);
			// The bindings file is written as soon as the type changes, without leaving the menu.
			var saved = (HeroInput)SaveLoad.LoadFile(Path.Combine(dataPath, "HeroInput_Player1.tallowmere"));
			Assert.Equal(LocalCoopSetupInputType.Xbox, saved.playerInputType);
			Assert.Equal("P1 A / Cross", saved.jump.gamepadButtonString);
		}

		// J10
		[Fact]
		public void EditControlsRebindsAKeyAndTheNextStartReadsItBack()
		{
			Home();
			OpenOptions();
			Choose("Edit Controls...");
			Frames(20);
			EditControls edit = UI.editControls;
			Assert.True(edit.gameObject.activeSelf);
			Assert.False(Gui.gameObject.activeSelf);
			// Index 2 is the jump row, which two DownArrow presses from the first row reach.
			KeybindOption jump = edit.keybindOptions[2];
			Assert.Equal("Space", jump.guiText.text);
			Press(KeyCode.DownArrow);
			Press(KeyCode.DownArrow);
			Press(KeyCode.Return);
			Assert.Equal("PRESS ANY KEY", jump.guiText.text);
			Press(KeyCode.J);
			Assert.Equal("J", jump.guiText.text);
			// The rebind reaches the live hero at once, before the screen closes.
			Assert.Equal(KeyCode.J, Hero.GetHero().input.jump.keyboardKeyCode);
			Press(KeyCode.Escape);
			Assert.False(edit.gameObject.activeSelf);
			Assert.True(File.Exists(Path.Combine(dataPath, "HeroInput_Player1.tallowmere")));

			// The next Home reads J back from the saved bindings file.
			Home();
			Assert.Equal(KeyCode.J, Hero.GetHero().input.jump.keyboardKeyCode);
		}

		// J12
		[Fact]
		public void VolumeLevelsRescaleTheMusicAndAreSaved()
		{
			Home();
			AudioSource music = Hero.GetHero().levelCreator.currentLevelContainer.audio;
			Assert.Contains(music, UI.vm.musicAudioSources);
			// A source's volume is its original volume times the level over 10: level 8 gives full
			// × 0.8.
			float full = UI.vm.origMusicVolumes[UI.vm.musicAudioSources.IndexOf(music)];
			OpenOptions();
			Select("Music Volume");
			Assert.Equal(7, UI.vm.musicLevel);
			Press(KeyCode.RightArrow);
			Assert.Equal(8, PlayerPrefs.GetInt("MusicVolumeLevel"));
			Assert.Equal(full * 0.8f, music.volume, 3);
			// Ten squares: eight lit, the two above the level drawn in black.
			Assert.Contains("[ ■■■■■■■■<color=#000000>■</color><color=#000000>■</color> ]", Gui.rightPanel.text.text);
			// Twelve presses from 8 go past the bottom; the level stops at 0 and the music is
			// silent.
			for (int i = 0; i < 12; i++) Press(KeyCode.LeftArrow);
			Assert.Equal(0, UI.vm.musicLevel);
			Assert.Equal(0f, music.volume);
			Select("Sound Effect Volume");
			Press(KeyCode.LeftArrow);
			// Sound effects start at 10, so one press left gives 9.
			Assert.Equal(9, PlayerPrefs.GetInt("SfxVolumeLevel"));

			Home();
			Assert.Equal((0, 9), (UI.vm.musicLevel, UI.vm.sfxLevel));
		}

		// J13
		[Fact]
		public void DisplayOptionsChangeTheScreenTheFontSizeAndTheDecalLimit()
		{
			Home();
			OpenOptions();
			Choose("Screen Resolution...");
			// Only the usual aspect ratios are listed: 1366 × 768 is not.
			Assert.Equal(new[] { 800, 1024, 1280, 1600, 1920 }, Gui.currentCategory.items.Select(i => i.resolution.width));
			Choose("1920 × 1080  (16:9, 60 Hz)");
			Assert.Equal((1920, 1080), (Screen.width, Screen.height));
			Choose("1280 × 720  (16:9, 60 Hz)");
			Assert.Equal((1280, 720), (Screen.width, Screen.height));
			Press(KeyCode.Escape);
			bool fullScreen = Screen.fullScreen;
			Choose("Toggle Fullscreen");
			Assert.Equal(!fullScreen, Screen.fullScreen);
			// Return on the same item toggles fullscreen back.
			Press(KeyCode.Return);
			Assert.Equal(fullScreen, Screen.fullScreen);
			Choose("Font Size");
			// At scale 2 the title is 64 and the room name 32; two presses bring the scale to 1,
			// where the room name is 16.
			Assert.Equal(2, PlayerPrefs.GetInt("FontScale"));
			Assert.Equal(64, Gui.titleText.fontSize);
			Assert.Equal(32, UI.roomName.guiText.fontSize);
			Press(KeyCode.Return);
			Press(KeyCode.Return);
			Assert.Equal(1, PlayerPrefs.GetInt("FontScale"));
			Assert.Equal(16, UI.roomName.guiText.fontSize);
			Select("Decals & Body Parts");
			int notches = PlayerPrefs.GetInt("DecalLimitNotches");
			Press(KeyCode.LeftArrow);
			Press(KeyCode.RightArrow);
			Press(KeyCode.RightArrow);
			Assert.Equal(notches + 1, PlayerPrefs.GetInt("DecalLimitNotches"));
			// Each notch allows 50 decals and body parts: 4 notches give 200.
			Assert.Equal((notches + 1) * 50, Hero.GetHero().levelCreator.decalLimit);
			Assert.Contains("Max visible Decals & Body Parts: <color=#00deff>" + (notches + 1) * 50 + "</color>", Gui.rightPanel.text.text);
		}

		[Fact]
		public void TheVsyncTerminalTogglesVsync()
		{
			Home();
			Hero hero = Hero.GetHero();
			VsyncTerminal terminal = UnityEngine.Object.FindObjectOfType<VsyncTerminal>();
			// VSync starts on. Each E at the terminal flips it, and the saved pref and the log
			// follow the latest press.
			Assert.Equal(1, QualitySettings.vSyncCount);
			hero.transform.position = terminal.transform.position;
			// Three frames let the terminal notice the hero before E is pressed.
			Frames(3);
			Press(KeyCode.E);
			Assert.Equal(0, QualitySettings.vSyncCount);
			Press(KeyCode.E);
			Assert.Equal(1, PlayerPrefs.GetInt("EnableVsync"));
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<FloatingText>(), f => f.text.text.Contains("VSync enabled!"));
			Assert.Equal("You enabled Vertical Sync.", UI.combatLog.GetLastEntry());
		}

		// J14: auto-equip turned off and the comparison attribute are saved; the shields the inventory lists are marked
		// by that attribute against the one worn: a chest's shield without the hero's Explosion Damage ▼, then worn, the old ▲.
		[Fact]
		public void AutoEquipAndItemComparisonAreSavedAndTheMarkersFollow()
		{
			UnityEngine.Random.seed = 8;	// a run with a shield in a chest of its fourth room
			Hero hero = Home();
			GameObject old = hero.shield.gameObject;
			TreasureChest chest = WalkRightTo(hero, room => room.GetComponentsInChildren<TreasureChest>().FirstOrDefault(c => c.loot && c.loot.GetComponent<Shield>()));
			GameObject found = chest.loot;
			OpenOptions();
			Choose("Auto-equip & Item Comparison...");
			Assert.Equal(1, PlayerPrefs.GetInt("AutoEquipBetterLoot"));
			Choose("Auto-equip better loot: ON/OFF");
			// Off is saved as -1, not 0; on is 1.
			Assert.Equal(-1, PlayerPrefs.GetInt("AutoEquipBetterLoot"));
			Assert.Contains("Auto-equip better loot: <color=#cb0000>Off</color>", Gui.currentCategory.selectedItem.text.text);
			Assert.False(Hero.AutoEquipBetterLoot());
			Choose("Compare by: Explosion Damage");
			Assert.Equal((int)EquipmentAttributeType.ExplosionDamage, PlayerPrefs.GetInt("ChosenItemComparisonAttributeType"));
			Assert.StartsWith("• Compare by: Explosion D", Gui.currentCategory.selectedItem.textShadow.text);
			Press(KeyCode.Escape);
			Press(KeyCode.Escape);
			// Three Escapes climb from the sub-menu out of the menu, then 20 frames let it slide
			// away.
			Press(KeyCode.Escape);
			Frames(20);
			hero.transform.position = chest.transform.position + new Vector3(0, 1.25f, 0);
			Frames(3);
			for (int i = 0; i < 60 && chest.loot; i++) Press(KeyCode.E);	// open, take (again while a monster's hit makes him flinch)
			Open(KeyCode.I);
			Choose("Shields...");
			// Items are found by the GameObject they stand for, not by their place in the list.
			string Marked(GameObject shield) => Gui.shieldsCat.items.First(i => i.correspondingGameObject == shield).text.text;
			// The chest's shield lacks the worn one's Explosion Damage, so it is marked down.
			Assert.Contains("▼", Marked(found));
			Press(KeyCode.DownArrow);	// the second listed, the chest's, is worn
			Press(KeyCode.Return);
			Assert.Same(found, hero.shield.gameObject);
			// Once the chest's shield is worn the roles reverse, and the old one is marked up.
			Assert.Contains("▲", Marked(old));
		}

		// J19
		[Fact]
		public void HoldingTabShowsTheCombatLogWithTimesWelcomeFirst()
		{
			Home();
			Engine.Press(KeyCode.Tab);
			Frames(2);
			CombatLog log = UI.combatLog;
			Assert.True(log.gameObject.activeSelf);
			// The corner GUIs hide while the log shows.
			Assert.False(UI.cornerGUIs.activeSelf);
			string[] lines = log.guiText.text.Split('\n');
			Assert.Equal("Welcome to Tallowmere version 303.  Please enjoy your stay.", lines[1]);
			// Times sit in a separate text whose lines run parallel to the entries.
			Assert.Equal("00:00:00", log.times.text.Split('\n')[1]);
			Engine.Release(KeyCode.Tab);
			Frames(1);
			Assert.False(log.gameObject.activeSelf);
		}

		// J20
		[Fact]
		public void LowHealthWarns()
		{
			Hero hero = Home();
			WarningMessage warning = UnityEngine.Object.FindObjectOfType<WarningMessage>();
			// One frame lets the warning see full health first, with empty text.
			Frames(1);
			Assert.Equal("", warning.text.text);
			// 20 of 100 health already counts as low.
			hero.health = 20;
			Frames(1);
			Assert.Equal("Your health is low!", warning.text.text);
			Assert.True(warning.glow.gameObject.activeSelf);
		}

		// J20: Versionia, whom the dungeon scene shows in the home town, tells the version notice when talked to.
		[Fact]
		public void VersioniaTellsWhetherTheGameIsOutdatedOfflineOrUpToDate()
		{
			// Home is reloaded before each talk, so each talk reads the feed as it stands: newer,
			// equal, then missing.
			File.WriteAllText(feed, "version\t304\n");
			string Says()
			{
				Home();
				Hero hero = Hero.GetHero();
				hero.transform.position = UnityEngine.Object.FindObjectOfType<Versionia>().transform.position;
				Frames(3);
				Press(KeyCode.E);
				return string.Join(" ", hero.currentConversation.sentences.Select(s => s.words));
			}
			Assert.Contains("You're using version 303.  Version 304 has been released.", Says());
			File.WriteAllText(feed, "version\t303\n");
			Assert.Contains("this is the latest version of Tallowmere", Says());
			File.Delete(feed);
			Assert.Contains("I wish this dungeon had Internet access.", Says());
		}

		// J21
		[Fact]
		public void TheDevConsoleOpensAndClosesAndStopsMenuInputWhileOpen()
		{
			Home();
			Open();
			DevConsole console = UI.devConsole;
			// BackQuote toggles the console.
			Press(KeyCode.BackQuote);
			Assert.True(console.IsOpen());
			Assert.True(console.console.activeSelf);
			MassiveGuiPanelItem selected = Gui.currentCategory.selectedItem;
			// While the console is open, DownArrow and Escape don't reach the menu: the selection
			// stays and the menu stays up after its slide time.
			Press(KeyCode.DownArrow);
			Press(KeyCode.Escape);
			Frames(20);
			Assert.Same(selected, Gui.currentCategory.selectedItem);
			Assert.True(Gui.gameObject.activeSelf);
			Press(KeyCode.BackQuote);
			Assert.False(console.IsOpen());
			Assert.False(console.console.activeSelf);
			Press(KeyCode.DownArrow);
			Assert.NotSame(selected, Gui.currentCategory.selectedItem);
		}
	}
}
