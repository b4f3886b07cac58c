/*
 * Runs one player character. Awake gives the hero its starting stats, cosmetics and gear, and adds
 * it to the shared ui.gameInfo.heroes list. Update then handles each frame: it reads input, moves
 * the transform directly, undoes steps into walls, starts jumps, and either carries out or labels
 * the single interaction trigger under the hero's position. DealDamage scales incoming hits
 * through punishments, resistances and a cap, then drives feedback and Die. CanDoStuff is the
 * common gate for movement, interaction and shield blocking. In co-op every hero reads the same
 * heroes list, and per-player arrays are indexed by player.number - 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Hero : Creature
{
	public List<GameObject> colliderCornerPoints;
	public float timeFinishedWaypointing;
	public int healthVialMultiplier;
	public int attackVialMultiplier;
	public int mysteryVialMultiplier;
	/// <summary>
	/// Awake copies this into maxSouls, so the starting soul cap is 15.
	/// </summary>
	[NonSerialized]
	public static int maxSoulsIncrement = 15;
	public float attackRateLimit;
	public float timeLastAttacked;
	public float timeElapsedFromPreviousSavedGame;
	public bool wasLoadedFromSave;
	public HeroInputRateLimiter rateLimiter;
	public HeroInput input;
	public HeroInputAxisHelper inputAxisHelper;
	public Hero thisHero;
	public GameObject reviveTrigger;
	public Player player;
	public Merchant homeTownMerchant;
	public HeroStats stats;
	public EquipmentManager em;
	public Passives passives = new Passives();
	public HeroBuffs buffs;
	public ParticleSystem antiStunRings;
	public ParticleSystem antiStunRingFlakes;
	public int level;
	public GameObject redArrow;
	public Quaternion originalWeaponRotation;
	public GameObject fireballPrefab;
	public GameObject targetMonster;
	public GameObject coinPrefab;
	public GameObject bloodSplashPrefab;
	public AudioClip hitSound;
	public AudioSource hitAudioSource;
	public GameObject floatingTextPrefab;
	public GameObject cameras;
	public float screenShakeStart;
	public float screenShakeStop;
	public Shield shield;
	public AudioClip shieldBlockSound;
	public GameObject shieldBlockSparkPrefab;
	public float timeLastPressedA;
	public float timeLastPressedD;
	public GameObject bombPrefab;
	/// <summary>
	/// Update stores the position here at the start of each live frame before moving. That gives
	/// fakeVelocity, for example a 0.1 unit move over a 0.02 s frame is 5 units per second, and
	/// gives the spot to snap back to when the hero walks into a wall.
	/// </summary>
	public Vector3 previousPosition;
	public Vector3 fakeVelocity;
	public BloodOverlay bloodOverlay;
	/// <summary>
	/// Awake sets this to 6. Update scales it by the movement-speed gear percentage and by
	/// slowdowns such as flinching, the flamethrower, stealth-kill zoom and a raised shield.
	/// </summary>
	public float baseMoveSpeed;
	public ActionSlot selectedActionSlot;
	public HeartBar heartBar;
	public GUIText bigRedText;
	public InteractionText interactionText;

	public GameObject rightArm;
	public GameObject leftArm;

	public GUIText healthText;

	public ParticleSystem heartSparkles;
	public SpriteRenderer heartGradient;

	public ParticleSystem soulDust;
	public ParticleSystem soulDustRed;
	public ParticleSystem soulDustGreen;
	public ParticleSystem soulDustPurple;
	public AudioSource soulDustSound;
	public SpriteRenderer soulGradient;

	public AudioSource coinSound;

	public ParticleSystem feetDust;
	public AudioSource footstepSound;
	public AudioSource elevatorFootstepSound;

	public ParticleSystem jumpSparks;

	public Vector3 jumpSparksOrigForward;

	public GameObject feetPosition;
	public AudioSource keyPickupSound;
	public AudioSource healthWarningSound;
	public LevelCreator levelCreator;
	/// <summary>
	/// Each successful cage or locked-block interaction spends one key and refreshes the on-screen
	/// counter through UpdateCollectablesText.
	/// </summary>
	public int smallKeys;
	
	public int souls;
	public int maxSouls;
	public int coins;
	public AudioSource lightningBlockSound;
	public AudioSource shieldBlockAudioSource;
	public GameObject futureWallCheck;
	public GameObject futureWallBackCheck;
	public bool isStunned;
	public GameObject neck;
	public ParticleSystem ogreStunParticles;
	public Conversation currentConversation;
	public ParticleSystem waypointSwirls;
	/// <summary>
	/// While true, the hero takes no damage (CanTakeDamage, DealDamage) and cannot act
	/// (CanDoStuff).
	/// </summary>
	public bool isWaypointing;
	public MyUI ui;
	public HeroDrippingHydraVomit drippingHydraVomit;
	public AudioSource starGetSound;
	public ParticleSystem starSparklesGet;
	public AudioSource keyRequiredSound;
	public Inventory inventory;
	public int flagsTurnedIn;
	public GameObject baseballGrenadeEmptyTarget;
	public AudioSource maxHealthIncreaseSound;
	public AudioSource soulsAreMaxedOutAudio;
	public float timeSpawned;
	public float timeDied;
	public int roomsCleared;
	public CutsceneController cutsceneController;
	public HeroItemGet itemGet;
	public HealthPotionSwirls healthPotionSwirls;
	/// <summary>
	/// A fraction of maxHealth. HealthIsLow is true once health is at or below maxHealth times this
	/// value.
	/// </summary>
	public float healthWarningThreshold;
	public ParticleSystem iceWandFloatySparkles;
	public bool isUsingFlamethrower;
	public int kittensSacrificed;
	public int eventsCompleted;
	public AudioSource healthGlobePickupSound;
	public ParticleSystem healthGlobeHealingParticles;
	public Color skinColor;
	public Hat hat;
	public Hair hair;
	public Outfit outfit;
	public Pants pants;
	public SpriteRenderer rightSleeve;
	public SpriteRenderer leftSleeve;
	public SpriteRenderer head;
	public bool isStealthed;
	public HeroIsStealthed stealthComponent;
	public SpriteRenderer eyesWhite;
	public ParticleSystem emeraldStealthSmoke;
	public ParticleSystem emeraldStealthSmoke2;
	public SpriteRenderer emeraldDaggerGlow;
	public GameObject soulGroupPoint;
	/// <summary>
	/// A level-up statue only starts its sequence when this list holds at least one group. The same
	/// check picks the statue's prompt text.
	/// </summary>
	public List<SoulGroup> soulGroups = new List<SoulGroup>();
	public int soulGroupsTurnedIn;
	public float timeLastHit;
	public KeybindHelper keybindHelper;
	public RevivingAHero revivingAHero;
	public ReviveBar reviveBar;
	public HeroMultiplayerGlow multiplayerGlow;
	public SpriteHitFlasher skinSpriteFlasher;
	public AudioSource revivalTune;
	public MobileMovementArea mobileMovementArea;
	public MobileButtonArea mobileButtonArea;
	/// <summary>
	/// DealDamage reads these two flags only when a hit brings health to zero. It clears them at
	/// the end of every call, so each flag covers a single hit.
	/// </summary>
	public bool hitByGrenade;
	public bool hitByRocketLauncher;
	public bool needToSpawnChestWithWeapon;
	public AudioSource healthRegenSound;
	public AudioSource healthOnKillSound;

	/// <summary>
	/// Only a stored value of exactly 1 turns auto-equip on. An unset preference reads as 0 from
	/// PlayerPrefs, so the option starts off.
	/// </summary>
	public static bool AutoEquipBetterLoot() => PlayerPrefs.GetInt("AutoEquipBetterLoot") == 1;

	public override bool TattieBogle()
	{
		return false;
	}

	/// <summary>
	/// Adds the hero's base damage, the equipped weapon's base damage and the gear base bonus, then
	/// one weapon-specific bonus. Example: hero 0, axe 5, gear base 2, axe bonus 3, melee bonus 1
	/// gives 11. If the equipped item has no Weapon2 component, only the hero's base damage is
	/// returned.
	/// </summary>
	public override int GetCurrentBaseDamageWithWeapon()
	{
		int ret = 0;

		// inventory.equippedItem must be set. If it lacks a Weapon2 component, GetComponent
		// returns null, the check fails, and the else branch runs.
		Weapon2 weaponInHand = (Weapon2)inventory.equippedItem.GetComponent(typeof(Weapon2));
		if (weaponInHand)
		{
			int finalDamage = baseDamage + weaponInHand.baseDamage + passives.gear_baseDamage;

			Axe axe = (Axe)weaponInHand.GetComponent(typeof(Axe));
			BaseballGrenade grenade = (BaseballGrenade)weaponInHand.GetComponent(typeof(BaseballGrenade));
			EmeraldDagger dagger = (EmeraldDagger)weaponInHand.GetComponent(typeof(EmeraldDagger));
			Flamethrower flamethrower = (Flamethrower)weaponInHand.GetComponent(typeof(Flamethrower));
			Katana katana = (Katana)weaponInHand.GetComponent(typeof(Katana));
			IceWand iceWand = (IceWand)weaponInHand.GetComponent(typeof(IceWand));
			RocketLauncher rocketLauncher = (RocketLauncher)weaponInHand.GetComponent(typeof(RocketLauncher));

			// The branches are tested in order, so an item carrying more than one of these
			// components gets only the first match. Melee bonuses go to the axe, dagger and
			// katana, and explosion bonuses go to the grenade and rocket launcher. The
			// flamethrower and ice wand get only their own bonus.
			if (axe)
			{
				finalDamage += passives.gear_axeDamage + passives.gear_meleeDamage;
			}
			else if (grenade)
			{
				finalDamage += passives.gear_grenadeDamage + passives.gear_explosionDamage;
			}
			else if (dagger)
			{
				finalDamage += passives.gear_emeraldDaggerDamage + passives.gear_meleeDamage;
			}
			else if (flamethrower)
			{
				finalDamage += passives.gear_flamethrowerDamage;
			}
			else if (katana)
			{
				finalDamage += passives.gear_katanaDamage + passives.gear_meleeDamage;
			}
			else if (iceWand)
			{
				finalDamage += passives.gear_iceWandDamage;
			}
			else if (rocketLauncher)
			{
				finalDamage += passives.gear_rocketLauncherDamage + passives.gear_explosionDamage;
			}

			ret = finalDamage;
		}
		else
		{
			ret = baseDamage;
		}

		return ret;
	}

	/// <summary>
	/// The wallet and the lifetime earned total rise together, so stats.coinsEarned counts all
	/// income even after coins are spent.
	/// </summary>
	public override void GiveCoins(int amount)
	{
		coins += amount;
		stats.coinsEarned = stats.coinsEarned + amount;
	}

	/// <summary>
	/// The balance is not checked here, so callers must decide whether the hero can afford the
	/// amount before calling.
	/// </summary>
	public override void SpendCoins(int amount)
	{
		coins -= amount;
		stats.coinsSpent = stats.coinsSpent + amount;
	}

	/// <summary>
	/// player.number counts from 1 and the array from 0, so player 1 reads index 0 and player 2
	/// reads index 1.
	/// </summary>
	public override LocalCoopSetupInputType GetPlayerInputType() => ui.gameInfo.playerInputTypes[player.number - 1];


	/// <summary>
	/// Each test runs only if the one before passed. The result is true only when the hero is not
	/// waypointing, is alive, and has positive health.
	/// </summary>
	public override bool CanTakeDamage()
	{
		bool ret = !isWaypointing;
		if (ret)
		{
			ret = isAlive;
		}
		if (ret)
		{
			ret = health > 0;
		}

		return ret;
	}

	/// <summary>
	/// Checks every hero's copy of the clip, so in co-op only one plays at a time. The global
	/// listener volume drops to 0.25 while this source ignores listener volume, so the cue stands
	/// out. Volume is restored by name-based Invoke after the clip length plus 0.15 s, for example
	/// 2.15 s for a 2 s clip, so RestoreAudioListenerVolume must keep its name.
	/// </summary>
	public override void PlaySoulsAreMaxedOutAudio()
	{
		bool shouldPlayAudio = true;
		foreach (var hero in ui.gameInfo.heroes)
		{
			if (hero.soulsAreMaxedOutAudio.isPlaying)
			{
				shouldPlayAudio = false;
				break;
			}
		}
		if (shouldPlayAudio)
		{
			AudioListener.volume = 0.25f;
			soulsAreMaxedOutAudio.ignoreListenerVolume = true;
			ui.vm.PlaySoundEffect(soulsAreMaxedOutAudio);
			Invoke("RestoreAudioListenerVolume", soulsAreMaxedOutAudio.clip.length + 0.15f);
		}
	}
	/// <summary>
	/// Always sets volume back to 1, not to whatever level was set before the clip played.
	/// </summary>
	public override void RestoreAudioListenerVolume() => AudioListener.volume = 1;

	/// <summary>
	/// Tries a root-level object named Hero first and falls back to the first object tagged Hero.
	/// In co-op it returns whichever one is found. At least one such object must exist for the
	/// GetComponent call to succeed.
	/// </summary>
	public static Hero GetHero()
	{
		GameObject heroObject = GameObject.Find("/Hero");
		if (!heroObject)
		{
			heroObject = GameObject.FindGameObjectWithTag("Hero");
		}
		return (Hero)heroObject.GetComponent(typeof(Hero));
	}

	/// <summary>
	/// A stealthed hero is never seen. Otherwise the hero is visible unless the 2D line from the
	/// viewer to the hero, using only x and y and layer mask 1, crosses a collider tagged Block.
	/// Hits with other tags do not hide the hero.
	/// </summary>
	public override bool IsInViewFromPosition(Vector3 fromPoint)
	{
		bool ret;

		if (isStealthed)
		{
			ret = false;
		}
		else
		{
			ret = true;

			RaycastHit2D[] hits = Physics2D.LinecastAll(new Vector2(fromPoint.x, fromPoint.y), new Vector2(transform.position.x, transform.position.y), 1);
			if (hits.Length > 0)
			{
				for (int i = 0; i < hits.Length; i++)
				{
					if (hits[i])
					{
						if (hits[i].transform.gameObject.tag == "Block")
						{
							ret = false;
							break;
						}
					}
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// An inactive mobile button area is switched off and both mobile references are cleared. Later
	/// code then treats a null mobileButtonArea as "not on mobile", for example when building
	/// prompts and deciding achievements.
	/// </summary>
	public override void Awake()
	{
		if (mobileButtonArea && !mobileButtonArea.gameObject.activeSelf)
		{
			mobileButtonArea.DisableGameObjects();
			mobileMovementArea = null;
			mobileButtonArea = null;
		}

		thisHero = (Hero)GetComponent(typeof(Hero));

		Screen.showCursor = false;

		timeSpawned = Time.time;

		level = 1;
		baseDamage = 0;
		maxSouls = maxSoulsIncrement;
		// Random.Range with integers excludes its upper bound, so the starting crit chance is 1 to
		// 5, used as a percent by GetAdjustedDamage.
		passives.critChance = UnityEngine.Random.Range(1, 6);
		passives.rarityChance = 0.333f;

		// ui and levelCreator must be fetched first, because input setup, the GUI, the heroes list
		// and the welcome log entry all use them.
		ui = MyUI.GetUI();
		levelCreator = LevelCreator.GetLevelCreator();
		input.Init(thisHero, false);
		ui.massiveGui.Init(thisHero);
		// Registering here makes this hero count in every co-op loop: CanDoStuff, the waypoint
		// all-present check, conversation facing, and the maxed-souls audio check.
		ui.gameInfo.heroes.Add(thisHero);

		string msg = "Welcome to Tallowmere version " + levelCreator.versionChecker.thisVersion + ".  Please enjoy your stay.";
		ui.combatLog.AddEntryWithTextures(msg, ui.combatLog.wallTexture, ui.combatLog.wallTexture, ui.combatLog.wallTexture);

		if (!levelCreator && !GameObject.FindWithTag("QUICK_RESTART"))
		{
			ui.bigBlackScreenOverlay.HideOverlay(thisHero);
		}

		souls = 0;
		isAlive = true;
		smallKeys = 0;
		coins = 0;

		// The sparks' starting direction is saved so DoJumpEffects can reset it before each jump
		// burst.
		jumpSparksOrigForward = jumpSparks.transform.forward;

		// Cosmetics
		PrefabMaster prefabMaster = PrefabMaster.GetPrefabMaster();
		// These locals share names with the hero's hair, outfit and shield fields. The lines below
		// assign only the locals. The outfit and shield each get an EquipmentAttributes component
		// added at runtime and random attributes rolled with argument 1 before they are equipped.
		Hair hair = (Hair)GameObject.Instantiate(prefabMaster.defaultHair).GetComponent(typeof(Hair));
		hair.Equip(thisHero);
		Outfit outfit = (Outfit)GameObject.Instantiate(prefabMaster.treasureHunterOutfit).GetComponent(typeof(Outfit));
		EquipmentAttributes eq2 = (EquipmentAttributes)outfit.gameObject.AddComponent(typeof(EquipmentAttributes));
		eq2.AssignRandomAttributes(1, thisHero);
		outfit.Equip(thisHero);

		Shield shield = (Shield)GameObject.Instantiate(prefabMaster.defaultShield).GetComponent(typeof(Shield));
		EquipmentAttributes eq3 = (EquipmentAttributes)shield.gameObject.AddComponent(typeof(EquipmentAttributes));
		eq3.panelIconTexture = ui.massiveGui.defaultShieldTexture;
		eq3.AssignRandomAttributes(1, thisHero);
		shield.Equip(thisHero);

		// Refreshed after the cosmetics are equipped so the equipment panel shows the new outfit
		// and shield.
		ui.massiveGui.UpdateWeaponItems();
		ui.massiveGui.UpdateOutfitItems();
		ui.massiveGui.UpdateShieldItems();
		ui.massiveGui.UpdatePotionItems();
		ui.massiveGui.UpdateHeadgearItems();

		// Starting items
		inventory.playAcquiredSpeech = false;

		// Both starting items are added while playAcquiredSpeech is off, so they are silent. The
		// axe is then equipped with false, and the speech flag is turned back on only after that.
		Axe axe = (Axe)GameObject.Instantiate(prefabMaster.axe).GetComponent(typeof(Axe));
		EquipmentAttributes eq = (EquipmentAttributes)axe.gameObject.AddComponent(typeof(EquipmentAttributes));
		eq.panelIconTexture = ui.massiveGui.axeTexture;
		eq.AssignRandomAttributes(1, thisHero);
		inventory.AddItemToInventory(axe);

		HealthPotion pot = (HealthPotion)GameObject.Instantiate(prefabMaster.healthPotion).GetComponent(typeof(HealthPotion));
		inventory.AddItemToInventory(pot);

		inventory.Equip(axe.gameObject, false);
		inventory.playAcquiredSpeech = true;
		inventory.UpdateEquipmentText(true);

		isFlinching = false;

		baseMoveSpeed = 6f;

		// Starts at full health. maxHealth comes from the inherited creature values.
		health = maxHealth;

		if (!interactionText)
		{
			interactionText = ui.interactionText;
		}

		UpdateCollectablesText();
		isStunned = false;

		bloodOverlay = ui.bloodOverlay;
	}

	/// <summary>
	/// Runs after every Awake. This catches an interactionText that was assigned in Awake from ui
	/// but still has no canvas text component linked.
	/// </summary>
	public override void Start()
	{
		HeroCollectablesText.UpdateSoulText(thisHero);

		if (!interactionText.canvasText)
		{
			interactionText.canvasText = ui.canvasInteractionText.GetComponent<Text>();
		}
	}

	/// <summary>
	/// Pitch is 1.02 while spinning, 0.95 with the shield raised, and 1 otherwise. Volume is 0.5
	/// when stealthed or 1 otherwise, times a tenth of sfxLevel: sfxLevel 10 keeps it, 5 halves it.
	/// The sparks are skipped entirely while stealthed.
	/// </summary>
	public override void DoJumpEffects(bool playSound)
	{
		if (playSound)
		{
			if (((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled)
			{
				audio.pitch = 1.02f;
			}
			else
			{
				audio.pitch = shield.IsRaised() ? 0.95f : 1;
			}
			audio.volume = isStealthed ? 0.5f : 1;
			audio.volume = audio.volume * (ui.vm.sfxLevel * 0.1f);
			audio.Play();
		}

		if (!isStealthed)
		{
			// Mirrors the sparks to match the hero's facing, using the sign of localScale.x, and
			// places them at the sprite's bottom edge. A raised shield halves the burst from 30
			// particles to 15.
			if (transform.localScale.x < 0)
			{
				jumpSparks.transform.localScale = new Vector3(-1, jumpSparks.transform.localScale.y, jumpSparks.transform.localScale.z);
			}
			else
			{
				jumpSparks.transform.localScale = new Vector3(1, jumpSparks.transform.localScale.y, jumpSparks.transform.localScale.z);
			}
			jumpSparks.transform.forward = jumpSparksOrigForward;

			SpriteRenderer spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
			jumpSparks.transform.position = new Vector3(transform.position.x, transform.position.y + spriteRenderer.sprite.bounds.min.y, 0);

			jumpSparks.Emit(shield.IsRaised() ? 15 : 30);
		}
	}

	/// <summary>
	/// A solo hero may always use the keyboard. With two or more heroes, only the one whose
	/// assigned input type is Keyboard may.
	/// </summary>
	public override bool CanUseKeyboard()
	{
		bool ret = ui.gameInfo.heroes.Count < 2;
		if (!ret)
		{
			ret = GetPlayerInputType() == LocalCoopSetupInputType.Keyboard;
		}
		return ret;
	}

	/// <summary>
	/// Each frame does nothing but hide the prompt when time is stopped or the hero is dead.
	/// Otherwise, in order, it tracks velocity, clamps health, moves, blocks against walls, updates
	/// the walking animation, jumps, and then runs or labels the trigger underfoot. Interaction
	/// uses only the trigger found at the hero's position.
	/// </summary>
	public override void Update()
	{
		bool movingLeft = false;
		bool movingRight = false;

		// Either mouse button press locks the cursor. This runs even while the game is paused.
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			Screen.lockCursor = true;
		}

		LevelUpVial vial = null;
		LevelUpStatue statue = null;
		// Read before the pause check. A raised club later blocks both horizontal movement and
		// jumping.
		SpikedClub club = (SpikedClub)inventory.equippedItem.GetComponent(typeof(SpikedClub));

		if (Time.timeScale > 0)
		{
			if (isAlive)
			{
				fakeVelocity = (transform.position - previousPosition) / Time.deltaTime;
				previousPosition = transform.position;

				// Caps health at maxHealth every live frame, so any overheal elsewhere is trimmed
				// here.
				if (health > maxHealth)
				{
					health = maxHealth;
				}

				Flamethrower flamethrower = (Flamethrower)inventory.equippedItem.GetComponent(typeof(Flamethrower));
				// The flamethrower counts as in use only while Attack is held with the shield
				// lowered. Its slowdowns for walking and jumping follow from this flag.
				if (flamethrower && !shield.IsRaised() && HeroInput.GetAction(MimAction.Attack, thisHero))
				{
					isUsingFlamethrower = true;
				}
				else
				{
					isUsingFlamethrower = false;
				}

				// gear_movementSpeed is a percentage: 20 gives 6 + 6 * 0.2 = 7.2. Only one
				// slowdown applies, in the order flinch (x0.2), flamethrower (x0.5), stealth-kill
				// zoom (x0.75). A raised shield then halves the step again, so 7.2 becomes 3.6.
				float multiplierFromSpeedBoot = (passives.gear_movementSpeed * 1f /100);
				float speedScalar = baseMoveSpeed + baseMoveSpeed * multiplierFromSpeedBoot;

				if (isFlinching)
				{
					speedScalar *= 0.2f;
				}
				else if (isUsingFlamethrower)
				{
					speedScalar *= 0.5f;
				}
				else if (ui.cameraContainer.stealthKillZoom.zoomingIn)
				{
					speedScalar *= 0.75f;
				}

				// When the hero cannot act, walking stops, the prompt hides, and no movement, jump
				// or interaction is processed this frame.
				if (!CanDoStuff())
				{
					if (((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled)
					{
						((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = false;
					}
					if (((GameObject)interactionText.gameObject).activeSelf)
					{
						interactionText.gameObject.SetActive(false);
					}
				}
				else
				{
					if (!ui.weaponWheel.IsActive())
					{
						if (!club || !club.clubIsUp)
						{
							movingLeft = HeroInput.GetAction(MimAction.MoveLeft, thisHero);
							movingRight = HeroInput.GetAction(MimAction.MoveRight, thisHero);
							// Opposite inputs cancel, so holding both keys moves nothing.
							// Horizontal physics velocity is zeroed and the transform is moved
							// directly, so walking does not depend on the rigidbody. Facing flips
							// only with the shield lowered, which lets the hero back away behind a
							// raised shield. A flip is not restarted while one is already running.
							if (movingLeft && !movingRight)
							{
								rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
								transform.position = new Vector3(transform.position.x - ((!shield.IsRaised()) ? speedScalar : speedScalar * 0.5f) * Time.deltaTime, transform.position.y, transform.position.z);
								if (!shield.IsRaised())
								{
									if (movingLeft && !((ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping))).enabled)
									{
										((ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping))).FlipToNegative();
									}
								}
							}
							if (movingRight && !movingLeft)
							{
								rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
								transform.position = new Vector3(transform.position.x + ((!shield.IsRaised()) ? speedScalar : speedScalar * 0.5f) * Time.deltaTime, transform.position.y, transform.position.z);
								if (!shield.IsRaised())
								{
									if (movingRight && !((ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping))).enabled)
									{
										((ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping))).FlipToPositive();
									}
								}
							}
						}
					}
					// If the probe on the side being walked toward overlaps a Block other than
					// TheCage, the hero snaps back to previousPosition. previousPosition was set
					// earlier this frame before the move, so only this frame's step is undone.
					bool isBanging = false;

					if (movingLeft || movingRight)
					{
						GameObject futureWallCheckObj = null;
						// The check chooses which probe to use. With a non-negative x scale, the
						// hero faces right, so walking left uses the back probe. With a negative
						// scale, walking right uses the back probe.
						if ((transform.localScale.x >= 0) && movingLeft || (transform.localScale.x < 0) && movingRight)
						{
							futureWallCheckObj = futureWallBackCheck;
						}
						else
						{
							futureWallCheckObj = futureWallCheck;
						}
						Collider2D overlapBlock = Physics2D.OverlapPoint(futureWallCheckObj.transform.position, 1);
						if (overlapBlock)
						{
							if (overlapBlock.gameObject.tag == "Block" && overlapBlock.gameObject.name != "TheCage")
							{
								isBanging = true;
								transform.position = previousPosition; // put hero back where we found him
								// turn off the animator since we didn't currently walk anywhere
								if (((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled)
								{
									((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = false;
								}
							}
						}
					}

					// A single-direction press starts the walk animation, and releasing that key
					// with the other not held stops it. The final check catches the cases where no
					// key or both keys are held.
					if (!isBanging)
					{
						bool moveRightUp = HeroInput.GetActionUp(MimAction.MoveRight, thisHero);
						bool moveLeftUp= HeroInput.GetActionUp(MimAction.MoveLeft, thisHero);
						// Walking, Animator vers.
						if (movingRight && !movingLeft)
						{
							if (!((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled)
							{
								((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = true;
							}
						}
						else if (moveRightUp && !movingLeft)
						{
							// turn off the animator since we stopped walking
							((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = false;
						}
						if (movingLeft && !movingRight)
						{
							if (!((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled)
							{
								((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = true;
							}
						}
						else if (moveLeftUp && !movingRight)
						{
							// turn off the animator since we stopped walking
							((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = false;
						}

						if (((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled) // Player thinks he might be walking
						{
							if ((!movingLeft && !movingRight) || (movingLeft && movingRight))
							{
								// Nah, he's not walking
								((HeroIsWalking)GetComponent(typeof(HeroIsWalking))).enabled = false;
							}
						}
					}
					

					// Vertical velocity is zeroed before the force is added, so a jump does not
					// depend on how fast the hero was falling. The forces are 775 normally, 581.25
					// (0.75x) during stealth-kill zoom, and 387.5 (0.5x) with the shield raised or
					// the flamethrower in use. Carrying the flamethrower without firing it also
					// stops horizontal drift.
					if (HeroInput.GetActionDown(MimAction.Jump, thisHero))
					{
						if (!club || !club.clubIsUp)
						{
							if (!isStealthed)
							{
								stealthComponent.Unstealth();
							}

							feetDust.enableEmission = false;
							float jumpHeight = 0;
							if (shield.IsRaised() || isUsingFlamethrower)
							{
								jumpHeight = 387.5f;
							}
							else if (ui.cameraContainer.stealthKillZoom.zoomingIn)
							{
								jumpHeight = 581.25f;
							}
							else
							{
								jumpHeight = 775;
							}
							rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);

							if (!isUsingFlamethrower && flamethrower)
							{
								rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
							}

							rigidbody2D.AddForce(new Vector2(0, jumpHeight));
							stats.jumps = stats.jumps + 1;
							// Because of operator precedence, a stealthed hero always spins.
							// Otherwise there is a one-in-three chance, and only when not already
							// spinning, with the shield lowered, and with no flamethrower or flag
							// banner equipped.
							if (isStealthed || !((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled && !shield.IsRaised() && UnityEngine.Random.Range(0f, 1f) <= 0.333f && !flamethrower && !inventory.equippedItem.GetComponent(typeof(FlagBanner)))
							{
								Spin();
							}
							DoJumpEffects(true);
						}
					}

					// The wheel counts as usable only while it is shown, not hiding, and the hero
					// is not holding a flag banner. The point query fills a single slot, so when
					// triggers overlap only one is used. Interaction pauses for 0.5 s after
					// waypointing: a hero who finished at 10.2 s can interact again at 10.7 s.
					bool weaponWheelIsActive = ui.weaponWheel.wheelObjectRectTransform.gameObject.activeSelf && !ui.weaponWheel.hiding && inventory.equippedItem.gameObject.tag != "FlagBanner"; // flag banner
					Collider2D[] hitColliders = new Collider2D[1];
					int numFound = Physics2D.OverlapPointNonAlloc(new Vector2(transform.position.x, transform.position.y), hitColliders, 8388608);
					if ((weaponWheelIsActive || numFound > 0) && !(Time.time - thisHero.timeFinishedWaypointing < 0.5f))
					{
						TreasureChest otherChest = null;
						if (HeroInput.GetActionDown(MimAction.Interact, thisHero))
						{
							// An open weapon wheel takes priority over any trigger underfoot.
							// Interact switches it between Normal and Edit mode.
							if (weaponWheelIsActive)
							{
								if (ui.weaponWheel.mode == WeaponWheelMode.Normal)
								{
									ui.weaponWheel.ActivateEditMode();
								}
								else if (ui.weaponWheel.mode == WeaponWheelMode.Edit)
								{
									ui.weaponWheel.ExitEditMode();
								}
							}
							else
							{
								string tag = hitColliders[0].gameObject.tag;
								// The revive trigger sits on a child of the fallen hero, so the
								// Hero component is read from its parent. Reviving is not started
								// while that hero's revive bar is already showing.
								if (tag == "DeadHero")
								{
									Hero hero = (Hero)hitColliders[0].gameObject.transform.parent.gameObject.GetComponent(typeof(Hero));
									if (!hero.reviveBar.gameObject.activeSelf)
									{
										revivingAHero.BeginRevivingHero(hero);
									}
								}
								else if (tag == "LevelUpStatue")
								{
									// A busy statue ignores the press. Without a soul group the
									// hero gets the same shake and key-required sound used for
									// other refusals.
									statue = (LevelUpStatue)hitColliders[0].gameObject.GetComponent(typeof(LevelUpStatue));
									if (!statue.isBusy)
									{
										if (thisHero.soulGroups.Count > 0)
										{
											statue.StartSequence(thisHero);
										}
										else
										{
											ShakeScreen();
											ui.vm.PlaySoundEffect(keyRequiredSound);
										}
									}
								}
								else if (tag == "PixelKittenBasket")
								{
									stealthComponent.Unstealth();
									PixelKittenBasket canister = (PixelKittenBasket)hitColliders[0].gameObject.GetComponent(typeof(PixelKittenBasket));
									canister.SacrificeAKitten();
								}
								else if (tag == "ButtonsController")
								{
									stealthComponent.Unstealth();
									ControllerSetup controller = (ControllerSetup)hitColliders[0].gameObject.GetComponent(typeof(ControllerSetup));
									controller.Begin(thisHero);
								}
								else if (tag == "VsyncTerminal")
								{
									VsyncTerminal terminal = (VsyncTerminal)hitColliders[0].gameObject.GetComponent(typeof(VsyncTerminal));
									terminal.ToggleVsync();
								}
								else if (tag == "CageUnlockTrigger")
								{
									// Spends one key, breaks stealth and refreshes the key counter
									// before freeing the QuestGiver on the trigger's parent. With
									// no keys the hero gets the refusal feedback.
									if (smallKeys != 0)
									{
										smallKeys--;
										stealthComponent.Unstealth();
										UpdateCollectablesText();
										QuestGiver qg = (QuestGiver)hitColliders[0].gameObject.transform.parent.GetComponent(typeof(QuestGiver));
										qg.EscapeFromCage();
									}
									else
									{
										ui.vm.PlaySoundEffect(keyRequiredSound);
										ShakeScreen();
									}
								}
								else if (tag == "FinaleTrigger")
								{
									stealthComponent.Unstealth();
									// Disabling the trigger's collider means the point query no
									// longer finds it, so the finale scene cannot be started
									// twice.
									hitColliders[0].gameObject.GetComponent<BoxCollider2D>().enabled = false;
									FinaleCC finaleCC = (FinaleCC)GameObject.FindWithTag("FinaleCC").GetComponent(typeof(FinaleCC));
									finaleCC.StartScene(thisHero);
								}
								else if (tag == "MrBigguns")
								{
									stealthComponent.Unstealth();
									GoGetLaxativeFromTownCCTrigger trigger = (GoGetLaxativeFromTownCCTrigger)hitColliders[0].gameObject.GetComponent(typeof(GoGetLaxativeFromTownCCTrigger));
									trigger.Engage(thisHero);
								}
								else if (tag == "ElevatorButtonPanel")
								{
									ElevatorButtonPanel buttonPanel = (ElevatorButtonPanel)hitColliders[0].gameObject.GetComponent(typeof(ElevatorButtonPanel));
									buttonPanel.Activate(thisHero);
								}
								else if (tag == "LevelUpVial")
								{
									vial = (LevelUpVial)hitColliders[0].gameObject.GetComponent(typeof(LevelUpVial));
									// Only an Idle vial reacts. Each colour can be forbidden by
									// its own final punishment, and a forbidden vial gives a
									// shake, a sound and a floating message instead of being
									// consumed.
									if (vial.state == LevelUpVialState.Idle)
									{
										bool canConsumeVial = true;

										LevelUpVialType type = vial.vialType;
										if (type == LevelUpVialType.MaxHealth)
										{
											if (ui.punisher.finalPunishments.NoRedLevelUpVials())
											{
												canConsumeVial = false;
												ui.vm.PlaySoundEffect(keyRequiredSound);
												ShakeScreen();
												FloatingText.CreateFloatingText(this.transform.position, "No red vials allowed!", Color.white, FloatingText.PotionConsumptionFontSize, thisHero);
											}
										} 
										else if (type == LevelUpVialType.AttackPower)
										{
											if (ui.punisher.finalPunishments.NoGreenLevelUpVials())
											{
												canConsumeVial = false;
												ui.vm.PlaySoundEffect(keyRequiredSound);
												ShakeScreen();
												FloatingText.CreateFloatingText(this.transform.position, "No green vials allowed!", Color.white, FloatingText.PotionConsumptionFontSize, thisHero);
											}
										} 
										else if (type == LevelUpVialType.Mystery)
										{
											if (ui.punisher.finalPunishments.NoPurpleLevelUpVials())
											{
												canConsumeVial = false;
												ui.vm.PlaySoundEffect(keyRequiredSound);
												ShakeScreen();
												FloatingText.CreateFloatingText(this.transform.position, "No purple vials allowed!", Color.white, FloatingText.PotionConsumptionFontSize, thisHero);
											}
										}

										if (canConsumeVial)
										{
											stealthComponent.Unstealth();
											vial.Consume(thisHero);
										}
									}
								}
								else if (tag == "Conversation")
								{
									// Skipped while any conversation is open for this hero, or
									// when the big GUI slid down on this same frame, so one press
									// cannot both close the menu and start a talk.
									if (!currentConversation && ui.massiveGui.slideDownFrameNumber != Time.frameCount)
									{
										Conversation conversation = (Conversation)hitColliders[0].gameObject.GetComponent(typeof(Conversation));
										conversation.hero = thisHero;

										// In this room prefab the conversation is still enabled
										// and advanced below, but it is not stored as
										// currentConversation. It therefore does not pause heroes
										// through CanDoStuff.
										if (levelCreator.currentLevelContainer.GetComponent<LevelCreatorRoom>().prefab == LevelCreatorRoomPrefab.AttackOfTheZaeries)
										{
											// no conversations in Attack of the Zaeries
										}
										else
										{
											currentConversation = conversation;
										}
										
										stealthComponent.Unstealth();

										string parentName = hitColliders[0].gameObject.name;
										if (parentName == "Conversation Merchant")
										{
											((Merchant)hitColliders[0].transform.parent.GetComponent(typeof(Merchant))).hero = thisHero; // you need to always reset who the merchant is talking to, in case you're doing multiplayer
										}
										else if (parentName == "Conversation Wizard")
										{
											IxreNex wizard = (IxreNex)hitColliders[0].transform.parent.GetComponent(typeof(IxreNex));
											wizard.PrepForSmallTalk();
										}
										else if (parentName == "Conversation CatLady")
										{
											CatLady catLady = (CatLady)hitColliders[0].transform.parent.GetComponent(typeof(CatLady));
											catLady.PrepConvo();
										}
										else if (parentName == "Conversation RhinoCat")
										{
											RhinoCat rhinoCat = (RhinoCat)hitColliders[0].transform.parent.GetComponent(typeof(RhinoCat));
											// With the laxative in hand, the collider is switched
											// off and the cutscene starts. The method then returns
											// at once, so the conversation is neither enabled nor
											// advanced and the rest of this frame is skipped.
											if (ui.homeTownManager.heroHasLaxativeForBigguns)
											{
												rhinoCat.conversation.GetComponent<CircleCollider2D>().enabled = false;
												rhinoCat.giveLaxativeToBiggunsCC.StartScene(thisHero);
												return;
											}
											else
											{
												rhinoCat.PrepareConversation(true);
											}
										}
										else if (parentName == "Conversation OldMan1")
										{
											OldMan1 oldMan1 = (OldMan1)hitColliders[0].transform.parent.GetComponent(typeof(OldMan1));
											oldMan1.hasIntroducedHimself = true;
											oldMan1.PrepareConversation(true);
										}
										else if (parentName == "Conversation Scorekeeper")
										{
											Scorekeeper scorekeeper = (Scorekeeper)hitColliders[0].transform.parent.GetComponent(typeof(Scorekeeper));
											scorekeeper.PrepareConversation();
										}
										else if (parentName == "Conversation Audiophile")
										{
											Audiophile musicred = (Audiophile)hitColliders[0].transform.parent.GetComponent(typeof(Audiophile));
											musicred.PrepareConversation();
										}
										else if (parentName == "Conversation QuestGiverApparition")
										{
										}
										else if (parentName == "Conversation QuestGiver")
										{
											QuestGiver giver = (QuestGiver)hitColliders[0].transform.parent.GetComponent(typeof(QuestGiver));
											// This branch drops the current conversation before
											// starting the scene. The early return skips enabling
											// and advancing the talk.
											if (giver.GetComponent(typeof(LadyTMournsBiggunsCC))) // some kind of lady t switch conversation thingey
											{
												currentConversation.isImportant = false;
												currentConversation.CheckForImportance();
												currentConversation = null;
												LadyTMournsBiggunsCC llcc = (LadyTMournsBiggunsCC)giver.GetComponent(typeof(LadyTMournsBiggunsCC));
												llcc.StartScene(thisHero);
												return;
											}
											else if (inventory.equippedItem.GetComponent(typeof(FlagBanner))) // flag turn in
											{
												giver.PrepForFlagTurnIn();
											}
											else
											{
												// Introduction counts rooms from this run and the
												// previous one together: 2 created plus 1 cleared
												// before gives 3, which passes the more-than-2 test.
												if (!giver.hasIntroducedHerself && levelCreator.roomsCreated.Count + levelCreator.roomsClearedInPreviousGame > 2)
												{
													giver.hasIntroducedHerself = true;
												}
												FlagBanner flagBanner = (FlagBanner)inventory.equippedItem.GetComponent(typeof(FlagBanner));
												if (flagBanner && !flagBanner.hasBeenTurnedIn)
												{
													flagBanner.hasBeenTurnedIn = true;
												}
												else if (giver.hasIntroducedHerself) // any non-flag changes
												{
													giver.PrepForHealing();
												}
												else
												{
													giver.PrepForIntroduction();
												}
											}
										}

										conversation.enabled = true;

										// Every hero turns to face the speaker's x position, not
										// just the one who pressed Interact.
										foreach (Hero hero in ui.gameInfo.heroes)
										{
											((ObjectIsFlipping)hero.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(hitColliders[0].transform.position.x);
										}

										conversation.Advance();
									}
								}
								else if (tag == "TreasureChest")
								{
									// A locked chest refuses with shake and sound. An unlocked
									// closed chest opens. Pressing again on an open chest hands
									// over any loot and then closes it, so an empty open chest
									// just closes.
									otherChest = (TreasureChest)hitColliders[0].gameObject.GetComponent(typeof(TreasureChest));
									if (otherChest.state == TreasureChestState.Closed)
									{
										if (otherChest.lockedByBoss || otherChest.lockedByElite)
										{
											ui.vm.PlaySoundEffect(keyRequiredSound);
											ShakeScreen();
										}
										else
										{
											stealthComponent.Unstealth();
											otherChest.Open();
										}
									}
									else if (otherChest.state == TreasureChestState.Open)
									{
										stealthComponent.Unstealth();
										if (otherChest.loot)
										{
											bool lootIsAnUpgrade = ui.treasureChestPopUp.lootIsAnUpgrade;

											// Auto-equip is cancelled for consumables, for weapons
											// whose tag differs from the equipped item's, and
											// whenever the preference is off. The starting value
											// is the one the popup holds, which the prompt branch
											// sets through SetText.
											if (otherChest.loot.GetComponent<Consumable>() || (lootIsAnUpgrade && otherChest.loot.GetComponent<Weapon2>() && otherChest.loot.tag != inventory.equippedItem.gameObject.tag) || !AutoEquipBetterLoot())
											{
												lootIsAnUpgrade = false;
											}

											TreasureChest.InitLootForHero(otherChest, otherChest.loot, thisHero, lootIsAnUpgrade);
											otherChest.loot = null;
											if (otherChest.unbossedGlow.gameObject.activeSelf)
											{
												((FadeOutSpriteRenderer)otherChest.unbossedGlow.gameObject.AddComponent(typeof(FadeOutSpriteRenderer))).duration = 1.5f;
											}
											stats.itemsGainedFromChests = stats.itemsGainedFromChests + 1;
										}
										otherChest.Close();
									}
								}
								else if (tag == "Waypoint")
								{
									// Needs both waypoint ends to exist and the level creator to
									// be idle. Setting the state to CreatingLevel at once blocks
									// any second press until the level creator goes back to Idle.
									if (ui.waypointManager.waypointA && ui.waypointManager.waypointB && levelCreator.state == LevelCreatorState.Idle)
									{
										Waypoint waypoint = (Waypoint)hitColliders[0].gameObject.GetComponent(typeof(Waypoint));

										if (ui.gameInfo.heroes.Count < 2)
										{
											levelCreator.state = LevelCreatorState.CreatingLevel;
											// Travel always goes to the opposite end: pressing at
											// A loads room B and enters at waypoint B, and the
											// reverse for B.
											if (ui.waypointManager.waypointA == waypoint)
											{
												levelCreator.containerToEnable = ui.waypointManager.roomB.gameObject;
												levelCreator.waypointHeroIsEntering = ui.waypointManager.waypointB;
												
											}
											else
											{
												levelCreator.containerToEnable = ui.waypointManager.roomA.gameObject;
												levelCreator.waypointHeroIsEntering = ui.waypointManager.waypointA;
											}
											levelCreator.passageHeroIsEntering = null;
											// Both delays are name-based Invoke calls. With a
											// swirl of 1 s, overlay 0.5 s and creation delay 0.2
											// s, the overlay appears at 1 s and the level switches
											// at 1.7 s.
											Invoke("ShowBigBlackOverlay", Waypoint.swirlDuration);
											Invoke("SwitchLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay + Waypoint.swirlDuration);
											((HeroIsWaypointing)GetComponent(typeof(HeroIsWaypointing))).isDeparting = true;
											((HeroIsWaypointing)GetComponent(typeof(HeroIsWaypointing))).enabled = true;

											ui.vm.PlaySoundEffect(waypoint.departureSound);
										}
										else if (ui.gameInfo.heroes.Count > 1)
										{
											// Co-op travel needs every hero to be standing inside
											// this waypoint's box and none already waypointing.
											// Otherwise the press is refused with shake and sound.
											// All heroes are sent together.
											bool allHeroesNearAWaypoint = true;

											foreach (Hero heroToCheck in ui.gameInfo.heroes)
											{
												if (heroToCheck.isWaypointing || !waypoint.GetComponent<BoxCollider2D>().bounds.Contains(heroToCheck.transform.position))
												{
													allHeroesNearAWaypoint = false;
													break;
												}
											}

											if (allHeroesNearAWaypoint)
											{
												levelCreator.state = LevelCreatorState.CreatingLevel;
												if (ui.waypointManager.waypointA == waypoint)
												{
													levelCreator.containerToEnable = ui.waypointManager.roomB.gameObject;
													levelCreator.waypointHeroIsEntering = ui.waypointManager.waypointB;
												}
												else
												{
													levelCreator.containerToEnable = ui.waypointManager.roomA.gameObject;
													levelCreator.waypointHeroIsEntering = ui.waypointManager.waypointA;
												}


												levelCreator.passageHeroIsEntering = null;
												Invoke("ShowBigBlackOverlay", Waypoint.swirlDuration);
												Invoke("SwitchLevel", BigBlackScreenOverlay.duration + LevelCreator.creationDelay + Waypoint.swirlDuration);
												foreach (Hero heroX in ui.gameInfo.heroes)
												{
													((HeroIsWaypointing)heroX.GetComponent(typeof(HeroIsWaypointing))).isDeparting = true;
													((HeroIsWaypointing)heroX.GetComponent(typeof(HeroIsWaypointing))).enabled = true;
												}

												ui.vm.PlaySoundEffect(waypoint.departureSound);
											}
											else
											{
												ShakeScreen();
												ui.vm.PlaySoundEffect(keyRequiredSound);
											}
										}
									}
								}
								else if (tag == "LockedBlock")
								{
									// A key is not enough while the caged flag is set. The prompt
									// branch below explains this refusal to the player.
									if (smallKeys != 0 && !ui.homeTownManager.ladyTIsCaged)
									{
										smallKeys--;
										UpdateCollectablesText();
										((LockedBlockTrigger)hitColliders[0].gameObject.GetComponent(typeof(LockedBlockTrigger))).Unlock(thisHero);
									}
									else
									{
										ui.vm.PlaySoundEffect(keyRequiredSound);
										ShakeScreen();
									}
								}
								else if (tag == "FlagBanner")
								{
									if (hitColliders[0].transform.parent.gameObject.layer == 12)
									{
										stealthComponent.Unstealth();
										FlagBanner flagBanner = (FlagBanner)hitColliders[0].transform.parent.gameObject.GetComponent(typeof(FlagBanner));
										inventory.AddItemToInventory(flagBanner);
										// Equipping with true, unlike the silent starting axe,
										// lets the pickup play its usual acquisition behaviour.
										inventory.Equip(flagBanner.gameObject, true);
									}
								}
							}
						}
						else
						{
							// The prompt prefix depends on this player's input type. Keyboard
							// players get the key name in colour, or nothing on mobile. Controller
							// players get blank padding, with a button image shown beside it
							// instead.
							string interactionTextString = "";

							bool shouldShowInteractionText = false;
							if (ui.gameInfo.playerInputTypes[player.number-1] == LocalCoopSetupInputType.Keyboard)
							{
								shouldShowInteractionText = true;
							}

							if (shouldShowInteractionText)
							{
								if (mobileButtonArea)
								{
									interactionTextString = "";
								}
								else
								{
									interactionTextString = "<color=#ffd800>[" + input.interact.keyboardKeyCode + "]</color> ";
								}
								
								if (interactionText.controllerButton.gameObject.activeSelf)
								{
									interactionText.controllerButton.gameObject.SetActive(false);
								}
							}
							else
							{
								interactionTextString = "      "; // should be roughly the same length as a controller button name

								if (!interactionText.controllerButton.gameObject.activeSelf || !interactionText.gameObject.activeSelf)
								{
									// Done here to avoid eating a ton of frames for some reason
									interactionText.controllerButton.material = HeroInput.GetButtonMaterialFromButtonName("P" + player.number + " " + input.interact.GetDisplayName(thisHero), thisHero);

									interactionText.controllerButton.gameObject.SetActive(true);
								}
							}

							// Set to a default first. Branches that never write canvasText, such
							// as the gamepad setup and VSync prompts and the forbidden-vial case,
							// leave "Interact" showing.
							interactionText.canvasText.text = "Interact";

							if (weaponWheelIsActive)
							{
								if (ui.weaponWheel.mode == WeaponWheelMode.Normal)
								{
									EquipmentAttributes attributes = (EquipmentAttributes)inventory.equippedItem.GetComponent(typeof(EquipmentAttributes));
									// Items without attributes are shown in the colour for rarity
									// 1.
									int rarity = attributes ? attributes.rarity : 1;
									interactionText.guiText.text = interactionTextString + "Assign your <color=" + EquipmentAttributes.GetRarityHexColorFromInt(rarity) + ">" + inventory.equippedItem.GetItemName() + "</color> to a new slot...";
									interactionText.canvasText.text = "Edit Weapon Wheel";
									interactionText.gameObject.SetActive(true);
								}
								else if (ui.weaponWheel.mode == WeaponWheelMode.Edit)
								{
									interactionText.guiText.text = interactionTextString + "Finish editing slot assignment";
									interactionText.canvasText.text = "Exit Weapon Wheel";
									interactionText.gameObject.SetActive(true);
								}
							}
							else
							{
								// The labels here match the press branch tag by tag, so any new
								// interaction needs an entry in both places. Door has a prompt
								// here but no press handling in this method.
								string tag = hitColliders[0].gameObject.tag; 
								if (tag == "LevelUpStatue")
								{
									statue = (LevelUpStatue)hitColliders[0].gameObject.GetComponent(typeof(LevelUpStatue));
									if (!statue.isBusy)
									{
										interactionText.guiText.text = interactionTextString + (soulGroups.Count <= 0 ? "(Soul group required)" : "Activate statue");
										interactionText.canvasText.text = soulGroups.Count <= 0 ? "(Soul Group Required)" : "Activate Statue"; 
										interactionText.gameObject.SetActive(true);
									}
								}
								else if (tag == "DeadHero")
								{
									Hero hero = (Hero)hitColliders[0].gameObject.transform.parent.gameObject.GetComponent(typeof(Hero));
									if (hero.reviveBar.gameObject.activeSelf)
									{
										interactionText.gameObject.SetActive(false);
									}
									else
									{
										interactionText.guiText.text = interactionTextString + "Revive (press and hold)";
										interactionText.canvasText.text = "Revive";
										interactionText.gameObject.SetActive(true);
									}
								}
								else if (tag == "PixelKittenBasket")
								{
									interactionText.guiText.text = interactionTextString + "Sacrifice a kitten";
									interactionText.canvasText.text = "Sacrifice a Kitten";
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "ButtonsController")
								{
									string buttonStyle = null;
									if (hitColliders[0].gameObject.name == "XboxButtonsController")
									{
										buttonStyle = "\"ABXY\"";
									} 
									else
									{
										buttonStyle = "\"Shapes\"";
									}
									interactionText.guiText.text = interactionTextString + "Initialise " + buttonStyle + " gamepad";
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "VsyncTerminal")
								{
									if (PlayerPrefs.GetInt("EnableVsync") == 1)
									{
										interactionText.guiText.text = interactionTextString + "Disable VSync";
									} 
									else
									{
										interactionText.guiText.text = interactionTextString + "Enable VSync";
									}
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "CageUnlockTrigger")
								{
									if (smallKeys != 0)
									{
										interactionText.guiText.text = interactionTextString + "Unlock";
										interactionText.canvasText.text = "Unlock";
									}
									else
									{
										interactionText.guiText.text = interactionTextString + "(Key required to unlock)";
										interactionText.canvasText.text = "(Key Required)";
									}
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "FinaleTrigger")
								{
									interactionText.guiText.text = interactionTextString + "Investigate";
									interactionText.canvasText.text = "Investigate";
									interactionText.gameObject.SetActive(true);
								} 
								else if (tag == "MrBigguns")
								{
									interactionText.guiText.text = interactionTextString + "Investigate";
									interactionText.canvasText.text = "Investigate";
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "ElevatorButtonPanel")
								{
									interactionText.guiText.text = interactionTextString + "Push the button";
									interactionText.canvasText.text = "Push the Button";
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "LevelUpVial")
								{
									vial = (LevelUpVial)hitColliders[0].gameObject.GetComponent(typeof(LevelUpVial));

									// Unlike the press branch, the vial's state is not checked, so
									// the prompt shows whatever the vial is doing.
									bool canConsumeVial = true;

									LevelUpVialType type = vial.vialType;
									if (type == LevelUpVialType.MaxHealth)
									{
										if (ui.punisher.finalPunishments.NoRedLevelUpVials())
										{
											canConsumeVial = false;
											interactionText.guiText.text = interactionTextString + "(Red vials not allowed)";
										}
									}
									else if (type == LevelUpVialType.AttackPower)
									{
										if (ui.punisher.finalPunishments.NoGreenLevelUpVials())
										{
											canConsumeVial = false;
											interactionText.guiText.text = interactionTextString + "(Green vials not allowed)";
										}
									}
									else if (type == LevelUpVialType.Mystery)
									{ 
										if (ui.punisher.finalPunishments.NoPurpleLevelUpVials())
										{
											canConsumeVial = false;
											interactionText.guiText.text = interactionTextString + "(Purple vials not allowed)";
										}
									}

									if (canConsumeVial)
									{
										interactionText.guiText.text = interactionTextString + "Consume";
										interactionText.canvasText.text = "Consume";
									}
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "Conversation")
								{
									if (hitColliders[0].gameObject.name == "Conversation RhinoCat")
									{
										if (ui.homeTownManager.heroHasLaxativeForBigguns)
										{
											interactionText.guiText.text = interactionTextString + "Administer laxative";
											interactionText.canvasText.text = "Give Laxative";
										}
										else
										{
											interactionText.guiText.text = interactionTextString + "Talk to Mr Bigguns";
											interactionText.canvasText.text = "Talk";
										}
									} 
									else
									{
										// Every speaker other than the RhinoCat case must have an
										// NPC component on the trigger's parent to supply the
										// name.
										NPC npc = (NPC)hitColliders[0].transform.parent.GetComponent(typeof(NPC));
										interactionText.guiText.text = interactionTextString + "Talk to " + npc.npcName;
										interactionText.canvasText.text = "Talk";
									}
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "TreasureChest")
								{
									otherChest = (TreasureChest)hitColliders[0].gameObject.GetComponent(typeof(TreasureChest));
									TreasureChestState state = otherChest.state;
									if (state == TreasureChestState.Closed)
									{
										if (otherChest.lockedByBoss)
										{
											interactionText.guiText.text = interactionTextString + "(Defeat boss to open)";
											interactionText.canvasText.text = "(Defeat Boss to Open)";
										}
										else if (otherChest.lockedByElite)
										{
											interactionText.guiText.text = interactionTextString + "(Defeat elite to open)";
											interactionText.canvasText.text = "(Defeat Elite to Open)";
										}
										else
										{
											interactionText.guiText.text = interactionTextString + "Open";
											interactionText.canvasText.text = "Open";
										}
										interactionText.gameObject.SetActive(true);
									}
									else if (state == TreasureChestState.Open)
									{
										if (otherChest.loot)
										{
											// SetText fills the popup and returns whether the loot
											// counts as an upgrade. The label uses that value
											// here, while the press branch reads the popup's own
											// lootIsAnUpgrade field.
											ui.treasureChestPopUp.chest = otherChest;

											string lootName = null;

											EquipmentAttributes eq = (EquipmentAttributes)otherChest.loot.GetComponent(typeof(EquipmentAttributes));
											bool lootIsAnUpgrade = false;
											if (eq)
											{
												lootIsAnUpgrade = ui.treasureChestPopUp.SetText(eq.equipmentName, eq.GetRarityColorColor(), eq.rarity, eq.condensedDescription, eq.gameObject, thisHero);
												lootName = eq.equipmentName;
											}
											else
											{
												Consumable consumable = (Consumable)otherChest.loot.GetComponent(typeof(Consumable));
												lootIsAnUpgrade = ui.treasureChestPopUp.SetText(otherChest.loot.name, Color.white, 0, consumable ? consumable.description : null, otherChest.loot.gameObject, thisHero);
												lootName = otherChest.loot.gameObject.name;
											}

											// The word Equip appears only when the loot is an
											// upgrade and auto-equip is on. Otherwise the label
											// reads Take, for example "Take Health Potion".
											interactionText.guiText.text = interactionTextString + (lootIsAnUpgrade && AutoEquipBetterLoot() ? "Equip " : "Take ") + lootName;
											interactionText.canvasText.text = lootIsAnUpgrade && AutoEquipBetterLoot() ? "Equip Loot" : "Take Loot";
										} 
										else
										{
											interactionText.guiText.text = interactionTextString + "Close";
											interactionText.canvasText.text = "Close";
										}
										interactionText.gameObject.SetActive(true);
									}
									else 
									{
										interactionText.gameObject.SetActive(false);
									}
								}
								else if (tag == "Door")
								{
									if (levelCreator.state == LevelCreatorState.Idle)
									{
										interactionText.guiText.text = interactionTextString + "Open";
										interactionText.canvasText.text = "Open";
										interactionText.gameObject.SetActive(true);
									}
									else
									{
										interactionText.gameObject.SetActive(false);
									}
								}
								else if (tag == "Waypoint")
								{
									// Unlike the press branch, this also hides the prompt while
									// this hero is already waypointing.
									WaypointManager waypointManager = (WaypointManager)ui.GetComponent(typeof(WaypointManager));
									if (levelCreator.state == LevelCreatorState.Idle && !isWaypointing && waypointManager.waypointA && waypointManager.waypointB)
									{
										interactionText.guiText.text = interactionTextString + "Use waypoint";
										interactionText.canvasText.text = "Use Waypoint";
										interactionText.gameObject.SetActive(true);
									}
									else
									{
										interactionText.gameObject.SetActive(false);
									}
								}
								else if (tag == "LockedBlock")
								{
									if (smallKeys != 0)
									{
										if (ui.homeTownManager.ladyTIsCaged)
										{
											interactionText.guiText.text = interactionTextString + "(Rescue Lady Tallowmere first!)";
											interactionText.canvasText.text = "(Rescue Lady Tallowmere First!)";
										}
										else
										{
											interactionText.guiText.text = interactionTextString + "Unlock";
											interactionText.canvasText.text = "Unlock";
										}
									}
									else
									{
										interactionText.guiText.text = interactionTextString + "(Key required to unlock)";
										interactionText.canvasText.text = "(Key Required)";
									}
									interactionText.gameObject.SetActive(true);
								}
								else if (tag == "FlagBanner")
								{
									if (hitColliders[0].transform.parent.gameObject.layer == 12)
									{
										interactionText.guiText.text = interactionTextString + "Pick up Lady Tallowmere's flag";
										interactionText.canvasText.text = "Pick Up";
										interactionText.gameObject.SetActive(true);
									}
									else
									{
										interactionText.gameObject.SetActive(false);
									}
								}
							}

							// The background is resized after the text is final so its width
							// matches the new label.
							if (interactionText && interactionText.gameObject.activeSelf)
							{
								interactionText.UpdateBackgroundWidth();
							}
						}
					}
					else
					{
						// With no trigger underfoot, no open wheel, or the post-waypoint pause
						// still running, any visible prompt is hidden.
						if (interactionText && interactionText.gameObject.activeSelf)
						{
							interactionText.gameObject.SetActive(false);
						}
					}
				}
			}
			else
			{
				interactionText.gameObject.SetActive(false);
			}
		}
		else
		{
			interactionText.gameObject.SetActive(false);
		}
	}

	public override void LoadNewLevel() => levelCreator.CreateNewLevel();
	/// <summary>
	/// The waypoint code calls this by name through Invoke, so renaming it would silently stop
	/// level switching.
	/// </summary>
	public override void SwitchLevel() => levelCreator.SwitchLevel();

	/// <summary>
	/// A block needs the hero to be able to act, the shield raised, and the hero facing the blast.
	/// An explosion at x=3 against a hero at x=5 with a negative x scale is blocked. An explosion
	/// at exactly the hero's x is never blocked.
	/// </summary>
	public override bool CanBlockExplosion(Vector3 explosionPosition)
	{
		bool ret = CanDoStuff();
		if (ret)
		{
			ret = shield.IsRaised();

			if (ret)
			{
				ret = explosionPosition.x < this.transform.position.x;
				if (ret)
				{
					ret = this.transform.localScale.x < 0;
				}
				if (!ret)
				{
					ret = explosionPosition.x > this.transform.position.x;
					if (ret)
					{
						ret = this.transform.localScale.x > 0;
					}
				}
			}

		}

		return ret;
	}

	/// <summary>
	/// A solo game shakes the whole screen. In co-op only this player's HUD shakes, chosen by
	/// player.number - 1.
	/// </summary>
	public override void ShakeScreen()
	{
		if (ui.gameInfo.heroes.Count == 1)
		{
			((ScreenIsShaking)GetComponent(typeof(ScreenIsShaking))).BeginShaking();
		}
		else
		{
			ui.playerHudManager.huds[player.number - 1].isShaking.Shake();
		}
	}

	/// <summary>
	/// Rolls 1 to 100 inclusive and doubles the damage when the roll is at or below the combined
	/// crit chance. A base of 3 plus gear 5 gives an 8 in 100 chance.
	/// </summary>
	public override int GetAdjustedDamage(int d)
	{
		return UnityEngine.Random.Range(1, 101) > passives.critChance + passives.gear_critChance ? d : d * 2;
	}

	/// <summary>
	/// Steps run in order: punishment doubling, then resistances, a floor of 1, a cap of a quarter
	/// of maxHealth, subtraction, and a clamp to zero. Example: 10 fire damage with fire resistance
	/// 4+2 and resist-all 1 loses ceil(3.5) = 4 and becomes 6. With maxHealth 20 it is then capped
	/// to 5. The amount actually applied is returned, or 0 while waypointing.
	/// </summary>
	public override int DealDamage(int amount, ElementType elementType)
	{
		if (!isWaypointing)
		{
			if (ui.punisher.finalPunishments.EnemiesDealDoubleDamage())
			{
				amount *= 2;
			}

			int amountWithoutResistances = amount;
			// Damage of this element skips both resistances and the floor of 1, so it reaches the
			// cap unchanged.
			if (elementType != ElementType.SacrificialKittens)
			{
				if (!ui.punisher.finalPunishments.ResistancesAreNulled())
				{
					int numResistance = 0;
					switch (elementType)
					{
						case ElementType.Physical:
							numResistance += passives.physicalResistance + passives.gear_physicalResistance;
							break;
						case ElementType.Fire:
							numResistance += passives.fireResistance + passives.gear_fireResistance;
							break;
						case ElementType.Lightning:
							numResistance += passives.lightningResistance + passives.gear_lightningResistance;
							break;
						case ElementType.Acid:
							numResistance += passives.acidResistance + passives.gear_acidResistance;
							break;
					}
					numResistance += passives.resistAll + passives.gear_resistAll;
					amount -= Mathf.CeilToInt(numResistance * 0.5f);
				}

				if (amount < 1)
				{
					amount = 1;
				}
			}

			// RoundToInt rounds halves to even, so maxHealth 2 gives a cap of 0. That is why the
			// feedback below checks amount > 0.
			int maxDamageAmount = Mathf.RoundToInt(maxHealth * 0.25f); 
			if (amount > maxDamageAmount)
			{
				amount = maxDamageAmount;
			}

			health -= amount;
			stats.damageTaken = stats.damageTaken + amount;

			timeLastHit = Time.time;

			if (health < 0)
			{
				health = 0;
			}

			// steam achievement stuff
			if (health == 0)
			{
				// Kill-source achievements are sent only on mobile or when a Steam manager exists,
				// and only while the dev cheat lines are hidden.
				if (mobileButtonArea || ui.steamManager)
				{
					if (!ui.devConsole.cheatLines.gameObject.activeSelf) // no dev mode
					{
						if (hitByGrenade)
						{
							ui.achievementHelper.SendMessage("KilledByGrenade");
						}
						else if (hitByRocketLauncher)
						{
							ui.achievementHelper.SendMessage("KilledByRocketLauncher");
						}
					}
				}
			}

			if (isAlive)
			{
				ShakeScreen();
				if (amount > 0)
				{
					// Solo play uses the full-screen blood overlay and damage indicator. In co-op
					// the damage glow goes on the hurt player's HUD instead.
					if (ui.gameInfo.heroes.Count == 1)
					{
						bloodOverlay.Enable();
						ui.damageIndicator.Indicate();
					}
					else
					{
						ui.playerHudManager.huds[player.number - 1].ShowDamageGlow();
					}
				}
			}

			if (amount > 0)
			{
				hitAudioSource.enabled = true;
				ui.vm.PlaySoundEffect(hitAudioSource);
			}
			// An unstealthed hero always flinches. A stealthed hero has a 15% chance to be knocked
			// out of stealth and flinch. The sprite flash needs actual damage.
			if (!isStealthed || UnityEngine.Random.Range(0.0f, 1.0f) <= 0.15f)
			{
				stealthComponent.Unstealth();
				((HeroIsFlinching)GetComponent(typeof(HeroIsFlinching))).Flinch();
				if (amount > 0)
				{
					outfit.spriteHitFlasher.FlashSprites();
					hair.spriteHitFlasher.FlashSprites();
					if (hat)
					{
						hat.spriteHitFlasher.FlashSprites();
					}
					skinSpriteFlasher.FlashSprites();
				}
			}

			// The warning text appears only when the warning component is not already running and
			// the hero survived the hit.
			if (HealthIsLow() && !((HeroHealthWarning)GetComponent(typeof(HeroHealthWarning))).enabled)
			{
				if (health > 0) // don't show it if you're about to die
				{
					FloatingText.CreateFloatingText(this.transform.position, "Low health!", Color.white, FloatingText.WarningFontSize, thisHero);
				}
			}

			// isAlive is checked so a hero who is already down does not die a second time.
			if (health == 0 && isAlive) Die();

			ResetLastHitByDamageSources();

			return amount;
		}
		else
		{
			ResetLastHitByDamageSources();
		}

		return 0;
	}

	// The hero falls; a partner can revive them at the "DeadHero" trigger, and once every hero is down the run ends.
	public virtual void Die()
	{
		isAlive = false;
		timeDied = Time.time;
		transform.localEulerAngles = new Vector3(0, 0, 90);
		interactionText.gameObject.SetActive(false);
		// isAlive is already false here, so this hero does not count itself. A solo hero therefore
		// always goes straight to the death screen.
		if (ui.gameInfo.heroes.Exists(h => h.isAlive))
		{
			reviveTrigger.SetActive(true);
		}
		else
		{
			ui.youHaveDied.Show();
		}
	}

	public override void ResetLastHitByDamageSources()
	{
		hitByGrenade = false;
		hitByRocketLauncher = false;
	}

	/// <summary>
	/// Disabling and re-enabling restarts the spinning component's enable cycle, so a new spin
	/// starts even if one is already running.
	/// </summary>
	public override void Spin()
	{
		((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled = false;
		((HeroIsSpinning)GetComponent(typeof(HeroIsSpinning))).enabled = true;
	}

	/// <summary>
	/// True at or below the threshold. With maxHealth 20 and threshold 0.25, health 5 is low and 6
	/// is not.
	/// </summary>
	public override bool HealthIsLow() => (health > maxHealth * healthWarningThreshold) ? false : true;

	public override void UpdateCollectablesText()
	{
		ui.collectablesText.guiText.text = smallKeys.ToString();
		ui.collectablesText.UpdateSizes();
	}

	public override void ShowBigBlackOverlay() => ui.bigBlackScreenOverlay.ShowOverlay();
	
	/// <summary>
	/// Any hero's open conversation freezes every hero. Acting also needs the hero alive, unpaused,
	/// not flinching, stunned, waypointing or drinking a vial, with no cutscene reference set, the
	/// dev console closed, and no revive in progress. The big GUI blocks while it is open, except
	/// while it is sliding down.
	/// </summary>
	public override bool CanDoStuff()
	{
		bool hasConversation = false;
		foreach(Hero hero in ui.gameInfo.heroes)
		{
			if (hero.currentConversation)
			{
				hasConversation = true;
				break;
			}
		}

		return isAlive && Time.timeScale > 0 && !isFlinching && !isStunned && !hasConversation && !isWaypointing && !drinkingVial && !cutsceneController && !ui.devConsole.IsOpen() && !(ui.massiveGui.gameObject.activeSelf && !ui.massiveGui.slidingDown) && !revivingAHero.enabled;
	}
}
