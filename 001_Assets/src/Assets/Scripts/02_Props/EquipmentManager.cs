/*
 * Keeps the hero's equipment lists and the pool of attribute types that item rolls draw from.
 * AcquireEquipment returns without storing outfits or hats. It files shields by rarity and only
 * logs a warning for anything else.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentManager : MonoBehaviour
{
	public Hero hero;
	public List<Outfit> outfits;
	public List<Hat> hats;
	public List<Shield> shields;
	public List<EquipmentAttributeType> equipmentAttributeTypes;
	public EquipmentManager()
	{
		outfits = new List<Outfit>();
		hats = new List<Hat>();
		shields = new List<Shield>();
		equipmentAttributeTypes = new List<EquipmentAttributeType>();
	}

	public virtual void AcquireEquipment(GameObject go)
	{
		Outfit outfit;
		outfit = go.GetComponent(typeof(Outfit)) as Outfit;
		Hat hat;
		hat = go.GetComponent(typeof(Hat)) as Hat;
		Shield shield;
		shield = go.GetComponent(typeof(Shield)) as Shield;
		EquipmentAttributes currEquipmentAttributes;
		currEquipmentAttributes = null;
		EquipmentAttributes newEquipmentAttributes;
		newEquipmentAttributes = go.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		int indexToInsert;
		indexToInsert = -10;
		if (outfit) return;
		if (hat) return;
		if (shield)
		{
			// A new shield goes before the first held shield of strictly lower rarity, which keeps
			// the list in descending rarity. For example, rarities 5, 3, 1 plus a new 4 give 5, 4,
			// 3, 1. Every shield must carry EquipmentAttributes.
			if (shields.Count > 0)
			{
				foreach (Shield s in shields)
				{
					currEquipmentAttributes = s.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
					if (newEquipmentAttributes.rarity > currEquipmentAttributes.rarity)
					{
						indexToInsert = shields.IndexOf(s);
						break;
					}
				}
			}
			if (indexToInsert >= 0) shields.Insert(indexToInsert, shield);
			else shields.Add(shield);
		}
		else Debug.LogWarning(go.name + " is not an Outfit, Hat, nor Shield.");
	}
}
