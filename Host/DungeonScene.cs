// Scene 1, "Dungeon-Day14": what the dungeon's scene file would hold. The game info, the UI hub and its parts,
// the level creator with its first room (the home town) and prefabs, the hero with its body, the camera, and
// the prefabs the game instantiates. Only construction and wiring: the game's own code does the rest.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class DungeonScene
	{
		public static void Build()
		{
			// Scenes.Dungeon supplies the name printed before anything is built.
			Console.WriteLine("Scene 1 loaded: " + Scenes.Dungeon);
			// One Prefabs collects every prefab the builders below make; its Holder is filled with
			// the scene roots but left out of the activation list at the end.
			var prefabs = new Prefabs();

			GameObject gameInfoGo = Kit.Root("GameInfo");
			GameInfo gameInfo = gameInfoGo.AddComponent<GameInfo>();

			// BuildUI must run first: BuildCornerGUIs reads ui.aboveTheGuiCamera and writes into
			// ui, and BuildHero copies ui.interactionText and ui.bloodOverlay onto the hero.
			MyUI ui = BuildUI(gameInfo, prefabs);
			GameObject cornerGUIs = BuildCornerGUIs(ui);
			LevelCreator lc = BuildLevelCreator(prefabs);
			// Wakes before the level creator and the hero (the co-op heroes it copies wake at once).
			GameObject initialiserGo = Kit.Root("GameModeInitialiser");
			GameModeInitialiser initialiser = initialiserGo.AddComponent<GameModeInitialiser>();
			// The hero needs the level creator, and the camera and several prefab builders after
			// it need the hero, so these calls keep this order.
			Hero hero = BuildHero(ui, lc);
			TouchAreas.Build(ui.transform, hero);
			CameraContainer cameraContainer = BuildCamera(ui, hero);
			// Each builder below adds prefabs or scene parts through the shared prefabs, ui and
			// lc; CoopPrefabs also stores the player column prefab on the initialiser.
			PrefabMasterPrefabs.Build(ui.prefabMaster, ui.poolManager, lc, ui, prefabs);
			HomeTownPrefabs.Build(ui.prefabMaster, lc, prefabs);
			ScorekeeperPrefabs.Build(lc);
			CoopPrefabs.Build(ui, initialiser, prefabs);
			StoryPrefabs.Build(ui, lc, prefabs, hero);
			MenuPrefabs.Build(ui, hero, prefabs);
			RoomPrefabs.Build(ui.prefabMaster, lc, prefabs);
			WeaponPrefabs.Build(ui, hero, prefabs);

			// These hero links are set only now because the hero did not exist yet when BuildUI
			// made these parts.
			initialiser.hero = hero;
			ui.hero = hero;
			ui.tutorial.ui = ui;
			ui.playerColumnManager.hero = hero;
			ui.heroBloodRadiusOverlay.hero = hero;
			ui.bigBlackScreenOverlay.hero = hero;
			ui.highScoresGUI.hero = hero;
			ui.editControls.hero = hero;
			ui.youHaveDied.hero = hero;
			ui.youHaveDied.ui = ui;
			ui.cameraContainer = cameraContainer;
			ui.cornerGUIs = cornerGUIs;

			// Art.Fill then Serialized.Fill run on each root and on the prefab holder only after
			// all wiring above is done.
			foreach (GameObject root in new[] { gameInfoGo, initialiserGo, ui.gameObject, cornerGUIs, lc.gameObject, hero.gameObject, cameraContainer.gameObject, prefabs.Holder })
			{
				Art.Fill(root);
				Serialized.Fill(root);
			}

			// The engine awakes the scene's objects once the scene is built, as Unity does after loading it.
			foreach (GameObject root in new[] { gameInfoGo, ui.gameObject, initialiserGo, lc.gameObject, hero.gameObject, cameraContainer.gameObject, cornerGUIs })
				root.SetActive(true);
		}

		// The UI hub, "/UI", and its parts.
		static MyUI BuildUI(GameInfo gameInfo, Prefabs prefabs)
		{
			// The UI root carries MyUI plus the waypoint and home-town managers, with both
			// home-town flags on; the other parts are children under t, each kept in a MyUI field.
			GameObject go = Kit.Root("UI");
			MyUI ui = go.AddComponent<MyUI>();
			Transform t = go.transform;
			ui.gameInfo = gameInfo;
			ui.waypointManager = go.AddComponent<WaypointManager>();
			ui.homeTownManager = go.AddComponent<HomeTownManager>();
			ui.homeTownManager.showLadyT = true;
			ui.homeTownManager.showMrBigguns = true;

			ui.prefabMaster = Kit.Child<PrefabMaster>(t, "PrefabMaster");
			ui.poolManager = Kit.Child<PoolManager>(t, "PoolManager");
			ui.soundHelper = Kit.Child<SoundHelper>(t, "SoundHelper");
			ui.vm = Kit.Child<VolumeManager>(t, "VolumeManager");
			// The volume manager gets a back-reference to the hub it sits under.
			ui.vm.ui = ui;
			ui.fontManager = Kit.Child<FontManager>(t, "FontManager");
			ui.fontSizeHelper = Kit.Child<FontSizeHelper>(t, "FontSizeHelper");
			ui.achievementHelper = Kit.Go("AchievementHelper", t);
			ui.aboveTheGuiCamera = Kit.Child<Camera>(t, "AboveTheGuiCamera");
			// Unity draws cameras in ascending depth, so at depth 2 this camera draws after any
			// camera with a lower depth.
			ui.aboveTheGuiCamera.depth = 2;

			// The combat log, menu and weapon wheel come from their own builders, each returning
			// the component it creates.
			ui.combatLog = BuildCombatLog(t, prefabs);
			ui.massiveGui = MassiveGuiParts.Build(t, prefabs);
			ui.weaponWheel = BuildWeaponWheel(t);
			ui.devConsole = Kit.Child<DevConsole>(t, "DevConsole");
			ui.devConsole.console = Kit.Go("Console", ui.devConsole.transform);
			ui.devConsole.cheatLines = Kit.Text(ui.devConsole.transform, "CheatLines", 0.01f, 0.02f);
			ui.tutorial = Kit.Child<Tutorial>(t, "Tutorial");
			ui.tutorial.instructionText = Kit.Text(ui.tutorial.transform, "InstructionText", 0.5f, 0.2f);
			ui.editControls = BuildEditControls(t);
			ui.highScoresGUI = BuildHighScores(t);
			// YouHaveDied and the cutscene black bars are set inactive as whole objects, while the
			// cutscene keeps its object active with only its component disabled.
			ui.youHaveDied = Kit.Child<YouHaveDied>(t, "YouHaveDied");
			ui.youHaveDied.gameObject.SetActive(false);
			ui.cutscene = Kit.Child<Cutscene>(t, "Cutscene");
			ui.cutscene.dialogue = Kit.Text(ui.cutscene.transform, "Dialogue", 0.5f, 0.1f);
			ui.cutscene.enabled = false;
			ui.cutsceneBlackBars = Kit.Go("CutsceneBlackBars", t);
			ui.cutsceneBlackBars.SetActive(false);

			// The overlay starts fully black, both its canvas image and its sprite, with state
			// ShowingOverlay; its sprite gets 100, far above the 9 to 13 the hero's parts pass to
			// Kit.Sprite.
			ui.bigBlackScreenOverlay = Kit.Child<BigBlackScreenOverlay>(t, "BigBlackScreenOverlay");
			ui.bigBlackScreenOverlay.canvasOverlay = Kit.Child<UnityEngine.UI.Image>(ui.bigBlackScreenOverlay.transform, "CanvasOverlay");
			ui.bigBlackScreenOverlay.canvasOverlay.color = Color.black;
			ui.bigBlackScreenOverlay.spriteRenderer = Kit.Sprite(ui.bigBlackScreenOverlay.gameObject, 100);
			ui.bigBlackScreenOverlay.spriteRenderer.color = Color.black;
			ui.bigBlackScreenOverlay.state = BigBlackScreenOverlayState.ShowingOverlay;
			// Room text at y 0.6 and its subtitle just below at 0.52, both at x 0.5; the object
			// starts inactive.
			ui.bigRoomText = Kit.Child<BigRoomText>(t, "BigRoomText");
			ui.bigRoomText.roomText = Kit.Text(ui.bigRoomText.transform, "RoomText", 0.5f, 0.6f);
			ui.bigRoomText.subtitle = Kit.Text(ui.bigRoomText.transform, "Subtitle", 0.5f, 0.52f);
			ui.bigRoomText.roomTextColor = Color.white;
			ui.bigRoomText.roomTextShadowColor = Color.black;
			ui.bigRoomText.roomTextBackgroundColor = new Color(0, 0, 0, 0.5f);
			ui.bigRoomText.subtitleShadowColor = Color.black;
			ui.bigRoomText.gameObject.SetActive(false);
			ui.intermissionText = Kit.Child<IntermissionText>(t, "IntermissionText");
			ui.intermissionText.text = Kit.Text(ui.intermissionText.transform, "Text", 0.5f, 0.5f);
			ui.loadingBar = Kit.Child<LoadingBar>(t, "LoadingBar");
			ui.loadingBar.canvasBar = Kit.Child<RectTransform>(ui.loadingBar.transform, "CanvasBar");
			ui.bloodOverlay = Kit.Child<BloodOverlay>(t, "BloodOverlay");
			// The blood overlay is dark red (0.6, 0, 0) with alpha 0, so it shows nothing until
			// its alpha is raised; the damage indicator below is the same with full red and aStart
			// 0.5.
			ui.bloodOverlay.gameObject.AddComponent<GUITexture>().color = new Color(0.6f, 0, 0, 0);
			ui.bloodOverlay.gameObject.SetActive(false);
			ui.damageIndicator = Kit.Child<DamageIndicator>(t, "DamageIndicator");
			ui.damageIndicator.redTexture = ui.damageIndicator.gameObject.AddComponent<GUITexture>();
			ui.damageIndicator.redTexture.color = new Color(1, 0, 0, 0);
			ui.damageIndicator.aStart = 0.5f;
			ui.damageIndicator.gameObject.SetActive(false);
			ui.heroBloodRadiusOverlay = Kit.Child<HeroBloodRadiusOverlay>(t, "HeroBloodRadiusOverlay");
			// The stun overlay is off through its component being disabled, unlike the overlays
			// above whose objects are set inactive.
			ui.stunOverlay = Kit.Texture(t, "StunOverlay", 0, 0);
			ui.stunOverlay.enabled = false;

			// BuildHero hands this same object to the hero as hero.interactionText; each player
			// HUD builds its own separate one.
			ui.interactionText = Kit.Child<InteractionText>(t, "InteractionText", 0.5f, 0.3f);
			ui.interactionText.gameObject.AddComponent<GUIText>();
			ui.interactionText.gameObject.SetActive(false);
			ui.canvasInteractionText = Kit.Go("CanvasInteractionText", t);
			ui.canvasInteractionText.AddComponent<UnityEngine.UI.Text>();
			ui.roomName = Kit.Go("RoomName", t, null, 0.99f, 0.98f);
			ui.roomName.AddComponent<GUIText>();
			ui.roomName.AddComponent<RoomNumber>().background = Kit.Texture(ui.roomName.transform, "Background", 0, 0);
			ui.heroEquipmentText = Kit.Go("HeroEquipmentText", t);
			ui.heroEquipmentText.AddComponent<GUIText>();
			// Title, stars and description stack 0.03 apart, at y 0.2, 0.17 and 0.14.
			HeroEquipmentText equipmentText = ui.heroEquipmentText.AddComponent<HeroEquipmentText>();
			equipmentText.title = Kit.Text(ui.heroEquipmentText.transform, "Title", 0.02f, 0.2f);
			equipmentText.stars = Kit.Text(ui.heroEquipmentText.transform, "Stars", 0.02f, 0.17f);
			equipmentText.description = Kit.Text(ui.heroEquipmentText.transform, "Description", 0.02f, 0.14f);
			ui.heroEquipmentTextFadeOut = ui.heroEquipmentText.AddComponent<HeroEquipmentTextFadeOut>();
			// The chained assignments give the fade-out and HeroEquipmentText the same background
			// and icon objects, and guiTexts holds the three texts above, so both components work
			// on one set of objects; the fade-out starts disabled.
			ui.heroEquipmentTextFadeOut.bg = equipmentText.background = Kit.Texture(ui.heroEquipmentText.transform, "Background", 0, 0);
			ui.heroEquipmentTextFadeOut.icon = equipmentText.icon = Kit.Texture(ui.heroEquipmentText.transform, "Icon", 0, 0);
			ui.heroEquipmentTextFadeOut.guiTexts = new List<GUIText> { equipmentText.title, equipmentText.stars, equipmentText.description };
			ui.heroEquipmentTextFadeOut.enabled = false;
			ui.treasureChestPopUp = Kit.Child<TreasureChestPopUp>(t, "TreasureChestPopUp");
			ui.treasureChestPopUp.gameObject.AddComponent<GUIText>();
			ui.treasureChestPopUp.gameObject.SetActive(false);
			ui.debugRightTrigger = Kit.Text(t, "DebugRightTrigger", 0.9f, 0.1f);
			ui.debugRightTrigger.gameObject.SetActive(false);
			ui.creatureHealthBars = Kit.Go("CreatureHealthBars", t).transform;

			// The column container starts inactive and the columns list empty; no player column is
			// built here.
			ui.playerColumnManager = Kit.Child<PlayerColumnManager>(t, "PlayerColumnManager");
			ui.playerColumnManager.container = Kit.Go("Container", ui.playerColumnManager.transform);
			ui.playerColumnManager.container.SetActive(false);
			ui.playerColumnManager.columns = new List<PlayerColumn>();
			ui.playerHudManager = Kit.Child<PlayerHudManager>(t, "PlayerHudManager");
			// One HUD per possible player: a co-op hero's equipment shows on its HUD as soon as the hero wakes.
			ui.playerHudManager.huds = new List<PlayerHud>();
			// n runs 1 to 4, so huds[0] is Player1HUD; each comes back inactive from
			// BuildPlayerHud.
			for (int n = 1; n <= 4; n++) ui.playerHudManager.huds.Add(BuildPlayerHud(ui.playerHudManager.transform, n));
			ui.levelUpSoulExplosion = Kit.Child<LevelUpSoulExplosion>(t, "LevelUpSoulExplosion");
			ui.levelUpSoulExplosion.gameObject.SetActive(false);
			ui.coinIconGlow = Kit.Child<ActionLOL>(t, "CoinIconGlow");
			ui.keyIconGlow = Kit.Child<ActionLOL>(t, "KeyIconGlow");
			ui.soulIconGlow = Kit.Child<ActionLOL>(t, "SoulIconGlow");
			return ui;
		}

		// A co-op player's HUD (the scene holds one for each of the four players); GameModeInitialiser shows those in play.
		static PlayerHud BuildPlayerHud(Transform parent, int number)
		{
			// Named from the number, so 2 gives Player2HUD.
			PlayerHud hud = Kit.Child<PlayerHud>(parent, "Player" + number + "HUD");
			Transform t = hud.transform;
			hud.background = Kit.Texture(t, "Background", 0, 0);
			// The background is 240 by 90 pixels.
			hud.background.pixelInset = new Rect(0, 0, 240, 90);
			hud.nameText = Kit.Text(t, "NameText", 0, 0);
			hud.nameTextShadow = Kit.Text(t, "NameTextShadow", 0, 0);
			// Each HUD has its own inactive interaction text, separate from the one on the UI hub.
			hud.interactionText = Kit.Child<InteractionText>(t, "InteractionText");
			hud.interactionText.gameObject.AddComponent<GUIText>();
			hud.interactionText.gameObject.SetActive(false);
			// The pop-up and the shaking component each point back to this hud; shaking starts
			// disabled.
			hud.itemPopUp = Kit.Child<PlayerHudItemPopUp>(t, "ItemPopUp");
			hud.itemPopUp.playerHud = hud;
			hud.itemPopUp.gameObject.AddComponent<GUIText>();
			hud.isShaking = hud.gameObject.AddComponent<PlayerHudIsShaking>();
			hud.isShaking.hud = hud;
			hud.isShaking.enabled = false;
			hud.soul = Kit.Go("Soul", t);
			// Eight backgrounds, each passed 0.8 as the fourth Kit.Rgb argument, named for the
			// same eight colours the indicators and player columns use.
			hud.backgroundGreen = Kit.Rgb(30, 110, 30, 0.8f);
			hud.backgroundRed = Kit.Rgb(120, 30, 30, 0.8f);
			hud.backgroundYellow = Kit.Rgb(130, 120, 20, 0.8f);
			hud.backgroundBlue = Kit.Rgb(30, 60, 130, 0.8f);
			hud.backgroundTurquoise = Kit.Rgb(20, 120, 120, 0.8f);
			hud.backgroundOrange = Kit.Rgb(140, 80, 20, 0.8f);
			hud.backgroundPurple = Kit.Rgb(90, 30, 130, 0.8f);
			hud.backgroundPink = Kit.Rgb(140, 50, 110, 0.8f);
			hud.gameObject.SetActive(false);
			return hud;
		}

		static CombatLog BuildCombatLog(Transform parent, Prefabs prefabs)
		{
			// The log is set inactive before its times text and icon container are added; children
			// made afterwards still sit under an inactive parent.
			CombatLog log = Kit.Child<CombatLog>(parent, "CombatLog");
			log.gameObject.AddComponent<GUIText>();
			log.background = Kit.Texture(log.transform, "Background", 0, 0);
			log.gameObject.SetActive(false);
			log.times = Kit.Text(log.transform, "Times", 0.02f, 0.9f);
			log.iconGroupContainer = Kit.Go("IconGroups", log.transform);
			// The icon group is a prefab from prefabs, not a child of the log; the log keeps it as
			// iconGroupPrefab, with three icon textures.
			CombatLogIconGroup group = prefabs.Make<CombatLogIconGroup>("CombatLogIconGroup");
			group.icon1 = Kit.Texture(group.transform, "Icon1", 0, 0);
			group.icon2 = Kit.Texture(group.transform, "Icon2", 0, 0);
			group.icon3 = Kit.Texture(group.transform, "Icon3", 0, 0);
			log.iconGroupPrefab = group.gameObject;
			return log;
		}

		static WeaponWheel BuildWeaponWheel(Transform parent)
		{
			WeaponWheel wheel = Kit.Child<WeaponWheel>(parent, "WeaponWheel");
			wheel.wheelObjectRectTransform = Kit.Child<RectTransform>(wheel.transform, "Wheel");
			// Eight passes make Slot1 to Slot8 under the wheel's RectTransform, each with an
			// ItemIcon child holding a UI Image, appended to wheel.slots in that order.
			for (int i = 0; i < 8; i++)
			{
				WeaponWheelSlot slot = Kit.Child<WeaponWheelSlot>(wheel.wheelObjectRectTransform.transform, "Slot" + (i + 1));
				slot.itemIcon = Kit.Go("ItemIcon", slot.transform);
				slot.itemIcon.AddComponent<UnityEngine.UI.Image>();
				wheel.slots.Add(slot);
			}
			return wheel;
		}

		static EditControls BuildEditControls(Transform parent)
		{
			// The title sits at y 0.9 and the VisitIxreNex text at 0.05; the whole object starts
			// inactive.
			EditControls edit = Kit.Child<EditControls>(parent, "EditControls");
			edit.title = Kit.Text(edit.transform, "Title", 0.5f, 0.9f, "Edit Controls");
			edit.visitIxreNex = Kit.Text(edit.transform, "VisitIxreNex", 0.5f, 0.05f);
			edit.gameObject.SetActive(false);
			return edit;
		}

		static HighScoresGUI BuildHighScores(Transform parent)
		{
			HighScoresGUI scores = Kit.Child<HighScoresGUI>(parent, "HighScoresGUI");
			scores.rowsContainer = Kit.Go("Rows", scores.transform);
			// highlightColor is a Color value, while kittensFadedColor is kept as a hex string.
			scores.highlightColor = new Color(1f, 0.8f, 0.2f, 1f);
			scores.kittensFadedColor = "#7d7d7d";
			scores.gameObject.AddComponent<AudioSource>();
			// The ten entries, indices 0 to 9, start null; nothing here fills them.
			scores.highScoreLists = new HighScoreList[10];	// one per kitten count, 0 to 9
			// The first row; ShowHighScores copies it for rows 2 to 10. Its column texts are children (Art.Fill).
			HighScoreRow row = Kit.Child<HighScoreRow>(scores.rowsContainer.transform, "Row1", 0.1f, 0.8f);
			// Row1 shows "1." with rowNumber 1 and is the only entry in highScoreRows when built.
			row.gameObject.AddComponent<GUIText>().text = "1.";
			row.rowNumber = 1;
			scores.highScoreRows.Add(row);
			scores.gameObject.SetActive(false);
			return scores;
		}

		// The corner GUIs (MyUI.cornerGUIs): the hero's souls, keys and coins; HeroCollectablesText finds the hero in Awake.
		static GameObject BuildCornerGUIs(MyUI ui)
		{
			// A root of its own, not under /UI; Build stores it in ui.cornerGUIs after building
			// the hero.
			GameObject go = Kit.Root("CornerGUIs");
			go.AddComponent<GUIText>();
			ui.collectablesText = go.AddComponent<HeroCollectablesText>();
			ui.collectablesText.soul = Kit.Go("Soul", go.transform);
			ui.collectablesText.aboveTheUiCamera = ui.aboveTheGuiCamera;
			ui.heroCollectablesInstructions = Kit.Child<HeroCollectablesInstructions>(go.transform, "Instructions");
			// collectablesText and heroCollectablesInstructions hold the same background texture,
			// and the instructions' GUIText is shared the same way; the instructions object starts
			// inactive.
			ui.collectablesText.instructionsText = ui.heroCollectablesInstructions.gameObject.AddComponent<GUIText>();
			ui.collectablesText.instructionsBackground = ui.heroCollectablesInstructions.background = Kit.Texture(ui.heroCollectablesInstructions.transform, "Background", 0, 0);
			ui.heroCollectablesInstructions.blue = Kit.Rgb(0, 150, 255);
			ui.heroCollectablesInstructions.black = Color.black;
			ui.heroCollectablesInstructions.gameObject.SetActive(false);
			// The health text at (0.02, 0.96) gets a half-transparent background: black normally,
			// dark red (0.6, 0, 0) for its red colour.
			HeroHealthText healthText = Kit.Child<HeroHealthText>(go.transform, "HeroHealthText", 0.02f, 0.96f);
			healthText.gameObject.AddComponent<GUIText>();
			healthText.background = Kit.Texture(healthText.transform, "Background", 0, 0);
			healthText.attackPowerIcon = Kit.Texture(healthText.transform, "AttackPowerIcon", 0, 0);
			healthText.attackPowerText = Kit.Text(healthText.transform, "AttackPowerText", 0, 0);
			healthText.normalBackgroundColor = new Color(0, 0, 0, 0.5f);
			healthText.redBackgroundColor = new Color(0.6f, 0, 0, 0.5f);
			return go;
		}

		// "/LevelCreator": makes the rooms; the scene holds its first room, the home town.
		static LevelCreator BuildLevelCreator(Prefabs prefabs)
		{
			GameObject go = Kit.Root("LevelCreator");
			go.AddComponent<AudioSource>();
			LevelCreator lc = go.AddComponent<LevelCreator>();
			// The corner's x below, -3 * 3 = -9, multiplies its tile by this same 3.
			lc.scale = 3;
			lc.buildNumber = 303;
			lc.chanceToSpawnWaypoint = 0.33f;
			// Thirteen stat sets, each a fresh default MonsterStats; none is filled here.
			lc.archerStats = new MonsterStats();
			lc.conductorStats = new MonsterStats();
			lc.fireMageStats = new MonsterStats();
			lc.ogreStats = new MonsterStats();
			lc.zaerieStats = new MonsterStats();
			lc.leaperStats = new MonsterStats();
			lc.flailKnightStats = new MonsterStats();
			lc.hydraStats = new MonsterStats();
			lc.jazzaStats = new MonsterStats();
			lc.biggunsStats = new MonsterStats();
			lc.poisonTrapStats = new MonsterStats();
			lc.spikeTrapStats = new MonsterStats();
			lc.pinwheelStats = new MonsterStats();
			// room runs 5, 10, …, 100, adding 20 room numbers to roomNumbersToLevelUpEnemyStats.
			for (int room = 5; room <= 100; room += 5) lc.roomNumbersToLevelUpEnemyStats.Add(room);
			// Rooms.Home builds the home town under the level creator; it becomes roomToCreate,
			// which the corner is parented to next.
			lc.roomToCreate = Rooms.Home(go.transform, prefabs);
			// Ixre Nex's gamepad-setup corner stands in the home town, as the Scorekeeper does: its terminal on tile
			// (-3, 0), the ledge up from the start, clear of the town's people.
			GameObject corner = ControllerSetupPrefabs.Build(prefabs);
			// localPosition is relative to the home room, so tile -3 at 3 units per tile gives x =
			// -9.
			corner.transform.parent = lc.roomToCreate.transform;
			corner.transform.localPosition = new Vector3(-3 * 3, 0, 0);
			Kit.Go("ShowVersionia", go.transform, "SHOW_VERSIONIA");	// the RoomCreator places Versionia in the home town
			return lc;
		}

		// "/Hero": the hero's body (arms, head, feet, wall checks) and the components the game's code finds on it.
		static Hero BuildHero(MyUI ui, LevelCreator lc)
		{
			GameObject go = Kit.Root("Hero", "Hero");
			go.layer = Kit.HeroLayer;
			Transform t = go.transform;
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			// Gravity is scaled by 4, and fixedAngle keeps the body from rotating.
			body.gravityScale = 4;
			body.fixedAngle = true;
			// The points below fit this 1 by 2.5 box: the corners at ±0.5 and ±1.25 mark its
			// edges, the feet sit on its bottom at -1.25, and the wall checks at ±0.6 reach just
			// past its sides.
			Kit.Box(go, 1f, 2.5f);
			Kit.Sprite(go, 10);
			// Two AudioSources go on the body; only the second is stored, as
			// inventory.acquiredSpeech.
			go.AddComponent<AudioSource>();
			Inventory inventory = go.AddComponent<Inventory>();
			inventory.acquiredSpeech = go.AddComponent<AudioSource>();
			// Walking, spinning, flipping and waypointing start disabled; walking stays in a local
			// so its feet collider and hero can be set further down.
			HeroIsWalking walking = go.AddComponent<HeroIsWalking>();
			walking.enabled = false;
			go.AddComponent<HeroIsSpinning>().enabled = false;
			go.AddComponent<ObjectIsFlipping>().enabled = false;
			go.AddComponent<HeroIsWaypointing>().enabled = false;
			Hero hero = go.AddComponent<Hero>();
			hero.inventory = inventory;
			hero.ui = ui;
			hero.levelCreator = lc;
			// The scene's own hero is player 1; its indicator points are added near the end of
			// this method.
			hero.player = new Player { number = 1, displayName = "Player 1" };
			hero.passives.hero = hero;
			hero.input = new HeroInput();
			hero.maxHealth = 100;
			hero.healthWarningThreshold = 0.25f;
			hero.attackRateLimit = 0.25f;
			// The same value as PlayerColumn's skinTone1.
			hero.skinColor = Kit.Rgb(255, 220, 177);
			hero.stats = go.AddComponent<HeroStats>();
			hero.stats.hero = hero;
			hero.em = go.AddComponent<EquipmentManager>();
			hero.em.hero = hero;
			hero.em.outfits = new List<Outfit>();
			hero.em.hats = new List<Hat>();
			hero.em.shields = new List<Shield>();
			// The attributes random equipment can roll: every type but the comparison's internal ones.
			hero.em.equipmentAttributeTypes = new List<EquipmentAttributeType>((EquipmentAttributeType[])Enum.GetValues(typeof(EquipmentAttributeType))).FindAll(type => type < EquipmentAttributeType.INTERNAL_ItemRarity);
			hero.buffs = go.AddComponent<HeroBuffs>();
			hero.buffs.hero = hero;
			hero.rateLimiter = go.AddComponent<HeroInputRateLimiter>();
			hero.rateLimiter.entries = new List<HeroInputRateLimiterEntry>();
			hero.inputAxisHelper = go.AddComponent<HeroInputAxisHelper>();
			hero.inputAxisHelper.hero = hero;
			go.AddComponent<HeroHealthRegen>().hero = hero;
			// The stealth component starts disabled with four empty lists; nothing here fills
			// them.
			hero.stealthComponent = go.AddComponent<HeroIsStealthed>();
			hero.stealthComponent.hero = hero;
			hero.stealthComponent.skinSpriteRenderers = new List<SpriteRenderer>();
			hero.stealthComponent.skinShadowSpriteRenderers = new List<SpriteRenderer>();
			hero.stealthComponent.otherSpriteRenderers = new List<SpriteRenderer>();
			hero.stealthComponent.otherSpriteRendererColors = new List<Color>();
			hero.stealthComponent.enabled = false;
			hero.keybindHelper = go.AddComponent<KeybindHelper>();
			hero.itemGet = go.AddComponent<HeroItemGet>();
			hero.itemGet.hero = hero;
			hero.itemGet.enabled = false;
			hero.revivingAHero = go.AddComponent<RevivingAHero>();
			hero.revivingAHero.hero = hero;
			hero.revivingAHero.enabled = false;
			hero.multiplayerGlow = go.AddComponent<HeroMultiplayerGlow>();
			hero.multiplayerGlow.enabled = false;
			hero.skinSpriteFlasher = go.AddComponent<SpriteHitFlasher>();
			// The vomit drip gets a ParticleSystem on its own child and starts disabled; the
			// potion swirls child starts inactive.
			hero.drippingHydraVomit = Kit.Child<HeroDrippingHydraVomit>(t, "DrippingHydraVomit");
			hero.drippingHydraVomit.gameObject.AddComponent<ParticleSystem>();
			hero.drippingHydraVomit.enabled = false;
			hero.healthPotionSwirls = Kit.Child<HealthPotionSwirls>(t, "HealthPotionSwirls");
			hero.healthPotionSwirls.gameObject.SetActive(false);

			// Neck 0.6 above the origin and head 0.35 above the neck puts the head 0.95 up; the
			// flinching component works on this same neck.
			hero.neck = Kit.Go("Neck", t, null, 0, 0.6f);
			HeroIsFlinching flinching = go.AddComponent<HeroIsFlinching>();
			flinching.hero = hero;
			flinching.neck = hero.neck;
			flinching.enabled = false;
			go.AddComponent<HeroIsStunned>().enabled = false;
			// The numbers passed to Kit.Sprite run left arm 9, body 10, right arm 11, head 12,
			// eyes 13, with each sleeve matching its arm.
			hero.head = Kit.Sprite(Kit.Go("Head", hero.neck.transform, null, 0, 0.35f), 12);
			hero.eyesWhite = Kit.Sprite(Kit.Go("EyesWhite", hero.head.transform), 13);
			hero.rightArm = Kit.Go("RightArm", t, null, 0.35f, 0.1f);
			Kit.Sprite(hero.rightArm, 11);	// The arm itself; the spiked club sorts it before or behind the club.
			hero.leftArm = Kit.Go("LeftArm", t, null, -0.35f, 0.1f);
			Kit.Sprite(hero.leftArm, 9);	// The skin of the arm (a co-op player's skin tone colours it).
			hero.rightSleeve = Kit.Sprite(Kit.Go("RightSleeve", hero.rightArm.transform), 11);
			hero.leftSleeve = Kit.Sprite(Kit.Go("LeftSleeve", hero.leftArm.transform), 9);
			hero.feetPosition = Kit.Go("FeetPosition", t, null, 0, -1.25f);
			// The feet collider is a circle of radius 0.3 at the same -1.25 as FeetPosition.
			walking.feetFloorCollider = Kit.Circle(Kit.Go("FeetFloorCollider", t, null, 0, -1.25f), 0.3f, true);
			walking.hero = hero;
			hero.futureWallCheck = Kit.Go("FutureWallCheck", t, null, 0.6f, 0);
			hero.futureWallBackCheck = Kit.Go("FutureWallBackCheck", t, null, -0.6f, 0);
			hero.floatingTextSpawnPoint = Kit.Go("FloatingTextSpawnPoint", t, null, 0, 1.6f);
			hero.soulGroupPoint = Kit.Go("SoulGroupPoint", t, null, 0, 2.2f);
			// The empty grenade target sits 6 units along x from the hero.
			hero.baseballGrenadeEmptyTarget = Kit.Go("BaseballGrenadeEmptyTarget", t, null, 6, 0);
			hero.redArrow = Kit.Go("RedArrow", t, null, 0, 2f);
			hero.redArrow.SetActive(false);
			// The revive trigger is tagged DeadHero on the interaction layer and starts inactive,
			// as does the 84 by 10 pixel revive bar below.
			hero.reviveTrigger = Kit.Go("ReviveTrigger", t, "DeadHero");
			hero.reviveTrigger.layer = Kit.InteractionLayer;
			Kit.Box(hero.reviveTrigger, 4f, 4f, true);	// around the fallen (turned) hero: reached by a partner beside or on the body
			hero.reviveTrigger.SetActive(false);
			hero.reviveBar = Kit.Child<ReviveBar>(t, "ReviveBar");
			hero.reviveBar.background = Kit.Texture(hero.reviveBar.transform, "Background", 0, 0);
			hero.reviveBar.background.pixelInset = new Rect(0, 0, 84, 10);
			hero.reviveBar.gradient = Kit.Texture(hero.reviveBar.transform, "Gradient", 0, 0);
			hero.reviveBar.gameObject.SetActive(false);
			// The non-melee indicator point sits 0.4 above the melee one at 2.
			hero.player.indicatorPoint = Kit.Go("IndicatorPoint", t, null, 0, 2f);
			hero.player.indicatorPointNonMelee = Kit.Go("IndicatorPointNonMelee", t, null, 0, 2.4f);
			hero.colliderCornerPoints = new List<GameObject>
			{
				Kit.Go("CornerTopLeft", t, null, -0.5f, 1.25f), Kit.Go("CornerTopRight", t, null, 0.5f, 1.25f),
				Kit.Go("CornerBottomLeft", t, null, -0.5f, -1.25f), Kit.Go("CornerBottomRight", t, null, 0.5f, -1.25f),
			};
			hero.icicles = new List<SpriteRenderer>();
			// Both are the UI hub's own objects, not copies made for the hero.
			hero.interactionText = ui.interactionText;
			hero.bloodOverlay = ui.bloodOverlay;
			// HeartBar is a bare child with no fields set; the health warning starts disabled.
			hero.heartBar = Kit.Child<HeartBar>(t, "HeartBar");
			go.AddComponent<HeroHealthWarning>().enabled = false;
			return hero;
		}

		// The camera follows the hero through its container (tag CameraContainer).
		static CameraContainer BuildCamera(MyUI ui, Hero hero)
		{
			// The root is tagged CameraContainer and holds the camera target and the main camera
			// as children.
			GameObject go = Kit.Root("CameraContainer", "CameraContainer");
			CameraContainer container = go.AddComponent<CameraContainer>();
			container.hero = hero;
			container.target = Kit.Go("CameraTarget", go.transform);
			Camera camera = Kit.Child<Camera>(go.transform, "Main Camera");
			camera.gameObject.tag = "MainCamera";
			// At z -10 the camera sits behind sprites at z 0 and looks toward them;
			// orthographicSize 12 shows 12 units above and below its centre.
			camera.transform.localPosition = new Vector3(0, 0, -10);
			camera.orthographicSize = 12;
			container.cameras.Add(camera);
			container.targetSize = camera.orthographicSize;
			container.coopTargetSize = camera.orthographicSize;
			container.stealthKillZoom = go.AddComponent<StealthKillZoom>();
			container.stealthKillZoom.cameraContainer = container;
			container.stealthKillZoom.ui = ui;
			// Both stealth-kill sizes are smaller than 12, so they zoom in: 6 shows half the
			// height, 5 shows 5/12 of it.
			container.stealthKillZoom.zoomedInCameraSize = 6;
			container.stealthKillZoom.justBackstabbedCameraSize = 5;
			container.stealthKillZoom.enabled = false;
			// ScreenIsShaking goes on the hero's object, not the container, and reaches the
			// container through its field; it starts disabled.
			ScreenIsShaking shaking = hero.gameObject.AddComponent<ScreenIsShaking>();
			shaking.cameraContainer = container;
			shaking.enabled = false;
			return container;
		}
	}
}

namespace Host
{
	// The in-game menu: panels, title, breadcrumb, alert, and the category and item prefabs it instantiates.
	public static class MassiveGuiParts
	{
		public static MassiveGui Build(Transform parent, Prefabs prefabs)
		{
			MassiveGui gui = Kit.Child<MassiveGui>(parent, "MassiveGui");
			Transform t = gui.transform;
			// The flavour and equipped colours are hex strings; the five rarity colours below are
			// Color values, in list order.
			gui.flavourStringColor = "#b4b4b4";
			gui.equippedColor = "#6ec8ff";
			gui.panelItemBackgroundRarityColors = new List<Color>
			{
				Kit.Rgb(40, 40, 40), Kit.Rgb(30, 60, 30), Kit.Rgb(30, 45, 75), Kit.Rgb(60, 30, 75), Kit.Rgb(80, 60, 20),
			};
			// Each text has a shadow twin at the same position; the breadcrumb, alert and panel
			// item below follow the same pattern.
			gui.titleText = Kit.Text(t, "TitleText", 0.1f, 0.95f);
			gui.titleTextShadow = Kit.Text(t, "TitleTextShadow", 0.1f, 0.95f);
			gui.actions = Kit.Text(t, "Actions", 0.1f, 0.05f);
			gui.actionsShadow = Kit.Text(t, "ActionsShadow", 0.1f, 0.05f);
			gui.categoriesContainer = Kit.Go("Categories", t);

			// The breadcrumb and both panels point back to gui, and the selector points to the
			// left panel.
			gui.breadcrumbTrail = Kit.Child<MassiveGuiBreadcrumbTrail>(t, "BreadcrumbTrail");
			gui.breadcrumbTrail.massiveGui = gui;
			gui.breadcrumbTrail.text = Kit.Text(gui.breadcrumbTrail.transform, "Text", 0.1f, 0.91f);
			gui.breadcrumbTrail.textShadow = Kit.Text(gui.breadcrumbTrail.transform, "TextShadow", 0.1f, 0.91f);

			gui.leftPanel = Kit.Child<MassiveGuiPanelLeft>(t, "LeftPanel");
			gui.leftPanel.massiveGui = gui;
			gui.leftPanel.pageIndicator = Kit.Text(gui.leftPanel.transform, "PageIndicator", 0.1f, 0.1f);
			gui.leftPanel.selector = Kit.Child<MassiveGuiPanelItemSelector>(gui.leftPanel.transform, "Selector");
			gui.leftPanel.selector.panel = gui.leftPanel;

			gui.rightPanel = Kit.Child<MassiveGuiPanelRight>(t, "RightPanel");
			gui.rightPanel.massiveGui = gui;
			gui.rightPanel.text = Kit.Text(gui.rightPanel.transform, "Text", 0.5f, 0.85f);
			gui.rightPanel.text2 = Kit.Text(gui.rightPanel.transform, "Text2", 0.5f, 0.5f);

			gui.alert = Kit.Child<MassiveGuiAlert>(t, "Alert");
			gui.alert.text = Kit.Text(gui.alert.transform, "Text", 0.5f, 0.5f);
			gui.alert.textShadow = Kit.Text(gui.alert.transform, "TextShadow", 0.5f, 0.5f);
			// Each alert colour comes in three forms: a background at 0.9, a glow at 0.5, and a
			// fade with the background's RGB and 0 as its last argument, e.g. green 20, 90, 20.
			gui.alert.backgroundColorGreen = Kit.Rgb(20, 90, 20, 0.9f);
			gui.alert.backgroundColorOrange = Kit.Rgb(120, 70, 10, 0.9f);
			gui.alert.backgroundColorRed = Kit.Rgb(110, 20, 20, 0.9f);
			gui.alert.glowColorGreen = Kit.Rgb(80, 255, 80, 0.5f);
			gui.alert.glowColorOrange = Kit.Rgb(255, 170, 40, 0.5f);
			gui.alert.glowColorRed = Kit.Rgb(255, 60, 60, 0.5f);
			gui.alert.fadeColorGreen = Kit.Rgb(20, 90, 20, 0f);
			gui.alert.fadeColorOrange = Kit.Rgb(120, 70, 10, 0f);
			gui.alert.fadeColorRed = Kit.Rgb(110, 20, 20, 0f);
			gui.alert.gameObject.SetActive(false);

			// Category and panel item are prefabs from prefabs, not children of the menu; the 400
			// by 28 pixel item is kept on the left panel as itemPrefab.
			MassiveGuiCategory category = prefabs.Make<MassiveGuiCategory>("MassiveGuiCategory");
			gui.categoryPrefab = category.gameObject;
			MassiveGuiPanelItem item = prefabs.Make<MassiveGuiPanelItem>("MassiveGuiPanelItem");
			item.background = Kit.Texture(item.transform, "Background", 0, 0);
			item.background.pixelInset = new Rect(0, 0, 400, 28);
			item.text = Kit.Text(item.transform, "Text", 0, 0);
			item.textShadow = Kit.Text(item.transform, "TextShadow", 0, 0);
			item.icon = Kit.Texture(item.transform, "Icon", 0, 0);
			item.iconShadow = Kit.Texture(item.transform, "IconShadow", 0, 0);
			item.icon.gameObject.SetActive(false);	// Shown by CreateItem when the item has an icon.
			item.descriptionLineSpacing = 1f;
			gui.leftPanel.itemPrefab = item.gameObject;

			// The menu is returned inactive, so everything under it stays hidden until it is
			// activated.
			gui.gameObject.SetActive(false);
			return gui;
		}
	}
}
