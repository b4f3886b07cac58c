/*
 * Base component for anything that can sit in the inventory. It gives subclasses empty virtual
 * hooks and builds the item's display name and inventory GUI entry. GetItemName uses
 * EquipmentAttributes.equipmentName first, then a fixed name per tag, then the GameObject name.
 * CreatePanelItemForCategory uses that name with rarity colour and detailed description.
 */
using System;
using UnityEngine;

[Serializable]
public class InventoryItem : MonoBehaviour
{
	public GameObject weaponWheelSlotItemPrefab;

	public string flavourString;

	public virtual void Init(Hero newHero)
	{
	}

	public virtual void Awake() {}
	public virtual void ResetHeroArmPositions() {}
	public virtual void DealMeleeDamageToMonster(Monster monster, Hero hero, int damageAmount, bool isCrit) {}
	public virtual void MeleeWeaponHitSomethingSolid(Hero hero) {}
	public virtual void ResetPositions() {}
	/// <summary>
	/// Returns null unless overridden; Inventory uses it as the detail text of a potions panel
	/// entry.
	/// </summary>
	public virtual string GetDescriptionForRightPanel() => null;

	public virtual string GetItemName()
	{
		string text = null;
		EquipmentAttributes equipmentAttributes = (EquipmentAttributes)GetComponent(typeof(EquipmentAttributes));
		if (equipmentAttributes != null)
		{
			text = equipmentAttributes.equipmentName;
		}
		else
		{
			// Used only when there is no EquipmentAttributes; unknown tags fall back to the
			// GameObject name.
			string tag = gameObject.tag;
			if (tag == "Axe")
			{
				text = "Axe";
			}
			else if (tag == "RocketLauncher")
			{
				text = "Rocket Launcher";
			}
			else if (tag == "BaseballGrenade")
			{
				text = "Grenades";
			}
			else if (tag == "Katana")
			{
				text = "Katana";
			}
			else if (tag == "IceWand")
			{
				text = "Ice Wand";
			}
			else if (tag == "Flamethrower")
			{
				text = "Flamethrower";
			}
			else if (tag == "EmeraldDagger")
			{
				text = "Emerald Dagger";
			}
			else if (tag == "SpikedClub")
			{
				text = "Spiked Club";
			}
			else if (tag == "HealthPotion")
			{
				text = "Health Potion";
			}
			else if (tag == "AntiStunPotion")
			{
				text = "Anti-stun Potion";
			}
			else
			{
				text = gameObject.name;
			}
		}
		return text;
	}

	public virtual MassiveGuiPanelItem CreatePanelItemForCategory(MassiveGuiCategory cat, Hero hero, Hero belongsToHero)
	{
		EquipmentAttributes equipmentAttributes = (EquipmentAttributes)GetComponent(typeof(EquipmentAttributes));
		// Without EquipmentAttributes, the entry gets an empty description and white (#ffffff).
		string descriptionString = ((!(equipmentAttributes != null)) ? string.Empty : equipmentAttributes.detailedDescription);
		string color = ((!(equipmentAttributes != null)) ? "#ffffff" : equipmentAttributes.GetRarityHex());
		MassiveGuiPanelItem massiveGuiPanelItem = hero.ui.massiveGui.leftPanel.CreateItem(GetItemName(), color, descriptionString, gameObject, cat, belongsToHero);
		massiveGuiPanelItem.descriptionLineSpacing = 1.4f;
		// Only weapon-category entries get the Equip action here; Inventory sets it for potion
		// entries itself.
		if (cat == hero.ui.massiveGui.weaponsCat)
		{
			massiveGuiPanelItem.actionText = "Equip";
			massiveGuiPanelItem.action = MassiveGuiPanelItemAction.Equip;
		}
		massiveGuiPanelItem.ResizeForEquipment();
		return massiveGuiPanelItem;
	}
}
