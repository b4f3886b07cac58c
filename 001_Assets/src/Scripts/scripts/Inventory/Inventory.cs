/*
 * Keeps a hero's ordered list of weapons and consumables, adds picked-up items to it, equips one
 * item at a time and cycles through the list. AddItemToInventory picks a pickup voice clip and a
 * log texture by tag. Weapons are filed next to others of the same tag, while consumables with an
 * existing tag only raise that entry's quantity; both paths log the pickup, update the weapon
 * wheel in single-hero games and add an inventory GUI entry. Equip hides the previous
 * equippedItem, parents and initialises the new one, then refreshes the equipment text, which
 * UpdateEquipmentText shows and schedules to fade through Invoke. Update polls cycle input every
 * frame, and ProcessDepletedConsumable moves to the next item before destroying a used-up one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Inventory : MonoBehaviour
{
	/// <summary>
	/// Order matters: this is the cycling order for ProcessUpDownInput, and AddItemToInventory puts
	/// health potions at index 0, anti-stun potions right after them, and groups weapons of one tag
	/// together.
	/// </summary>
	public List<InventoryItem> items = new List<InventoryItem>();

	public Hero hero;

	/// <summary>
	/// The single active item; Equip replaces it, and ProcessUpDownInput and
	/// ProcessDepletedConsumable find it in items by reference.
	/// </summary>
	public InventoryItem equippedItem;

	public AudioSource acquiredSpeech;

	public AudioClip spikedClubAcquiredClip;

	public AudioClip rocketLauncherAcquiredClip;

	public AudioClip grenadesAcquiredClip;

	public AudioClip katanaAcquiredClip;

	public AudioClip iceWandAcquiredClip;

	public AudioClip flamethrowerAcquiredClip;

	public AudioClip emeraldDaggerAcquiredClip;

	public AudioClip healthPotionAcquiredClip;

	public AudioClip antiStunPotionAcquiredClip;

	public bool showingHowToSwitchWeapons;

	/// <summary>
	/// Raised by each Equip of a weapon or consumable; nothing in this class reads it.
	/// </summary>
	public int switchCount;

	public InventoryType selectedInventoryType;

	public bool showingHowToSwitchInventoryType;

	public int inventoryTypeSwitchCount;

	/// <summary>
	/// Gates only the playback of the pickup voice line; acquiredSpeech.clip is still reassigned on
	/// every pickup.
	/// </summary>
	public bool playAcquiredSpeech;

	public virtual void Awake()
	{
		// Hero is expected on the same GameObject, and every other method dereferences hero, so
		// Awake must run before them.
		hero = (Hero) gameObject.GetComponent(typeof(Hero));
		selectedInventoryType = InventoryType.Weapons;
		// The pickup voice line then plays regardless of AudioListener.volume.
		acquiredSpeech.ignoreListenerVolume = true;
	}

	/// <summary>
	/// Returns the GameObject that now stands for the item: the item itself for a new weapon or
	/// consumable, the existing stack's GameObject when a consumable merges, or null when the item
	/// has neither Weapon2 nor Consumable, in which case only the clip choice and voice line
	/// happen.
	/// </summary>
	public virtual GameObject AddItemToInventory(InventoryItem item)
	{
		Weapon2 weapon = (Weapon2) item.GetComponent(typeof(Weapon2));
		Consumable consumable = (Consumable) item.GetComponent(typeof(Consumable));
		string itemName = item.GetItemName();
		Texture texture = null;
		// Unknown tags leave both clip and texture null, so no voice line plays and the log entry
		// has no icon.
		string tag = item.gameObject.tag;
		if (tag == "Axe")
		{
			acquiredSpeech.clip = null;
			texture = hero.ui.combatLog.axeTexture;
		}
		else if (tag == "SpikedClub")
		{
			acquiredSpeech.clip = spikedClubAcquiredClip;
			texture = hero.ui.combatLog.spikedClubTexture;
		}
		else if (tag == "RocketLauncher")
		{
			acquiredSpeech.clip = rocketLauncherAcquiredClip;
			texture = hero.ui.combatLog.rocketLauncherTexture;
		}
		else if (tag == "BaseballGrenade")
		{
			acquiredSpeech.clip = grenadesAcquiredClip;
			texture = hero.ui.combatLog.grenadeTexture;
		}
		else if (tag == "Katana")
		{
			acquiredSpeech.clip = katanaAcquiredClip;
			texture = hero.ui.combatLog.katanaTexture;
		}
		else if (tag == "IceWand")
		{
			acquiredSpeech.clip = iceWandAcquiredClip;
			texture = hero.ui.combatLog.iceWandTexture;
		}
		else if (tag == "Flamethrower")
		{
			acquiredSpeech.clip = flamethrowerAcquiredClip;
			texture = hero.ui.combatLog.flamethrowerTexture;
		}
		else if (tag == "EmeraldDagger")
		{
			acquiredSpeech.clip = emeraldDaggerAcquiredClip;
			texture = hero.ui.combatLog.emeraldDaggerTexture;
		}
		else if (tag == "HealthPotion")
		{
			acquiredSpeech.clip = healthPotionAcquiredClip;
			texture = hero.ui.combatLog.healthPotionTexture;
		}
		else if (tag == "AntiStunPotion")
		{
			acquiredSpeech.clip = antiStunPotionAcquiredClip;
			texture = null;
		}
		else
		{
			acquiredSpeech.clip = null;
			texture = null;
		}
		EquipmentAttributes equipmentAttributes = (EquipmentAttributes) item.gameObject.GetComponent(typeof(EquipmentAttributes));
		// Plays before the type checks, so the voice line also sounds for consumables that are
		// merged into an existing stack.
		if (acquiredSpeech.clip != null && playAcquiredSpeech)
		{
			hero.ui.vm.PlaySoundEffect(acquiredSpeech);
		}
		GameObject result;
		if (weapon != null)
		{
			// Parented to the hero body for now so it follows the hero while unequipped; Equip
			// later moves it onto an arm.
			weapon.transform.parent = hero.transform;
			AddCombatLogEntryForGameObject(item.gameObject, itemName, texture);
			// Scan to find the same-tag run, then insert before the first entry in that run with
			// lower rarity, or right after the run ends. Example: [Katana r2, Katana r1, Axe] plus
			// a new Katana r1 outranks nothing, the Axe ends the run, so it goes in at index 2.
			// With no same-tag entry, insertIndex stays -1 and the item is appended.
			bool foundSameTag = false;
			int insertIndex = -1;
			foreach (InventoryItem inventoryItem in items)
			{
				if (inventoryItem.gameObject.tag == weapon.gameObject.tag)
				{
					foundSameTag = true;
					EquipmentAttributes existingAttributes = (EquipmentAttributes) inventoryItem.gameObject.GetComponent(typeof(EquipmentAttributes));
					if (equipmentAttributes.rarity > existingAttributes.rarity)
					{
						insertIndex = items.IndexOf(inventoryItem);
						break;
					}
				}
				else if (foundSameTag)
				{
					insertIndex = items.IndexOf(inventoryItem);
					break;
				}
			}
			if (insertIndex >= 0)
			{
				items.Insert(insertIndex, item);
			}
			else
			{
				items.Add(item);
			}
			// The first item to enter an empty list is equipped without sound.
			if (items.Count == 1)
			{
				Equip(weapon.gameObject, false);
			}
			// The wheel is maintained only for a single hero, and FlagBanner weapons never get a
			// wheel slot.
			if (hero.ui.gameInfo.heroes.Count == 1 && weapon.gameObject.tag != "FlagBanner")
			{
				int matchingSlotCount = 0;
				WeaponWheelSlot matchingSlot = null;
				InventoryItem matchingItem = null;
				Weapon2 betterWeapon = weapon;
				// With this option off, matchingSlotCount stays 0, so the new weapon is given its
				// own wheel slot.
				if (Hero.AutoEquipBetterLoot())
				{
					foreach (WeaponWheelSlot slot in hero.ui.weaponWheel.slots)
					{
						if (slot.correspondingInventoryItem != null && slot.correspondingInventoryItem.gameObject.tag == item.gameObject.tag)
						{
							matchingSlotCount++;
							matchingItem = slot.correspondingInventoryItem;
							matchingSlot = slot;
							// Scores come from
							// GetValueOfChosenItemComparisonEquipmentAttributeType; the wheel item
							// wins only with a strictly higher score, so a tie keeps the new
							// weapon.
							if (((EquipmentAttributes)slot.correspondingInventoryItem.GetComponent(typeof(EquipmentAttributes))).GetValueOfChosenItemComparisonEquipmentAttributeType() > equipmentAttributes.GetValueOfChosenItemComparisonEquipmentAttributeType())
							{
								betterWeapon = (Weapon2)slot.correspondingInventoryItem.GetComponent(typeof(Weapon2));
							}
						}
					}
				}
				// With exactly one same-tag slot, the new weapon takes it over unless the existing
				// one scored higher; with two or more such slots the wheel is left unchanged.
				if (matchingSlotCount == 1)
				{
					if (betterWeapon == weapon)
					{
						hero.ui.weaponWheel.RemoveInventoryItemFromWheel(matchingItem);
						hero.ui.weaponWheel.AddInventoryItemToWheel(item, matchingSlot);
					}
				}
				else if (matchingSlotCount == 0)
				{
					hero.ui.weaponWheel.AddInventoryItemToWheel(item, null);
				}
			}
			item.CreatePanelItemForCategory(hero.ui.massiveGui.weaponsCat, hero, hero);
			result = item.gameObject;
		}
		else if (consumable != null)
		{
			// A consumable whose tag matches an existing one is stacked: quantity rises by one,
			// the equip sound plays and the pickup is logged. The picked-up object is destroyed,
			// and the existing stack's object is returned.
			if (items.Count > 0)
			{
				foreach (InventoryItem existingItem in items)
				{
					Consumable existingConsumable = (Consumable) existingItem.gameObject.GetComponent(typeof(Consumable));
					if (existingConsumable != null && consumable.gameObject.tag == existingConsumable.gameObject.tag)
					{
						existingConsumable.quantity++;
						if (!hero.ui.massiveGui.gameObject.activeSelf)
						{
							UpdateEquipmentText(false);
						}
						if (existingConsumable.equipSound != null && existingConsumable.equipSound.clip != null)
						{
							// Played at the world origin with volume sfxLevel * 0.1, so sfxLevel 5
							// gives 0.5.
							AudioSource.PlayClipAtPoint(existingConsumable.equipSound.clip, Vector3.zero, hero.ui.vm.sfxLevel * 0.1f);
						}
						AddCombatLogEntryForGameObject(existingConsumable.gameObject, itemName, texture);
						UnityEngine.Object.Destroy(item.gameObject);
						return existingConsumable.gameObject;
					}
				}
			}
			consumable.hero = hero;
			consumable.transform.parent = hero.transform;
			// Health potions go to the front. Anti-stun potions go to index 1 when a health potion
			// holds index 0, otherwise to index 0.
			if (consumable.GetComponent(typeof(HealthPotion)) != null)
			{
				if (items.Count > 0)
				{
					items.Insert(0, consumable);
				}
				else
				{
					items.Add(consumable);
				}
			}
			else if (consumable.GetComponent(typeof(AntiStunPotion)) != null)
			{
				if (items.Count > 0)
				{
					if (((InventoryItem)items[0]).GetComponent(typeof(HealthPotion)) != null)
					{
						items.Insert(1, consumable);
					}
					else
					{
						items.Insert(0, consumable);
					}
				}
				else
				{
					items.Add(consumable);
				}
			}
			// No same-tag check is needed here because a duplicate tag has already returned above.
			if (hero.ui.gameInfo.heroes.Count == 1)
			{
				hero.ui.weaponWheel.AddInventoryItemToWheel(item, null);
			}
			AddCombatLogEntryForGameObject(consumable.gameObject, itemName, texture);
			// A quantity below 1 is raised to 1, so the new stack counts at least this item.
			if (consumable.quantity < 1)
			{
				consumable.quantity = 1;
			}
			MassiveGuiPanelItem massiveGuiPanelItem = consumable.CreatePanelItemForCategory(hero.ui.massiveGui.potionsCat, hero, hero);
			massiveGuiPanelItem.detailText = consumable.GetDescriptionForRightPanel();
			massiveGuiPanelItem.actionText = "Equip";
			massiveGuiPanelItem.action = MassiveGuiPanelItemAction.Equip;
			result = item.gameObject;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Weapons read "acquired the" and other items "obtained a", with "an" for the Anti-stun Potion
	/// name. The name is wrapped in a colour taken from CombatLog.GetHexColorFromString, giving for
	/// example "You obtained an Anti-stun Potion." with the name coloured.
	/// </summary>
	public virtual void AddCombatLogEntryForGameObject(GameObject go, string newName, Texture t3)
	{
		string text = !(go.GetComponent(typeof(Weapon2)) != null) ? "obtained a" : "acquired the";
		if (text == "obtained a" && newName == "Anti-stun Potion")
		{
			text = text + "n";
		}
		string text2 = "You " + text + " <color=" + CombatLog.GetHexColorFromString(newName) + ">" + newName + "</color>.";
		hero.ui.combatLog.AddEntryWithTextures(text2, t3, null, null);
	}

	/// <summary>
	/// Picks uniformly among weapons in items, or returns null when there are none; Random.Range
	/// with int bounds excludes count, so the index stays in range.
	/// </summary>
	public virtual Weapon2 GetRandomWeapon()
	{
		List<Weapon2> list = new List<Weapon2>();
		foreach (InventoryItem inventoryItem in items)
		{
			Weapon2 weapon = (Weapon2) inventoryItem.gameObject.GetComponent(typeof(Weapon2));
			if (weapon != null)
			{
				list.Add(weapon);
			}
		}
		int count = list.Count;
		return (count >= 1) ? list[UnityEngine.Random.Range(0, count)] : null;
	}

	public virtual int GetWeaponCount()
	{
		int count = 0;
		foreach (InventoryItem inventoryItem in items)
		{
			Weapon2 weapon = (Weapon2) inventoryItem.gameObject.GetComponent(typeof(Weapon2));
			if (weapon != null)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Runs in this order: cancel a pending text fade, put away the current item, set up the new
	/// one, refresh the text, then recompute gear amounts. A current item with FlagBanner gets
	/// UnequipInit instead of being deactivated.
	/// </summary>
	public virtual void Equip(GameObject go, bool playSound)
	{
		CancelInvoke();
		Weapon2 weapon = (Weapon2) go.GetComponent(typeof(Weapon2));
		Consumable consumable = (Consumable) go.GetComponent(typeof(Consumable));
		FlagBanner flagBanner = null;
		if (equippedItem != null && equippedItem.gameObject.activeSelf)
		{
			flagBanner = (FlagBanner) equippedItem.GetComponent(typeof(FlagBanner));
			if (flagBanner != null)
			{
				flagBanner.UnequipInit();
			}
			else
			{
				equippedItem.gameObject.SetActive(false);
			}
		}
		if (weapon != null)
		{
			equippedItem = weapon;
			// The arm is chosen by armToUse, then the weapon's stored localPosition is applied
			// relative to that arm.
			if (weapon.armToUse == ArmToUse.Right)
			{
				weapon.transform.parent = hero.rightArm.transform;
			}
			else
			{
				weapon.transform.parent = hero.leftArm.transform;
			}
			weapon.transform.localPosition = weapon.localPosition;
			weapon.Init(hero);
			flagBanner = (FlagBanner)equippedItem.GetComponent(typeof(FlagBanner));
			if (flagBanner != null)
			{
				flagBanner.EquipInit();
			}
			if (weapon.equipSound != null && playSound)
			{
				hero.ui.vm.PlaySoundEffect(weapon.equipSound);
			}
			switchCount++;
			// Rarity achievements fire only on mobile or with a steamManager present, while the
			// cheat console is hidden and no kittens have been sacrificed. Rarities 5, 6 and 7
			// each send their own message.
			if ((hero.mobileButtonArea != null || hero.ui.steamManager != null) && !hero.ui.devConsole.cheatLines.gameObject.activeSelf && hero.kittensSacrificed == 0)
			{
				EquipmentAttributes equipmentAttributes = (EquipmentAttributes)weapon.GetComponent(typeof(EquipmentAttributes));
				if (equipmentAttributes != null)
				{
					int rarity = equipmentAttributes.rarity;
					if (rarity == 5)
					{
						hero.ui.achievementHelper.SendMessage("LegendaryWeaponry");
					}
					else if (rarity == 6)
					{
						hero.ui.achievementHelper.SendMessage("MythicalWeaponry");
					}
					else if (rarity == 7)
					{
						hero.ui.achievementHelper.SendMessage("OtherworldlyWeaponry");
					}
				}
			}
		}
		else if (consumable != null)
		{
			equippedItem = consumable;
			consumable.gameObject.SetActive(true);
			consumable.Init(hero);
			if (playSound && consumable.equipSound != null && consumable.equipSound.clip != null)
			{
				hero.ui.vm.PlaySoundEffect(consumable.equipSound);
			}
			switchCount++;
		}
		// On mobile, with the inventory GUI closed, the text is shown with a fade-out request.
		// Elsewhere it is shown only for a sound-playing equip or when there is one item, and
		// consumable text is not faded.
		if (hero.mobileButtonArea != null && !hero.ui.massiveGui.gameObject.activeSelf)
		{
			UpdateEquipmentText(true);
		}
		else if ((weapon != null || consumable != null) && (equippedItem == weapon || equippedItem == consumable) && (playSound || items.Count == 1) && !hero.ui.massiveGui.gameObject.activeSelf)
		{
			UpdateEquipmentText(consumable == null);
		}
		hero.passives.UpdateGearAmounts();
	}

	public virtual void FadeOutEquipmentText()
	{
		CancelInvoke();
		hero.ui.heroEquipmentTextFadeOut.FadeOut();
	}

	/// <summary>
	/// Input is ignored while the hero is dead, the game is paused, the shield is raised, the hero
	/// cannot act or the weapon wheel is open, and also when equippedItem is not in items.
	/// </summary>
	public virtual void ProcessUpDownInput()
	{
		if (hero.isAlive && !(Time.timeScale <= 0f) && !HeroInput.GetAction(MimAction.ShieldBlock, hero) && hero.CanDoStuff() && !hero.ui.weaponWheel.IsActive())
		{
			int currentIndex = items.IndexOf(equippedItem);
			if (currentIndex != -1)
			{
				bool cycleUp = UserInput.CycleWeaponUp(hero);
				bool cycleDown = UserInput.CycleWeaponDown(hero);
				int index = default(int);
				if (cycleUp)
				{
					// The index wraps around: with 3 items, up from index 2 goes to 0 and down
					// from index 0 goes to 2.
					index = ((currentIndex != items.Count - 1) ? (currentIndex + 1) : 0);
				}
				else if (cycleDown)
				{
					index = ((currentIndex != 0) ? (currentIndex - 1) : (items.Count - 1));
				}
				if (cycleUp || cycleDown)
				{
					if (items[index] != null && ((InventoryItem)items[index]).gameObject != null)
					{
						// With one item the step re-equips the same item, so no sound is played.
						Equip(((InventoryItem)items[index]).gameObject, (items.Count > 1) ? true : false);
						if (hero.mobileButtonArea != null && hero.mobileButtonArea.youAcquiredAnItem.activeSelf)
						{
							hero.mobileButtonArea.youAcquiredAnItem.SetActive(false);
						}
					}
					else
					{
						// A null or dead entry is removed and the method runs again, recomputing
						// the current index on the shortened list.
						Debug.LogWarning((object)("Destroying a hero.inventory.items entry because its GameObject doesn't exist. Index was " + index + "."));
						items.RemoveAt(index);
						ProcessUpDownInput();
					}
				}
			}
		}
	}

	public virtual void Update()
	{
		ProcessUpDownInput();
	}

	/// <summary>
	/// With one player, the text goes to the shared HeroEquipmentText, and FadeOutEquipmentText may
	/// be scheduled 4.5 seconds later. With more players, it goes to this player's HUD pop-up at
	/// huds[number - 1] (player 1 uses huds[0]) and never fades. Mobile movement forces fadeOut
	/// off.
	/// </summary>
	public virtual void UpdateEquipmentText(bool fadeOut)
	{
		if (hero.mobileMovementArea != null)
		{
			fadeOut = false;
		}
		if (hero.ui.gameInfo.playerNames.Count <= 1)
		{
			// Cancels an earlier scheduled fade so the new text stays up for the full delay.
			CancelInvoke();
			HeroEquipmentText heroEquipmentText = (HeroEquipmentText)hero.ui.heroEquipmentText.GetComponent(typeof(HeroEquipmentText));
			Weapon2 weapon = (Weapon2)equippedItem.GetComponent(typeof (Weapon2));
			Consumable consumable = (Consumable)equippedItem.GetComponent(typeof(Consumable));
			if (weapon != null)
			{
				EquipmentAttributes equipmentAttributes = (EquipmentAttributes)equippedItem.GetComponent(typeof(EquipmentAttributes));
				if (equipmentAttributes != null)
				{
					heroEquipmentText.SetText(equipmentAttributes.equipmentName, equipmentAttributes.GetRarityColorColor(), equipmentAttributes.rarity, equipmentAttributes.condensedDescription, equipmentAttributes.gameObject, hero);
				}
				else
				{
					heroEquipmentText.SetText(equippedItem.gameObject.name, Color.white, 0, null, equippedItem.gameObject, hero);
				}
			}
			else if (consumable != null)
			{
				heroEquipmentText.SetText(consumable.gameObject.name, Color.white, 0, consumable.description, consumable.gameObject, hero);
			}
			hero.ui.heroEquipmentTextFadeOut.StopFading();
			if (!heroEquipmentText.gameObject.activeSelf)
			{
				heroEquipmentText.gameObject.SetActive(true);
			}
			if (fadeOut)
			{
				CancelInvoke();
				Invoke("FadeOutEquipmentText", 4.5f);
			}
		}
		else
		{
			PlayerHud playerHud = hero.ui.playerHudManager.huds[hero.player.number - 1];
			EquipmentAttributes equipmentAttributes2 = (EquipmentAttributes)equippedItem.GetComponent(typeof (EquipmentAttributes));
			if (equipmentAttributes2 != null)
			{
				playerHud.itemPopUp.SetText(equipmentAttributes2.equipmentName, equipmentAttributes2.GetRarityColorColor(), equipmentAttributes2.rarity, equipmentAttributes2.condensedDescription, equipmentAttributes2.gameObject, hero);
				return;
			}
			Consumable consumable = (Consumable)equippedItem.GetComponent(typeof(Consumable));
			playerHud.itemPopUp.SetText(equippedItem.gameObject.name, Color.white, 0, ((!(consumable != null)) ? null : consumable.description), equippedItem.gameObject, hero);
		}
	}

	/// <summary>
	/// Expects equippedItem to be the depleted consumable. The next item is equipped before removal
	/// so that nextIndex is still valid; from the last index it wraps to 0. Example: with 3 items
	/// and index 2 depleted, index 0 is equipped, then index 2 is removed, its potions panel entry
	/// dropped and its object destroyed.
	/// </summary>
	public virtual void ProcessDepletedConsumable()
	{
		int index = items.IndexOf(equippedItem);
		int nextIndex = default(int);
		Consumable consumable = (Consumable)items[index].GetComponent(typeof(Consumable));
		hero.ui.weaponWheel.RemoveInventoryItemFromWheel(consumable);
		if (items.Count > 1)
		{
			nextIndex = ((index != items.Count - 1) ? (index + 1) : 0);
			Equip(((InventoryItem)items[nextIndex]).gameObject, true);
		}
		items.RemoveAt(index);
		hero.ui.massiveGui.potionsCat.DestroyPanelItemBelongingToGameObject(consumable.gameObject);
		UnityEngine.Object.Destroy(consumable.gameObject);
	}
}
