using UnityEngine;
using System;
using System.Collections.Generic;

// The UI hub on the scene's "/UI" object: every script reaches the UI and the game's services through it (hero.ui).
[Serializable]
public class MyUI : MonoBehaviour
{
	public Hero hero;
	public GameInfo gameInfo;
	public PrefabMaster prefabMaster;
	public PoolManager poolManager;
	public SoundHelper soundHelper;
	public VolumeManager vm;
	public FontManager fontManager;
	public FontSizeHelper fontSizeHelper;
	public CombatLog combatLog;
	public MassiveGui massiveGui;
	public Punisher punisher;
	public CameraContainer cameraContainer;
	public Camera aboveTheGuiCamera;
	public HomeTownManager homeTownManager;
	public WaypointManager waypointManager;
	public WeaponWheel weaponWheel;
	public DevConsole devConsole;
	public SteamManager steamManager;		// Stays null: the game is not running on Steam.
	public GameObject achievementHelper;	// Achievements are only sent on Steam or iOS (see steamManager); nothing receives them here.
	public Tutorial tutorial;
	public EditControls editControls;
	public HighScoresGUI highScoresGUI;
	public YouHaveDied youHaveDied;
	public Cutscene cutscene;
	public GameObject cutsceneBlackBars;
	public BigBlackScreenOverlay bigBlackScreenOverlay;
	public BigRoomText bigRoomText;
	public IntermissionText intermissionText;
	public LoadingBar loadingBar;
	public BloodOverlay bloodOverlay;
	public DamageIndicator damageIndicator;
	public HeroBloodRadiusOverlay heroBloodRadiusOverlay;
	public GUITexture stunOverlay;
	public GameObject cornerGUIs;
	public HeroCollectablesText collectablesText;
	public HeroCollectablesInstructions heroCollectablesInstructions;
	public GameObject heroEquipmentText;
	public HeroEquipmentTextFadeOut heroEquipmentTextFadeOut;
	public TreasureChestPopUp treasureChestPopUp;
	public InteractionText interactionText;
	public GameObject canvasInteractionText;
	public GameObject roomName;
	public GUIText debugRightTrigger;
	public Transform creatureHealthBars;
	public PlayerColumnManager playerColumnManager;
	public PlayerHudManager playerHudManager;
	public List<PlayerIndicator> playerIndicators = new List<PlayerIndicator>();
	public List<SpriteRenderer> redArrows = new List<SpriteRenderer>();
	public LevelUpSoulExplosion levelUpSoulExplosion;
	public ActionLOL coinIconGlow;
	public ActionLOL keyIconGlow;
	public ActionLOL soulIconGlow;
	public AudioSource editControlsCloseSound;
	public AudioSource newObjectiveSound;
	public ParticleSystem bloodSplashEffect;
	public ParticleSystem maxHealthIncreasedSparkles;
	public ParticleSystem attackPowerIncreasedSparkles;
	public ParticleSystem maxSoulsIncreasedSparkles;
	public ParticleSystem iceWandBoltExplosion;
	public ParticleSystem icicleShattering;
	public ParticleSystem monsterRespawnSmoke;
	public ParticleSystem pinwheelSparks;
	public ParticleSystem revivalSplash;
	public ParticleSystem spikedClubExplosionParticles;
	public int cornerGUIsShownFrame = -1;	// The frame a full-screen GUI closed and gave the corner GUIs back: its key must not open the menu too.

	public static MyUI GetUI()
	{
		GameObject go = GameObject.Find("/UI");
		return !go ? null : (MyUI)go.GetComponent(typeof(MyUI));
	}

	public virtual void Awake()
	{
		// A local co-op run brings its own GameInfo from the setup scene.
		GameObject newGameInfo = GameObject.Find("/NewGameInfo");
		if (newGameInfo)
		{
			gameInfo = (GameInfo)newGameInfo.GetComponent(typeof(GameInfo));
		}
	}

	// Pause (Esc) opens the menu on its main category, ShowInventory (I) on the inventory; Esc goes back a category and closes it at the top.
	public virtual void Update()
	{
		if (massiveGui.gameObject.activeSelf)
		{
			Hero menuHero = massiveGui.hero;
			if (massiveGui.slidingUp || massiveGui.slidingDown || devConsole.IsOpen())
			{
				return;
			}
			if (HeroInput.GetActionDown(MimAction.GoBack, menuHero))
			{
				if (massiveGui.currentCategory.parentCategory)
				{
					vm.PlaySoundEffect(massiveGui.leftPanel.backSound);
					massiveGui.currentCategory.parentCategory.SetAsCurrentCategory();
				}
				else
				{
					massiveGui.SlideDown();
				}
			}
			else if (HeroInput.GetActionDown(MimAction.Pause, menuHero) || HeroInput.GetActionDown(MimAction.ShowInventory, menuHero))
			{
				massiveGui.SlideDown();
			}
		}
		else if (Time.frameCount != cornerGUIsShownFrame)
		{
			foreach (Hero h in gameInfo.heroes)
			{
				MassiveGuiCategory categoryToShow = null;
				if (HeroInput.GetActionDown(MimAction.Pause, h))
				{
					categoryToShow = massiveGui.mainCat;
				}
				else if (HeroInput.GetActionDown(MimAction.ShowInventory, h))
				{
					categoryToShow = massiveGui.inventoryCat;
				}
				if (categoryToShow && h.CanDoStuff())
				{
					massiveGui.hero = h;
					categoryToShow.SetAsCurrentCategory();
					massiveGui.SlideUp();
					break;
				}
			}
		}
	}

	public virtual void EmitBloodSplashAtPosition(Vector3 position)
	{
		bloodSplashEffect.transform.position = position;
		bloodSplashEffect.Emit(20);
	}

	// Like maxSoulsIncreasedSparkles, these sparkle where the scene placed them, by the HUD.
	public virtual void EmitMaxHealthIncreasedSparkles()
	{
		maxHealthIncreasedSparkles.Emit(40);
	}

	public virtual void EmitAttackPowerIncreasedSparkles()
	{
		attackPowerIncreasedSparkles.Emit(40);
	}

	public virtual void HideCornerGUIs()
	{
		cornerGUIs.SetActive(false);
	}

	public virtual void ShowCornerGUIs()
	{
		cornerGUIs.SetActive(true);
		cornerGUIsShownFrame = Time.frameCount;
	}
}
