using UnityEngine;
using System;

// On an equippable object that has no EquipmentAttributes name: how the menu lists it.
[Serializable]
public class MassiveGuiPanelItemVars : MonoBehaviour
{
	public string itemName;
	public string itemType;		// e.g. "Shield", after the rarity in the item's description.
	public Texture iconTexture;
}
