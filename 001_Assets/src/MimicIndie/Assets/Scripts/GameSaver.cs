/*
 * GameSaver.global is a shared instance. Run-wide data such as enemy stats, cleared zones and
 * elapsed time lives on GameInfo.global and the first hero's level creator, while each hero
 * carries its own numbers and gear. Saving copies these into SavedGame and SavedHero objects.
 * Loading destroys each hero's starting gear and rebuilds the saved gear from prefabs found in
 * GetItemPrefabs, giving each copy its saved name, rarity and attributes, and then restores the
 * counters. The file name carries the hero count, so runs with different hero counts keep separate
 * saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Keeps a run between sessions: SaveGame writes the heroes (stats, gear, coins, souls), the rooms cleared and the
// monsters' strength to SavedGame_<n>Player(s).tallowmere (n heroes) through SaveLoad; LoadGame (on revealing the
// home town) gives a new run what was saved.  The file goes when the heroes die or a new game is started.
[Serializable]
public class GameSaver
{
	public static GameSaver global = new GameSaver();

	public static string GetSavePath()
	{
		return Application.persistentDataPath;
	}

	public static string GetSavedGameFilePath(int players)
	{
		// Example: 1 gives "<persistentDataPath>/SavedGame_1Player.tallowmere", 2 gives
		// "SavedGame_2Players.tallowmere"; any count other than 1 takes the plural.
		return GetSavePath() + "/SavedGame_" + players + (players != 1 ? "Players" : "Player") + ".tallowmere";
	}

	public static void DeleteSavedGameFile(int players)
	{
		SaveLoad.DeleteFile(GetSavedGameFilePath(players));
	}

	public virtual void SaveGame()
	{
		GameInfo gameInfo = GameInfo.global;
		// Expects at least one hero; the first hero supplies the level creator and the timing.
		Hero firstHero = gameInfo.heroes[0];
		LevelCreator lc = firstHero.levelCreator;
		SavedGame savedGame = new SavedGame();
		savedGame.savedGameVersion = lc.versionChecker.thisVersion;
		// The room being entered is not cleared yet: the next run starts again from it.
		savedGame.roomsCleared = lc.roomsClearedInPreviousGame + lc.roomsCreated.Count - 2;
		// Seconds played this session plus the time carried from the save this run loaded.
		// Example: spawned at 10, now 310, carried 600 gives 900.
		savedGame.timeElapsed = Time.time - firstHero.timeSpawned + firstHero.timeElapsedFromPreviousSavedGame;
		savedGame.roomSequencesCompleted.AddRange(gameInfo.roomSequencesCompleted);
		savedGame.roomNumbersToLevelUpEnemyStats.AddRange(lc.roomNumbersToLevelUpEnemyStats);
		savedGame.archerStats = lc.archerStats;
		savedGame.conductorStats = lc.conductorStats;
		savedGame.fireMageStats = lc.fireMageStats;
		savedGame.ogreStats = lc.ogreStats;
		savedGame.zaerieStats = lc.zaerieStats;
		savedGame.leaperStats = lc.leaperStats;
		savedGame.flailKnightStats = lc.flailKnightStats;
		savedGame.hydraStats = lc.hydraStats;
		savedGame.jazzaStats = lc.jazzaStats;
		savedGame.biggunsStats = lc.biggunsStats;
		savedGame.poisonTrapStats = lc.poisonTrapStats;
		savedGame.spikeTrapStats = lc.spikeTrapStats;
		savedGame.pinwheelStats = lc.pinwheelStats;
		foreach (Hero hero in gameInfo.heroes)
		{
			savedGame.savedHeroes.Add(SaveHero(hero));
		}
		// A failed write is only logged; play continues with no save.
		if (!SaveLoad.SaveFile(GetSavedGameFilePath(gameInfo.heroes.Count), savedGame))
		{
			Debug.LogWarning("Failed to save the game");
		}
	}

	public virtual SavedHero SaveHero(Hero hero)
	{
		SavedHero saved = new SavedHero();
		saved.baseDamage = hero.baseDamage;
		saved.smallKeys = hero.smallKeys;
		saved.health = hero.health;
		saved.maxHealth = hero.maxHealth;
		saved.kittensSacrificed = hero.kittensSacrificed;
		saved.eventsCompleted = hero.eventsCompleted;
		saved.coins = hero.coins;
		saved.souls = hero.souls;
		saved.maxSouls = hero.maxSouls;
		saved.soulGroupsTurnedIn = hero.soulGroupsTurnedIn;
		// Only the number of soul groups is saved; LoadHero creates new groups to match it.
		saved.soulGroups = hero.soulGroups.Count;

		HeroStats stats = hero.stats;
		saved.jumps = stats.jumps;
		saved.coinsEarned = stats.coinsEarned;
		saved.coinsSpent = stats.coinsSpent;
		saved.enemiesSlain = stats.enemiesSlain;
		saved.treasureChestsOpened = stats.treasureChestsOpened;
		saved.damageTaken = stats.damageTaken;
		saved.damageDealt = stats.damageDealt;
		saved.attacksPerformed = stats.attacksPerformed;
		saved.healthRecovered = stats.healthRecovered;
		saved.shieldBlocks = stats.shieldBlocks;
		saved.itemsGainedFromChests = stats.itemsGainedFromChests;
		saved.itemsPurchased = stats.itemsPurchased;
		saved.itemsSold = stats.itemsSold;
		saved.soulsEarned = stats.soulsEarned;

		Passives passives = hero.passives;
		saved.savedPassives.critChance = passives.critChance;
		saved.savedPassives.extraCoins = passives.extraCoins;
		saved.savedPassives.extraHealthDropChance = passives.extraHealthDropChance;
		saved.savedPassives.extraSouls = passives.extraSouls;
		saved.savedPassives.reducedStunDuration = passives.reducedStunDuration;
		saved.savedPassives.acidResistance = passives.acidResistance;
		saved.savedPassives.fireResistance = passives.fireResistance;
		saved.savedPassives.lightningResistance = passives.lightningResistance;
		saved.savedPassives.physicalResistance = passives.physicalResistance;
		saved.savedPassives.resistAll = passives.resistAll;
		saved.savedPassives.healthRegen = passives.healthRegen;
		saved.savedPassives.healthOnKill = passives.healthOnKill;

		foreach (InventoryItem item in hero.inventory.items)
		{
			// Null slots and flag banners are not saved; items that are neither consumables nor
			// weapons are skipped too.
			if (!item || item.gameObject.tag == "FlagBanner") continue;
			Consumable consumable = (Consumable)item.GetComponent(typeof(Consumable));
			if (consumable)
			{
				SavedConsumable savedConsumable = new SavedConsumable();
				// Consumables are stored by tag and quantity only, with no attributes.
				savedConsumable.consumableType = item.gameObject.tag;
				savedConsumable.quantity = consumable.quantity;
				savedConsumable.isEquipped = hero.inventory.equippedItem == item;
				// -1 when the item is on no weapon wheel slot.
				savedConsumable.weaponWheelSlotIndex = GetWeaponWheelSlotIndex(hero, item);
				saved.savedConsumables.Add(savedConsumable);
			}
			else if (item.GetComponent(typeof(Weapon2)))
			{
				SavedWeapon savedWeapon = new SavedWeapon();
				SaveEquipment(savedWeapon, item.gameObject, hero.inventory.equippedItem == item);
				savedWeapon.weaponWheelSlotIndex = GetWeaponWheelSlotIndex(hero, item);
				saved.savedWeapons.Add(savedWeapon);
			}
		}
		// Shields, hats and outfits come from the equipment lists, each marked equipped when it is
		// the one currently worn.
		foreach (Shield shield in hero.em.shields)
		{
			SavedShield savedShield = new SavedShield();
			SaveEquipment(savedShield, shield.gameObject, hero.shield == shield);
			saved.savedShields.Add(savedShield);
		}
		foreach (Hat hat in hero.em.hats)
		{
			SavedHat savedHat = new SavedHat();
			SaveEquipment(savedHat, hat.gameObject, hero.hat == hat);
			saved.savedHats.Add(savedHat);
		}
		foreach (Outfit outfit in hero.em.outfits)
		{
			SavedOutfit savedOutfit = new SavedOutfit();
			SaveEquipment(savedOutfit, outfit.gameObject, hero.outfit == outfit);
			saved.savedOutfits.Add(savedOutfit);
		}
		return saved;
	}

	// Weapons are known again by their tag, shields and garments by the name of the prefab they came from (textID).
	public virtual void SaveEquipment(SavedWeapon saved, GameObject go, bool isEquipped)
	{
		saved.weaponType = go.tag;
		saved.isEquipped = isEquipped;
		SavedShield savedShield = saved as SavedShield;
		// textID is set only when saved is a SavedShield; weapons are found again by weaponType
		// alone.
		if (savedShield != null) savedShield.textID = GetPrefabName(go);
		EquipmentAttributes attributes = (EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes));
		if (attributes)
		{
			saved.equipmentName = attributes.equipmentName;
			saved.rarity = attributes.rarity;
			foreach (EquipmentAttribute attribute in attributes.attributes)
			{
				saved.attributes.Add(attribute.CreateCopy());
			}
		}
	}

	public static string GetPrefabName(GameObject go)
	{
		// Turns an instance name back into its prefab's: "Axe(Clone)" becomes "Axe", and
		// surrounding spaces are trimmed.
		return go.name.Replace("(Clone)", "").Trim();
	}

	public virtual int GetWeaponWheelSlotIndex(Hero hero, InventoryItem item)
	{
		List<WeaponWheelSlot> slots = hero.ui.weaponWheel.slots;
		for (int i = 0; i < slots.Count; i++)
		{
			// The first slot holding the item wins.
			if (slots[i].correspondingInventoryItem == item) return i;
		}
		return -1;
	}

	public virtual void LoadGame()
	{
		GameInfo gameInfo = GameInfo.global;
		SavedGame savedGame = FileLoader.GetSavedGame(gameInfo.heroes.Count);
		// An empty hero list means no usable save, and the run starts fresh.
		if (savedGame.savedHeroes.Count == 0)
		{
			return;	// nothing saved: a fresh run
		}
		Hero firstHero = gameInfo.heroes[0];
		LevelCreator lc = firstHero.levelCreator;
		lc.roomsClearedInPreviousGame = savedGame.roomsCleared;
		// New lists are built from the saved ones, so the level creator and game info do not share
		// list objects with savedGame.
		lc.roomNumbersToLevelUpEnemyStats = new List<int>(savedGame.roomNumbersToLevelUpEnemyStats);
		lc.archerStats = savedGame.archerStats;
		lc.conductorStats = savedGame.conductorStats;
		lc.fireMageStats = savedGame.fireMageStats;
		lc.ogreStats = savedGame.ogreStats;
		lc.zaerieStats = savedGame.zaerieStats;
		lc.leaperStats = savedGame.leaperStats;
		lc.flailKnightStats = savedGame.flailKnightStats;
		lc.hydraStats = savedGame.hydraStats;
		lc.jazzaStats = savedGame.jazzaStats;
		lc.biggunsStats = savedGame.biggunsStats;
		lc.poisonTrapStats = savedGame.poisonTrapStats;
		lc.spikeTrapStats = savedGame.spikeTrapStats;
		lc.pinwheelStats = savedGame.pinwheelStats;

		// The zones already cleared are not offered again.
		gameInfo.roomSequencesCompleted = new List<string>(savedGame.roomSequencesCompleted);
		// The loop runs backwards so RemoveAt does not shift entries not yet checked. Zones are
		// matched by prefab name.
		for (int i = lc.roomSequences.Count - 1; i >= 0; i--)
		{
			if (savedGame.roomSequencesCompleted.Contains(GetPrefabName(lc.roomSequences[i].gameObject)))
			{
				lc.roomSequences.RemoveAt(i);
			}
		}

		// Heroes are matched by index; extra heroes on either side are left alone.
		for (int i = 0; i < gameInfo.heroes.Count && i < savedGame.savedHeroes.Count; i++)
		{
			Hero hero = gameInfo.heroes[i];
			hero.wasLoadedFromSave = true;
			hero.timeElapsedFromPreviousSavedGame = savedGame.timeElapsed;
			LoadHero(hero, savedGame.savedHeroes[i]);
		}

		GameObject basket = GameObject.FindWithTag("PixelKittenBasket");
		// Uses the first hero's kitten count, which LoadHero has just restored.
		if (basket && firstHero.kittensSacrificed > 0)
		{
			((PixelKittenBasket)basket.GetComponent(typeof(PixelKittenBasket))).DestroyKittensFromResumingGame(firstHero.kittensSacrificed);
		}
	}

	public virtual void LoadHero(Hero hero, SavedHero saved)
	{
		// The starting gear makes way for the saved gear.
		foreach (InventoryItem item in hero.inventory.items)
		{
			// Destroy takes effect later, so iterating the list here is fine; the list is cleared
			// right after.
			hero.ui.weaponWheel.RemoveInventoryItemFromWheel(item);
			UnityEngine.Object.Destroy(item.gameObject);
		}
		hero.inventory.items.Clear();
		hero.inventory.equippedItem = null;
		foreach (Shield shield in hero.em.shields) UnityEngine.Object.Destroy(shield.gameObject);
		hero.em.shields.Clear();
		hero.shield = null;
		foreach (Hat hat in hero.em.hats) UnityEngine.Object.Destroy(hat.gameObject);
		hero.em.hats.Clear();
		hero.hat = null;
		foreach (Outfit outfit in hero.em.outfits) UnityEngine.Object.Destroy(outfit.gameObject);
		hero.em.outfits.Clear();
		hero.outfit = null;

		List<GameObject> prefabs = GetItemPrefabs(hero);
		// The speech flag is turned off while saved items are re-added and restored once the
		// inventory and wheel are rebuilt.
		bool playAcquiredSpeech = hero.inventory.playAcquiredSpeech;
		hero.inventory.playAcquiredSpeech = false;
		Dictionary<InventoryItem, int> wheelSlots = new Dictionary<InventoryItem, int>();
		GameObject equippedItem = null;

		foreach (SavedWeapon savedWeapon in saved.savedWeapons)
		{
			// An unknown tag gives no prefab, so CreateEquipment returns null and the weapon is
			// skipped.
			GameObject go = CreateEquipment(FindPrefabByTag(prefabs, savedWeapon.weaponType), savedWeapon);
			if (!go) continue;
			Weapon2 weapon = (Weapon2)go.GetComponent(typeof(Weapon2));
			hero.inventory.AddItemToInventory(weapon);
			// Whatever AddItemToInventory left unequipped is hidden.
			if (hero.inventory.equippedItem != weapon) go.SetActive(false);
			if (savedWeapon.isEquipped) equippedItem = go;
			wheelSlots[weapon] = savedWeapon.weaponWheelSlotIndex;
		}
		foreach (SavedConsumable savedConsumable in saved.savedConsumables)
		{
			GameObject prefab = FindPrefabByTag(prefabs, savedConsumable.consumableType);
			if (!prefab) continue;
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
			// The quantity is set on the Consumable from the item AddItemToInventory returns.
			Consumable consumable = (Consumable)hero.inventory.AddItemToInventory((Consumable)go.GetComponent(typeof(Consumable))).GetComponent(typeof(Consumable));
			consumable.quantity = savedConsumable.quantity;
			consumable.gameObject.SetActive(false);
			if (savedConsumable.isEquipped) equippedItem = consumable.gameObject;
			wheelSlots[consumable] = savedConsumable.weaponWheelSlotIndex;
		}
		// The saved equipped item is equipped only after every item is in the inventory.
		if (equippedItem)
		{
			hero.inventory.Equip(equippedItem, false);
		}
		// Wheel slots are restored only in single-hero runs: all items are taken off the wheel,
		// then each returns to its saved slot. An index of -1 or one past the wheel's slots leaves
		// the item off.
		if (hero.ui.gameInfo.heroes.Count == 1)
		{
			foreach (InventoryItem item in hero.inventory.items) hero.ui.weaponWheel.RemoveInventoryItemFromWheel(item);
			foreach (KeyValuePair<InventoryItem, int> slot in wheelSlots)
			{
				if (slot.Value >= 0 && slot.Value < hero.ui.weaponWheel.slots.Count) hero.ui.weaponWheel.AddInventoryItemToWheel(slot.Key, hero.ui.weaponWheel.slots[slot.Value]);
			}
		}
		hero.inventory.playAcquiredSpeech = playAcquiredSpeech;

		foreach (SavedShield savedShield in saved.savedShields)
		{
			GameObject go = CreateEquipment(FindPrefabByName(prefabs, savedShield.textID), savedShield);
			if (!go) continue;
			Shield shield = (Shield)go.GetComponent(typeof(Shield));
			// An equipped shield goes through Shield.Equip; the others are parented to the hero,
			// hidden and passed to AcquireEquipment.
			if (savedShield.isEquipped)
			{
				shield.Equip(hero);
			}
			else
			{
				go.transform.parent = hero.transform;
				go.SetActive(false);
				hero.em.AcquireEquipment(go);
			}
		}
		foreach (SavedHat savedHat in saved.savedHats)
		{
			GameObject go = CreateEquipment(FindPrefabByName(prefabs, savedHat.textID), savedHat);
			if (!go) continue;
			Hat hat = (Hat)go.GetComponent(typeof(Hat));
			// Garment.Equip adds an equipped hat to em.hats, so only unequipped hats are added
			// here by hand; outfits below follow the same pattern.
			if (savedHat.isEquipped) hat.Equip(hero);
			else
			{
				go.transform.parent = hero.transform;
				go.SetActive(false);
				hero.em.hats.Add(hat);
			}
		}
		foreach (SavedOutfit savedOutfit in saved.savedOutfits)
		{
			GameObject go = CreateEquipment(FindPrefabByName(prefabs, savedOutfit.textID), savedOutfit);
			if (!go) continue;
			Outfit outfit = (Outfit)go.GetComponent(typeof(Outfit));
			if (savedOutfit.isEquipped) outfit.Equip(hero);
			else
			{
				go.transform.parent = hero.transform;
				go.SetActive(false);
				hero.em.outfits.Add(outfit);
			}
		}
		// The menu lists and gear totals are refreshed once, after all gear exists.
		hero.ui.massiveGui.UpdateWeaponItems();
		hero.ui.massiveGui.UpdateOutfitItems();
		hero.ui.massiveGui.UpdateShieldItems();
		hero.ui.massiveGui.UpdatePotionItems();
		hero.ui.massiveGui.UpdateHeadgearItems();
		hero.passives.UpdateGearAmounts();

		hero.baseDamage = saved.baseDamage;
		hero.smallKeys = saved.smallKeys;
		hero.maxHealth = saved.maxHealth;
		hero.health = saved.health;
		hero.kittensSacrificed = saved.kittensSacrificed;
		hero.eventsCompleted = saved.eventsCompleted;
		hero.coins = saved.coins;
		hero.souls = saved.souls;
		hero.maxSouls = saved.maxSouls;
		hero.soulGroupsTurnedIn = saved.soulGroupsTurnedIn;
		// New groups are created only beyond those the hero already has. Example: 1 existing and 3
		// saved creates 2; a hero with more than saved keeps them all.
		for (int i = hero.soulGroups.Count; i < saved.soulGroups; i++)
		{
			SoulGroup soulGroup = (SoulGroup)((GameObject)UnityEngine.Object.Instantiate(hero.ui.prefabMaster.soulGroup, hero.transform.position, Quaternion.identity)).GetComponent(typeof(SoulGroup));
			soulGroup.Init(hero);
			hero.soulGroups.Add(soulGroup);
		}

		HeroStats stats = hero.stats;
		stats.jumps = saved.jumps;
		stats.coinsEarned = saved.coinsEarned;
		stats.coinsSpent = saved.coinsSpent;
		stats.enemiesSlain = saved.enemiesSlain;
		stats.treasureChestsOpened = saved.treasureChestsOpened;
		stats.damageTaken = saved.damageTaken;
		stats.damageDealt = saved.damageDealt;
		stats.attacksPerformed = saved.attacksPerformed;
		stats.healthRecovered = saved.healthRecovered;
		stats.shieldBlocks = saved.shieldBlocks;
		stats.itemsGainedFromChests = saved.itemsGainedFromChests;
		stats.itemsPurchased = saved.itemsPurchased;
		stats.itemsSold = saved.itemsSold;
		stats.soulsEarned = saved.soulsEarned;

		Passives passives = hero.passives;
		passives.critChance = saved.savedPassives.critChance;
		passives.extraCoins = saved.savedPassives.extraCoins;
		passives.extraHealthDropChance = saved.savedPassives.extraHealthDropChance;
		passives.extraSouls = saved.savedPassives.extraSouls;
		passives.reducedStunDuration = saved.savedPassives.reducedStunDuration;
		passives.acidResistance = saved.savedPassives.acidResistance;
		passives.fireResistance = saved.savedPassives.fireResistance;
		passives.lightningResistance = saved.savedPassives.lightningResistance;
		passives.physicalResistance = saved.savedPassives.physicalResistance;
		passives.resistAll = saved.savedPassives.resistAll;
		passives.healthRegen = saved.savedPassives.healthRegen;
		passives.healthOnKill = saved.savedPassives.healthOnKill;

		hero.UpdateCollectablesText();
		HeroCollectablesText.UpdateSoulText(hero);
	}

	public virtual GameObject CreateEquipment(GameObject prefab, SavedWeapon saved)
	{
		// A missing prefab yields null, which callers treat as "skip this item".
		if (!prefab) return null;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		EquipmentAttributes attributes = (EquipmentAttributes)go.AddComponent(typeof(EquipmentAttributes));
		attributes.equipmentName = saved.equipmentName;
		attributes.rarity = saved.rarity;
		foreach (EquipmentAttribute attribute in saved.attributes)
		{
			attributes.attributes.Add(attribute.CreateCopy());
		}
		// Text is built only after name, rarity and attributes are set.
		attributes.SetText();
		return go;
	}

	// Every item a hero can come by: the starting gear, what chests hold and what the home town merchant sells.
	public virtual List<GameObject> GetItemPrefabs(Hero hero)
	{
		PrefabMaster prefabMaster = hero.ui.prefabMaster;
		List<GameObject> prefabs = new List<GameObject>();
		prefabs.Add(prefabMaster.axe);
		prefabs.Add(prefabMaster.healthPotion);
		prefabs.Add(prefabMaster.antiStunPotion);
		prefabs.Add(prefabMaster.defaultShield);
		prefabs.Add(prefabMaster.treasureHunterOutfit);
		// The treasure chest's possible loot is included; merchant stock counts only when the hero
		// has a home town merchant, so items sold only there are skipped on load otherwise.
		prefabs.AddRange(((TreasureChest)prefabMaster.treasureChest.GetComponent(typeof(TreasureChest))).possibleLoot);
		if (hero.homeTownMerchant)
		{
			prefabs.AddRange(hero.homeTownMerchant.requiredItems);
			prefabs.AddRange(hero.homeTownMerchant.possibleItems);
		}
		return prefabs;
	}

	public virtual GameObject FindPrefabByTag(List<GameObject> prefabs, string tag)
	{
		foreach (GameObject prefab in prefabs)
		{
			// The first match in list order wins, so starting gear takes precedence over loot
			// sharing the same tag; null entries are skipped.
			if (prefab && prefab.tag == tag) return prefab;
		}
		return null;
	}

	public virtual GameObject FindPrefabByName(List<GameObject> prefabs, string prefabName)
	{
		foreach (GameObject prefab in prefabs)
		{
			if (prefab && GetPrefabName(prefab) == prefabName) return prefab;
		}
		return null;
	}
}
