/*
 * Holds an item's name, rarity and stat list, rolls them at random and renders them as rich-text
 * descriptions. AssignRandomAttributes picks a rarity, draws that many distinct stat types from
 * the hero's EquipmentManager pool, rolls each amount, names the item and then calls SetText.
 * SetText rebuilds both description strings from the item's current state. Static helpers turn a
 * rarity number into a hex string, a Color or a display name, and every value outside 1 to 6
 * shares the last entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentAttributes : MonoBehaviour
{
	public string equipmentName = string.Empty;
	public int rarity = 1;
	public List<EquipmentAttribute> attributes;
	/// <summary>
	/// Each rarity has a hex string for rich-text tags and a Color for tinting. Both are picked by
	/// the same switch mapping further down.
	/// </summary>
	[NonSerialized]
	public static string rarityColor1 = "#ffffff";
	[NonSerialized]
	public static string rarityColor2 = "#02d8ff";
	[NonSerialized]
	public static string rarityColor3 = "#00ff06";
	[NonSerialized]
	public static string rarityColor4 = "#f6ff00";
	[NonSerialized]
	public static string rarityColor5 = "#ff4e00";
	[NonSerialized]
	public static string rarityColor6 = "#b400ff";
	[NonSerialized]
	public static string rarityColor7 = "#ff007e";
	[NonSerialized]
	public static Color rarityColorColor1 = Color.white;
	[NonSerialized]
	public static Color rarityColorColor2 = new Color(2f/255, 216f/255, 1, 1);
	[NonSerialized]
	public static Color rarityColorColor3 = new Color(0, 1, 6f/255, 1);
	[NonSerialized]
	public static Color rarityColorColor4 = new Color(246f/255, 1, 0, 1);
	[NonSerialized]
	public static Color rarityColorColor5 = new Color(1, 78f/255, 0, 1);
	[NonSerialized]
	public static Color rarityColorColor6 = new Color(180f/255, 0, 1, 1);
	[NonSerialized]
	public static Color rarityColorColor7 = new Color(1, 0, 126f/255, 1);
	public string detailedDescription = string.Empty;
	/// <summary>
	/// When true, a randomly rolled rarity is capped by the number of rooms created plus the rooms
	/// cleared in the previous game.
	/// </summary>
	public bool restrictRarityByRoomsCreated = false;
	public string condensedDescription = string.Empty;
	public Texture panelIconTexture;
	public bool isNew = false;
	public EquipmentAttributes()
	{
		attributes = new List<EquipmentAttribute>();
	}

	/// <summary>
	/// Returns the number used to rank this item under the stored comparison type. That is rarity
	/// itself, the sum of all amounts, or the amount of the first attribute of that type, with 0
	/// when none matches. The key is read directly, so a key that was never stored gives
	/// PlayerPrefs.GetInt's 0 cast to the enum.
	/// </summary>
	public virtual int GetValueOfChosenItemComparisonEquipmentAttributeType()
	{
		int amount;
		EquipmentAttributeType attributeType;
		amount = 0;
		attributeType = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");
		if (attributeType == EquipmentAttributeType.INTERNAL_ItemRarity)
		{
			return rarity;
		}
		if (attributeType == EquipmentAttributeType.INTERNAL_TotalAttributePoints)
		{
			foreach (EquipmentAttribute attribute in attributes)
			{
				amount += attribute.amount;
			}
		}
		else
		{
			foreach (EquipmentAttribute attribute in attributes)
			{
				if (attribute.attributeType == attributeType)
				{
					amount = attribute.amount;
					break;
				}
			}
		}
		return amount;
	}

	/// <summary>
	/// If the key is missing, this stores the default value and saves PlayerPrefs at once, so later
	/// direct reads find the key; it then returns INTERNAL_ItemRarity.
	/// </summary>
	public static EquipmentAttributeType GetChosenItemComparisonEquipmentAttributeTypeFromPlayerPrefs()
	{
		EquipmentAttributeType attributeType;
		attributeType = default(EquipmentAttributeType);
		if (PlayerPrefs.HasKey("ChosenItemComparisonAttributeType")) attributeType = (EquipmentAttributeType)PlayerPrefs.GetInt("ChosenItemComparisonAttributeType");
		else
		{
			PlayerPrefs.SetInt("ChosenItemComparisonAttributeType", 501);
			PlayerPrefs.Save();
			attributeType = EquipmentAttributeType.INTERNAL_ItemRarity;
		}
		return attributeType;
	}

	/// <summary>
	/// A forceRarity above 0 fixes both the rarity and the number of attributes. A value of -1
	/// gives rarity 1 with no rolled attributes, because r stays 0. Any other value rolls the
	/// rarity from the hero's passives. New attributes are appended to the existing list, so
	/// calling this twice adds to the entries already there.
	/// </summary>
	public virtual void AssignRandomAttributes(int forceRarity, Hero hero)
	{
		int r;
		r = 0;
		if (forceRarity > 0) r = forceRarity;
		else if (forceRarity == -1) r = 0;
		else
		{
			r = hero.passives.GetRandomRarityNumber();
			if (restrictRarityByRoomsCreated)
			{
				int maxRarity;
				maxRarity = hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame;
				// The cap applies only when the roll is above it, and the capped value is raised
				// to at least 1. A roll of 5 with 2 rooms created gives 2; with 0 rooms created
				// and 0 cleared it gives 1.
				if (r > maxRarity)
				{
					r = maxRarity;
					if (r < 1) r = 1;
				}
			}
		}
		rarity = forceRarity != -1 ? r : 1;
		Weapon2 orbitalWeapon;
		// A Weapon2 on the same object turns on the weapon rules. Weapon-specific, explosion and
		// melee damage stats are left out of the pool, and BaseDamage can carry a level-up bonus.
		orbitalWeapon = GetComponent(typeof(Weapon2)) as Weapon2;
		List<EquipmentAttributeType> types;
		types = new List<EquipmentAttributeType>();
		foreach (EquipmentAttributeType type in hero.em.equipmentAttributeTypes)
		{
			bool canAdd;
			canAdd = true;
			if (orbitalWeapon)
			{
				switch (type)
				{
					case EquipmentAttributeType.AxeDamage:
					case EquipmentAttributeType.EmeraldDaggerDamage:
					case EquipmentAttributeType.FlamethrowerDamage:
					case EquipmentAttributeType.GrenadeDamage:
					case EquipmentAttributeType.IceWandDamage:
					case EquipmentAttributeType.KatanaDamage:
					case EquipmentAttributeType.RocketLauncherDamage:
					case EquipmentAttributeType.SpikedClubDamage:
					case EquipmentAttributeType.ExplosionDamage:
					case EquipmentAttributeType.MeleeDamage:
						canAdd = false;
						break;
				}
			}
			// MaxHealth is held back while at most one room has been created.
			if (canAdd && type == EquipmentAttributeType.MaxHealth && hero.levelCreator.roomsCreated.Count <= 1) canAdd = false;
			if (canAdd)
			{
				types.Add(type);
			}
		}
		bool baseDamageAdded;
		baseDamageAdded = false;
		int hitsForHeroLevelUp;
		// This is the bonus tied to enemy level-ups: 3 level-ups at rarity 2 give 4.
		hitsForHeroLevelUp = hero.levelCreator.numberOfTimesEnemiesHaveLevelledUp + rarity - 1;
		EquipmentAttribute attribute;
		attribute = null;
		// Adds up to r attributes. Each has a different type because the chosen type is removed
		// from the pool, and if the pool empties first, fewer are added.
		while (r > 0 && types.Count > 0)
		{
			EquipmentAttributeType type;
			type = default(EquipmentAttributeType);
			// This branch marks the bonus as applied, so the BaseDamage it forces gets amount 1
			// and never receives hitsForHeroLevelUp.
			if (orbitalWeapon && rarity == 1)
			{
				type = EquipmentAttributeType.BaseDamage;
				baseDamageAdded = true;
			}
			else type = types[UnityEngine.Random.Range(0, types.Count)];
			types.Remove(type);
			attribute = new EquipmentAttribute();
			attribute.attributeType = type;
			attribute.amount = rarity;
			bool adding;
			adding = true;
			int i;
			i = 0;
			// The amount starts at rarity. For rarity above 1 it gains 1 on each coin flip until
			// the first failure, at most rarity times, so rarity 3 yields 3 to 6.
			if (rarity > 1)
			while (adding && i < rarity)
			if (!(UnityEngine.Random.Range(0f, 1f) > 0.5f))
			{
				attribute.amount += 1;
				i++;
			}
			else adding = false;
			if (orbitalWeapon && attribute.attributeType == EquipmentAttributeType.BaseDamage && !baseDamageAdded && hitsForHeroLevelUp > 0)
			{
				attribute.amount += hitsForHeroLevelUp;
				baseDamageAdded = true;
			}
			attributes.Add(attribute);
			r--;
		}
		// If no BaseDamage took the bonus, the bonus is added as its own BaseDamage entry, so it
		// appears at most once.
		if (orbitalWeapon && !baseDamageAdded && hitsForHeroLevelUp > 0)
		{
			attribute = new EquipmentAttribute();
			attribute.attributeType = EquipmentAttributeType.BaseDamage;
			attribute.amount = hitsForHeroLevelUp;
			attributes.Add(attribute);
		}
		RarityNames namer;
		namer = GetComponent(typeof(RarityNames)) as RarityNames;
		// An Axe needs a RarityNames component. Without one, shields fall back to the fixed word
		// and all other items to the GameObject's name.
		if (GetComponent(typeof(Axe)) as Axe) equipmentName = namer.GetRandomName();
		else if (GetComponent(typeof(Shield)) as Shield) if (namer) equipmentName = namer.GetRandomName();
		else equipmentName = "Shield";
		else if (namer) equipmentName = namer.GetRandomName();
		else equipmentName = gameObject.name;
		SetText();
	}

	/// <summary>
	/// Rebuilds both descriptions from scratch. The detailed one has the coloured name, one star
	/// per rarity point, the rarity name with the item type, spacer lines and then the stat lines.
	/// The item type is blank when MassiveGuiPanelItemVars is absent. The condensed one holds only
	/// the stat lines, joined by newlines.
	/// </summary>
	public virtual void SetText()
	{
		string startingColor;
		startingColor = GetRarityHexColorFromInt(rarity);
		detailedDescription = "<size=24><color=" + startingColor + ">" + equipmentName + "</color></size>";
		detailedDescription += "\n<size=18><color=#fcff00>";
		int i;
		for (i = 0; i < rarity; i++) detailedDescription += "★";
		detailedDescription += "</color></size>";
		string itemType;
		itemType = null;
		MassiveGuiPanelItemVars itemVars;
		itemVars = GetComponent(typeof(MassiveGuiPanelItemVars)) as MassiveGuiPanelItemVars;
		if (itemVars) itemType = itemVars.itemType;
		detailedDescription += "\n<size=14>" + GetRarityNameFromInt(rarity) + " " + itemType + "</size>";
		detailedDescription += "\n<size=1> </size>";
		detailedDescription += "<size=7>\n\u00A0\n</size>";
		condensedDescription = string.Empty;
		List<string> strings;
		strings = new List<string>();
		foreach (EquipmentAttribute attribute in attributes)
		{
			string prefix;
			prefix = string.Empty;
			EquipmentAttributeType attributeType;
			attributeType = attribute.attributeType;
			// Types not listed here get no text after the amount.
			if (attributeType == EquipmentAttributeType.BaseDamage) prefix = " Base Damage";
			else if (attributeType == EquipmentAttributeType.CritChance) prefix = "% Crit Chance";
			else if (attributeType == EquipmentAttributeType.MaxHealth) prefix = " Max Health";
			else if (attributeType == EquipmentAttributeType.MovementSpeed) prefix = "% Movement Speed";
			else if (attributeType == EquipmentAttributeType.AllResistances) prefix = " All Resistances";
			else if (attributeType == EquipmentAttributeType.AcidResistance) prefix = " Acid Resistance";
			else if (attributeType == EquipmentAttributeType.FireResistance) prefix = " Fire Resistance";
			else if (attributeType == EquipmentAttributeType.LightningResistance) prefix = " Lightning Resistance";
			else if (attributeType == EquipmentAttributeType.PhysicalResistance) prefix = " Physical Resistance";
			else if (attributeType == EquipmentAttributeType.ExplosionDamage) prefix = " Explosion Damage";
			else if (attributeType == EquipmentAttributeType.MeleeDamage) prefix = " Melee Damage";
			else if (attributeType == EquipmentAttributeType.HealthRegen) prefix = " Health Regen";
			else if (attributeType == EquipmentAttributeType.ExtraCoins) prefix = " Coin Find";
			else if (attributeType == EquipmentAttributeType.ExtraHealthDropChance) prefix = "% Health Find";
			else if (attributeType == EquipmentAttributeType.ExtraSouls) prefix = " Soul Find";
			else if (attributeType == EquipmentAttributeType.ReducedStunDuration) prefix = "% Reduced Stun Duration";
			else if (attributeType == EquipmentAttributeType.HealthOnHit) prefix = " Health Steal";
			else if (attributeType == EquipmentAttributeType.HealthOnKill) prefix = " Health on Kill";
			else if (attributeType == EquipmentAttributeType.AxeDamage) prefix = " Axe Damage";
			else if (attributeType == EquipmentAttributeType.EmeraldDaggerDamage) prefix = " Emerald Dagger Damage";
			else if (attributeType == EquipmentAttributeType.FlamethrowerDamage) prefix = " Flamethrower Damage";
			else if (attributeType == EquipmentAttributeType.GrenadeDamage) prefix = " Grenade Damage";
			else if (attributeType == EquipmentAttributeType.IceWandDamage) prefix = " Ice Wand Damage";
			else if (attributeType == EquipmentAttributeType.KatanaDamage) prefix = " Katana Damage";
			else if (attributeType == EquipmentAttributeType.RocketLauncherDamage) prefix = " Rocket Launcher Damage";
			else if (attributeType == EquipmentAttributeType.SpikedClubDamage) prefix = " Spiked Club Damage";
			string amt;
			amt = attribute.amount.ToString();
			// Left-pads a copy of the amount with zeros to four characters as a sort key. For
			// example, 7 becomes 0007 and 12 becomes 0012, so string order follows numeric order.
			for (; amt.Length < 4; amt = "0" + amt)
			{
			}
			strings.Add(amt + "+" + attribute.amount + prefix);
		}
		// Sorting and then reversing puts the largest amounts first, and stats with equal amounts
		// come out in reverse text order. Substring(4) then strips the key, leaving lines like +12
		// Max Health.
		strings.Sort();
		strings.Reverse();
		for (i = 0; i < strings.Count; i++) strings[i] = strings[i].Substring(4);
		foreach (string s in strings)
		{
			detailedDescription += "\n" + s;
			if (condensedDescription.Length > 0) condensedDescription += "\n";
			condensedDescription += s;
		}
	}

	/// <summary>
	/// Rarities 1 to 6 get their own colour. Anything else, including 0, negatives and 7 or more,
	/// gets rarityColor7.
	/// </summary>
	public static string GetRarityHexColorFromInt(int rarity)
	{
		string returnString;
		returnString = null;
		switch (rarity)
		{
			case 1:
				returnString = rarityColor1;
				break;
			case 2:
				returnString = rarityColor2;
				break;
			case 3:
				returnString = rarityColor3;
				break;
			case 4:
				returnString = rarityColor4;
				break;
			case 5:
				returnString = rarityColor5;
				break;
			case 6:
				returnString = rarityColor6;
				break;
			default:
				returnString = rarityColor7;
				break;
		}
		return returnString;
	}

	/// <summary>
	/// Values below 1 get white here instead of the switch's fallback entry.
	/// </summary>
	public virtual Color GetRarityColorColor()
	{
		return rarity >= 1 ? GetRarityColorColorFromInt(rarity) : Color.white;
	}

	public virtual string GetRarityHex()
	{
		return rarity >= 1 ? GetRarityHexColorFromInt(rarity) : "#ffffff";
	}

	public static Color GetRarityColorColorFromInt(int rarity)
	{
		Color returnColor;
		returnColor = default(Color);
		switch (rarity)
		{
			case 1:
				returnColor = rarityColorColor1;
				break;
			case 2:
				returnColor = rarityColorColor2;
				break;
			case 3:
				returnColor = rarityColorColor3;
				break;
			case 4:
				returnColor = rarityColorColor4;
				break;
			case 5:
				returnColor = rarityColorColor5;
				break;
			case 6:
				returnColor = rarityColorColor6;
				break;
			default:
				returnColor = rarityColorColor7;
				break;
		}
		return returnColor;
	}

	/// <summary>
	/// Uses the same mapping as the colour helpers: any value outside 1 to 6 is called
	/// Otherworldly.
	/// </summary>
	public static string GetRarityNameFromInt(int rarity)
	{
		string returnString;
		returnString = null;
		switch (rarity)
		{
			case 1:
				returnString = "Basic";
				break;
			case 2:
				returnString = "Uncommon";
				break;
			case 3:
				returnString = "Fabled";
				break;
			case 4:
				returnString = "Rare";
				break;
			case 5:
				returnString = "Legendary";
				break;
			case 6:
				returnString = "Mythical";
				break;
			default:
				returnString = "Otherworldly";
				break;
		}
		return returnString;
	}
}
