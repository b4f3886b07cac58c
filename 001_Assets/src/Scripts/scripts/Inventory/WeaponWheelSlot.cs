using UnityEngine;
using System;

// One slot of the weapon wheel and the inventory item it holds.
[Serializable]
public class WeaponWheelSlot : MonoBehaviour
{
	public InventoryItem correspondingInventoryItem;
	public GameObject itemIcon;	// Made from the item's weaponWheelSlotItemPrefab.
}
