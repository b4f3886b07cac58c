using UnityEngine;
using System;
using System.Collections.Generic;

// The single-player weapon wheel: shown while ShowWeaponWheel is held. A direction (the move actions) picks a slot;
// letting go equips the picked slot's item. In edit mode (Interact while shown) the picked slot takes the equipped item.
[Serializable]
public class WeaponWheel : MonoBehaviour
{
	public RectTransform wheelObjectRectTransform;	// The wheel on screen, a child of this object: active while shown.
	public List<WeaponWheelSlot> slots = new List<WeaponWheelSlot>();	// Clockwise from the top.
	public WeaponWheelSlot selectedSlot;
	public WeaponWheelMode mode = WeaponWheelMode.Normal;
	public bool hiding;
	public float hideDuration = 0.15f;
	public AudioSource slotSelectSound;
	public MyUI ui;

	public virtual void Start()
	{
		ui = MyUI.GetUI();
		wheelObjectRectTransform.gameObject.SetActive(false);
	}

	public virtual bool IsActive()
	{
		return wheelObjectRectTransform.gameObject.activeSelf;
	}

	public virtual void Update()
	{
		List<Hero> heroes = ui.gameInfo.heroes;
		if (heroes.Count != 1)
		{
			return;
		}
		Hero hero = heroes[0];
		bool held = HeroInput.GetAction(MimAction.ShowWeaponWheel, hero);

		if (!IsActive())
		{
			if (held && hero.CanDoStuff())
			{
				mode = WeaponWheelMode.Normal;
				selectedSlot = null;
				wheelObjectRectTransform.gameObject.SetActive(true);
			}
		}
		else if (!hiding)
		{
			if (held)
			{
				SelectSlotInDirection(hero);
			}
			else
			{
				if (mode == WeaponWheelMode.Normal && selectedSlot && selectedSlot.correspondingInventoryItem && selectedSlot.correspondingInventoryItem != hero.inventory.equippedItem)
				{
					hero.inventory.Equip(selectedSlot.correspondingInventoryItem.gameObject, true);
				}
				hiding = true;
				Invoke("FinishHiding", hideDuration);
			}
		}
	}

	// Picks the slot lying the way the hero's move actions point; in edit mode it takes the equipped item.
	public virtual void SelectSlotInDirection(Hero hero)
	{
		float x = (HeroInput.GetAction(MimAction.MoveRight, hero) ? 1 : 0) - (HeroInput.GetAction(MimAction.MoveLeft, hero) ? 1 : 0);
		float y = (HeroInput.GetAction(MimAction.MoveUp, hero) ? 1 : 0) - (HeroInput.GetAction(MimAction.MoveDown, hero) ? 1 : 0);
		if (x == 0 && y == 0)
		{
			return;
		}
		WeaponWheelSlot slotInDirection = null;
		double bestCloseness = double.MinValue;
		for (int i = 0; i < slots.Count; i++)
		{
			double angle = Math.PI / 2 - 2 * Math.PI * i / slots.Count;
			double closeness = Math.Cos(angle) * x + Math.Sin(angle) * y;
			if (closeness > bestCloseness)
			{
				bestCloseness = closeness;
				slotInDirection = slots[i];
			}
		}
		if (slotInDirection == selectedSlot)
		{
			return;
		}
		selectedSlot = slotInDirection;
		ui.vm.PlaySoundEffect(slotSelectSound);

		if (mode == WeaponWheelMode.Edit)
		{
			InventoryItem item = hero.inventory.equippedItem;
			WeaponWheelSlot itemSlot = slots.Find(slot => slot.correspondingInventoryItem == item);
			InventoryItem displacedItem = selectedSlot.correspondingInventoryItem;
			RemoveInventoryItemFromWheel(item);
			if (displacedItem && displacedItem != item)
			{
				RemoveInventoryItemFromWheel(displacedItem);
				if (itemSlot)
				{
					AddInventoryItemToWheel(displacedItem, itemSlot);
				}
			}
			AddInventoryItemToWheel(item, selectedSlot);
		}
	}

	public virtual void FinishHiding()
	{
		hiding = false;
		wheelObjectRectTransform.gameObject.SetActive(false);
	}

	public virtual void ActivateEditMode()
	{
		mode = WeaponWheelMode.Edit;
		selectedSlot = null;
	}

	public virtual void ExitEditMode()
	{
		mode = WeaponWheelMode.Normal;
	}

	// Puts the item in the slot, or in the first empty slot when none is given (a full wheel leaves it out).
	public virtual void AddInventoryItemToWheel(InventoryItem item, WeaponWheelSlot slot)
	{
		if (!slot)
		{
			slot = slots.Find(emptySlot => !emptySlot.correspondingInventoryItem);
			if (!slot)
			{
				return;
			}
		}
		slot.correspondingInventoryItem = item;
		if (item.weaponWheelSlotItemPrefab)
		{
			slot.itemIcon = (GameObject)Instantiate(item.weaponWheelSlotItemPrefab);
			slot.itemIcon.transform.parent = slot.transform;
			slot.itemIcon.transform.localPosition = Vector3.zero;
		}
	}

	public virtual void RemoveInventoryItemFromWheel(InventoryItem item)
	{
		foreach (WeaponWheelSlot slot in slots)
		{
			if (slot.correspondingInventoryItem == item)
			{
				slot.correspondingInventoryItem = null;
				if (slot.itemIcon)
				{
					Destroy(slot.itemIcon);
				}
			}
		}
	}
}
