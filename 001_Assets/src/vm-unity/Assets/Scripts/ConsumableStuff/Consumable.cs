/*
 * Base for inventory consumables, holding the owning hero, a quantity and an equip sound. Init and
 * ResetPositions do nothing here so subclasses can override them. The right-panel text is chosen
 * by the GameObject's tag.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Consumable : InventoryItem {
	public Hero hero;
	public int quantity = 0;
	public AudioSource equipSound;

	public string description;

	public override void  Init ( Hero newHero  ){}

	public override void  ResetPositions (){}

	public override string GetDescriptionForRightPanel(){
		string title = null;
		string subtitle = null;
		string mainDescription = null;
		string gameObjectTag = gameObject.tag;

		// Any other tag leaves subtitle and description null, so those parts of the text come out
		// empty.
		if(gameObjectTag == "HealthPotion"){
			subtitle = "Health Potion";
			mainDescription = "Restores 33-100% health";

		}else if(gameObjectTag == "AntiStunPotion"){
			subtitle = "Anti-stun Potion";
			mainDescription = "Gives immunity against Ogre stuns\nLasts 5 minutes";

		}

		title = ("<size=24>" + subtitle + "</size>\n<size=14>Consumable</size>" + "\n<size=1> </size>" + "<size=7>\n\u00A0\n</size>" + mainDescription);
		// The quantity line is added only when quantity is nonzero.
		if(quantity != 0){title = title + ("\n\nQuantity: " + quantity);}

		return title;
	}

}
