/*
 * Fills the right-hand detail panel for the selected entry of the current category. On each call
 * the main text is placed 20 px inside the background's top-left corner and given the entry's
 * detail text. Several menu entries then get extras: ten-square bars for the decal limit, music
 * and sound levels, and two-column tables for stats and traits. Those tables put names in text and
 * values in a second text shifted to the right. Any icon found on the entry's game object is drawn
 * at the left, and the text moves right to clear it. Last, both texts are nudged by an amount
 * chosen from the line spacing.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MassiveGuiPanelRight : MassiveGuiPanel
{
	public GUIText text;
	public GUIText text2;
	public GUITexture picture;
	public Hero hero;
	
	public override void UpdateDetails(Hero newHero)
	{
		hero = newHero;
		
		// The offset is rebuilt from the background on every call, so the later icon and spacing
		// shifts to text do not add up over repeated calls.
		var x = background.pixelInset.x + 20;
		var tempPos = text.pixelOffset;
		tempPos.x = x; text.pixelOffset = tempPos;
		
		var y = background.pixelInset.y + background.pixelInset.height - 20;
		tempPos = text.pixelOffset;
		tempPos.y = y; text.pixelOffset = tempPos;
		
		
		// The icon and the second column start hidden. Only the icon lookup and the stats and
		// traits branches turn them back on.
		picture.gameObject.SetActive(false);
		
		if (massiveGui.currentCategory.selectedItem) {
			text.text = massiveGui.currentCategory.selectedItem.detailText;
			text.lineSpacing = 1;
			text2.gameObject.SetActive(false);
			
			var i = 0;
			var curPanelItem = massiveGui.currentCategory.selectedItem;
			if (curPanelItem == massiveGui.aboutPanelItem) {
				text.lineSpacing = 1.6f;
			}
			else if (curPanelItem == massiveGui.decalLimitPanelItem) {
				// PlayerPrefs returns 0 for a missing key, which gives an all-black bar and a
				// limit of 0.
				var decalLimitNotches = PlayerPrefs.GetInt("DecalLimitNotches");
				text.text += "\n\n - [ ";
				// Each notch below the level shows in the default colour and the rest in black.
				// Example: 4 notches show 4 lit squares, 6 black ones, and a limit of 4 * 50 =
				// 200.
				for (i=0; i<10; i++) {
					if (i < decalLimitNotches) {
						text.text += "■";
					}
					else {
						text.text += "<color=#000000>■</color>";
					}
				}
				text.text += " ] +";
				text.text += "\n\u00A0" + "\n" + "Max visible Decals & Body Parts: <color=#00deff>" + (decalLimitNotches*50) + "</color>" + "\n\u00A0" + 
				"\n" + "Decals & Body Parts consist of blood splats, scorch marks," + "\n" + "and the remains of your enemies." + "\n\u00A0" + "\n" + "If your framerate is stuttering, try lowering the limit.";
			}
			else if (curPanelItem == massiveGui.musicPanelItem) {
				text.text += "\n\n - [ ";
				for (i=0; i<10; i++) {
					if (i < massiveGui.hero.ui.vm.musicLevel) {
						text.text += "■";
					}
					else {
						text.text += "<color=#000000>■</color>";
					}
				}
				text.text += " ] +";
			}
			else if (curPanelItem == massiveGui.soundEffectsPanelItem) {
				text.text += "\n\n - [ ";
				for (i=0; i<10; i++) {
					if (i < massiveGui.hero.ui.vm.sfxLevel) {
						text.text += "■";
					}
					else {
						text.text += "<color=#000000>■</color>";
					}
				}
				text.text += " ] +";
			}
			else if (curPanelItem == massiveGui.statsPanelItem) {
				// Names and values are kept in parallel lists. Each value lands on the same row as
				// its name only if the rows before the first name match the blank rows text2
				// starts with. Here that holds when detailText is one line, since text adds one
				// blank row and text2 starts with one.
				var statNamesList = new List<string>();
				var statValuesList = new List<string>();
				
				text.text += "\n";
				text2.text = "\n";
				
				statNamesList.Add("Attacks blocked");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.shieldBlocks));
				
				statNamesList.Add("Attacks performed");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.attacksPerformed));
				
				statNamesList.Add("Chests opened");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.treasureChestsOpened));
				
				statNamesList.Add("Coins earned");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.coinsEarned));
				
				statNamesList.Add("Coins spent");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.coinsSpent));
				
				statNamesList.Add("Damage dealt");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.damageDealt));
				
				statNamesList.Add("Damage received");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.damageTaken));
				
				statNamesList.Add("Enemies slain");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.enemiesSlain));
				
				statNamesList.Add("Jumps performed");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.jumps));
				
				statNamesList.Add("Health recovered");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.healthRecovered));
				
				statNamesList.Add("Items from chests");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.itemsGainedFromChests));
				
				statNamesList.Add("Items purchased");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.itemsPurchased));
				
				statNamesList.Add("Items sold");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.itemsSold));
				
				statNamesList.Add("Souls acquired");
				statValuesList.Add(NumberHelper.NumberFormat(hero.stats.soulsEarned));
				
				
				
				foreach (var statName in statNamesList) {
					if (statName != "") {
						text.text += "\n    " + statName + ":";
					}
					else {
						text.text += "\n";
					}
				}
				foreach (var statValue in statValuesList) {
					text2.text += "\n" + statValue;
				}
				text.lineSpacing = 1.25f;
				text2.lineSpacing = 1.25f;
				// The value column starts at the name column's offset and then moves 190 px to the
				// right.
				text2.pixelOffset = text.pixelOffset;
				
				var x2 = text2.pixelOffset.x + 190;
				var tempPos2 = text2.pixelOffset;
				tempPos2.x = x2; text2.pixelOffset = tempPos2;
				
				text2.gameObject.SetActive(true);
			}
			else if (curPanelItem == massiveGui.traitsPanelItem) {
				var traitNamesList = new List<string>();
				var traitValuesList = new List<string>();
				
				text.text += "\n";
				// Traits pad text2 with two leading blank rows, so the columns line up when
				// detailText takes two lines.
				text2.text = "\n\n";
				
				traitNamesList.Add("Max health");
				traitValuesList.Add( string.Empty + hero.maxHealth );
				
				traitNamesList.Add("Base damage");
				traitValuesList.Add( "+" + (hero.baseDamage + hero.passives.gear_baseDamage) );
				
				traitNamesList.Add("Coin find");
				traitValuesList.Add( "+" + (hero.passives.extraCoins + hero.passives.gear_extraCoins) );
				
				traitNamesList.Add("Crit chance");
				traitValuesList.Add( "+" + (hero.passives.critChance + hero.passives.gear_critChance) + "%");
				
				traitNamesList.Add("Health find");
				traitValuesList.Add( "+" + (hero.passives.extraHealthDropChance + hero.passives.gear_extraHealthDropChance) + "%" );
				
				traitNamesList.Add("Health regen");
				traitValuesList.Add( "+" + (hero.passives.healthRegen + hero.passives.gear_healthRegen) );
				
				traitNamesList.Add("Stun durations");
				traitValuesList.Add( "-" + (hero.passives.reducedStunDuration + hero.passives.gear_reducedStunDuration) + "%" );
				
				traitNamesList.Add("Health on kill");
				traitValuesList.Add( "+" + (hero.passives.healthOnKill + hero.passives.gear_healthOnKill) );
				
				// The empty name becomes a blank row that splits the resistances from the other
				// traits. Its empty value keeps the two lists the same length.
				traitNamesList.Add("");
				traitValuesList.Add( "" );
				
				traitNamesList.Add("Physical resist");
				// Each resistance adds the base value, resistAll and both of their gear bonuses.
				// Example: 5 + 2 + 3 + 1 = 11.
				traitValuesList.Add( string.Empty + (hero.passives.physicalResistance + hero.passives.resistAll + hero.passives.gear_physicalResistance + hero.passives.gear_resistAll) );
				
				traitNamesList.Add("Acid resist");
				traitValuesList.Add( string.Empty + (hero.passives.acidResistance + hero.passives.resistAll + hero.passives.gear_acidResistance + hero.passives.gear_resistAll) );
				
				traitNamesList.Add("Fire resist");
				traitValuesList.Add( string.Empty + (hero.passives.fireResistance + hero.passives.resistAll + hero.passives.gear_fireResistance + hero.passives.gear_resistAll) );
				
				traitNamesList.Add("Lightning resist");
				traitValuesList.Add( string.Empty + (hero.passives.lightningResistance + hero.passives.resistAll + hero.passives.gear_lightningResistance + hero.passives.gear_resistAll) );
				
				
				foreach (var traitName in traitNamesList) {
					if (traitName != "") {
						text.text += "\n    " + traitName + ":";
					}
					else {
						text.text += "\n";
					}
				}
				foreach (var traitValue in traitValuesList) {
					text2.text += "\n" + traitValue;
				}
				text.lineSpacing = 1.25f;
				text2.lineSpacing = 1.25f;
				text2.pixelOffset = text.pixelOffset;
				
				var x3 = text2.pixelOffset.x + 165;
				var tempPos3 = text2.pixelOffset;
				tempPos3.x = x3; text2.pixelOffset = tempPos3;
				
				text2.gameObject.SetActive(true);
			}
			else if (curPanelItem.descriptionLineSpacing > 0.5f) {
				text.lineSpacing = curPanelItem.descriptionLineSpacing;
				text2.lineSpacing = curPanelItem.descriptionLineSpacing;
			}
			
			var theObject = massiveGui.currentCategory.selectedItem.correspondingGameObject;
			
			MassiveGuiPanelItemVars pipv = null;
			if (theObject) {
				pipv = (MassiveGuiPanelItemVars)theObject.GetComponent(typeof(MassiveGuiPanelItemVars));
			}
			
			if (pipv && pipv.iconTexture) {
				picture.texture = pipv.iconTexture;
				picture.gameObject.SetActive(true);
				
				if (picture.texture) {
					// The icon sits 8 px inside the panel's left edge, with its top level with the
					// text's top.
					var x4 = massiveGui.rightPanel.background.pixelInset.x + 20 - 12;
					var tempRect = picture.pixelInset;
					tempRect.x = x4; picture.pixelInset = tempRect;
					
					var y4 = text.pixelOffset.y - picture.pixelInset.height;
					tempRect = picture.pixelInset;
					tempRect.y = y4; picture.pixelInset = tempRect;
					
					// Example: a 64 px wide icon moves the text 64 + 2 - 12 = 54 px to the right.
					var x5 = text.pixelOffset.x + (picture.pixelInset.width + 2 - 12);
					var tempPos4 = text.pixelOffset;
					tempPos4.x = x5; text.pixelOffset = tempPos4;
				}
			}
			
			
			
			// Spacing 1.25 comes from the stats and traits tables and 1.6 from the about entry,
			// while 1.4 can only come from an entry's descriptionLineSpacing. Each one raises both
			// texts by its own amount.
			if (text.lineSpacing == 1.25f) {
				var y5 = text.pixelOffset.y + 5;
				var tempPos5 = text.pixelOffset;
				tempPos5.y = y5; text.pixelOffset = tempPos5;
				
				y5 = text2.pixelOffset.y + 5;
				tempPos5 = text2.pixelOffset;
				tempPos5.y = y5; text2.pixelOffset = tempPos5;
			}
			else if (text.lineSpacing == 1.4f) {
				var y5 = text.pixelOffset.y + 7;
				var tempPos5 = text.pixelOffset;
				tempPos5.y = y5; text.pixelOffset = tempPos5;
				
				y5 = text2.pixelOffset.y + 7;
				tempPos5 = text2.pixelOffset;
				tempPos5.y = y5; text2.pixelOffset = tempPos5;
			}
			else if (text.lineSpacing == 1.6f) {
				var y5 = text.pixelOffset.y + 12;
				var tempPos5 = text.pixelOffset;
				tempPos5.y = y5; text.pixelOffset = tempPos5;
				
				y5 = text2.pixelOffset.y + 12;
				tempPos5 = text2.pixelOffset;
				tempPos5.y = y5; text2.pixelOffset = tempPos5;
			}
		}
		else {
			// Shown when the current category has no selected entry. The icon was already hidden
			// above.
			text.text = "This category is empty.";
		}
	}
}
