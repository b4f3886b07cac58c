/*
 * Init fills the chest once it is placed. It marks the room being built as holding a chest,
 * filters possibleLoot by the run's punishments and the hero's owed-weapon flag, then makes one
 * inactive copy of the chosen prefab under contents and gives equipment random attributes. Open
 * and Close only set the state, stamp the time and play a sound. Update then swings the lid over
 * lidDuration and settles the state to Open or Closed. InitLootForHero hands the loot over: it
 * removes the floating component, reparents the loot to the hero and files it by its components.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// A chest holding one random item (weapon, shield, garment or potion), shown floating inside once opened.
// Boss and elite chests stay shut until their keeper dies (Boss.OpenTreasureChests / the elite's death).
[Serializable]
public class TreasureChest : MonoBehaviour
{
	public Hero hero;
	public TreasureChestState state;
	public GameObject sprites;
	public SpriteRenderer lid;
	public float lidOpenAngle = 50;
	public float lidDuration = 0.25f;
	public GameObject contents;		// child tagged "TreasureChestContents": the loot sits in it
	public List<GameObject> possibleLoot = new List<GameObject>();
	public GameObject loot;
	public bool lockedByBoss;
	public bool lockedByElite;
	public GameObject unbossedGlow;
	public AudioSource unbossedSound;
	public ParticleSystem bossParticles;
	public ParticleSystem bossParticlesFinale;
	public AudioSource openSound;
	public AudioSource closeSound;
	public float timeStateChanged;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		state = TreasureChestState.Closed;
		LevelCreator lc = hero.levelCreator;
		// Only a room being built at the time is flagged; with no current container nothing is
		// marked.
		if (lc.currentLevelContainer)
		{
			((LevelCreatorRoom)lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom))).containsATreasureChest = true;
		}

		Punishments punishments = hero.ui.punisher.finalPunishments;
		List<GameObject> choices = new List<GameObject>();
		List<GameObject> newWeapons = new List<GameObject>();
		foreach (GameObject item in possibleLoot)
		{
			// Potions barred by an active punishment are skipped; while a weapon is owed, every
			// item without Weapon2 is skipped too.
			if (punishments.NoHealingPotions() && item.GetComponent(typeof(HealthPotion))) continue;
			if (punishments.NoAntiStunPotions() && item.GetComponent(typeof(AntiStunPotion))) continue;
			if (hero.needToSpawnChestWithWeapon && !item.GetComponent(typeof(Weapon2))) continue;
			choices.Add(item);
			// Weapons whose tag no chest of this level creator has given yet; this list only
			// replaces choices when a weapon is owed.
			if (item.GetComponent(typeof(Weapon2)) && !lc.weaponTagsThatTreasureChestsHaveSpawned.Contains(item.tag))
			{
				newWeapons.Add(item);
			}
		}
		// After a level up the next chest holds a weapon, one the chests have not given yet if there is one.
		if (hero.needToSpawnChestWithWeapon && newWeapons.Count > 0)
		{
			choices = newWeapons;
		}
		// Cleared whatever was picked, so only the next chest initialised after the flag was set
		// is forced to hold a weapon.
		hero.needToSpawnChestWithWeapon = false;

		// The int overload of Random.Range excludes its max, so three choices give index 0, 1 or
		// 2.
		GameObject prefab = choices[UnityEngine.Random.Range(0, choices.Count)];
		loot = (GameObject)Instantiate(prefab, contents.transform.position, Quaternion.identity);
		// Hidden until Open shows it.
		loot.SetActive(false);
		loot.transform.parent = contents.transform;
		loot.transform.localPosition = Vector3.zero;
		// InitLootForHero removes this component again when the hero takes the item.
		loot.AddComponent(typeof(DroppedLootFloating));
		Weapon2 weapon = (Weapon2)loot.GetComponent(typeof(Weapon2));
		if (weapon) weapon.enabled = false;	// Shown inert: its scripts need a hero; InitLootForHero enables it.

		if (loot.GetComponent(typeof(Weapon2)) || loot.GetComponent(typeof(Shield)) || loot.GetComponent(typeof(Garment)))
		{
			// Recorded so later chests count this tag as already given and leave it out of
			// newWeapons.
			if (loot.GetComponent(typeof(Weapon2)) && !lc.weaponTagsThatTreasureChestsHaveSpawned.Contains(loot.tag))
			{
				lc.weaponTagsThatTreasureChestsHaveSpawned.Add(loot.tag);
			}
			EquipmentAttributes attributes = (EquipmentAttributes)loot.AddComponent(typeof(EquipmentAttributes));
			attributes.restrictRarityByRoomsCreated = true;
			// Passes 1 when the punishment forcing basic rarity is active, otherwise 0.
			attributes.AssignRandomAttributes(punishments.ItemRaritiesForcedToBasic() ? 1 : 0, hero);
		}

		// The particles run only on chests kept shut by a boss or an elite.
		bossParticles.enableEmission = lockedByBoss || lockedByElite;
		unbossedGlow.gameObject.SetActive(false);
	}

	public virtual void Open()
	{
		state = TreasureChestState.Opening;
		timeStateChanged = Time.time;
		hero.stats.treasureChestsOpened++;
		if (loot)
		{
			loot.SetActive(true);
		}
		if (openSound)
		{
			hero.ui.vm.PlaySoundEffect(openSound);
		}
	}

	public virtual void Close()
	{
		state = TreasureChestState.Closing;
		timeStateChanged = Time.time;
		if (closeSound)
		{
			hero.ui.vm.PlaySoundEffect(closeSound);
		}
	}

	public virtual void Update()
	{
		if (state != TreasureChestState.Opening && state != TreasureChestState.Closing)
		{
			return;
		}
		// SmoothStep clamps its input to 0..1. With lidDuration 0.25, at 0.125 s t is 0.5 and an
		// opening lid stands at 25 degrees. From 0.25 s on, t is 1 and the lid rests at
		// lidOpenAngle or 0.
		float t = Mathf.SmoothStep(0, 1, (Time.time - timeStateChanged) / lidDuration);
		Vector3 angles = lid.transform.localEulerAngles;
		angles.z = state == TreasureChestState.Opening ? Mathf.Lerp(0, lidOpenAngle, t) : Mathf.Lerp(lidOpenAngle, 0, t);
		lid.transform.localEulerAngles = angles;
		if (t >= 1)
		{
			// Once settled, the early return above stops the animation.
			state = state == TreasureChestState.Opening ? TreasureChestState.Open : TreasureChestState.Closed;
		}
	}

	// Gives the chest's loot to the hero: weapons and potions to the inventory, shields and garments to the equipment;
	// equipped when it is an upgrade the hero chose to take as one.
	public static void InitLootForHero(TreasureChest chest, GameObject loot, Hero hero, bool equipIt)
	{
		DroppedLootFloating floating = (DroppedLootFloating)loot.GetComponent(typeof(DroppedLootFloating));
		if (floating)
		{
			// The floating component belongs to the display in the chest, so it is removed before
			// the loot moves onto the hero.
			Destroy(floating);
		}
		loot.transform.parent = hero.transform;
		loot.transform.localPosition = Vector3.zero;

		Weapon2 weapon = (Weapon2)loot.GetComponent(typeof(Weapon2));
		Consumable consumable = (Consumable)loot.GetComponent(typeof(Consumable));
		Shield shield = (Shield)loot.GetComponent(typeof(Shield));
		Garment garment = (Garment)loot.GetComponent(typeof(Garment));
		EquipmentAttributes attributes = (EquipmentAttributes)loot.GetComponent(typeof(EquipmentAttributes));

		if (weapon)
		{
			hero.inventory.AddItemToInventory(weapon);
			if (equipIt)
			{
				hero.inventory.Equip(loot, true);
			}
			else if (hero.inventory.equippedItem != weapon)
			{
				loot.SetActive(false);
			}
			// Re-enabled in every branch, undoing the disable from Init.
			weapon.enabled = true;
		}
		else if (consumable)
		{
			loot.SetActive(false);
			hero.inventory.AddItemToInventory(consumable);
		}
		else if (shield || garment)
		{
			// Logged under the attribute name when attributes exist, else under the object's name.
			hero.inventory.AddCombatLogEntryForGameObject(loot, attributes ? attributes.equipmentName : loot.name, null);
			if (equipIt && shield)
			{
				shield.Equip(hero);
			}
			else if (equipIt)
			{
				garment.Equip(hero);
			}
			else
			{
				// Not equipped: hidden and stored in the list that matches its component, and the
				// matching menu items are refreshed.
				loot.SetActive(false);
				Hat hat = (Hat)loot.GetComponent(typeof(Hat));
				Outfit outfit = (Outfit)loot.GetComponent(typeof(Outfit));
				if (shield)
				{
					hero.em.AcquireEquipment(loot);
					hero.ui.massiveGui.UpdateShieldItems();
				}
				else if (hat)
				{
					hero.em.hats.Add(hat);
					hero.ui.massiveGui.UpdateHeadgearItems();
				}
				else if (outfit)
				{
					hero.em.outfits.Add(outfit);
					hero.ui.massiveGui.UpdateOutfitItems();
				}
			}
		}
	}
}
