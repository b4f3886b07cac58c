/*
 * Runs one dungeon scene: it holds prefabs, per-monster stats, the room grid's cell lists, and the
 * ordered list of rooms built so far. Awake looks up the hero and prefab master, raises enemy
 * stats once, writes missing PlayerPrefs defaults, then invokes CreateNewLevel after
 * creationDelay. CreateNewLevel hands the building to a new RoomCreator component, and
 * FinishCreatingRoomAndReveal plays any intro speech before RevealRoom shows the room. SwitchLevel
 * swaps currentLevelContainer for containerToEnable and moves every hero to the passage or
 * waypoint being entered. Update chains intro speech clips and switches this component off once
 * the last clip has finished.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

[Serializable]
public class LevelCreator : MonoBehaviour
{
    /// <summary>
    /// Seconds that Awake waits before invoking CreateNewLevel. The field is static, so every
    /// LevelCreator shares the same value.
    /// </summary>
    [NonSerialized]
    public static float creationDelay = 0.3f;

    /// <summary>
    /// Set in Awake to the DecalLimitNotches preference times 50, so 8 notches give 400.
    /// </summary>
    public int decalLimit;

    /// <summary>
    /// Floor cells in grid units. Multiplying by scale turns a cell into a world position, as the
    /// pinwheel endpoints do.
    /// </summary>
    public List<UnityEngine.Vector2> floorVectors;

    public GameObject wallPrefab;

    public GameObject backgroundRoomTilePrefab;

    /// <summary>
    /// AddWallVectorIfNeeded adds a cell here only when it is neither floor nor already a wall, so
    /// the entries it adds are unique.
    /// </summary>
    public List<UnityEngine.Vector2> wallVectors;

    public GameObject doorPrefab;

    public GameObject fadeToBlackPrefab;

    public GameObject fadeToBlackCornerPrefab;

    public GameObject levelModifierPrefab;

    public GameObject smallKeyPrefab;

    public GameObject lockedBlockPrefab;

    public List<GameObject> monsterPrefabs;

    /// <summary>
    /// Offset added to room numbers and to the room counts that trigger achievements, so a resumed
    /// game keeps counting from where it left off.
    /// </summary>
    public int roomsClearedInPreviousGame;

    public GameObject rockSkirtingPrefab;

    public int buildNumber;

    /// <summary>
    /// Grid-to-world multiplier used when placing heroes and pinwheel endpoints.
    /// </summary>
    public float scale;

    /// <summary>
    /// Active room object. GetCurrentRoomNumber, UpdateRoomNameGUI, PlayIntroSpeechClips and
    /// RevealRoom read its LevelCreatorRoom component, so it must be set before any of them runs.
    /// </summary>
    public GameObject currentLevelContainer;

    public LevelCreatorState state;

    public List<GameObject> blockTrapPrefabs;

    /// <summary>
    /// FinishCreatingRoomAndReveal checks this room's intro speech clips.
    /// </summary>
    public LevelCreatorRoom roomToCreate;

    public List<UnityEngine.Vector2> spawnableVectors;

    /// <summary>
    /// Floor cells that belong to passages. Wall cells added next to them are also recorded in
    /// passageWallVectors.
    /// </summary>
    public List<UnityEngine.Vector2> passageFloorVectors;

    public List<UnityEngine.Vector2> passageWallVectors;

    public GameObject passageFadeToBlackPrefab;

    public UnityEngine.Vector2 rightMostPassageFloorVector;

    public UnityEngine.Vector2 leftMostPassageFloorVector;

    public List<UnityEngine.Vector2> vectorsWithHiddenSprites;

    /// <summary>
    /// Room that SwitchLevel activates next. It is cleared to null once the swap is done.
    /// </summary>
    public GameObject containerToEnable;

    /// <summary>
    /// Rooms in creation order. A room's index here, plus roomsClearedInPreviousGame, is its
    /// displayed number, and the room at index 0 gets no "Room N" prefix.
    /// </summary>
    public List<LevelCreatorRoom> roomsCreated;

    /// <summary>
    /// SwitchLevel checks this before waypointHeroIsEntering, so a passage wins when both are set.
    /// </summary>
    public LevelCreatorPassage passageHeroIsEntering;

    public Waypoint waypointHeroIsEntering;

    public Hero hero;

    public GameObject zaeriePrefab;

    /// <summary>
    /// Columns that already hold a vertical pinwheel track. InitialisePinwheel destroys any new
    /// pinwheel whose track lies on a recorded column.
    /// </summary>
    public List<int> pinwheelXs;

    /// <summary>
    /// Rows that already hold a horizontal pinwheel track, used the same way as pinwheelXs.
    /// </summary>
    public List<int> pinwheelYs;

    public GameObject oldMan1Prefab;

    public GameObject levelUpVialPrefab;

    public Sprite lockedDoorDesaturatedSprite;

    public PrefabMaster prefabMaster;

    public float chanceToSpawnWaypoint;

    public MonsterStats archerStats;

    public MonsterStats conductorStats;

    public MonsterStats fireMageStats;

    public MonsterStats ogreStats;

    public MonsterStats zaerieStats;

    public MonsterStats leaperStats;

    public MonsterStats flailKnightStats;

    public MonsterStats hydraStats;

    public MonsterStats jazzaStats;

    public MonsterStats biggunsStats;

    public MonsterStats poisonTrapStats;

    public MonsterStats spikeTrapStats;

    public MonsterStats pinwheelStats;

    /// <summary>
    /// LevelUpEnemyStats sets this once the total room count is above 1.
    /// </summary>
    public bool needToSayThatEnemiesAreStronger;

    /// <summary>
    /// Number of LevelUpEnemyStats calls. Awake resets it to 0 before making the first call.
    /// </summary>
    public int numberOfTimesEnemiesHaveLevelledUp;

    public VersionChecker versionChecker;

    /// <summary>
    /// Queue of rooms appended to by SetUpcomingRoomsFromRandomSequence.
    /// </summary>
    public List<LevelCreatorRoom> upcomingRoomsToCreate;

    /// <summary>
    /// Each sequence is removed when it is drawn, so it is used at most once.
    /// </summary>
    public List<LevelCreatorRoomSequence> roomSequences;

    public List<string> weaponTagsThatTreasureChestsHaveSpawned;

    public List<Sprite> bigGemSpritesAvailable;

    public List<BossBody> bossBodies;

    public List<int> roomNumbersToLevelUpEnemyStats;

    /// <summary>
    /// Creates empty lists so that every collection field starts non-null. Values stored in the
    /// scene or prefab replace these after construction.
    /// </summary>
    public LevelCreator()
    {
        floorVectors = new List<UnityEngine.Vector2>();
        wallVectors = new List<UnityEngine.Vector2>();
        monsterPrefabs = new List<GameObject>();
        blockTrapPrefabs = new List<GameObject>();
        spawnableVectors = new List<UnityEngine.Vector2>();
        passageFloorVectors = new List<UnityEngine.Vector2>();
        passageWallVectors = new List<UnityEngine.Vector2>();
        vectorsWithHiddenSprites = new List<UnityEngine.Vector2>();
        roomsCreated = new List<LevelCreatorRoom>();
        pinwheelXs = new List<int>();
        pinwheelYs = new List<int>();
        upcomingRoomsToCreate = new List<LevelCreatorRoom>();
        roomSequences = new List<LevelCreatorRoomSequence>();
        weaponTagsThatTreasureChestsHaveSpawned = new List<string>();
        bigGemSpritesAvailable = new List<Sprite>();
        bossBodies = new List<BossBody>();
        roomNumbersToLevelUpEnemyStats = new List<int>();
    }

    public virtual void LoadNewLevel()
    {
        // Shows the generating text first, then reloads the dungeon scene by name, which tears
        // down the objects in the current scene.
        GeneratingNewDungeon.ShowText();
        UnityEngine.Application.LoadLevel("Dungeon-Day14");
    }

    /// <summary>
    /// Looks only for a root-level object named LevelCreator. It returns null when that object is
    /// missing, and GetComponent yields null when the object lacks the component.
    /// </summary>
    public static LevelCreator GetLevelCreator()
    {
        GameObject go = GameObject.Find("/LevelCreator");
        return !go ? null : (LevelCreator) go.GetComponent(typeof (LevelCreator));
    }

    /// <summary>
    /// A null object is ignored. When there is no current container, the object is moved to the
    /// scene root.
    /// </summary>
    public virtual void AddToCurrentLevel(GameObject go)
    {
        if (go)
        {
            if (currentLevelContainer)
            {
                go.transform.parent = currentLevelContainer.transform;
            }
            else
            {
                go.transform.parent = null;
            }
        }
    }

    public virtual int GetCurrentRoomNumber()
    {
        // For example, with 5 rooms cleared earlier and the current room at index 2, the result is
        // 7. A room not found in the list gives an index of -1, which yields 4.
        return roomsClearedInPreviousGame + roomsCreated.IndexOf((LevelCreatorRoom) currentLevelContainer.GetComponent(typeof (LevelCreatorRoom)));
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so the multiplier is 3 to 10. The base is 10
    /// + souls × roll, of which 10–20% is taken and rounded up; trap damage is then halved and
    /// rounded down, with a minimum of 1. For example, 2 souls and a roll of 5 give 20, 20 × 0.15 =
    /// 3, and a trap gets 1.
    /// </summary>
    public virtual int AssignRandomDamage(bool forTrap, ElementType element)
    {
        int num = 10 + (hero.soulGroups.Count + hero.soulGroupsTurnedIn) * UnityEngine.Random.Range(3, 11);
        int num3 = UnityEngine.Mathf.CeilToInt(num * UnityEngine.Random.Range(0.1f, 0.2f));
        if (forTrap) num3 = UnityEngine.Mathf.FloorToInt(num3 * 0.5f);
        if (num3 < 1) num3 = 1;
        return num3;
    }

    public virtual int AssignRandomHealth(bool forBoss)
    {
        // The roll is 3 to 6 for normal monsters and always 6 for bosses, because the integer
        // Range excludes 7. For example, 2 souls and a roll of 4 give 9, and 9 × 4.0 = 36 health.
        // With 0 souls, a boss gets 50 and a normal monster gets 3 to 6.
        int num = 1 + ((hero.soulGroups.Count + hero.soulGroupsTurnedIn) * UnityEngine.Random.Range(!forBoss ? 3 : 6, 7));
        // This triggers only if the soul total is negative.
        if (num < 1) num = 1;
        int num2;
        if (forBoss) num2 = num * 50;
        else num2 = (int) UnityEngine.Mathf.Ceil(num * UnityEngine.Random.Range(2.5f, 5.5f));
        // Normal health is at least ceil(2.5) = 3 already, so this floor matters only for unusual
        // inputs.
        if (num2 < 3) num2 = 3;
        return num2;
    }

    /// <summary>
    /// Each stat becomes the larger of its old value plus a minimum step and a fresh random roll,
    /// so stats never drop. Most steps are +1, Jazza health uses +4 and Bigguns health +3, while
    /// Jazza damage has no forced step. Hydra, Jazza and Bigguns use the boss health roll.
    /// </summary>
    public virtual void LevelUpEnemyStats()
    {
        numberOfTimesEnemiesHaveLevelledUp = numberOfTimesEnemiesHaveLevelledUp + 1;
        archerStats.health = UnityEngine.Mathf.Max(archerStats.health + 1, AssignRandomHealth(false));
        archerStats.damage = UnityEngine.Mathf.Max(archerStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
        conductorStats.health = UnityEngine.Mathf.Max(conductorStats.health + 1, AssignRandomHealth(false));
        conductorStats.damage = UnityEngine.Mathf.Max(conductorStats.damage + 1, AssignRandomDamage(false, ElementType.Lightning));
        fireMageStats.health = UnityEngine.Mathf.Max(fireMageStats.health + 1, AssignRandomHealth(false));
        fireMageStats.damage = UnityEngine.Mathf.Max(fireMageStats.damage + 1, AssignRandomDamage(false, ElementType.Fire));
        leaperStats.health = UnityEngine.Mathf.Max(leaperStats.health + 1, AssignRandomHealth(false));
        leaperStats.damage = UnityEngine.Mathf.Max(leaperStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
        flailKnightStats.health = UnityEngine.Mathf.Max(flailKnightStats.health + 1, AssignRandomHealth(false));
        flailKnightStats.damage = UnityEngine.Mathf.Max(flailKnightStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
        ogreStats.health = UnityEngine.Mathf.Max(ogreStats.health + 1, AssignRandomHealth(false));
        ogreStats.damage = UnityEngine.Mathf.Max(ogreStats.damage + 1, AssignRandomDamage(false, ElementType.Acid));
        // Zaerie stats use a third of a normal roll. For example, a health roll of 36 gives
        // floor(11.88) = 11, which replaces an old health of 5 because max(6, 11) = 11.
        zaerieStats.health = UnityEngine.Mathf.Max(zaerieStats.health + 1, UnityEngine.Mathf.FloorToInt(AssignRandomHealth(false) * 0.33f));
        zaerieStats.damage = UnityEngine.Mathf.Max(zaerieStats.damage + 1, UnityEngine.Mathf.CeilToInt(AssignRandomDamage(false, ElementType.Physical) * 0.33f));
        // Clamps Zaerie stats to at least 1 damage and 3 health.
        if (zaerieStats.damage < 1) zaerieStats.damage = 1;
        if (zaerieStats.health < 3) zaerieStats.health = 3;
        hydraStats.health = UnityEngine.Mathf.Max(hydraStats.health + 1, AssignRandomHealth(true));
        hydraStats.damage = UnityEngine.Mathf.Max(hydraStats.damage + 1, AssignRandomDamage(false, ElementType.Acid));
        jazzaStats.health = UnityEngine.Mathf.Max(jazzaStats.health + 4, AssignRandomHealth(true));
        jazzaStats.damage = UnityEngine.Mathf.Max(jazzaStats.damage, AssignRandomDamage(false, ElementType.Lightning));
        biggunsStats.health = UnityEngine.Mathf.Max(biggunsStats.health + 3, AssignRandomHealth(true));
        biggunsStats.damage = UnityEngine.Mathf.Max(biggunsStats.damage + 1, AssignRandomDamage(false, ElementType.Physical));
        // Range(1, 3) adds 1 or 2. Trap rolls use the halved trap damage.
        int poisonTrapDamage = UnityEngine.Mathf.Max(poisonTrapStats.damage + UnityEngine.Random.Range(1, 3), AssignRandomDamage(true, ElementType.Acid));
        int spikeTrapDamage = UnityEngine.Mathf.Max(spikeTrapStats.damage + UnityEngine.Random.Range(1, 3), AssignRandomDamage(true, ElementType.Physical));
        int pinwheelDamage = UnityEngine.Mathf.Max(pinwheelStats.damage + UnityEngine.Random.Range(1, 3), AssignRandomDamage(true, ElementType.Physical));
        // A trap whose current damage is below 1 is reset to 1 instead of taking the computed
        // value. The random draws above happen either way.
        poisonTrapStats.damage = poisonTrapStats.damage >= 1 ? poisonTrapDamage : 1;
        spikeTrapStats.damage = spikeTrapStats.damage >= 1 ? spikeTrapDamage : 1;
        pinwheelStats.damage = pinwheelStats.damage >= 1 ? pinwheelDamage : 1;
        // The level-up done in Awake, with no rooms and at most one room cleared earlier, leaves
        // the flag false.
        if (roomsCreated.Count + roomsClearedInPreviousGame > 1) needToSayThatEnemiesAreStronger = true;
    }

    /// <summary>
    /// The order matters: LevelUpEnemyStats reads hero souls, so the hero must be found first. The
    /// prefab master must exist before the version checker fallback uses it. An existing version
    /// checker tagged as such is reused, otherwise one is instantiated; in both cases it becomes a
    /// child of this object.
    /// </summary>
    public virtual void Awake()
    {
        hero = Hero.GetHero();
        numberOfTimesEnemiesHaveLevelledUp = 0;
        prefabMaster = PrefabMaster.GetPrefabMaster();
        var go = GameObject.FindGameObjectWithTag("VersionChecker");
        if (go) {
            versionChecker = go.GetComponent<VersionChecker>();
        }
        else {
            versionChecker = ((GameObject) Object.Instantiate(prefabMaster.versionChecker)).GetComponent<VersionChecker>();
        }
        versionChecker.transform.parent = transform;

        LevelUpEnemyStats();

        bool savePlayerPrefs = false;

        // GetInt returns 0 for a missing key, so 0 is treated as unset and switches the option on.
        // A sound value of -1 mutes the listener instead. These two writes do not set
        // savePlayerPrefs, so they reach disk only when a later branch calls Save or Unity writes
        // prefs on its own.
        if (PlayerPrefs.GetInt("enableMusic") == 0)
        {
            PlayerPrefs.SetInt("enableMusic", 1);
        }
        if (PlayerPrefs.GetInt("enableSoundEffects") == 0)
        {
            PlayerPrefs.SetInt("enableSoundEffects", 1);
        }
        else if (PlayerPrefs.GetInt("enableSoundEffects") == -1)
        {
            AudioListener.volume = 0;
        }
        // Each default is written only when its key is absent, so a player's chosen value
        // survives.
        if (!(PlayerPrefs.HasKey("AutoEquipBetterLoot")))
        {
            PlayerPrefs.SetInt("AutoEquipBetterLoot", 1);
            savePlayerPrefs = true;
        }
        if (!(PlayerPrefs.HasKey("ChosenItemComparisonAttributeType")))
        {
            int value = 501;
            PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", value);
            savePlayerPrefs = true;
        }
        // One-time initialisation keyed by a flag. DecalLimitNotches is set to 8 only on the first
        // run, so later changes to it are kept.
        if (PlayerPrefs.GetInt("Version303_Initialised") == 0)
        {
            PlayerPrefs.SetInt("Version303_Initialised", 1);
            PlayerPrefs.SetInt("DecalLimitNotches", 8);
            savePlayerPrefs = true;
        }
        if (savePlayerPrefs) PlayerPrefs.Save();
        decalLimit = PlayerPrefs.GetInt("DecalLimitNotches") * 50;
        state = LevelCreatorState.Idle;
        // Invoke takes the method name as a string, so renaming CreateNewLevel breaks this call
        // without a compile error.
        Invoke("CreateNewLevel", creationDelay);
    }

    /// <summary>
    /// The flag makes the first cell the initial pick. Ties keep the earliest cell, and an empty
    /// list returns (0, 0).
    /// </summary>
    public virtual UnityEngine.Vector2 GetTopMostFloorVector()
    {
        UnityEngine.Vector2 vector = default(UnityEngine.Vector2);
        bool flag;
        flag = false;
        foreach (UnityEngine.Vector2 item in floorVectors) {
            if (!flag || item.y > vector.y) {
                vector = item;
                flag = true;
            }
        }
        return vector;
    }

    /// <summary>
    /// Works the same way as GetTopMostFloorVector but keeps the smallest x among the spawnable
    /// cells. It returns (0, 0) when the list is empty.
    /// </summary>
    public virtual UnityEngine.Vector2 GetLeftMostSpawnableVector()
    {
        UnityEngine.Vector2 vector = default(UnityEngine.Vector2);
        bool flag;
        flag = false;
        foreach (UnityEngine.Vector2 item in spawnableVectors) {
            if (!flag || item.x < vector.x) {
                vector = item;
                flag = true;
            }
        }
        return vector;
    }

    /// <summary>
    /// Keeps the largest x among the spawnable cells. Ties keep the earliest cell, and an empty
    /// list returns (0, 0).
    /// </summary>
    public virtual UnityEngine.Vector2 GetRightMostSpawnableVector()
    {
        UnityEngine.Vector2 vector = default(UnityEngine.Vector2);
        bool flag;
        flag = false;
        foreach (UnityEngine.Vector2 item in spawnableVectors) {
            if (!flag || item.x > vector.x) {
                vector = item;
                flag = true;
            }
        }
        return vector;
    }

    public virtual void PositionHeroOnPassage()
    {
        // A hero entering on the right side faces left (x scale -1), and any other side faces
        // right. This overwrites x scale with ±1, whatever its magnitude was.
        int num = passageHeroIsEntering.side != LevelCreatorPassageSide.Right ? 1 : -1;
        UnityEngine.Vector3 transformLocalScale = hero.transform.localScale;
        transformLocalScale.x = num;
        hero.transform.localScale = transformLocalScale;
        // Converts the grid spawn to world units and lowers it by 0.25. For example, spawn (4, 2)
        // with scale 1.28 gives (5.12, 2.31).
        hero.transform.position = new UnityEngine.Vector3(passageHeroIsEntering.heroSpawnVector.x*scale, passageHeroIsEntering.heroSpawnVector.y * scale, 0) -
                                  new UnityEngine.Vector3(0, 0.25f, 0);
        // Snaps the camera so it doesn't pan from the old room. Every other hero is stacked on the
        // same spot.
        hero.ui.cameraContainer.transform.position = hero.transform.position;
        foreach (object o in hero.ui.gameInfo.heroes) {
            var otherHero = (Hero) RuntimeServices.Coerce(o, typeof (Hero));
            if (otherHero != hero) {
                otherHero.transform.position = hero.transform.position;
            }
        }
    }

    /// <summary>
    /// Same placement as PositionHeroOnPassage, but the facing is left unchanged.
    /// </summary>
    public virtual void PositionHeroOnWaypoint()
    {
        hero.transform.position = new UnityEngine.Vector3(waypointHeroIsEntering.heroSpawnVector.x * scale, waypointHeroIsEntering.heroSpawnVector.y * scale, 0) -
                                  new UnityEngine.Vector3(0, 0.25f, 0);
        hero.ui.cameraContainer.transform.position = hero.transform.position;
        foreach (object o in hero.ui.gameInfo.heroes) {
            var otherHero = (Hero) RuntimeServices.Coerce(o, typeof (Hero));
            if (otherHero != hero) {
                otherHero.transform.position = hero.transform.position;
            }
        }
    }

    /// <summary>
    /// Heroes sit on layer 22 while the rooms swap and go back to 13 at the end. On the warning
    /// path the method returns with heroes still on 22, the old room inactive, and
    /// containerToEnable already null.
    /// </summary>
    public virtual void SwitchLevel()
    {
        Hero hero = null;
        foreach (object o in this.hero.ui.gameInfo.heroes) {
            hero = (Hero) RuntimeServices.Coerce(o, typeof (Hero));
            hero.gameObject.layer = 22;
        }
        // The old room is deactivated before the swap, and the new one is activated only after the
        // heroes are placed.
        currentLevelContainer.SetActive(false);
        currentLevelContainer = containerToEnable;
        containerToEnable = null;
        if (passageHeroIsEntering) {
            PositionHeroOnPassage();
        }
        else if (waypointHeroIsEntering) {
            PositionHeroOnWaypoint();
        }
        else {
            Debug.LogWarning("Hero is not set to enter a passage nor waypoint!");
            return;
        }
        // The room name is updated before the combat log lines below, because they read the name
        // text.
        UpdateRoomNameGUI();
        currentLevelContainer.SetActive(true);
        // Re-enables the passage's fade collider.
        if (passageHeroIsEntering) {
            ((BoxCollider2D) ((UnityEngine.Component) passageHeroIsEntering.fadeToBlack).GetComponent(typeof (BoxCollider2D))).enabled = true;
        }
        else if (waypointHeroIsEntering) {
            this.hero.ui.vm.PlaySoundEffect(waypointHeroIsEntering.arrivalSound);
            foreach (object o in this.hero.ui.gameInfo.heroes) {
                hero = (Hero) RuntimeServices.Coerce(o, typeof (Hero));
                ((HeroIsWaypointing) hero.GetComponent(typeof (HeroIsWaypointing))).isDeparting = false;
                hero.GetComponent<HeroIsWaypointing>().enabled = true;
                hero.timeFinishedWaypointing = Time.time;
            }
        }
        this.hero.ui.combatLog.AddEntry(string.Empty);
        // Gives "You returned Home." for the home room and "You returned to <name>." for any other
        // room.
        string value = ((string) this.hero.ui.roomName.guiText.text == "Home" ? "You returned " : "You returned to ");
        this.hero.ui.combatLog.AddEntryWithTextures(value + this.hero.ui.roomName.guiText.text + ".", this.hero.ui.combatLog.wallTexture, null, null);
        RevealRoom();
        foreach (object o in this.hero.ui.gameInfo.heroes) {
            hero = (Hero) RuntimeServices.Coerce(o, typeof (Hero));
            hero.gameObject.layer = 13;
        }
    }

    /// <summary>
    /// Delays RevealRoom by 0.25 seconds. The call goes by method name, so it depends on the name
    /// RevealRoom.
    /// </summary>
    public virtual void RevealRoomInAMoment()
    {
        Invoke("RevealRoom", 0.25f);
    }

    /// <summary>
    /// Acts only in an Encampment room. Each character is toggled only when its show flag differs
    /// from its current active state, and missing characters are skipped.
    /// </summary>
    public virtual void ApplyHomeTownManagerSettings()
    {
        if (((LevelCreatorRoom) currentLevelContainer.GetComponent(typeof (LevelCreatorRoom))).prefab == LevelCreatorRoomPrefab.Encampment)
        {
            HomeTownManager homeTownManager = hero.ui.homeTownManager;
            if ((bool) homeTownManager.ladyT && homeTownManager.showLadyT != homeTownManager.ladyT.gameObject.activeSelf)
            {
                homeTownManager.ladyT.gameObject.SetActive(homeTownManager.showLadyT);
            }
            if ((bool )homeTownManager.mrBigguns && homeTownManager.showMrBigguns != homeTownManager.mrBigguns.gameObject.activeSelf)
            {
                homeTownManager.mrBigguns.gameObject.SetActive(homeTownManager.showMrBigguns);
            }
        }
    }

    /// <summary>
    /// The presence of an object tagged QUICK_RESTART changes the path. Overlay hiding, music and
    /// the big room text are skipped, and the first room restores quick-restart state instead of
    /// loading the saved game.
    /// </summary>
    public virtual void RevealRoom()
    {
        MyUI my_ui = hero.ui;
        GameObject quickRestartGO = GameObject.FindWithTag("QUICK_RESTART");
        if (!quickRestartGO)
            my_ui.bigBlackScreenOverlay.HideOverlay(hero);
        state = LevelCreatorState.Idle;
        if (!(currentLevelContainer.activeSelf))
            currentLevelContainer.SetActive(true);
        ApplyHomeTownManagerSettings();
        // The hero stays kinematic while this object's intro speech audio plays, and Update frees
        // the hero later.
        if (hero.GetComponent<Rigidbody2D>().isKinematic && !audio.isPlaying)
            hero.GetComponent<Rigidbody2D>().isKinematic = false;
        if ((!quickRestartGO && !currentLevelContainer.audio.isPlaying))
        {
            currentLevelContainer.audio.enabled = true;
            hero.ui.vm.PlayMusic(currentLevelContainer.audio);
        }
        if (!quickRestartGO)
            my_ui.bigRoomText.Show();
        // Achievements are sent only with a Steam manager, or with mobile buttons plus an object
        // tagged GameCenterAuthenticated. They also require that no kittens were sacrificed and
        // that the cheat lines are hidden.
        if (hero.ui.steamManager || (hero.mobileButtonArea &&
            GameObject.FindGameObjectWithTag("GameCenterAuthenticated")))
        {
            if (hero.kittensSacrificed == 0 && !hero.ui.devConsole.cheatLines.gameObject.activeSelf)
            {
                // ints[0] is the tier index, overwritten in each branch below. ints[1] is the
                // elapsed run time in whole seconds, including time carried over from the saved
                // game.
                List<int> ints = new List<int>();
                ints.Add(1);
                ints.Add(UnityEngine.Mathf.FloorToInt(Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame));
                // The minus one leaves out the first room. For example, 11 rooms created and 0
                // cleared earlier gives 10, which submits tier 1.
                if ((roomsCreated.Count + roomsClearedInPreviousGame - 1) == 10)
                {
                    hero.ui.achievementHelper.SendMessage("Reached10Rooms");
                    hero.ui.achievementHelper.SendMessage("Submit10RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
                    ints[0] = 1;
                    hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", ints);
                }
                else if ((roomsCreated.Count + roomsClearedInPreviousGame - 1) == 20)
                {
                    hero.ui.achievementHelper.SendMessage("Reached20Rooms");
                    hero.ui.achievementHelper.SendMessage("Submit20RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
                    ints[0] = 2;
                    hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", ints);
                }
                else if ((roomsCreated.Count + roomsClearedInPreviousGame - 1) == 30)
                {
                    hero.ui.achievementHelper.SendMessage("Reached30Rooms");
                    hero.ui.achievementHelper.SendMessage("Submit30RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
                    ints[0] = 3;
                    hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", ints);
                }
                else if ((roomsCreated.Count + roomsClearedInPreviousGame - 1) == 40)
                {
                    hero.ui.achievementHelper.SendMessage("Reached40Rooms");
                    hero.ui.achievementHelper.SendMessage("Submit40RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
                    ints[0] = 4;
                    hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", ints);
                }
                else if ((roomsCreated.Count + roomsClearedInPreviousGame - 1) == 50)
                {
                    hero.ui.achievementHelper.SendMessage("Reached50Rooms");
                    hero.ui.achievementHelper.SendMessage("Submit50RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
                    ints[0] = 5;
                    hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", ints);
                }
                else if ((roomsCreated.Count + roomsClearedInPreviousGame - 1) == 60)
                {
                    hero.ui.achievementHelper.SendMessage("Reached60Rooms");
                    hero.ui.achievementHelper.SendMessage("Submit60RoomChallenge", Time.time - hero.timeSpawned + hero.timeElapsedFromPreviousSavedGame);
                    ints[0] = 6;
                    hero.ui.achievementHelper.SendMessage("SubmitSpeedrunScore", ints);
                }
            }
        }
        // A count of 1 means this is the first room of the scene.
        if (roomsCreated.Count == 1)
        {
            if (quickRestartGO)
            {
                hero.ui.punisher.UpdateConversation();
                Destroy(GameObject.FindWithTag("SmallKey"));
                // Needs at least two objects tagged LockedBlock, or the index [1] throws. The
                // block's trigger collider is switched off and its parent is raised by 2.66 units.
                LockedBlockTrigger lockedBlockTrigger =
                    (LockedBlockTrigger)
                        GameObject.FindGameObjectsWithTag("LockedBlock")[1].GetComponent(
                            typeof (LockedBlockTrigger));
                ((BoxCollider2D) lockedBlockTrigger.GetComponent(typeof (BoxCollider2D))).enabled =
                    false;
                lockedBlockTrigger.transform.parent.position =
                    lockedBlockTrigger.transform.parent.position +
                    new UnityEngine.Vector3(0, 2.66f, 0);
                // Each hero gains 10 max health per kitten and is healed to full. For example, 3
                // kittens and 100 max health give 130.
                int kittensToSacrifice =
                    ((QuickRestart) quickRestartGO.GetComponent(typeof (QuickRestart))).kittensToKill;
                ((PixelKittenBasket)
                    GameObject.FindWithTag("PixelKittenBasket").GetComponent(
                        typeof (PixelKittenBasket))).DestroyKittensFromResumingGame(
                            kittensToSacrifice);
                foreach (object o in hero.ui.gameInfo.heroes)
                {
                    Hero resumingHero = (Hero) RuntimeServices.Coerce(o, typeof (Hero));
                    resumingHero.kittensSacrificed = kittensToSacrifice;
                    resumingHero.maxHealth = resumingHero.maxHealth + (kittensToSacrifice * 10);
                    resumingHero.health = resumingHero.maxHealth;
                }
                // Snaps the elevator to its target position and sets its doors silently.
                Elevator elevator =
                    (Elevator)
                        GameObject.FindWithTag("Elevator").GetComponent(typeof (Elevator));
                elevator.transform.position = elevator.buttonPanel.elevatorTargetPosition;
                elevator.topDoor.playSound = false;
                elevator.topDoor.Close();
                elevator.bottomDoor.playSound = false;
                elevator.bottomDoor.Open();
                elevator.isUp = false;
                // Moves every hero 1.5 units to the right of the first fade object named exactly
                // "PassageFadeToBlack Right", then stops searching.
                var fadeToBlacks = GameObject.FindGameObjectsWithTag("PassageFadeToBlack");
                for (int i = 0; i < fadeToBlacks.Length; i++)
                {
                    if ((fadeToBlacks[i] as GameObject).name == "PassageFadeToBlack Right")
                    {
                        foreach (object o in hero.ui.gameInfo.heroes)
                        {
                            Hero heroToMove = (Hero) RuntimeServices.Coerce(o, typeof(Hero));
                            heroToMove.transform.position = (fadeToBlacks[i] as GameObject).transform.position +
                                                       new UnityEngine.Vector3(1.5f, 0, 0);
                        }
                        break;
                    }
                }
            }
            else
            {
                GameSaver.@global.LoadGame();
            }
        }
        // Switching the merchant off and on, with needToReinit set, runs its disable and enable
        // callbacks again.
        hero.homeTownMerchant.needToReinit = true;
        hero.homeTownMerchant.gameObject.SetActive(false);
        hero.homeTownMerchant.gameObject.SetActive(true);
    }

    /// <summary>
    /// Does nothing when the current room has no clips. Otherwise it freezes the hero, lowers the
    /// listener volume to 0.25 and lets this audio source ignore that volume, so the speech plays
    /// at full level. The hero restores the volume 0.15 seconds after the first clip ends. Enabling
    /// this component lets Update play the remaining clips.
    /// </summary>
    public virtual void PlayIntroSpeechClips()
    {
        LevelCreatorRoom levelCreatorRoom = (LevelCreatorRoom) currentLevelContainer.GetComponent(typeof (LevelCreatorRoom));
        if (levelCreatorRoom.introSpeechClips.Count != 0)
        {
            hero.rigidbody2D.isKinematic = true;
            AudioListener.volume = 0.25f;
            audio.clip = levelCreatorRoom.introSpeechClips[0];
            audio.ignoreListenerVolume = true;
            hero.ui.vm.PlaySoundEffect(audio);
            hero.Invoke("RestoreAudioListenerVolume", audio.clip.length + 0.15f);
            ((LevelCreator) GetComponent(typeof (LevelCreator))).enabled = true;
        }
    }

    /// <summary>
    /// Acts only once the audio has stopped. If the finished clip is last, the hero is unfrozen and
    /// the component disabled; otherwise the next clip plays. For example, with 3 clips, the end of
    /// clip 1 starts clip 2. With an empty list the index is -1, which equals Count - 1, so the
    /// component is disabled without touching the hero.
    /// </summary>
    public virtual void Update()
    {
        if (!(audio.isPlaying))
        {
            if (!currentLevelContainer) ((LevelCreator) GetComponent(typeof (LevelCreator))).enabled = false;
            else
            {
                LevelCreatorRoom levelCreatorRoom = (LevelCreatorRoom) currentLevelContainer.GetComponent(typeof (LevelCreatorRoom));
                int i = levelCreatorRoom.introSpeechClips.IndexOf(audio.clip);
                if (i == levelCreatorRoom.introSpeechClips.Count - 1)
                {
                    if (i >= 0) hero.rigidbody2D.isKinematic = false;
                    ((LevelCreator) GetComponent(typeof (LevelCreator))).enabled = false;
                }
                else
                {
                    // A clip not found in a non-empty list gives index -1, so playback restarts at
                    // clip 0.
                    audio.clip = levelCreatorRoom.introSpeechClips[i + 1];
                    hero.ui.vm.PlaySoundEffect(audio);
                }
            }
        }
    }

    /// <summary>
    /// The room at index 0 shows only its own name. Later rooms get "Room N", plus a separator when
    /// they have a name. For example, index 2 with 0 rooms cleared earlier and the name "Crypt"
    /// gives "Room 2:  Crypt". A null string concatenates as empty.
    /// </summary>
    public virtual void UpdateRoomNameGUI()
    {
        if (currentLevelContainer != null)
        {
            LevelCreatorRoom levelCreatorRoom = (LevelCreatorRoom) currentLevelContainer.GetComponent(typeof (LevelCreatorRoom));
            int roomNumber = roomsCreated.IndexOf(levelCreatorRoom);
            string newRoomName = null;
            if (roomNumber > 0)
            {
                newRoomName = newRoomName + "Room " + GetCurrentRoomNumber();
                if (levelCreatorRoom.roomName.Length != 0) newRoomName = newRoomName + ":  ";
            }
            newRoomName = newRoomName + levelCreatorRoom.roomName;
            MyUI my_ui = hero.ui;
            my_ui.roomName.guiText.text = newRoomName;
            // The background width follows the text. For example, text 180 pixels wide sets the
            // width to -200.
            float num2 = -(my_ui.roomName.guiText.GetScreenRect().width + 20);
            UnityEngine.Rect pixelInset = ((RoomNumber) my_ui.roomName.GetComponent(typeof (RoomNumber))).background.pixelInset;
            pixelInset.width = num2;
            ((RoomNumber) my_ui.roomName.GetComponent(typeof (RoomNumber))).background.pixelInset = pixelInset;
        }
    }

    public virtual bool PreviousRoomHasAWaypoint()
    {
        // Returns false when no room exists yet.
        return roomsCreated.Count != 0 && roomsCreated[roomsCreated.Count - 1].hasAWaypoint;
    }

    /// <summary>
    /// With no sequences left, or before any room exists, four forest rooms are queued. Otherwise
    /// one random sequence is drawn, removed from the pool, and its rooms are appended in order.
    /// The integer Range excludes Count, so the index is always valid.
    /// </summary>
    public virtual void SetUpcomingRoomsFromRandomSequence()
    {
        if (roomSequences.Count == 0 || roomsCreated.Count == 0)
        {
			for (int i = 0; i < 4; i++)
				upcomingRoomsToCreate.Add((LevelCreatorRoom) prefabMaster.forestRoom.GetComponent(typeof(LevelCreatorRoom)));
            return;
        }
        LevelCreatorRoomSequence levelCreatorRoomSequence = roomSequences[UnityEngine.Random.Range(0, roomSequences.Count)];
        roomSequences.Remove(levelCreatorRoomSequence);
        foreach (object o in levelCreatorRoomSequence.rooms)
        {
            LevelCreatorRoom room = (LevelCreatorRoom) RuntimeServices.Coerce(o, typeof (LevelCreatorRoom));
            upcomingRoomsToCreate.Add(room);
        }
    }

    /// <summary>
    /// Each call adds a fresh RoomCreator component and gives it to the loading bar. The hero is on
    /// layer 22 only during this call.
    /// </summary>
    public virtual void CreateNewLevel()
    {
        hero.gameObject.layer = 22;
        RoomCreator coroutine = (RoomCreator) gameObject.AddComponent(typeof (RoomCreator));
        hero.ui.loadingBar.roomCreator = coroutine;
        coroutine.CreateRoom();
        hero.gameObject.layer = 13;
    }

    public virtual void FinishCreatingRoomAndReveal()
    {
        // Speech starts before RevealRoom, so the hero is already kinematic and audio is playing
        // when RevealRoom decides whether to unfreeze the hero.
        if (roomToCreate.introSpeechClips.Count != 0) PlayIntroSpeechClips();
        RevealRoom();
    }

    public virtual bool WeShouldSpawnAZaerie()
    {
        // The float Range includes both ends, so the chance is about 4%.
        bool result = UnityEngine.Random.Range(0, 1.0f) <= 0.04f;
        return result;
    }

    /// <summary>
    /// Picks a random floor cell and one random floor-neighbour direction. It then sweeps to the
    /// last floor cell in each direction, giving the two track ends in world units. Needs a
    /// non-empty floorVectors and a chosen cell with at least one floor neighbour, or indexing
    /// possibleLinks throws.
    /// </summary>
    public virtual void InitialisePinwheel(Pinwheel pinwheel)
    {
        pinwheel.Init(hero);
        pinwheel.transform.parent = currentLevelContainer.transform;
        pinwheel.damage = pinwheelStats.damage;
        var position = floorVectors[UnityEngine.Random.Range(0, floorVectors.Count)];
        List<UnityEngine.Vector2> possibleLinks = new List<UnityEngine.Vector2>();
        if (floorVectors.Contains(position + new UnityEngine.Vector2(0, 1)))
            possibleLinks.Add(new UnityEngine.Vector2(0, 1));
        if (floorVectors.Contains(position + new UnityEngine.Vector2(1, 0)))
            possibleLinks.Add(new UnityEngine.Vector2(1, 0));
        if (floorVectors.Contains(position + new UnityEngine.Vector2(0, -1)))
            possibleLinks.Add(new UnityEngine.Vector2(0, -1));
        if (floorVectors.Contains(position + new UnityEngine.Vector2(-1, 0)))
            possibleLinks.Add(new UnityEngine.Vector2(-1, 0));
        var directionToFollow = possibleLinks[UnityEngine.Random.Range(0, possibleLinks.Count)];
        var sweeper = position;
        var foundAPositionB = false;
        while (!foundAPositionB)
        {
            if (floorVectors.Contains(sweeper + directionToFollow))
                sweeper += directionToFollow;
            else
            {
                pinwheel.positionA = sweeper * scale;
                foundAPositionB = true;
            }
        }
        var sweeper2 = position;
        var foundAPositionA = false;
        while (!foundAPositionA)
        {
            if (floorVectors.Contains(sweeper2 - directionToFollow))
                sweeper2 -= directionToFollow;
            else {
                pinwheel.positionB = sweeper2*scale;
                foundAPositionA = true;
            }
        }
        // The direction is axis-aligned, so the two ends share x for a vertical track or y for a
        // horizontal one. For example, from (3, 5) going (0, 1) through floor at y 2–7, the ends
        // are (3, 7) and (3, 2), and column 3 is recorded. A later pinwheel on column 3 is
        // destroyed even if its rows differ.
        if (sweeper.x == sweeper2.x) {
            if (pinwheelXs.Contains((int) sweeper.x))
                Destroy(pinwheel.gameObject);
            else pinwheelXs.Add((int) sweeper.x);
        } else if (sweeper.y == sweeper2.y) {
            if (pinwheelYs.Contains((int) sweeper.y))
                Destroy(pinwheel.gameObject);
            else pinwheelYs.Add((int) sweeper.y);
        }
    }
    
    public virtual void GiveSmallKeyToMonster(Monster monster) 
    {
        // The key spawns at the monster's position and is attached to the monster as loot.
        GameObject item = (GameObject) Object.Instantiate(smallKeyPrefab, monster.gameObject.transform.position, UnityEngine.Quaternion.identity);
        monster.AddLoot(item);
    }
    
    /// <summary>
    /// Marks the neighbour cell as a wall unless it is already floor or wall. A cell already in
    /// wallVectors is skipped entirely, so it is not added to passageWallVectors even when the base
    /// cell is passage floor.
    /// </summary>
    public virtual void AddWallVectorIfNeeded(UnityEngine.Vector2 baseFloorVector, UnityEngine.Vector2 offset) 
    {
        UnityEngine.Vector2 key = (baseFloorVector + offset);
        if (!(floorVectors.Contains(key)) && !(wallVectors.Contains(key))) 
        {
            wallVectors.Add(key);
            if (passageFloorVectors.Contains(baseFloorVector) && !(passageWallVectors.Contains(key)))
                passageWallVectors.Add(key);
        }
    }
    
    public virtual bool TrapShouldBeCreated() 
    {
        // Returns true when the roll is at most 0.33, about one time in three.
        return (UnityEngine.Random.Range(0, 1.0f) > 0.33f ? 0 : 1) != 0;
    }
    
    public virtual GameObject GetRandomBlockTrap() 
    {
        // Needs at least one block trap prefab. An empty list makes the index throw.
        return blockTrapPrefabs[UnityEngine.Random.Range(0, blockTrapPrefabs.Count)];
    }
    
    /// <summary>
    /// Checks whether the two vectors share a row or column by exact float equality. For example,
    /// (2, 5) and (2, 9) give true, while (1, 1) and (2, 2) give false.
    /// </summary>
    public virtual bool VectorsIntersect(UnityEngine.Vector2 a, UnityEngine.Vector2 b) 
    {
        bool value = a.x == b.x;
        if (!(value)) 
        {
            value = a.y == b.y;
        }
        return (bool) value;
    }
}
