/*
 * Builds and runs the in-game pause menu. Init creates a tree of categories, each filled with
 * panel items through the left panel and linked by each item's categoryToActivate and each
 * category's parentCategory. While the menu object is active, Update plays the slide animation,
 * lays out every background, border and shadow texture through UpdatePositions, and reads keyboard
 * or gamepad input to move the selection in currentCategory or run the selected item's action
 * (equip, buy, sell, change settings, start a new game, quit). The Update*Items methods rebuild
 * the inventory sub-categories from the hero's lists, sending each object through
 * CreatePanelItemForEquippableObject, which also prices items inside a merchant's menu. Init must
 * run before the first Update, because Update reads hero and currentCategory on every frame.
 * SlideUp and SlideDown share the sshSlide timer and the slidingUp/slidingDown flags that Update
 * reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class MassiveGui : MonoBehaviour
{
	/// <summary>
	/// Used as a multiplier on the Home-type purchase price, both in the sell text and in the coins
	/// paid out; e.g. an item priced 250 sells for 100.
	/// </summary>
	public static float MerchantSellReduction = 0.4f;	// This is how much merchants return when the player sells an item.  By default 0.4 = 40%

	/// <summary>
	/// Colour placed inside a &lt;color=...&gt; rich-text tag around an item's flavour string when
	/// descriptions are built.
	/// </summary>
	public string flavourStringColor;
	public NewsParser newsParser;
	public string equippedColor;
	public AudioSource errorSound;
	/// <summary>
	/// Shows green or red status messages after menu actions; when a slide down finishes, Update
	/// deactivates it if it is still showing.
	/// </summary>
	public MassiveGuiAlert alert;
	/// <summary>
	/// Bottom-right hint line rebuilt by UpdateActionsText and placed by UpdatePositions;
	/// actionsShadow is given the same final offset there.
	/// </summary>
	public GUIText actions;
	public GUIText actionsShadow;
	/// <summary>
	/// Set by the CreateNewLocalCoopGame action just before CreateNewGame runs; when true,
	/// CreateNewGame loads the local co-op setup scene instead of asking the level creator for a
	/// new level.
	/// </summary>
	public bool loadLocalCoopScene;
	public GameObject categoriesContainer;	// Where we keep all the categories.  Used to get the parent transform.
	public GameObject categoryPrefab;		// All categories are created from this prefab.
	public List <MassiveGuiCategory> categories = new List<MassiveGuiCategory> ();	// We keep a list of all categories, just for convenient searching.
	/// <summary>
	/// CreateCategory sets this to the first category it ever creates, and both Update and
	/// UpdatePositions dereference it on every frame.
	/// </summary>
	public MassiveGuiCategory currentCategory;							// The category that is currently shown/active.
	public MassiveGuiCategory mainCat;
	public MassiveGuiCategory newGameCat;
	public MassiveGuiCategory newsCat;									// "News Updates"
	/// <summary>
	/// Main-menu entry whose label UpdateUnreadNewsCount rewrites with the number of unread tips.
	/// </summary>
	public MassiveGuiPanelItem newsPanelItem;
	public List<Color> panelItemBackgroundRarityColors = new List<Color>();
	public AudioSource slideUpSound;
	public AudioSource slideDownSound;
	public GUITexture background;						// The background texture that fills the screen.  This is the dark-ish block of color behind the borders.
	public GUITexture borderTop;						// The bottom-most, top border for the left (main) panel.
	public GUITexture borderRight;						// The bottom-most, right border for the left (main) panel.
	public GUITexture borderBottom;						// The bottom-most, bottom border for the left (main) panel.
	public GUITexture borderLeft;						// The bottom-most, left border for the left (main) panel.
	public GUITexture innerShadowTop;
	public GUITexture innerShadowRight;
	public GUITexture innerShadowBottom;
	public GUITexture innerShadowLeft;
	public GUITexture outerShadowTop;
	public GUITexture outerShadowRight;
	public GUITexture outerShadowBottom;
	public GUITexture outerShadowLeft;
	public GUITexture cornerShadowTopRight;
	public GUITexture cornerShadowBottomRight;
	public GUITexture cornerShadowBottomLeft;
	public GUITexture cornerShadowTopLeft;
	public GUIText titleText;
	public GUIText titleTextShadow;
	public GUITexture titleIcon;			// For Inventory, Potions, Shields, Weapons.
	public MassiveGuiBreadcrumbTrail breadcrumbTrail;
	public MassiveGuiPanelLeft leftPanel;
	public MassiveGuiPanelRight rightPanel;
	public int lastScreenWidth = 0;
	public int lastScreenHeight = 0;
	/// <summary>
	/// Real-time stamps that drive key repeat for held Up and Down; a fresh press puts the stamp in
	/// the future, so holding the key starts repeating only after a delay (see Update).
	/// </summary>
	public float lastTimeMovedUp = 0.0f;
	public float lastTimeMovedDown = 0.0f;
	public Hero hero;
	public Texture titleTextureInventory;
	public Texture titleTextureShields;
	public Texture titleTextureWeapons;
	public Texture axeTexture;
	public Texture defaultShieldTexture;
	public Texture darsonsShieldTexture;
	public SmoothStepHelperRealTime sshSlide;	// Used for SlideUp and SlideDown.
	public bool slidingUp = false;			// If true, the sliding up animation is happening.
	public bool slidingDown = false;		// If true, the sliding down animation is happening.
	public MassiveGuiCategory shieldsCat;
	public MassiveGuiCategory weaponsCat;
	public MassiveGuiCategory outfitCat;
	public MassiveGuiCategory headgearCat;
	public MassiveGuiCategory potionsCat;
	public MassiveGuiPanelItem weaponsPanelItem;
	public MassiveGuiPanelItem shieldsPanelItem;
	public MassiveGuiPanelItem outfitsPanelItem;
	public MassiveGuiPanelItem headgearPanelItem;
	public int slideDownFrameNumber;					// Holds the current frame number that the menu was closed.  Used to prevent instant menu reopening.
	/// <summary>
	/// These stored items are compared by reference in Update and UpdateActionsText: music, sound
	/// effects and decal limit respond to Left/Right, and the others are kept so their labels or
	/// categories can be reached later.
	/// </summary>
	public MassiveGuiPanelItem musicPanelItem;
	public MassiveGuiPanelItem soundEffectsPanelItem;
	public MassiveGuiPanelItem traitsPanelItem;
	public MassiveGuiPanelItem statsPanelItem;
	public MassiveGuiPanelItem aboutPanelItem;
	public MassiveGuiPanelItem decalLimitPanelItem;
	public MassiveGuiPanelItem autoEquipPanelItem;
	/// <summary>
	/// SlideUp compares currentCategory against this to mark the tutorial's inventory step as seen.
	/// </summary>
	public MassiveGuiCategory inventoryCat;
	public MassiveGuiCategory playerInputSetupCat;
	public MassiveGuiCategory autoEquipCat;

	/// <summary>
	/// Counts the tips in newsCat that have no PlayerPrefs key named "NewsUpdate_" plus their
	/// newsUpdateId, and writes that count into the main-menu label in yellow when it is above
	/// zero, or a plain white label otherwise. E.g. three tips with a key set for one of them give
	/// "(2 new)".
	/// </summary>
	public virtual void UpdateUnreadNewsCount()
	{
		int unreadNewsCount = 0;

		// With an empty news category nothing is counted and the label keeps whatever text it
		// already had.
		if (newsCat.items.Count > 0)
		{
			foreach (MassiveGuiPanelItem panelItem in newsCat.items)
			{
				// A tip counts as read when its key merely exists; the value stored under the key
				// is never read.
				if (!PlayerPrefs.HasKey("NewsUpdate_" + panelItem.newsUpdateId))
				{
					unreadNewsCount++;
				}
			}

			if (unreadNewsCount > 0)
			{
				newsPanelItem.SetText("Tips & Tricks... (" + unreadNewsCount + " new)", "#ffea00");
			}
			else
			{
				newsPanelItem.SetText("Tips & Tricks...", "#ffffff");
			}
		}
	}

	/// <summary>
	/// Opens the menu: moves it to y = -1, activates the object, and starts a 0.3 s timer that
	/// Update uses to ease y up to 0. It also hides the equipment and room texts that would sit
	/// under the menu and, on the touch layout, shows the pause text.
	/// </summary>
	public virtual void SlideUp()
	{
		// The inventory step is recorded only when the menu opens on the inventory category while
		// the tutorial is enabled and sits at position 5.
		if ((currentCategory == inventoryCat) &&
			hero.ui.tutorial.enabled &&
			(hero.ui.tutorial.position == 5))
		{
			hero.ui.tutorial.inventoryHasBeenShown = true;
		}

		// Update checks slidingUp before slidingDown, so the upward slide is the one animated
		// while this flag is set.
		slidingUp = true;
		Vector3 position = transform.position;
		position.y = -1;
		transform.position = position;
		// A new helper replaces any timer still running, so the 0.3 s ease always restarts from
		// its beginning.
		sshSlide = SmoothStepHelperRealTime.CreateWithDuration(0.3f);
		// Unity calls Update only on active objects, so activation is what lets the slide
		// animation and input handling run.
		gameObject.SetActive(true);
		hero.ui.vm.PlaySoundEffect(slideUpSound);

		// The fade starts only if the text is visible and its fade component is not already
		// enabled, so reopening the menu does not restart a fade in progress.
		if (hero.ui.heroEquipmentText.activeSelf && !hero.ui.heroEquipmentTextFadeOut.enabled)
		{
			hero.ui.heroEquipmentTextFadeOut.FadeOut();
		}

		// The room text is hidden only when its object is active and it reports that it is
		// showing.
		if (hero.ui.bigRoomText.gameObject.activeSelf && hero.ui.bigRoomText.isShowing)
		{
			hero.ui.bigRoomText.Hide();
		}

		// A non-null mobileButtonArea is how this class tells the touch layout apart; the pause
		// text shown here is hidden again in SlideDown.
		if (hero.mobileButtonArea)
		{
			hero.mobileButtonArea.pauseText.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Starts closing the menu. The object stays active until Update finishes the 0.3 s ease from y
	/// 0 to -1, then deactivates itself. The frame number is stored in slideDownFrameNumber for the
	/// reopen check that field describes.
	/// </summary>
	public virtual void SlideDown()
	{
		slidingDown = true;
		sshSlide = SmoothStepHelperRealTime.CreateWithDuration(0.3f);
		hero.ui.vm.PlaySoundEffect(slideDownSound);
		slideDownFrameNumber = Time.frameCount;

		if (hero.mobileButtonArea)
		{
			// On the touch layout the hero's equipment text is refreshed, with false passed, as
			// the menu closes.
			hero.inventory.UpdateEquipmentText(false);
			hero.mobileButtonArea.pauseText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Builds the whole menu tree once for the given hero. Categories are created hidden under
	/// categoriesContainer, and items go into a category through leftPanel.CreateItem. Navigation
	/// uses two links: an item's categoryToActivate opens a child category, and a category's
	/// parentCategory is where ReturnToParentMenu leads. Which items exist depends on the game
	/// mode, on whether a touch layout (mobileButtonArea) or a Steam manager is present, and on
	/// which resolutions the screen reports.
	/// </summary>
	public virtual void Init(Hero newHero)
	{
		this.hero = newHero;
		// The categories list is empty at this point, so CreateCategory also makes the main menu
		// currentCategory.
		this.mainCat = CreateCategory("Tallowmere", "Main Menu");

		// This item's categoryToActivate is assigned near the end of Init, once the options
		// category has been wired up.
		MassiveGuiPanelItem gameOptionsItem = leftPanel.CreateItem("Game Options...", "#ffffff", "Adjust your game's preferences.", null, mainCat, null);
		gameOptionsItem.actionText = "Edit game options";

		MassiveGuiPanelItem highScoresItem = leftPanel.CreateItem("High Scores", "#ffffff", "View the stats of your best runs.", null, mainCat, null);
		highScoresItem.action = MassiveGuiPanelItemAction.ShowHighScores;
		highScoresItem.actionText = "View high scores";

		MassiveGuiPanelItem tutorialItem = leftPanel.CreateItem("Tutorial", "#ffffff", "Display the tutorial text (game will not be interrupted).", null, mainCat, null);
		tutorialItem.actionText = "Display tutorial";
		tutorialItem.action = MassiveGuiPanelItemAction.ShowTutorial;

		// Player setup is offered only in local co-op games.
		if (hero.ui.gameInfo.gameMode == GameMode.LocalCoop)
		{
			MassiveGuiPanelItem playerColumnsItem = leftPanel.CreateItem("Player Setup", "#ffffff", "Change your player's colour, gender, and skin tone.", null, mainCat, null);
			playerColumnsItem.actionText = "Show player setup";
			playerColumnsItem.action = MassiveGuiPanelItemAction.ShowPlayerColumns;
		}

		// Stays null when there is neither a touch layout nor a Steam manager, and then no
		// leaderboard entry is added.
		MassiveGuiPanelItem leaderboardsItem = null;

		if (hero.mobileButtonArea)
		{
			leaderboardsItem = leftPanel.CreateItem("Leaderboards", "#ffffff", "Display the Tallowmere iOS Leaderboards.", null, mainCat, null);
			leaderboardsItem.actionText = "Show leaderboards";
			leaderboardsItem.action = MassiveGuiPanelItemAction.ShowIosLeaderboards;
		}
		// This is a version for Steam builds.
		else if (hero.ui.steamManager)
		{
			leaderboardsItem = leftPanel.CreateItem("Leaderboards", "#ffffff", "Display the Tallowmere Steam Leaderboards.", null, mainCat, null);
			leaderboardsItem.actionText = "Show leaderboards";
			leaderboardsItem.action = MassiveGuiPanelItemAction.ShowSteamLeaderboards;
		}

		// Achievements are offered only on the touch layout.
		if (hero.mobileButtonArea)
		{
			MassiveGuiPanelItem achievementsItem = leftPanel.CreateItem("Achievements", "#ffffff", "Display your Tallowmere iOS Achievements.", null, mainCat, null);
			achievementsItem.actionText = "Show achievements";
			achievementsItem.action = MassiveGuiPanelItemAction.ShowIosAchievements;
		}

		// Start of "News Updates"
		newsCat = CreateCategory("Tips & Tricks", "Tips & Tricks");
		// Setting the parent lets ReturnToParentMenu take the player from the tips back to the
		// main menu.
		newsCat.parentCategory = mainCat;
		newsPanelItem = leftPanel.CreateItem("Tips & Tricks...", "#ffffff", "View gameplay tips and tricks as told from the overworld.", null, mainCat, null);
		newsPanelItem.actionText = "View news updates";
		newsPanelItem.categoryToActivate = newsCat;

		// Only when no parser was assigned does the lookup run: an object tagged NewsParser is
		// reused if one exists, otherwise a new one is instantiated from the prefab master.
		// Init(hero) is called on the parser in both of those cases.
		if (newsParser == null)
		{
			GameObject go = GameObject.FindGameObjectWithTag("NewsParser");

			if (go)
			{
				newsParser = (NewsParser)go.GetComponent(typeof(NewsParser));
			}
			else
			{
				newsParser = (NewsParser)((GameObject)Instantiate(hero.ui.prefabMaster.newsParser)).GetComponent(typeof(NewsParser));
			}

			newsParser.Init(hero);
		}
		// End of "News Updates"

		int versionNumber = hero.levelCreator.versionChecker.thisVersion;
		string builtOn = hero.levelCreator.versionChecker.dateText;
		// The version number and build date come from the level creator's version checker and are
		// embedded in rich-text size tags.
		string aboutText = "<size=5></size>" +
							"\n<size=24>Tallowmere</size>" +
							"\n   <size=16>Version " + versionNumber +
							"\n   Created by Chris FenroVo" +
							"\n   Built on " + builtOn +
							"\n   www.game-site.example" +
							"</size>";
		// About has no actionText, so UpdateActionsText shows only the navigate hint while it is
		// selected.
		aboutPanelItem = leftPanel.CreateItem("About", "#ffffff", aboutText, null, mainCat, null);

		// The New Game category is created after the main menu is made current, so this item is
		// linked to it a few statements later.
		MassiveGuiPanelItem newGameItem = leftPanel.CreateItem("New Game...", "#ffffff", "Select which game mode you'd like to start.", null, mainCat, null);
		newGameItem.actionText = "Choose a game type";

		// Quitting to the desktop is offered only without a touch layout.
		if (hero.mobileButtonArea == null)
		{
			MassiveGuiPanelItem exitGameItem = leftPanel.CreateItem("Exit Tallowmere", "#ffffff", "Exit the game and quit to your desktop.\n\nNote:\n • Your game is saved when you reach a new room.\n • Your save file will be loaded next time you play.\n • Your save file will be deleted if you die.", null, mainCat, null);
			exitGameItem.action = MassiveGuiPanelItemAction.ExitGame;
			exitGameItem.actionText = "Exit Tallowmere";
		}

		// Called once every main-menu item exists, so the main menu is the category shown first.
		mainCat.SetAsCurrentCategory();

		newGameCat = CreateCategory("New Game", "New Game");
		newGameCat.parentCategory = mainCat;
		newGameItem.categoryToActivate = newGameCat;

		MassiveGuiPanelItem newSinglePlayerGameItem = leftPanel.CreateItem("Start Singleplayer Game", "#ffffff", "Create a game for one player.", null, newGameCat, null);
		newSinglePlayerGameItem.actionText = "Create singleplayer game";
		newSinglePlayerGameItem.action = MassiveGuiPanelItemAction.CreateNewGame;

		// Local Coop
		if (hero.mobileButtonArea == null)
		{
			// Local co-op is offered only without a touch layout.
			string localCoopText = "Create a game for two, three, or four players.\n\nNote:\n • You'll share the same screen.\n • Gamepads/controllers are recommended.\n • One person can use a keyboard if needed.\n\nYou may need to setup your controllers on the pre-game launcher.\nFor help, visit www.game-site.example/gamepad";
			MassiveGuiPanelItem localCoopItem = leftPanel.CreateItem("Start Local Co-op Game", "#ffffff", localCoopText, null, newGameCat, null);
			localCoopItem.actionText = "Create local co-op game";
			localCoopItem.action = MassiveGuiPanelItemAction.CreateNewLocalCoopGame;
		}

		// Change input type
		MassiveGuiCategory inputTypeCat = CreateCategory("Input Type", "Input Type");
		// inputTypeCat's parent is set just after the options category is created below.
		MassiveGuiPanelItem keyboardItem = leftPanel.CreateItem("Keyboard & Mouse", "#ffffff", "Use a keyboard and mouse to control your player.", null, inputTypeCat, null);
		keyboardItem.action = MassiveGuiPanelItemAction.UseKeyboard;
		keyboardItem.actionText = "Use keyboard & mouse";

		MassiveGuiPanelItem xboxItem = leftPanel.CreateItem("Xbox Gamepad", "#ffffff", "Use an Xbox-like gamepad to control your player.\n\nNote: You may need to setup your controller buttons\non the pre-game launcher.\n\nFor help, visit www.game-site.example/gamepad", null, inputTypeCat, null);
		xboxItem.action = MassiveGuiPanelItemAction.UseXboxGamepad;
		xboxItem.actionText = "Use Xbox gamepad";

		MassiveGuiPanelItem playStationItem = leftPanel.CreateItem("PlayStation Gamepad", "#ffffff", "Use a PlayStation-like gamepad to control your player.\n\nNote: You may need to setup your controller buttons\non the pre-game launcher.\n\nFor help, visit www.game-site.example/gamepad", null, inputTypeCat, null);
		playStationItem.action = MassiveGuiPanelItemAction.UsePlayStationGamepad;
		playStationItem.actionText = "Use PlayStation gamepad";

		// OPTIONS BEGIN
		MassiveGuiCategory optionsCat = CreateCategory("Options", "Options");
		// Options and input type both get parents here, so going back walks input type → options →
		// main menu.
		optionsCat.parentCategory = mainCat;
		inputTypeCat.parentCategory = optionsCat;

		// Input type and control editing are desktop-only; on the touch layout the options list
		// begins with the volume items.
		if (hero.mobileButtonArea == null)
		{
			MassiveGuiPanelItem inputTypeItem = leftPanel.CreateItem("Change Input Type...", "#ffffff", "Choose between:\n • Keyboard and mouse\n • Xbox gamepad\n • PlayStation gamepad", null, optionsCat, null);
			inputTypeItem.actionText = "Choose input type";
			inputTypeItem.categoryToActivate = inputTypeCat;

			string editControlsText = "Edit your key bindings and gamepad buttons." +
										"\n\n\n<size=16>   For help with setting up your gamepad, visit:" +
										"\n   <color=#" + Tutorial.blueColor + ">www.game-site.example/gamepad</color></size>";

			MassiveGuiPanelItem editControlsItem = leftPanel.CreateItem("Edit Controls...", "#ffffff", editControlsText, null, optionsCat, null);
			editControlsItem.action = MassiveGuiPanelItemAction.EditControls;
			editControlsItem.actionText = "Edit controls";
		}

		// The volume items get no action; Update recognises them by reference and adjusts them
		// with Left/Right or cycles them with Confirm.
		musicPanelItem = leftPanel.CreateItem("Music Volume", "#ffffff", "Adjust the Music volume.", null, optionsCat, null);
		soundEffectsPanelItem = leftPanel.CreateItem("Sound Effect Volume", "#ffffff", "Adjust the Sound Effect volume.", null, optionsCat, null);
		musicPanelItem.actionText = "Adjust volume";
		soundEffectsPanelItem.actionText = "Adjust volume";

		// The resolution list and the fullscreen toggle exist only without a touch layout.
		if (hero.mobileButtonArea == null)
		{
			MassiveGuiPanelItem resolutionItem = leftPanel.CreateItem("Screen Resolution...", "#ffffff", "Adjust the screen resolution.", null, optionsCat, null);
			resolutionItem.actionText = "View resolutions";
			MassiveGuiPanelItem toggleFullscreenItem = leftPanel.CreateItem("Toggle Fullscreen", "#ffffff", "Switch between Fullscreen and Windowed mode.", null, optionsCat, null);
			toggleFullscreenItem.action = MassiveGuiPanelItemAction.ToggleFullScreen;
			toggleFullscreenItem.actionText = "Toggle Fullscreen";

			MassiveGuiCategory resolutionCat = CreateCategory("Screen Resolution", "Screen Resolution");
			resolutionCat.parentCategory = optionsCat;
			resolutionItem.categoryToActivate = resolutionCat;

			// One item per resolution reported by Screen.resolutions, kept only when its aspect
			// ratio is one of five listed ratios. E.g. if GetAspectRatioFromResolution returns
			// "16:9" for 1920 by 1080 at 60 Hz, the label is "1920 × 1080  (16:9, 60 Hz)".
			// Duplicate entries in the reported list become duplicate items.
			foreach (Resolution item in Screen.resolutions)
			{
				string aspectRatio = MassiveGuiPanelItem.GetAspectRatioFromResolution(item);

				if ((aspectRatio == "4:3") || (aspectRatio == "16:9") || (aspectRatio == "16:10") || (aspectRatio == "5:4") || (aspectRatio == "3:2")) // Limit aspect ratios
				{
					string resolutionString = item.width + " × " + item.height + "  (" + aspectRatio;

					// A refresh rate of zero or less is left out of the label.
					if (item.refreshRate > 0)
					{
						resolutionString += ", " + item.refreshRate + " Hz";
					}

					resolutionString += ")";
					MassiveGuiPanelItem resolutionItem2 = leftPanel.CreateItem(resolutionString, "#ffffff", "Change screen resolution to " + resolutionString + ".", null, resolutionCat, null);
					resolutionItem2.action = MassiveGuiPanelItemAction.SetResolution;
					resolutionItem2.actionText = "Change resolution";
					// The whole Resolution value is kept so the SetResolution action in Update can
					// apply its width, height and refresh rate.
					resolutionItem2.resolution = item;
				}
			}
		}

		// Each Confirm calls IncrementFontSize; UpdatePositions rereads the font scale on every
		// frame, so the new size takes effect on the next layout.
		MassiveGuiPanelItem fontSizeItem = leftPanel.CreateItem("Font Size", "#ffffff", "Cycle between small, medium, and large text.", null, optionsCat, null);
		fontSizeItem.action = MassiveGuiPanelItemAction.ChangeFontSize;
		fontSizeItem.actionText = "Change font size";

		// Left/Right step a value from 0 to 10 stored in PlayerPrefs, each step worth 50 decals
		// (see Update).
		decalLimitPanelItem = leftPanel.CreateItem("Decals & Body Parts", "#ffffff", "Adjust max decals and body parts.", null, optionsCat, null);
		decalLimitPanelItem.actionText = "Adjust limit";

		// Start of Auto-equip category
		autoEquipCat = CreateCategory("Auto-equip & Item Comparison", "Auto-equip & Item Comparison");
		autoEquipCat.parentCategory = optionsCat;
		autoEquipPanelItem = leftPanel.CreateItem("Auto-equip & Item Comparison...", "#ffffff", "Toggle auto-equip on or off, and choose which\nattribute to compare items by.", null, optionsCat, null);
		autoEquipPanelItem.actionText = "View and adjust";
		autoEquipPanelItem.categoryToActivate = autoEquipCat;

		// Auto-equip ON/OFF
		MassiveGuiPanelItem autoEquipOnOrOff = leftPanel.CreateItem("Auto-equip better loot: ON/OFF", "#ffffff", "Choose whether or not to automatically equip loot that is\ndeemed an upgrade.\n\u00A0\nLoot upgrades are compared by the chosen attribute type\nin the list to the left.", null, autoEquipCat, null);
		autoEquipOnOrOff.actionText = "Toggle on/off";
		autoEquipOnOrOff.action = MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff;

		// Item Rarity
		string compareText = "Compare by: ";
		MassiveGuiPanelItem itemRarity = leftPanel.CreateItem(compareText + "Item Rarity", "#ffffff", "Compare items by the number of stars each item has.", null, autoEquipCat, null);
		itemRarity.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		itemRarity.actionText = "Select";
		// Rarity and total points use the INTERNAL_ members of EquipmentAttributeType, while each
		// entry after them maps to a single attribute.
		itemRarity.autoEquip_EquipmentAttributeType = EquipmentAttributeType.INTERNAL_ItemRarity;
		itemRarity.defaultTextString = compareText + "Item Rarity";

		// Total Attribute Points
		MassiveGuiPanelItem totalAttributePoints = leftPanel.CreateItem(compareText + "Total Attribute Points", "#ffffff", "Compare items by the total number of attribute points each item has.", null, autoEquipCat, null);
		totalAttributePoints.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		totalAttributePoints.actionText = "Select";
		totalAttributePoints.autoEquip_EquipmentAttributeType = EquipmentAttributeType.INTERNAL_TotalAttributePoints;
		totalAttributePoints.defaultTextString = compareText + "Total Attribute Points";

		// Base Damage
		MassiveGuiPanelItem baseDamage = leftPanel.CreateItem(compareText + "Base Damage", "#ffffff", "Compare items by how much +Base Damage each item has.", null, autoEquipCat, null);
		baseDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		baseDamage.actionText = "Select";
		baseDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.BaseDamage;
		baseDamage.defaultTextString = compareText + "Base Damage";

		// Crit Chance
		MassiveGuiPanelItem critChance = leftPanel.CreateItem(compareText + "Crit Chance", "#ffffff", "Compare items by how much +Crit Chance each item has.", null, autoEquipCat, null);
		critChance.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		critChance.actionText = "Select";
		critChance.autoEquip_EquipmentAttributeType = EquipmentAttributeType.CritChance;
		critChance.defaultTextString = compareText + "Crit Chance";

		// Max Health
		MassiveGuiPanelItem maxHealth = leftPanel.CreateItem(compareText + "Max Health", "#ffffff", "Compare items by how much +Max Health each item has.", null, autoEquipCat, null);
		maxHealth.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		maxHealth.actionText = "Select";
		maxHealth.autoEquip_EquipmentAttributeType = EquipmentAttributeType.MaxHealth;
		maxHealth.defaultTextString = compareText + "Max Health";

		// Movement Speed
		MassiveGuiPanelItem movementSpeed = leftPanel.CreateItem(compareText + "Movement Speed", "#ffffff", "Compare items by how much +Movement Speed each item has.", null, autoEquipCat, null);
		movementSpeed.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		movementSpeed.actionText = "Select";
		movementSpeed.autoEquip_EquipmentAttributeType = EquipmentAttributeType.MovementSpeed;
		movementSpeed.defaultTextString = compareText + "Movement Speed";

		// All Resistances
		MassiveGuiPanelItem allResistances = leftPanel.CreateItem(compareText + "All Resistances", "#ffffff", "Compare items by how much +All Resistances each item has.", null, autoEquipCat, null);
		allResistances.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		allResistances.actionText = "Select";
		allResistances.autoEquip_EquipmentAttributeType = EquipmentAttributeType.AllResistances;
		allResistances.defaultTextString = compareText + "All Resistances";

		// Acid Resistance
		MassiveGuiPanelItem acidResistance = leftPanel.CreateItem(compareText + "Acid Resistance", "#ffffff", "Compare items by how much +Acid Resistance each item has.", null, autoEquipCat, null);
		acidResistance.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		acidResistance.actionText = "Select";
		acidResistance.autoEquip_EquipmentAttributeType = EquipmentAttributeType.AcidResistance;
		acidResistance.defaultTextString = compareText + "Acid Resistance";

		// Fire Resistance
		MassiveGuiPanelItem fireResistance = leftPanel.CreateItem(compareText + "Fire Resistance", "#ffffff", "Compare items by how much +Fire Resistance each item has.", null, autoEquipCat, null);
		fireResistance.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		fireResistance.actionText = "Select";
		fireResistance.autoEquip_EquipmentAttributeType = EquipmentAttributeType.FireResistance;
		fireResistance.defaultTextString = compareText + "Fire Resistance";

		// Lightning Resistance
		MassiveGuiPanelItem lightningResistance = leftPanel.CreateItem(compareText + "Lightning Resistance", "#ffffff", "Compare items by how much +Lightning Resistance each item has.", null, autoEquipCat, null);
		lightningResistance.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		lightningResistance.actionText = "Select";
		lightningResistance.autoEquip_EquipmentAttributeType = EquipmentAttributeType.LightningResistance;
		lightningResistance.defaultTextString = compareText + "Lightning Resistance";

		// Physical Resistance
		MassiveGuiPanelItem physicalResistance = leftPanel.CreateItem(compareText + "Physical Resistance", "#ffffff", "Compare items by how much +Physical Resistance each item has.", null, autoEquipCat, null);
		physicalResistance.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		physicalResistance.actionText = "Select";
		physicalResistance.autoEquip_EquipmentAttributeType = EquipmentAttributeType.PhysicalResistance;
		physicalResistance.defaultTextString = compareText + "Physical Resistance";

		// Explosion Damage
		MassiveGuiPanelItem explosionDamage = leftPanel.CreateItem(compareText + "Explosion Damage", "#ffffff", "Compare items by how much +Explosion Damage each item has.", null, autoEquipCat, null);
		explosionDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		explosionDamage.actionText = "Select";
		explosionDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ExplosionDamage;
		explosionDamage.defaultTextString = compareText + "Explosion Damage";

		// Melee Damage
		MassiveGuiPanelItem meleeDamage = leftPanel.CreateItem(compareText + "Melee Damage", "#ffffff", "Compare items by how much +Melee Damage each item has.", null, autoEquipCat, null);
		meleeDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		meleeDamage.actionText = "Select";
		meleeDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.MeleeDamage;
		meleeDamage.defaultTextString = compareText + "Melee Damage";

		// Health Regen
		MassiveGuiPanelItem healthRegen = leftPanel.CreateItem(compareText + "Health Regen", "#ffffff", "Compare items by how much +Health Regen each item has.", null, autoEquipCat, null);
		healthRegen.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		healthRegen.actionText = "Select";
		healthRegen.autoEquip_EquipmentAttributeType = EquipmentAttributeType.HealthRegen;
		healthRegen.defaultTextString = compareText + "Health Regen";

		// Coin Find
		MassiveGuiPanelItem coinFind = leftPanel.CreateItem(compareText + "Coin Find", "#ffffff", "Compare items by how much +Coin Find each item has.", null, autoEquipCat, null);
		coinFind.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		coinFind.actionText = "Select";
		coinFind.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ExtraCoins;
		coinFind.defaultTextString = compareText + "Coin Find";

		// Health Find
		MassiveGuiPanelItem healthFind = leftPanel.CreateItem(compareText + "Health Find", "#ffffff", "Compare items by how much +Health Find each item has.", null, autoEquipCat, null);
		healthFind.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		healthFind.actionText = "Select";
		healthFind.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ExtraHealthDropChance;
		healthFind.defaultTextString = compareText + "Health Find";

		// Reduced Stun Duration
		MassiveGuiPanelItem reducedStunDuration = leftPanel.CreateItem(compareText + "Reduced Stun Duration", "#ffffff", "Compare items by how much +Reduced Stun Duration each item has.", null, autoEquipCat, null);
		reducedStunDuration.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		reducedStunDuration.actionText = "Select";
		reducedStunDuration.autoEquip_EquipmentAttributeType = EquipmentAttributeType.ReducedStunDuration;
		reducedStunDuration.defaultTextString = compareText + "Reduced Stun Duration";

		// Health on Kill
		MassiveGuiPanelItem healthOnKill = leftPanel.CreateItem(compareText + "Health on Kill", "#ffffff", "Compare items by how much +Health on Kill each item has.", null, autoEquipCat, null);
		healthOnKill.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		healthOnKill.actionText = "Select";
		healthOnKill.autoEquip_EquipmentAttributeType = EquipmentAttributeType.HealthOnKill;
		healthOnKill.defaultTextString = compareText + "Health on Kill";

		// Axe Damage
		MassiveGuiPanelItem axeDamage = leftPanel.CreateItem(compareText + "Axe Damage", "#ffffff", "Compare items by how much +Axe Damage each item has.", null, autoEquipCat, null);
		axeDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		axeDamage.actionText = "Select";
		axeDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.AxeDamage;
		axeDamage.defaultTextString = compareText + "Axe Damage";

		// Emerald Dagger Damage
		MassiveGuiPanelItem emeraldDaggerDamage = leftPanel.CreateItem(compareText + "Emerald Dagger Damage", "#ffffff", "Compare items by how much +Emerald Dagger Damage each item has.", null, autoEquipCat, null);
		emeraldDaggerDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		emeraldDaggerDamage.actionText = "Select";
		emeraldDaggerDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.EmeraldDaggerDamage;
		emeraldDaggerDamage.defaultTextString = compareText + "Emerald Dagger Damage";

		// Flamethrower Damage
		MassiveGuiPanelItem flamethrowerDamage = leftPanel.CreateItem(compareText + "Flamethrower Damage", "#ffffff", "Compare items by how much +Flamethrower Damage each item has.", null, autoEquipCat, null);
		flamethrowerDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		flamethrowerDamage.actionText = "Select";
		flamethrowerDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.FlamethrowerDamage;
		flamethrowerDamage.defaultTextString = compareText + "Flamethrower Damage";

		// Grenade Damage
		MassiveGuiPanelItem grenadeDamage = leftPanel.CreateItem(compareText + "Grenade Damage", "#ffffff", "Compare items by how much +Grenade Damage each item has.", null, autoEquipCat, null);
		grenadeDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		grenadeDamage.actionText = "Select";
		grenadeDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.GrenadeDamage;
		grenadeDamage.defaultTextString = compareText + "Grenade Damage";

		// Ice Wand Damage
		MassiveGuiPanelItem iceWandDamage = leftPanel.CreateItem(compareText + "Ice Wand Damage", "#ffffff", "Compare items by how much +Ice Wand Damage each item has.", null, autoEquipCat, null);
		iceWandDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		iceWandDamage.actionText = "Select";
		iceWandDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.IceWandDamage;
		iceWandDamage.defaultTextString = compareText + "Ice Wand Damage";

		// Katana Damage
		MassiveGuiPanelItem katanaDamage = leftPanel.CreateItem(compareText + "Katana Damage", "#ffffff", "Compare items by how much +Katana Damage each item has.", null, autoEquipCat, null);
		katanaDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		katanaDamage.actionText = "Select";
		katanaDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.KatanaDamage;
		katanaDamage.defaultTextString = compareText + "Katana Damage";

		// Rocket Launcher Damage
		MassiveGuiPanelItem rocketLauncherDamage = leftPanel.CreateItem(compareText + "Rocket Launcher Damage", "#ffffff", "Compare items by how much +Rocket Launcher Damage each item has.", null, autoEquipCat, null);
		rocketLauncherDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		rocketLauncherDamage.actionText = "Select";
		rocketLauncherDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.RocketLauncherDamage;
		rocketLauncherDamage.defaultTextString = compareText + "Rocket Launcher Damage";

		// Spiked Club Damage
		MassiveGuiPanelItem spikedClubDamage = leftPanel.CreateItem(compareText + "Spiked Club Damage", "#ffffff", "Compare items by how much +Spiked Club Damage each item has.", null, autoEquipCat, null);
		spikedClubDamage.action = MassiveGuiPanelItemAction.SelectAttributeForItemComparison;
		spikedClubDamage.actionText = "Select";
		spikedClubDamage.autoEquip_EquipmentAttributeType = EquipmentAttributeType.SpikedClubDamage;
		spikedClubDamage.defaultTextString = compareText + "Spiked Club Damage";

		// End of Auto-equip category

		// END OF OPTIONS

		// INVENTORY BEGIN
		inventoryCat = CreateCategory("Inventory", "Inventory");
		// The inventory icon texture is what UpdatePositions checks to shift the title text right.
		inventoryCat.iconTexture = titleTextureInventory;

		// Links the Game Options item, created at the top of Init, to the options category.
		gameOptionsItem.categoryToActivate = optionsCat;

		weaponsPanelItem = leftPanel.CreateItem("Weapons...", "#ffffff", "View your weapons.", null, inventoryCat, null);
		weaponsPanelItem.actionText = "View your weapons";
		shieldsPanelItem = leftPanel.CreateItem("Shields...", "#ffffff", "View your shields.", null, inventoryCat, null);
		shieldsPanelItem.actionText = "View your shields";
		outfitsPanelItem = leftPanel.CreateItem("Outfits...", "#ffffff", "View your outfits.", null, inventoryCat, null);
		outfitsPanelItem.actionText = "View your outfits";
		headgearPanelItem = leftPanel.CreateItem("Headgear...", "#ffffff", "View your headgear.", null, inventoryCat, null);
		headgearPanelItem.actionText = "View your headgear";
		MassiveGuiPanelItem potionsPanelItem = leftPanel.CreateItem("Potions...", "#ffffff", "View your potions.", null, inventoryCat, null);
		potionsPanelItem.actionText = "View your potions";
		// Traits and Statistics have neither an action nor a child category; selecting them only
		// shows their description.
		traitsPanelItem = leftPanel.CreateItem("Traits", "#ffffff", "These are your traits, calculated from your\npassives and equipped gear attributes:", null, inventoryCat, null);
		statsPanelItem = leftPanel.CreateItem("Statistics", "#ffffff", "Statistics for your current run:", null, inventoryCat, null);

		// Each inventory sub-category is linked both ways: parentCategory for going back and the
		// matching item's categoryToActivate for opening. Their contents are filled later by the
		// Update*Items methods.
		weaponsCat = CreateCategory("Weapons", "Weapons");
		weaponsCat.iconTexture = titleTextureWeapons;
		weaponsCat.parentCategory = inventoryCat;
		weaponsPanelItem.categoryToActivate = weaponsCat;

		shieldsCat = CreateCategory("Shields", "Shields");
		shieldsCat.iconTexture = titleTextureShields;
		shieldsCat.parentCategory = inventoryCat;
		shieldsPanelItem.categoryToActivate = shieldsCat;

		outfitCat = CreateCategory("Outfits", "Outfits");
		outfitCat.parentCategory = inventoryCat;
		outfitsPanelItem.categoryToActivate = outfitCat;

		headgearCat = CreateCategory("Headgear", "Headgear");
		headgearCat.parentCategory = inventoryCat;
		headgearPanelItem.categoryToActivate = headgearCat;

		potionsCat = CreateCategory("Potions", "Potions");
		potionsCat.parentCategory = inventoryCat;
		potionsPanelItem.categoryToActivate = potionsCat;
		// INVENTORY END
	}

	/// <summary>
	/// Adds one item to cat for an equipment or consumable object. The label comes from
	/// EquipmentAttributes, else MassiveGuiPanelItemVars, else the object's name; the description
	/// comes from EquipmentAttributes, else the consumable's right-panel text. Inside a merchant's
	/// item lists the action becomes Purchase or Sell and the price is appended to the description;
	/// otherwise the action is Equip. Flavour text and a rarity colour complete the entry.
	/// </summary>
	public virtual void CreatePanelItemForEquippableObject (GameObject go, MassiveGuiCategory cat, Hero goBelongsToHero)
	{
		Consumable consumable = (Consumable)go.GetComponent(typeof(Consumable));
		EquipmentAttributes ea = (EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes));
		MassiveGuiPanelItemVars itemVars = (MassiveGuiPanelItemVars)go.GetComponent(typeof(MassiveGuiPanelItemVars));
		string itemText = !ea
							? !itemVars
								? go.name
								: itemVars.itemName
							: ea.equipmentName;
		// "x_x" is the description used when the object has neither EquipmentAttributes nor
		// Consumable.
		string descriptionText = !ea
									? !consumable
										? "x_x"
										: consumable.GetDescriptionForRightPanel()
									: ea.detailedDescription;
		string actionText = "Equip";
		MassiveGuiPanelItemAction action = MassiveGuiPanelItemAction.Equip;

		// The root category's merchant decides whether pricing applies, but a price is added only
		// when cat is exactly the merchant's item list or the hero's item list.
		Merchant merchant = cat.GetRootCategory().merchant;

		int purchaseCost = 0;

		// If the root category belongs to a merchant, the PanelItem gets a purchase or sell action.
		if (merchant)
		{
			// A MerchantValue is added when missing, so the computed coin value stays on the
			// object for the Purchase and Sell cases in Update to read back.
			MerchantValue merchantValue = ((MerchantValue)go.GetComponent(typeof(MerchantValue)));

			if (!merchantValue)
			{
				merchantValue = (MerchantValue)go.AddComponent(typeof(MerchantValue));
			}

			// Is this a PanelItem for the merchant's items?
			if (cat == merchant.merchantItemsCat)
			{
				// Buy price is this merchant type's price plus the rarity surcharge; e.g. a base
				// of 400 on a rarity-5 item gives 400 + 1800 = 2200 coins in the text and the
				// action label.
				merchantValue.coins = Merchant.GetPurchasePriceOfObject(go, merchant.type);
				purchaseCost = merchantValue.coins + GetExtraCoinCostWhenBuyingSomething(ea);
				descriptionText += "<size=9>\n\u00A0\n</size>" +
									"<color=" + Coin.fontColor + ">" +
									"Purchase for " + NumberHelper.NumberFormat(purchaseCost) +
									" Coins" +
									"</color>";

				actionText = "Purchase for " + NumberHelper.NumberFormat(purchaseCost) + " Coins";
				action = MassiveGuiPanelItemAction.Purchase;
			}
			// Is this a PanelItem for the hero's items?
			else if (cat == merchant.heroItemsCat)
			{
				// Items the hero sells are valued at the Home price whatever the merchant's own
				// type, then scaled by MerchantSellReduction and truncated for display; e.g. 500
				// shows 200.
				merchantValue.coins = Merchant.GetPurchasePriceOfObject(go, MerchantType.Home);
				// Consumables read "Sell one" because a sale takes a single unit from the stack.
				string sellString = ((Consumable)go.GetComponent(typeof(Consumable))) ? "Sell one" : "Sell";
				descriptionText += "<size=9>\n\u00A0\n</size>" +
									"<color=" + Coin.fontColor + ">" +
									sellString + " for " + NumberHelper.NumberFormat((int)(merchantValue.coins * MassiveGui.MerchantSellReduction)) +
									" Coins" +
									"</color>";

				actionText = sellString + " for " + NumberHelper.NumberFormat((int)(merchantValue.coins * MassiveGui.MerchantSellReduction)) + " Coins";
				action = MassiveGuiPanelItemAction.Sell;
			}
		}

		if (go)
		{
			InventoryItem inventoryItem = (InventoryItem)go.GetComponent(typeof(InventoryItem));
			RarityNames rarity = (RarityNames)go.GetComponent(typeof(RarityNames));

			// The inventory item's flavour text takes priority over the rarity flavour text; an
			// empty string counts as none, and at most one of the two is appended.
			if (inventoryItem && (inventoryItem.flavourString != string.Empty))
			{
				descriptionText += "<size=15>\n\u00A0\n<color=" + flavourStringColor + ">" + inventoryItem.flavourString + "</color></size>";
			}
			else if (rarity && (rarity.flavourString != string.Empty))
			{
				descriptionText += "<size=15>\n\u00A0\n<color=" + flavourStringColor + ">" + rarity.flavourString + "</color></size>";
			}
		}

		// Objects without EquipmentAttributes are white; equipment uses the hex colour for its
		// rarity number.
		string colorString = !ea ? "#ffffff" : EquipmentAttributes.GetRarityHexColorFromInt(ea.rarity);
		MassiveGuiPanelItem panelItem = leftPanel.CreateItem(itemText, colorString, descriptionText, go, cat, goBelongsToHero);
		panelItem.actionText = actionText;
		panelItem.action = action;
		// Line spacing and equipment sizing are applied after the item is created.
		panelItem.descriptionLineSpacing = 1.25f;
		panelItem.ResizeForEquipment ();
	}

	/// <summary>
	/// Rarity surcharge added on top of a merchant's price when buying; it is used both in the
	/// displayed price and in the amount charged. Rarities 3 to 7 add 200, 800, 1800, 3200 and 5000
	/// coins; any other rarity, or a null ea, adds 0.
	/// </summary>
	public static int GetExtraCoinCostWhenBuyingSomething(EquipmentAttributes ea)
	{
		int extraCoinCost = 0;

		if (ea)
		{
			int rarity = ea.rarity;

			switch (rarity)
			{
				case 7:
					extraCoinCost = 5000;
					break;

				case 6:
					extraCoinCost = 3200;
					break;

				case 5:
					extraCoinCost = 1800;
					break;

				case 4:
					extraCoinCost = 800;
					break;

				case 3:
					extraCoinCost = 200;
					break;
			}
		}

		return extraCoinCost;
	}

	/// <summary>
	/// Rebuilds the weapons category from scratch: old entries are destroyed, then each inventory
	/// item with a Weapon2 component and without the FlagBanner tag gets a new entry, in inventory
	/// order. The category label is then reset to plain white text.
	/// </summary>
	public virtual void UpdateWeaponItems ()
	{
		weaponsCat.DestroyPanelItems ();

		foreach(InventoryItem inventoryItem in hero.inventory.items)
		{
			// Null slots in the inventory list are skipped.
			if(inventoryItem && (inventoryItem.gameObject.tag != "FlagBanner") && (Weapon2)inventoryItem.GetComponent(typeof(Weapon2)))
			{
				CreatePanelItemForEquippableObject(inventoryItem.gameObject, weaponsCat, hero);
			}
		}

		weaponsPanelItem.SetText("Weapons...", "#ffffff");
	}

	/// <summary>
	/// Same rebuild pattern for outfits, skipping null entries in the hero's outfit list.
	/// </summary>
	public virtual void UpdateOutfitItems()
	{
		outfitCat.DestroyPanelItems();

		foreach(Outfit outfit in hero.em.outfits)
		{
			if (outfit)
			{
				CreatePanelItemForEquippableObject(outfit.gameObject, outfitCat, hero);
			}
		}

		outfitsPanelItem.SetText("Outfits...", "#ffffff");
	}

	/// <summary>
	/// Same rebuild pattern for hats, skipping null entries.
	/// </summary>
	public virtual void UpdateHeadgearItems()
	{
		headgearCat.DestroyPanelItems();

		foreach (Hat hat in hero.em.hats)
		{
			if (hat)
			{
				CreatePanelItemForEquippableObject(hat.gameObject, headgearCat, hero);
			}
		}

		headgearPanelItem.SetText("Headgear...", "#ffffff");
	}

	/// <summary>
	/// Same rebuild pattern for shields, skipping null entries.
	/// </summary>
	public virtual void UpdateShieldItems()
	{
		shieldsCat.DestroyPanelItems();

		foreach(Shield shield in hero.em.shields)
		{
			if(shield)
			{
				CreatePanelItemForEquippableObject(shield.gameObject, shieldsCat, hero);
			}
		}

		shieldsPanelItem.SetText("Shields...", "#ffffff");
	}

	/// <summary>
	/// Potions are any inventory item carrying a Consumable; unlike the other rebuilds, this one
	/// leaves the Potions item's label unchanged.
	/// </summary>
	public virtual void UpdatePotionItems()
	{
		potionsCat.DestroyPanelItems();

		foreach(InventoryItem item in hero.inventory.items)
		{
			if(item && (Consumable)item.GetComponent(typeof(Consumable)))
			{
				CreatePanelItemForEquippableObject(item.gameObject, potionsCat, hero);
			}
		}
	}

	/// <summary>
	/// Instantiates the category prefab, hides it, names it and parents it at the container's local
	/// origin. Each category is added to categories, and the very first one becomes
	/// currentCategory, which is how Init's main menu is current before anything else exists.
	/// newName serves as both the object name and categoryName.
	/// </summary>
	public virtual MassiveGuiCategory CreateCategory(string newName, string breadcrumbName)
	{
		MassiveGuiCategory newCat = (MassiveGuiCategory)((GameObject)Instantiate(categoryPrefab)).GetComponent(typeof(MassiveGuiCategory));
		// Created inactive, so a new category stays hidden until something activates it.
		newCat.gameObject.SetActive(false);
		newCat.name = newName;
		// Gives the category a back reference to this menu component.
		newCat.massiveGui = (MassiveGui)GetComponent(typeof(MassiveGui));

		// We keep a list of all categories, just as a convenience thing.
		categories.Add(newCat);

		if (categories.Count == 1)
		{
			currentCategory = newCat;
		}

		newCat.transform.parent = categoriesContainer.transform;
		newCat.transform.localPosition = Vector3.zero;
		newCat.categoryName = newName;
		newCat.breadcrumbName = breadcrumbName;

		return newCat;
	}

	/// <summary>
	/// Rebuilds the bottom hint text: a confirm line when the selected item has actionText, then a
	/// navigate line. The confirm label is "Left/Right" for the three slider items without a touch
	/// layout, else the gamepad's confirm binding, else "&gt;" on touch, else the display name of
	/// the keyboard interact binding. Nothing is written when the hero has no UI.
	/// </summary>
	public virtual void UpdateActionsText()
	{
		if (hero.ui)
		{
			// Any input type other than Keyboard is treated as a gamepad.
			bool usingGamepad = hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard;
			actions.text = "";

			if (currentCategory.selectedItem && !string.IsNullOrEmpty(currentCategory.selectedItem.actionText))
			{
				string confirmString = null;

				if ((hero.mobileButtonArea == null) &&
					((currentCategory.selectedItem == musicPanelItem) ||
					(currentCategory.selectedItem == soundEffectsPanelItem) ||
					(currentCategory.selectedItem == decalLimitPanelItem)))
				{
					confirmString = "Left/Right";
				}
				else if (usingGamepad)
				{
					confirmString = hero.input.confirm.GetDisplayName(hero);
				}
				else if (hero.mobileButtonArea)
				{
					confirmString = ">";
				}
				else
				{
					confirmString = hero.input.interact.GetDisplayName(hero);
				}

				actions.text = "[" + confirmString + "] <color=" + Coin.fontColor + ">" + currentCategory.selectedItem.actionText + "</color>\n";
			}

			string goBackString = null;

			if (usingGamepad)
			{
				goBackString = hero.input.goBack.GetDisplayName(hero);
			}
			else if (hero.mobileButtonArea)
			{
				goBackString = "X";
			}
			else
			{
				goBackString = "Esc";
			}

			// The navigate line is always added, even when no item is selected or the item has no
			// actionText.
			actions.text += "[Up/Down/" + goBackString + "] <color=#00deff>Navigate</color>\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0";
		}
	}

	/// <summary>
	/// Runs each frame while the menu object is active. It advances the slide animation, lays out
	/// all the textures, and then reads input: Up/Down move the selection with wrap-around and key
	/// repeat, Left/Right adjust the slider items, and Confirm runs the selected item's action or
	/// opens its child category. At most one of these input branches runs per frame, none run while
	/// the developer console is open, and a selection change is applied at the end.
	/// </summary>
	public virtual void Update()
	{
		// This block handles the frame-by-frame animating for sliding the menu up or down.
		if (slidingUp)
		{
			// SmoothStep eases y from -1 to 0 by the timer's percentage; at 0.5, y is -0.5.
			float yPosition = Mathf.SmoothStep(-1, 0, sshSlide.GetPercentage());
			Vector3 position = transform.position;
			position.y = yPosition;
			transform.position = position;

			if (sshSlide.IsDone())
			{
				slidingUp = false;
			}
		}
		else if (slidingDown)
		{
			float yPosition = Mathf.SmoothStep(0, -1, sshSlide.GetPercentage());
			Vector3 position = transform.position;
			position.y = yPosition;
			transform.position = position;

			// When closing finishes, any alert is hidden and the menu deactivates itself, which
			// stops Update until SlideUp activates it again.
			if (sshSlide.IsDone())
			{
				slidingDown = false;

				if (alert.gameObject.activeSelf)
				{
					alert.gameObject.SetActive(false);
				}

				gameObject.SetActive(false);
			}
		}

		// Layout runs every frame, so changes to screen size or font scale apply without a
		// separate event.
		UpdatePositions();

		// This is where the keyboard input is all figured out.
		int newCategoryItemIndex = -10;
		// The -10 just above marks that no move was requested; the final block applies a change
		// only for values above -10. IndexOf gives -1 when nothing is selected.
		int currentCategoryItemIndex = currentCategory.items.IndexOf(currentCategory.selectedItem);
		bool userMovingUp = false;
		bool userMovingDown = false;
		// The held-key repeat interval is 0.08 s. A fresh press sets the stamp 0.18 s ahead (0.08
		// × 2.25), so holding the key first repeats 0.26 s after the press and then every 0.08 s.
		float tapThrottle = 0.08f;

		// Confirm accepts the gamepad confirm action, the Return key, or, for keyboard players
		// only, the interact action.
		bool playerMenuConfirmButtonPressed = (HeroInput.GetActionDown(MimAction.Confirm, hero) ||       // Gamepad setting
											  Input.GetKeyDown(KeyCode.Return) ||							// Keyboard enter key
											  ((hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard) && HeroInput.GetActionDown(MimAction.Interact, hero)));	// Keyboard-only WASD + Mouse set to Interact key (always E).

		// Up wins over Down within one frame, and a fresh press is tested before a held key, so a
		// press always moves at once.
		if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow) || HeroInput.GetActionDown(MimAction.MoveUp, hero))	// Simple non-repeating input, works for gamepad buttons on Xbox controllers
		{
			userMovingUp = true;
			lastTimeMovedUp = Time.realtimeSinceStartup + tapThrottle * 2.25f;
		}
		else if ((Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || HeroInput.GetAction(MimAction.MoveUp, hero)) && !(Time.realtimeSinceStartup < (lastTimeMovedUp + tapThrottle)))
		{
			userMovingUp = true;
			lastTimeMovedUp = Time.realtimeSinceStartup;
		}
		else if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow) || HeroInput.GetActionDown(MimAction.MoveDown, hero))
		{
			userMovingDown = true;
			lastTimeMovedDown = Time.realtimeSinceStartup + tapThrottle * 2.25f;
		}
		else if ((Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow) || HeroInput.GetAction(MimAction.MoveDown, hero)) && !(Time.realtimeSinceStartup < (lastTimeMovedDown + tapThrottle)))
		{
			userMovingDown = true;
			lastTimeMovedDown = Time.realtimeSinceStartup;
		}

		// Left and Right react only to fresh presses; holding them does not repeat.
		bool userMovingLeft = Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || HeroInput.GetActionDown(MimAction.MoveLeft, hero);
		bool userMovingRight = Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || HeroInput.GetActionDown(MimAction.MoveRight, hero);

		// While the developer console is open no navigation or action runs, though the layout
		// above and the right-panel refresh below still happen.
		if (!hero.ui.devConsole.IsOpen())
		{
			if (userMovingUp)
			{
				// Moving up from index 0 gives -1, which wraps to the last index; e.g. in a
				// five-item list 0 becomes 4.
				newCategoryItemIndex = currentCategoryItemIndex - 1;

				if (newCategoryItemIndex == -1)
				{
					newCategoryItemIndex = currentCategory.items.Count - 1;
				}
			}
			else if (userMovingDown)
			{
				// Moving down from the last index wraps to 0.
				newCategoryItemIndex = currentCategoryItemIndex + 1;

				if (newCategoryItemIndex == currentCategory.items.Count)
				{
					newCategoryItemIndex = 0;
				}
			}
			else if (userMovingLeft)
			{
				// Only the three slider items react to Left; any other selection ignores it.
				if (currentCategory.selectedItem == musicPanelItem)
				{
					hero.ui.vm.LowerMusicLevel();
				}
				else if (currentCategory.selectedItem == soundEffectsPanelItem)
				{
					hero.ui.vm.LowerSfxLevel();
				}
				else if (currentCategory.selectedItem == decalLimitPanelItem)
				{
					// The notch count stays within 0 to 10 through these checks, and a missing key
					// reads as 0. Each notch is worth 50 decals, so 4 notches set a limit of 200.
					// The sound plays only when the value actually changes.
					int currentDecalLimit = PlayerPrefs.GetInt("DecalLimitNotches");

					if (currentDecalLimit > 0)
					{
						currentDecalLimit--;
						PlayerPrefs.SetInt("DecalLimitNotches", currentDecalLimit);
						PlayerPrefs.Save();
						hero.levelCreator.decalLimit = currentDecalLimit * 50;
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					}
				}
			}
			else if (userMovingRight)
			{
				if (currentCategory.selectedItem == musicPanelItem)
				{
					hero.ui.vm.RaiseMusicLevel();
				}
				else if (currentCategory.selectedItem == soundEffectsPanelItem)
				{
					hero.ui.vm.RaiseSfxLevel();
				}
				else if (currentCategory.selectedItem == decalLimitPanelItem)
				{
					// Same stepping as Left, capped at 10 notches, which is a limit of 500 decals.
					int currentDecalLimit = PlayerPrefs.GetInt("DecalLimitNotches");

					if (currentDecalLimit < 10)
					{
						currentDecalLimit++;
						PlayerPrefs.SetInt("DecalLimitNotches", currentDecalLimit);
						PlayerPrefs.Save();
						hero.levelCreator.decalLimit = currentDecalLimit * 50;
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
					}
				}
			}
			else if (playerMenuConfirmButtonPressed && currentCategory.selectedItem && (currentCategory.selectedItem.action != MassiveGuiPanelItemAction.None))
			{
				// The None action is filtered out above, so items without an action fall through
				// to the slider and child-category branches below.
				switch (currentCategory.selectedItem.action)
				{
					case MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff:
						// Any stored value other than 1, including a missing key read as 0, counts
						// as off, so the first toggle turns auto-equip on.
						int isAutoEquipOn = PlayerPrefs.GetInt("AutoEquipBetterLoot");

						if (isAutoEquipOn == 1)
						{
							PlayerPrefs.SetInt("AutoEquipBetterLoot", -1);
						}
						else
						{
							PlayerPrefs.SetInt("AutoEquipBetterLoot", 1);
						}

						PlayerPrefs.Save();
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						break;

					case MassiveGuiPanelItemAction.SelectAttributeForItemComparison:
						// The chosen attribute is saved as the enum's int value.
						PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", (int)currentCategory.selectedItem.autoEquip_EquipmentAttributeType);
						PlayerPrefs.Save();
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						break;

					case MassiveGuiPanelItemAction.ChangeFontSize:
						hero.ui.fontSizeHelper.IncrementFontSize();
						break;

					case MassiveGuiPanelItemAction.ShowSteamLeaderboards:
						// The leaderboard page is opened by sending OpenURL to an object tagged
						// SteamOverlayHelper; without a Steam manager an error alert is shown
						// instead.
						if (hero.ui.steamManager)
						{
							GameObject.FindWithTag("SteamOverlayHelper").SendMessage("OpenURL", "http://steamcommunity.com/stats/APP_ID/leaderboards/LEADERBOARD_ID");
						}
						else
						{
							alert.ShowAlert("Error: Not logged into Steam", AlertColor.Red, hero);
						}

						break;

					case MassiveGuiPanelItemAction.ShowIosLeaderboards:
						// Game Center sign-in is detected only by the presence of an object with
						// the GameCenterAuthenticated tag.
						if (GameObject.FindGameObjectWithTag("GameCenterAuthenticated"))
						{
							hero.mobileButtonArea.gameObject.SendMessage("ShowLeaderboards");
						}
						else
						{
							alert.ShowAlert("Error: Not logged into Game Center", AlertColor.Red, hero);
						}

						break;

					case MassiveGuiPanelItemAction.ShowIosAchievements:
						if (GameObject.FindGameObjectWithTag("GameCenterAuthenticated"))
						{
							hero.mobileButtonArea.gameObject.SendMessage("ShowAchievements");
						}
						else
						{
							alert.ShowAlert("Error: Not logged into Game Center", AlertColor.Red, hero);
						}

						break;

					case MassiveGuiPanelItemAction.UseKeyboard:
						// Player numbers start at 1, so player 1 writes slot 0. The interaction
						// button art is refreshed and the input choice is saved to file.
						hero.ui.gameInfo.playerInputTypes[hero.player.number - 1] = LocalCoopSetupInputType.Keyboard;
						alert.ShowAlert("Now using keyboard and mouse.", AlertColor.Green, hero);
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.interactionText.UpdateButtonMaterial(hero);

						HeroInput.SaveInputToFile(hero);

						break;

					case MassiveGuiPanelItemAction.UseXboxGamepad:
						hero.ui.gameInfo.playerInputTypes[hero.player.number - 1] = LocalCoopSetupInputType.Xbox;
						alert.ShowAlert("Now using Xbox gamepad.", AlertColor.Green, hero);
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.interactionText.UpdateButtonMaterial(hero);

						HeroInput.SaveInputToFile(hero);

						break;

					case MassiveGuiPanelItemAction.UsePlayStationGamepad:
						hero.ui.gameInfo.playerInputTypes[hero.player.number - 1] = LocalCoopSetupInputType.PlayStation;
						alert.ShowAlert("Now using PlayStation gamepad.", AlertColor.Green, hero);
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.interactionText.UpdateButtonMaterial(hero);

						HeroInput.SaveInputToFile(hero);

						break;

					// The menu closes so the player column screen can take over.
					case MassiveGuiPanelItemAction.ShowPlayerColumns:
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.ui.playerColumnManager.ShowColumns(hero);
						SlideDown();
						break;

					case MassiveGuiPanelItemAction.CreateNewLocalCoopGame:
						// Must be set before CreateNewGame, which reads it to choose the scene.
						loadLocalCoopScene = true;
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);

						// The save for the current hero count is deleted only when more than one
						// hero is in the game and the cheat lines are not showing.
						if ((hero.ui.gameInfo.heroes.Count > 1) && !hero.ui.devConsole.cheatLines.gameObject.activeSelf)
						{
							GameSaver.DeleteSavedGameFile(hero.ui.gameInfo.heroes.Count);
						}

						CreateNewGame();
						break;

					// Flips the punishment, rebuilds the label with a green check mark when
					// enabled and the punisher's deactivated colour otherwise, and refreshes the
					// punisher's items. The index is read before the refresh so the same list
					// position can be selected again afterwards.
					case MassiveGuiPanelItemAction.TogglePunishment:
						currentCategory.selectedItem.punishment.isEnabled = !currentCategory.selectedItem.punishment.isEnabled;
						int index = currentCategory.items.IndexOf(currentCategory.selectedItem);
						string itemString = (!currentCategory.selectedItem.punishment.isEnabled ? "" : "<color=#05cb00>✓</color> ") + currentCategory.selectedItem.punishment.description;
						string itemColor = !currentCategory.selectedItem.punishment.isEnabled ? hero.ui.punisher.deactivatedColor : "#ffffff";

						currentCategory.selectedItem.SetText(itemString, itemColor);
						hero.ui.punisher.UpdatePunishmentItems();
						currentCategory.SetSelectedItem(currentCategory.items[index]);
						alert.ShowAlert("Punishment " + (!currentCategory.selectedItem.punishment.isEnabled ? "DEACTIVATED" : "ACTIVATED") + ".", AlertColor.Green, hero);
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						hero.ui.punisher.UpdateBreadcrumb();

						// The punishments category is made current again after its items are
						// refreshed, and the final toggle is passed on to finalPunishments.
						hero.ui.punisher.punishmentsCat.SetAsCurrentCategory();

						hero.ui.punisher.finalPunishments.TogglePunishment(currentCategory.selectedItem.punishment);

						break;

					case MassiveGuiPanelItemAction.EditControls:
						hero.ui.editControls.ShowControls(hero);
						SlideDown();
						break;

					case MassiveGuiPanelItemAction.ShowHighScores:
						// The high-score screen receives the hero's kittensSacrificed value, and
						// the menu closes behind it.
						hero.ui.highScoresGUI.ShowHighScores(hero.kittensSacrificed);
						SlideDown();
						break;

					case MassiveGuiPanelItemAction.ShowTutorial:
						// Time scale is restored to 1 so the tutorial runs while the menu slides
						// away, and the selection goes back to the first item for the next
						// opening.
						Time.timeScale = 1;
						hero.ui.tutorial.BeginTutorial();
						currentCategory.SetSelectedItem(currentCategory.items[0]);
						SlideDown();
						break;

					case MassiveGuiPanelItemAction.ToggleFullScreen:
						Screen.fullScreen = !Screen.fullScreen;
						break;

					case MassiveGuiPanelItemAction.SetResolution:
						// The chosen mode is applied while keeping the current fullscreen state.
						Screen.SetResolution(currentCategory.selectedItem.resolution.width, currentCategory.selectedItem.resolution.height, Screen.fullScreen, currentCategory.selectedItem.resolution.refreshRate);
						break;

					case MassiveGuiPanelItemAction.SellAllJunk:
						break;

					// Refuses to sell the last weapon, shield or outfit. Otherwise the Home price
					// times MerchantSellReduction, rounded, is split evenly among all heroes with
					// each share rounded again; e.g. 500 → 200 earned, and with three heroes each
					// gets RoundToInt(66.67) = 67.
					case MassiveGuiPanelItemAction.Sell:
						GameObject goBeingSold = currentCategory.selectedItem.correspondingGameObject;
						Weapon2 weapon = (Weapon2)goBeingSold.GetComponent(typeof(Weapon2));
						Shield shield = (Shield)goBeingSold.GetComponent(typeof(Shield));
						Outfit outfit = (Outfit)goBeingSold.GetComponent(typeof(Outfit));
						Hat hat = (Hat)goBeingSold.GetComponent(typeof(Hat));
						// For weapons and consumables this InventoryItem is removed from the
						// inventory and the weapon wheel when the entry is destroyed below.
						InventoryItem inventoryItem = (InventoryItem)goBeingSold.GetComponent(typeof(InventoryItem)); // Used for Consumables only

						if (weapon && (hero.inventory.GetWeaponCount() == 1))
						{
							alert.ShowAlert("Can't sell your only weapon.", AlertColor.Red, hero);
						}
						else if (shield && (hero.em.shields.Count == 1))
						{
							alert.ShowAlert("Can't sell your only shield.", AlertColor.Red, hero);
						}
						else if (outfit && (hero.em.outfits.Count == 1))
						{
							alert.ShowAlert("Can't sell your only outfit.", AlertColor.Red, hero);
						}
						else
						{
							int moneyEarned = Mathf.RoundToInt(Merchant.GetPurchasePriceOfObject(goBeingSold, MerchantType.Home) * MassiveGui.MerchantSellReduction);

							foreach(Hero hero2 in hero.ui.gameInfo.heroes)
							{
								hero2.GiveCoins(Mathf.RoundToInt(moneyEarned / (hero.ui.gameInfo.heroes.Count * 1.0f)));
							}

							hero.stats.itemsSold++;
							HeroCollectablesText.UpdateCoinText(hero);
							hero.ui.vm.PlaySoundEffect(hero.coinSound);

							bool shouldDestroySelectedItem = true;

							Consumable consumable = (Consumable)goBeingSold.GetComponent(typeof(Consumable));

							// Consumables sell one unit at a time: while units remain, the entry
							// stays and its description and the right panel are rewritten with the
							// sell price; the last unit removes the consumable from the inventory
							// and falls through to destruction.
							if (consumable)
							{
								consumable.quantity--;

								if (consumable.quantity > 0)
								{
									shouldDestroySelectedItem = false;
									currentCategory.selectedItem.detailText = consumable.GetDescriptionForRightPanel() + "\n\n<color=" + Coin.fontColor + ">Sell one for " + NumberHelper.NumberFormat((int)(((MerchantValue)goBeingSold.GetComponent(typeof(MerchantValue))).coins * MassiveGui.MerchantSellReduction)) + " Coins</color>";	// HOTFIX
									rightPanel.text.text = currentCategory.selectedItem.detailText;	// Little bit of a hack to get current consumable item info to refresh.
								}
								else
								{
									hero.inventory.items.Remove(consumable);
								}
							}
							else if (outfit)
							{
								// If the sold outfit was worn, the first remaining outfit is
								// equipped; the count check above refused to sell when only one
								// outfit was left.
								hero.em.outfits.Remove(outfit);

								if (hero.outfit == outfit)
								{
									((Garment)hero.em.outfits[0]).Equip(hero);
								}
							}
							else if (shield)
							{
								// Same as outfits: the first remaining shield is equipped when the
								// worn one is sold.
								hero.em.shields.Remove(shield);

								if (hero.shield == shield)
								{
									hero.em.shields[0].Equip(hero);
								}
							}
							else if (weapon)
							{
								hero.inventory.items.Remove(weapon);
							}
							else if (hat)
							{
								// Hats have no last-item check; after removal the first remaining
								// hat, if any, is equipped whether or not the sold hat was the one
								// worn.
								hero.em.hats.Remove(hat);

								if (hero.em.hats.Count > 0)
								{
									((Garment)hero.em.hats[0]).Equip(hero);
								}
							}

							// Destroys the menu entry, removes the InventoryItem if there is one,
							// re-equips the first inventory item when the sold one was equipped,
							// takes it off the weapon wheel, and finally destroys the object.
							if (shouldDestroySelectedItem)
							{
								currentCategory.DestroySelectedItem();

								if (inventoryItem)
								{
									hero.inventory.items.Remove(inventoryItem);

									if (hero.inventory.equippedItem == inventoryItem)
									{
										hero.inventory.Equip(hero.inventory.items[0].gameObject, true);
									}

									hero.ui.weaponWheel.RemoveInventoryItemFromWheel(inventoryItem);
								}

								GameObject.Destroy(goBeingSold);
							}

							alert.ShowAlert("Transaction complete.", AlertColor.Green, hero);
						}

						break;

					case MassiveGuiPanelItemAction.SlideDown:
						SlideDown();
						currentCategory.SetSelectedItem(currentCategory.items[0]);
						break;

					case MassiveGuiPanelItemAction.Equip:
						// Outfit, shield and hat are tried in that order; any other object goes
						// through the inventory's Equip.
						Outfit newOutfit = (Outfit)currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(Outfit));
						Shield newShield = (Shield)currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(Shield));
						Hat newHat = (Hat)currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(Hat));

						if (newOutfit)
						{
							((Garment)newOutfit).Equip(hero);
							alert.ShowAlert("Outfit equipped.", AlertColor.Green, hero);
						}
						else if (newShield)
						{
							newShield.Equip(hero);
							alert.ShowAlert("Shield equipped.", AlertColor.Green, hero);
						}
						else if (newHat)
						{
							((Garment)newHat).Equip(hero);
							alert.ShowAlert("Headgear equipped.", AlertColor.Green, hero);
						}
						else
						{
							hero.inventory.Equip(currentCategory.selectedItem.correspondingGameObject, true);
							alert.ShowAlert("Item equipped.", AlertColor.Green, hero);
						}

						// The rarity equip sound plays only when the RarityNames component and its
						// sound are both present.
						RarityNames rarityNames = (RarityNames)currentCategory.selectedItem.correspondingGameObject.GetComponent(typeof(RarityNames));

						if (rarityNames && rarityNames.equipSound)
						{
							hero.ui.vm.PlaySoundEffect(rarityNames.equipSound);
						}

						break;

					case MassiveGuiPanelItemAction.Purchase:
						GameObject go = currentCategory.selectedItem.correspondingGameObject;

						// Active punishments block buying anti-stun or healing potions before any
						// coins are checked.
						if (hero.ui.punisher.finalPunishments.NoAntiStunPotions() && ((AntiStunPotion)go.GetComponent(typeof(AntiStunPotion))))
						{
							alert.ShowAlert("No Anti-stun Potions allowed.", AlertColor.Red, hero);
						}
						else if (hero.ui.punisher.finalPunishments.NoHealingPotions() && ((HealthPotion)go.GetComponent(typeof(HealthPotion))))
						{
							alert.ShowAlert("No healing potions allowed.", AlertColor.Red, hero);
						}
						else
						{
							MerchantValue merchantStuff = (MerchantValue)go.GetComponent(typeof(MerchantValue));
							// Uses the same formula as the displayed price, MerchantValue coins
							// plus the rarity surcharge, so the charge matches the shown amount.
							int purchaseCost = merchantStuff.coins + GetExtraCoinCostWhenBuyingSomething((EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes)));

							if (hero.coins >= purchaseCost)
							{
								hero.SpendCoins(purchaseCost);
								hero.stats.itemsPurchased++;
								HeroCollectablesText.UpdateCoinText(hero);
								hero.ui.vm.PlaySoundEffect(hero.coinSound);
								Weapon2 weapon2 = (Weapon2)go.GetComponent(typeof(Weapon2));
								Shield shield2 = (Shield)go.GetComponent(typeof(Shield));
								Garment garment = (Garment)go.GetComponent(typeof(Garment));
								Consumable purchasedConsumable = (Consumable)go.GetComponent(typeof(Consumable));

								// Weapons are added to the inventory and equipped; shields and
								// garments are equipped directly; consumables are copied.
								if (weapon2)
								{
									hero.inventory.AddItemToInventory(weapon2);
									hero.inventory.Equip(weapon2.gameObject, true);
								}
								else if (shield2)
								{
									shield2.Equip(hero);
								}
								else if (garment)
								{
									garment.Equip(hero);
								}
								else if (purchasedConsumable)	// If this is a type of potion, we create a new potion, but keep the original and its quantity.
								{
									// A copy goes to the hero, so the merchant's stock object and
									// its quantity are left in place.
									Consumable newConsumable = (Consumable)((GameObject)Instantiate(purchasedConsumable.gameObject)).GetComponent(typeof(Consumable));
									hero.inventory.AddItemToInventory(newConsumable);
								}

								if (!purchasedConsumable)	// We don't destroy consumables since the player might have multiple of them.
								{
									currentCategory.DestroySelectedItem();
								}

								// The bought object leaves the merchant's sale list, and the
								// hero's item list is rebuilt so it includes the new purchase.
								if (currentCategory.merchant)
								{
									currentCategory.merchant.itemsForSale.Remove(go);
									currentCategory.merchant.CreateHeroItemsCatAndPanelItems();
								}

								alert.ShowAlert("Purchase complete.", AlertColor.Green, hero);
							}
							else
							{
								alert.ShowAlert("Insufficient funds.", AlertColor.Red, hero);
							}
						}

						break;

					case MassiveGuiPanelItemAction.CreateNewGame:
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						// Any leftover root object named NewGameInfo is destroyed before the new
						// game starts.
						GameObject newGameInfo = GameObject.Find("/NewGameInfo");

						if (newGameInfo)
						{
							GameObject.Destroy(newGameInfo);
						}

						// The one-hero save file is deleted only in single-player games and only
						// when the cheat lines are not showing.
						if ((hero.ui.gameInfo.heroes.Count == 1) && !hero.ui.devConsole.cheatLines.gameObject.activeSelf)
						{
							GameSaver.DeleteSavedGameFile(1);
						}

						CreateNewGame();
						break;

					case MassiveGuiPanelItemAction.ExitGame:
						hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
						((Behaviour)hero.ui.cameraContainer).enabled = false;
						// Time scale goes back to 1 so the overlay and the Invoke timer advance;
						// the quit fires 0.1 s after the overlay's duration, and this component
						// disables itself so it handles no more input.
						Time.timeScale = 1;
						hero.ui.bigBlackScreenOverlay.ShowOverlay();
						Invoke("ExecuteQuit", BigBlackScreenOverlay.duration + 0.1f);
						((Behaviour)((MassiveGui)GetComponent(typeof(MassiveGui)))).enabled = false;
						break;

					case MassiveGuiPanelItemAction.ReturnToParentMenu:
						// Returns to the parent category; this relies on the current category
						// having a parentCategory.
						currentCategory.parentCategory.SetAsCurrentCategory();
						break;

					case MassiveGuiPanelItemAction.RaiseMusicLevel:
						hero.ui.vm.RaiseMusicLevel();
						break;

					case MassiveGuiPanelItemAction.LowerMusicLevel:
						hero.ui.vm.LowerMusicLevel();
						break;

					case MassiveGuiPanelItemAction.RaiseSfxLevel:
						hero.ui.vm.RaiseSfxLevel();
						break;

					case MassiveGuiPanelItemAction.LowerSfxLevel:
						hero.ui.vm.LowerSfxLevel();
						break;
				}
			}
			else if (playerMenuConfirmButtonPressed && currentCategory.selectedItem && (currentCategory.selectedItem == musicPanelItem))
			{
				// Confirm on the music item steps the level up; at 10 the level is first set to 0
				// and then LowerMusicLevel is called.
				if (hero.ui.vm.musicLevel == 10)
				{
					hero.ui.vm.musicLevel = 0;
					hero.ui.vm.LowerMusicLevel();
				}
				else
				{
					hero.ui.vm.RaiseMusicLevel();
				}
			}
			else if (playerMenuConfirmButtonPressed && currentCategory.selectedItem && (currentCategory.selectedItem == soundEffectsPanelItem))
			{
				// Same cycling for the sound effect level.
				if (hero.ui.vm.sfxLevel == 10)
				{
					hero.ui.vm.sfxLevel = 0;
					hero.ui.vm.LowerSfxLevel();
				}
				else
				{
					hero.ui.vm.RaiseSfxLevel();
				}
			}
			else if (playerMenuConfirmButtonPressed && currentCategory.selectedItem && currentCategory.selectedItem.categoryToActivate)
			{
				// Opening a child category returns at once, so this frame skips the selection
				// change and the right-panel refresh below.
				hero.ui.vm.PlaySoundEffect(leftPanel.itemSelectSound);
				currentCategory.selectedItem.categoryToActivate.SetAsCurrentCategory();
				// currentCategory is read after SetAsCurrentCategory, so this is true only when
				// the category just opened is the news category.
				if (currentCategory == newsCat && newsCat.selectedItem)
				{
					newsCat.SetSelectedItem(newsCat.selectedItem);	// the tip shown first counts as read
				}
				return;
			}
		}

		// A move is applied only when one was requested, it lands on a different index, and an
		// item is selected; in a one-item list the wrap lands on the same index, so no sound
		// plays.
		if ((newCategoryItemIndex > -10) &&
			(newCategoryItemIndex != currentCategoryItemIndex) &&
			currentCategory.selectedItem)
		{
			currentCategory.SetSelectedItem(currentCategory.items[newCategoryItemIndex]);
			hero.ui.vm.PlaySoundEffect(leftPanel.itemUpDownSound);
		}

		// The right panel is refreshed each frame after any selection change, so it shows the
		// newly selected item.
		rightPanel.UpdateDetails(hero);
	}

	/// <summary>
	/// Invoked after the exit overlay has had time to show.
	/// </summary>
	public virtual void ExecuteQuit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Starts a new game only when the level creator is idle; setting CreatingLevel right away
	/// makes repeated confirms do nothing. It restores time scale and audio, destroys the object
	/// tagged LevelModifier, shows the black overlay, and after the overlay's duration either loads
	/// the co-op setup scene or calls LoadNewLevel on the creator.
	/// </summary>
	public virtual void CreateNewGame()
	{
		LevelCreator creator = hero.levelCreator;

		if (creator.state == LevelCreatorState.Idle)
		{
			((Behaviour)hero.ui.cameraContainer).enabled = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
			UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("LevelModifier"));
			creator.state = LevelCreatorState.CreatingLevel;
			MyUI ui = hero.ui;

			ui.bigBlackScreenOverlay.ShowOverlay();

			if (loadLocalCoopScene)
			{
				Invoke("LoadLocalCoopSetupScene", BigBlackScreenOverlay.duration);
			}
			else
			{
				creator.Invoke("LoadNewLevel", BigBlackScreenOverlay.duration);
			}

			// Preferences are written to disk before the scene changes.
			PlayerPrefs.Save();

			// This component stops handling input only while the hero is alive.
			if (hero.isAlive)
			{
				((Behaviour)((MassiveGui)GetComponent(typeof(MassiveGui)))).enabled = false;
			}
		}
	}

	/// <summary>
	/// Invoked by CreateNewGame when loadLocalCoopScene is set.
	/// </summary>
	public virtual void LoadLocalCoopSetupScene()
	{
		Application.LoadLevel("LocalCoopSetup");
	}

	/// <summary>
	/// pixelInset is a struct property, so each helper copies the Rect, changes one field and
	/// assigns it back; assigning to a field of the property directly does not compile in C#.
	/// </summary>
	private static void SetPixelInsetX(GUITexture texture, float x)
	{
		Rect inset = texture.pixelInset;
		inset.x = x;
		texture.pixelInset = inset;
	}

	private static void SetPixelInsetY(GUITexture texture, float y)
	{
		Rect inset = texture.pixelInset;
		inset.y = y;
		texture.pixelInset = inset;
	}

	private static void SetPixelInsetWidth(GUITexture texture, float width)
	{
		Rect inset = texture.pixelInset;
		inset.width = width;
		texture.pixelInset = inset;
	}

	private static void SetPixelInsetHeight(GUITexture texture, float height)
	{
		Rect inset = texture.pixelInset;
		inset.height = height;
		texture.pixelInset = inset;
	}

	/// <summary>
	/// Same copy-change-assign pattern for the Vector2 pixelOffset of a GUIText.
	/// </summary>
	private static void SetPixelOffsetX(GUIText text, float x)
	{
		Vector2 offset = text.pixelOffset;
		offset.x = x;
		text.pixelOffset = offset;
	}

	private static void SetPixelOffsetY(GUIText text, float y)
	{
		Vector2 offset = text.pixelOffset;
		offset.y = y;
		text.pixelOffset = offset;
	}

	/// <summary>
	/// Lays out the whole frame in screen pixels with the origin at the bottom left. The background
	/// is sized to the screen minus 75 px, capped at 1024×768 times the font scale, and centred;
	/// every border, shadow, panel and text is then placed from values already set, so the order of
	/// the statements matters. Bottom and left borders use negative widths or heights, so their x
	/// or y is set at the far edge and the rect extends back from it.
	/// </summary>
	public virtual void UpdatePositions()
	{
		int xMargin = 25;
		// E.g. at 1280×720 with font scale 1: width is min(1205, 1024) = 1024, height is min(645,
		// 768) = 645, x = 640 − 512 = 128, y = 360 − 322.5 = 37.5.
		float areaX = Mathf.Min(Screen.width - (xMargin * 3), 1024 * FontSizeHelper.fontScale);

		SetPixelInsetWidth(background, areaX);

		float areaY = Mathf.Min(Screen.height - (xMargin * 3), 768 * FontSizeHelper.fontScale);
		SetPixelInsetHeight(background, areaY);

		float centerX = Screen.width * 0.5f - background.pixelInset.width * 0.5f;
		SetPixelInsetX(background, centerX);
		float centerY = Screen.height * 0.5f - background.pixelInset.height * 0.5f;
		SetPixelInsetY(background, centerY);

		// Top border - extends beyond the borders of the left border
		float topBorderY = background.pixelInset.y + background.pixelInset.height;
		// The top border sits on the background's top edge and is one left-border width wider on
		// each side, so it covers both top corners.
		SetPixelInsetY(borderTop, topBorderY);
		float topBorderX = background.pixelInset.x - borderLeft.pixelInset.width;
		SetPixelInsetX(borderTop, topBorderX);
		float topBorderWidth = background.pixelInset.width + borderLeft.pixelInset.width * 2;
		SetPixelInsetWidth(borderTop, topBorderWidth);

		// Right border
		float rightBorderX = background.pixelInset.x + background.pixelInset.width;
		SetPixelInsetX(borderRight, rightBorderX);
		float rightBorderY = background.pixelInset.y;
		SetPixelInsetY(borderRight, rightBorderY);
		float rightBorderHeight = background.pixelInset.height;
		SetPixelInsetHeight(borderRight, rightBorderHeight);

		// Bottom border
		float bottomBorderY = background.pixelInset.y;
		SetPixelInsetY(borderBottom, bottomBorderY);
		float bottomBorderX = background.pixelInset.x + background.pixelInset.width;
		SetPixelInsetX(borderBottom, bottomBorderX);
		// Negative width: the border starts at the background's right edge and runs left across
		// it.
		float bottomBorderWidth = background.pixelInset.width * -1;
		SetPixelInsetWidth(borderBottom, bottomBorderWidth);

		// Left border
		float leftBorderX = background.pixelInset.x - borderLeft.pixelInset.width;
		SetPixelInsetX(borderLeft, leftBorderX);
		float leftBorderY = background.pixelInset.y + background.pixelInset.height;
		SetPixelInsetY(borderLeft, leftBorderY);
		// Negative height: the border starts at the background's top edge and runs down.
		float leftBorderHeight = background.pixelInset.height * -1;
		SetPixelInsetHeight(borderLeft, leftBorderHeight);

		// Inner shadow - Top
		float innerShadowTopY = background.pixelInset.y + background.pixelInset.height - innerShadowTop.pixelInset.height;
		SetPixelInsetY(innerShadowTop, innerShadowTopY);
		float innerShadowTopX = background.pixelInset.x;
		SetPixelInsetX(innerShadowTop, innerShadowTopX);
		float innerShadowTopWidth = background.pixelInset.width;
		SetPixelInsetWidth(innerShadowTop, innerShadowTopWidth);

		// Inner shadow - Right
		float innerShadowRightX = background.pixelInset.x + background.pixelInset.width;
		SetPixelInsetX(innerShadowRight, innerShadowRightX);
		// The side inner shadows start one bottom-border height above the background's bottom and
		// are shortened by the same amount.
		float innerShadowRightY = background.pixelInset.y + borderBottom.pixelInset.height;
		SetPixelInsetY(innerShadowRight, innerShadowRightY);
		float innerShadowRightHeight = background.pixelInset.height - borderBottom.pixelInset.height;
		SetPixelInsetHeight(innerShadowRight, innerShadowRightHeight);

		// Inner shadow - Bottom
		float innerShadowBottomX = background.pixelInset.x;
		SetPixelInsetX(innerShadowBottom, innerShadowBottomX);
		float innerShadowBottomY = background.pixelInset.y + borderBottom.pixelInset.height;
		SetPixelInsetY(innerShadowBottom, innerShadowBottomY);
		float innerShadowBottomWidth = background.pixelInset.width;
		SetPixelInsetWidth(innerShadowBottom, innerShadowBottomWidth);

		// Inner shadow - Left
		float innerShadowLeftX = background.pixelInset.x;
		SetPixelInsetX(innerShadowLeft, innerShadowLeftX);
		float innerShadowLeftY = background.pixelInset.y + borderBottom.pixelInset.height;
		SetPixelInsetY(innerShadowLeft, innerShadowLeftY);
		float innerShadowLeftHeight = background.pixelInset.height - borderBottom.pixelInset.height;
		SetPixelInsetHeight(innerShadowLeft, innerShadowLeftHeight);

		// Outer shadow - Top
		float outerShadowTopY = borderTop.pixelInset.y + borderTop.pixelInset.height;
		SetPixelInsetY(outerShadowTop, outerShadowTopY);
		float outerShadowTopX = borderTop.pixelInset.x;
		SetPixelInsetX(outerShadowTop, outerShadowTopX);
		float outerShadowTopWidth = borderTop.pixelInset.width;
		SetPixelInsetWidth(outerShadowTop, outerShadowTopWidth);

		// Outer shadow - Right
		float outerShadowRightX = borderRight.pixelInset.x + borderRight.pixelInset.width;
		SetPixelInsetX(outerShadowRight, outerShadowRightX);
		float outerShadowRightY = borderRight.pixelInset.y;
		SetPixelInsetY(outerShadowRight, outerShadowRightY);
		float outerShadowRightHeight = borderRight.pixelInset.height + borderTop.pixelInset.height;
		SetPixelInsetHeight(outerShadowRight, outerShadowRightHeight);

		// Outer shadow - Bottom
		float outerShadowBottomY = borderBottom.pixelInset.y - outerShadowBottom.pixelInset.height;
		SetPixelInsetY(outerShadowBottom, outerShadowBottomY);
		// Abs recovers the bottom border's real width; the shadow starts one left-border width
		// left of the background and is one left-border width wider on each side.
		float outerShadowBottomX = borderBottom.pixelInset.x - Mathf.Abs(borderBottom.pixelInset.width) - borderLeft.pixelInset.width;
		SetPixelInsetX(outerShadowBottom, outerShadowBottomX);
		float outerShadowBottomWidth = Mathf.Abs(borderBottom.pixelInset.width) + borderLeft.pixelInset.width * 2;
		SetPixelInsetWidth(outerShadowBottom, outerShadowBottomWidth);

		// Outer shadow - Left
		float outerShadowLeftHeight = Mathf.Abs(borderLeft.pixelInset.height) + borderBottom.pixelInset.height * 1;
		// The left outer shadow is as tall as the left border plus one bottom-border height, and
		// is placed just outside the left border.
		SetPixelInsetHeight(outerShadowLeft, outerShadowLeftHeight);
		float outerShadowLeftX = borderLeft.pixelInset.x - outerShadowLeft.pixelInset.width;
		SetPixelInsetX(outerShadowLeft, outerShadowLeftX);
		float outerShadowLeftY = background.pixelInset.y;
		SetPixelInsetY(outerShadowLeft, outerShadowLeftY);

		// Corner outer shadow - Top right
		float cornerShadowTopRightX = borderTop.pixelInset.x + borderTop.pixelInset.width;
		SetPixelInsetX(cornerShadowTopRight, cornerShadowTopRightX);
		float cornerShadowTopRightY = borderTop.pixelInset.y + borderTop.pixelInset.height;
		SetPixelInsetY(cornerShadowTopRight, cornerShadowTopRightY);

		// Corner outer shadow - Bottom right
		float cornerShadowBottomRightX = cornerShadowTopRight.pixelInset.x;
		SetPixelInsetX(cornerShadowBottomRight, cornerShadowBottomRightX);
		float cornerShadowBottomRightY = borderBottom.pixelInset.y - cornerShadowBottomRight.pixelInset.height;
		SetPixelInsetY(cornerShadowBottomRight, cornerShadowBottomRightY);

		// Corner outer shadow - Bottom left
		float cornerShadowBottomLeftX = borderLeft.pixelInset.x - cornerShadowBottomLeft.pixelInset.width;
		SetPixelInsetX(cornerShadowBottomLeft, cornerShadowBottomLeftX);
		float cornerShadowBottomLeftY = cornerShadowBottomRight.pixelInset.y;
		SetPixelInsetY(cornerShadowBottomLeft, cornerShadowBottomLeftY);

		// Corner outer shadow - Top left
		float cornerShadowTopLeftX = cornerShadowBottomLeft.pixelInset.x;
		SetPixelInsetX(cornerShadowTopLeft, cornerShadowTopLeftX);
		float cornerShadowTopLeftY = outerShadowTop.pixelInset.y;
		SetPixelInsetY(cornerShadowTopLeft, cornerShadowTopLeftY);

		// Title Text - Breadcrumb
		int shiftAmount = 15;
		// The breadcrumb is placed 15 px below the top border's y, at the left panel background's
		// x as set on the previous frame.
		float breadcrumbTrailY = borderTop.pixelInset.y - shiftAmount;
		SetPixelOffsetY(breadcrumbTrail.text, breadcrumbTrailY);
		float breadcrumbTrailX = leftPanel.background.pixelInset.x;
		SetPixelOffsetX(breadcrumbTrail.text, breadcrumbTrailX);

		// Title Text
		int titleExtraYOffset = 30;
		// The title goes below the breadcrumb: the breadcrumb's y minus its rendered height minus
		// 13 px (15 − 2).
		float titleTextY = breadcrumbTrail.text.pixelOffset.y - breadcrumbTrail.text.GetScreenRect().height - shiftAmount + 2;
		SetPixelOffsetY(titleText, titleTextY);
		float titleTextX = background.pixelInset.x + 57;
		SetPixelOffsetX(titleText, titleTextX);

		// Left panel - Background
		float leftPanelBackgroundWidth = (background.pixelInset.width * 0.33f) - xMargin;
		SetPixelInsetWidth(leftPanel.background, leftPanelBackgroundWidth);
		float leftPanelBackgroundX = background.pixelInset.x + xMargin;
		SetPixelInsetX(leftPanel.background, leftPanelBackgroundX);
		float leftPanelBackgroundHeight = background.pixelInset.height - titleExtraYOffset - titleText.GetScreenRect().height - titleExtraYOffset - xMargin;
		SetPixelInsetHeight(leftPanel.background, leftPanelBackgroundHeight);
		float leftPanelBackgroundY = background.pixelInset.y + xMargin;
		SetPixelInsetY(leftPanel.background, leftPanelBackgroundY);

		// Left panel - Top border
		float leftPanelBorderTopY = leftPanel.background.pixelInset.y + leftPanel.background.pixelInset.height;
		SetPixelInsetY(leftPanel.borderTop, leftPanelBorderTopY);
		float leftPanelBorderTopWidth = leftPanel.background.pixelInset.width + leftPanel.borderRight.pixelInset.width * 2;
		SetPixelInsetWidth(leftPanel.borderTop, leftPanelBorderTopWidth);
		float leftPanelBorderTopX = leftPanel.background.pixelInset.x - leftPanel.borderRight.pixelInset.width;
		SetPixelInsetX(leftPanel.borderTop, leftPanelBorderTopX);

		// Left panel - Right border
		float leftPanelBorderRightX = leftPanel.background.pixelInset.x + leftPanel.background.pixelInset.width;
		SetPixelInsetX(leftPanel.borderRight, leftPanelBorderRightX);
		float leftPanelBorderRightY = leftPanel.background.pixelInset.y;
		SetPixelInsetY(leftPanel.borderRight, leftPanelBorderRightY);
		float leftPanelBorderRightHeight = leftPanel.background.pixelInset.height;
		SetPixelInsetHeight(leftPanel.borderRight, leftPanelBorderRightHeight);

		// Left panel - Bottom border
		float leftPanelBorderBottomX = leftPanel.background.pixelInset.x + leftPanel.background.pixelInset.width;
		SetPixelInsetX(leftPanel.borderBottom, leftPanelBorderBottomX);
		float leftPanelBorderBottomWidth = leftPanel.background.pixelInset.width * -1;
		SetPixelInsetWidth(leftPanel.borderBottom, leftPanelBorderBottomWidth);
		float leftPanelBorderBottomY = leftPanel.background.pixelInset.y;
		SetPixelInsetY(leftPanel.borderBottom, leftPanelBorderBottomY);

		// Left panel - Left border
		float leftPanelBorderLeftX = leftPanel.background.pixelInset.x - leftPanel.borderLeft.pixelInset.width;
		SetPixelInsetX(leftPanel.borderLeft, leftPanelBorderLeftX);
		float leftPanelBorderLeftY = leftPanel.background.pixelInset.y + leftPanel.background.pixelInset.height;
		SetPixelInsetY(leftPanel.borderLeft, leftPanelBorderLeftY);
		float leftPanelBorderLeftHeight = leftPanel.background.pixelInset.height * -1;
		SetPixelInsetHeight(leftPanel.borderLeft, leftPanelBorderLeftHeight);

		// Left panel - Inner shadow - Top
		float leftPanelShadowTopY = leftPanel.borderTop.pixelInset.y + leftPanel.borderTop.pixelInset.height;
		SetPixelInsetY(leftPanel.shadowTop, leftPanelShadowTopY);
		float leftPanelShadowTopWidth = leftPanel.borderTop.pixelInset.width;
		SetPixelInsetWidth(leftPanel.shadowTop, leftPanelShadowTopWidth);
		float leftPanelShadowTopX = leftPanel.borderTop.pixelInset.x;
		SetPixelInsetX(leftPanel.shadowTop, leftPanelShadowTopX);

		// Left panel - Inner shadow - Right
		float leftPanelShadowRightY = leftPanel.borderRight.pixelInset.y;
		SetPixelInsetY(leftPanel.shadowRight, leftPanelShadowRightY);
		float leftPanelShadowRightHeight = leftPanel.borderRight.pixelInset.height;
		SetPixelInsetHeight(leftPanel.shadowRight, leftPanelShadowRightHeight);
		float leftPanelShadowRightX = leftPanel.borderRight.pixelInset.x + leftPanel.borderRight.pixelInset.width;
		SetPixelInsetX(leftPanel.shadowRight, leftPanelShadowRightX);

		// Left panel - Inner shadow - Bottom
		float leftPanelShadowBottomX = leftPanel.borderBottom.pixelInset.x - Mathf.Abs(leftPanel.borderBottom.pixelInset.width);
		SetPixelInsetX(leftPanel.shadowBottom, leftPanelShadowBottomX);
		float leftPanelShadowBottomWidth = Mathf.Abs(leftPanel.borderBottom.pixelInset.width);
		SetPixelInsetWidth(leftPanel.shadowBottom, leftPanelShadowBottomWidth);
		float leftPanelShadowBottomY = leftPanel.background.pixelInset.y - leftPanel.shadowBottom.pixelInset.height;
		SetPixelInsetY(leftPanel.shadowBottom, leftPanelShadowBottomY);

		// Left panel - Inner shadow - Left
		float leftPanelShadowLeftX = leftPanel.borderLeft.pixelInset.x - leftPanel.shadowLeft.pixelInset.width;
		SetPixelInsetX(leftPanel.shadowLeft, leftPanelShadowLeftX);
		float leftPanelShadowLeftHeight = Mathf.Abs(leftPanel.borderLeft.pixelInset.height);
		SetPixelInsetHeight(leftPanel.shadowLeft, leftPanelShadowLeftHeight);
		float leftPanelShadowLeftY = leftPanel.borderLeft.pixelInset.y - Mathf.Abs(leftPanel.borderLeft.pixelInset.height);
		SetPixelInsetY(leftPanel.shadowLeft, leftPanelShadowLeftY);

		// Right panel - Background
		int rightPanelPadding = xMargin;
		// The right panel fills the remaining width and ends 25 px left of the outer right border;
		// e.g. 1024 − 312.92 − 75 = 636.08 wide at x = 1152 − 25 − 636.08 = 490.92, leaving a 25
		// px gap after the left panel's right edge at 465.92.
		float rightPanelBackgroundWidth = background.pixelInset.width - leftPanel.background.pixelInset.width - (xMargin * 3);
		SetPixelInsetWidth(rightPanel.background, rightPanelBackgroundWidth);
		float rightPanelBackgroundX = borderRight.pixelInset.x - rightPanelPadding - rightPanel.background.pixelInset.width;
		SetPixelInsetX(rightPanel.background, rightPanelBackgroundX);
		float rightPanelBackgroundY = leftPanel.background.pixelInset.y;
		SetPixelInsetY(rightPanel.background, rightPanelBackgroundY);
		float rightPanelBackgroundHeight = leftPanel.background.pixelInset.height;
		SetPixelInsetHeight(rightPanel.background, rightPanelBackgroundHeight);

		// Right panel - Top border
		float rightPanelBorderTopWidth = rightPanel.background.pixelInset.width + rightPanel.borderRight.pixelInset.width;
		SetPixelInsetWidth(rightPanel.borderTop, rightPanelBorderTopWidth);
		float rightPanelBorderTopX = rightPanel.background.pixelInset.x;
		SetPixelInsetX(rightPanel.borderTop, rightPanelBorderTopX);
		float rightPanelBorderTopY = leftPanel.borderTop.pixelInset.y;
		SetPixelInsetY(rightPanel.borderTop, rightPanelBorderTopY);

		// Right panel - Right border
		float rightPanelBorderRightX = rightPanel.background.pixelInset.x + rightPanel.background.pixelInset.width;
		SetPixelInsetX(rightPanel.borderRight, rightPanelBorderRightX);
		float rightPanelBorderRightHeight = leftPanel.borderRight.pixelInset.height;
		SetPixelInsetHeight(rightPanel.borderRight, rightPanelBorderRightHeight);
		float rightPanelBorderRightY = leftPanel.borderRight.pixelInset.y;
		SetPixelInsetY(rightPanel.borderRight, rightPanelBorderRightY);

		// Right panel - Bottom border
		float rightPanelBorderBottomY = leftPanel.borderBottom.pixelInset.y;
		SetPixelInsetY(rightPanel.borderBottom, rightPanelBorderBottomY);
		float rightPanelBorderBottomX = rightPanel.borderRight.pixelInset.x;
		SetPixelInsetX(rightPanel.borderBottom, rightPanelBorderBottomX);
		// The bottom border's width is the negative top-border width plus one left-border width,
		// starting from the right border's x.
		float rightPanelBorderBottomWidth = (rightPanel.borderTop.pixelInset.width * -1) + rightPanel.borderLeft.pixelInset.width;
		SetPixelInsetWidth(rightPanel.borderBottom, rightPanelBorderBottomWidth);

		// Right panel - Left border
		float rightPanelBorderLeftX = rightPanel.background.pixelInset.x;
		SetPixelInsetX(rightPanel.borderLeft, rightPanelBorderLeftX);
		float rightPanelBorderLeftHeight = rightPanel.borderRight.pixelInset.height * -1;
		SetPixelInsetHeight(rightPanel.borderLeft, rightPanelBorderLeftHeight);
		float rightPanelBorderLeftY = leftPanel.borderLeft.pixelInset.y;
		SetPixelInsetY(rightPanel.borderLeft, rightPanelBorderLeftY);

		// Right panel - Inner shadow - Top
		float rightPanelShadowTopY = leftPanel.shadowTop.pixelInset.y;
		SetPixelInsetY(rightPanel.shadowTop, rightPanelShadowTopY);
		float rightPanelShadowTopWidth = rightPanel.borderTop.pixelInset.width;
		SetPixelInsetWidth(rightPanel.shadowTop, rightPanelShadowTopWidth);
		float rightPanelShadowTopX = rightPanel.borderTop.pixelInset.x;
		SetPixelInsetX(rightPanel.shadowTop, rightPanelShadowTopX);

		// Right panel - Inner shadow - Right
		float rightPanelShadowRightX = rightPanel.borderRight.pixelInset.x + rightPanel.borderRight.pixelInset.width;
		SetPixelInsetX(rightPanel.shadowRight, rightPanelShadowRightX);
		float rightPanelShadowRightHeight = rightPanel.borderRight.pixelInset.height;
		SetPixelInsetHeight(rightPanel.shadowRight, rightPanelShadowRightHeight);
		float rightPanelShadowRightY = leftPanel.borderRight.pixelInset.y;
		SetPixelInsetY(rightPanel.shadowRight, rightPanelShadowRightY);

		// Right panel - Inner shadow - Bottom
		float rightPanelShadowBottomX = rightPanel.shadowTop.pixelInset.x;
		SetPixelInsetX(rightPanel.shadowBottom, rightPanelShadowBottomX);
		float rightPanelShadowBottomWidth = rightPanel.shadowTop.pixelInset.width;
		SetPixelInsetWidth(rightPanel.shadowBottom, rightPanelShadowBottomWidth);
		float rightPanelShadowBottomY = leftPanel.shadowBottom.pixelInset.y;
		SetPixelInsetY(rightPanel.shadowBottom, rightPanelShadowBottomY);

		// Right panel - Inner shadow - Left
		float rightPanelShadowLeftX = rightPanel.borderLeft.pixelInset.x - rightPanel.shadowLeft.pixelInset.width;
		SetPixelInsetX(rightPanel.shadowLeft, rightPanelShadowLeftX);
		float rightPanelShadowLeftY = leftPanel.shadowLeft.pixelInset.y;
		SetPixelInsetY(rightPanel.shadowLeft, rightPanelShadowLeftY);
		float rightPanelShadowLeftHeight = leftPanel.shadowLeft.pixelInset.height;
		SetPixelInsetHeight(rightPanel.shadowLeft, rightPanelShadowLeftHeight);

		// The right panel's contents are refreshed once its frame is placed; Update refreshes it
		// again at the end of the frame.
		rightPanel.UpdateDetails(hero);

		// Title Text - Left Panel Blinking Icon
		float titleIconX = leftPanel.background.pixelInset.x;
		SetPixelInsetX(titleIcon, titleIconX);
		float titleIconY = titleText.pixelOffset.y - 34;
		SetPixelInsetY(titleIcon, titleIconY);

		// The title position depends on the current category's icon: inventory and weapons move
		// the text 16 px right, shields move the icon 9 px left, and any other icon aligns the
		// text with the breadcrumb. Each category's own x offsets are added after that.
		Texture iconTexture = currentCategory.iconTexture;

		if (iconTexture == titleTextureInventory)
		{
			float newTextX = titleText.pixelOffset.x + 16;
			SetPixelOffsetX(titleText, newTextX);
		}
		else if (iconTexture == titleTextureShields)
		{
			float newIconX = titleIcon.pixelInset.x - 9;
			SetPixelInsetX(titleIcon, newIconX);
		}
		else if (iconTexture == titleTextureWeapons)
		{
			float newTextX = titleText.pixelOffset.x + 16;
			SetPixelOffsetX(titleText, newTextX);
		}
		else
		{
			float titleTextTextX = breadcrumbTrail.text.pixelOffset.x;
			SetPixelOffsetX(titleText, titleTextTextX);
		}

		float titleTextCurrentCatX = titleText.pixelOffset.x + currentCategory.titleTextXOffset;
		SetPixelOffsetX(titleText, titleTextCurrentCatX);
		float titleIconCurrentCatX = titleIcon.pixelInset.x + currentCategory.titleIconXOffset;
		SetPixelInsetX(titleIcon, titleIconCurrentCatX);

		// Title Text - Shadow
		float titleTextShadowY = titleText.pixelOffset.y - 2;
		// The shadow sits 2 px right of and 2 px below the title.
		SetPixelOffsetY(titleTextShadow, titleTextShadowY);
		float titleTextShadowX = titleText.pixelOffset.x + 2;
		SetPixelOffsetX(titleTextShadow, titleTextShadowX);

		// Item rows and the selector are placed after the left panel's frame has been set.
		leftPanel.UpdateItemPositions();
		leftPanel.selector.UpdatePosition();

		// Actions text at the bottom right of the screen
		float actionsX = rightPanel.borderRight.pixelInset.x + 15;
		// The actions text goes 15 px right of the right panel's right border and 19 px above the
		// left panel's top; the shift that follows adds 2 px right and 2 px down, so it ends at
		// +17 on both axes, and the shadow text takes the same final offset.
		SetPixelOffsetX(actions, actionsX);
		float actionsY = leftPanel.borderRight.pixelInset.y + leftPanel.borderRight.pixelInset.height + shiftAmount + 4;
		SetPixelOffsetY(actions, actionsY);

		float actionsTextShadowX = actions.pixelOffset.x + 2;
		SetPixelOffsetX(actions, actionsTextShadowX);
		float actionsTextShadowShadowX = actionsTextShadowX;
		SetPixelOffsetX(actionsShadow, actionsTextShadowShadowX);
		float actionsTextShadowY = actions.pixelOffset.y - 2;
		SetPixelOffsetY(actions, actionsTextShadowY);
		float actionsTextShadowShadowY = actionsTextShadowY;
		SetPixelOffsetY(actionsShadow, actionsTextShadowShadowY);

		// Turn the menu background panel on.
		if (!background.gameObject.activeSelf)
		{
			// The background is switched on only after it has been laid out, and it stays on from
			// then on.
			background.gameObject.SetActive(true);
		}
	}
}
