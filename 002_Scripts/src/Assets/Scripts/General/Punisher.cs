/*
 * Init rebuilds the punishment list from scratch. It reads each punishment's saved state from
 * PlayerPrefs and copies the enabled ones into a fresh finalPunishments. It then makes the menu
 * category on first use and fills its items, breadcrumb and the Punisher's lines. The menu items
 * only carry the Punishment and the TogglePunishment action. UpdatePunishmentItems and
 * UpdateBreadcrumb redraw the text from each isEnabled, so they must be called again after a
 * toggle to show it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// The Punisher in the home town offers the punishments (MassiveGui category punishmentsCat, toggled there).
// The choice is kept in PlayerPrefs; once the heroes set off into the dungeon it is fixed for the run.
[Serializable]
public class Punisher : MonoBehaviour
{
	public Hero hero;
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public List<Punishment> punishments = new List<Punishment>();
	public Punishments finalPunishments = new Punishments();
	public MassiveGuiCategory punishmentsCat;
	public string deactivatedColor = "#7d7d7d";
	public Texture titleTexture;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		punishments.Clear();
		// Both the list and the rules are reset, so calling Init again never doubles entries or
		// keeps types from an earlier call.
		finalPunishments = new Punishments();
		AddPunishment(PunishmentType.NoHealingPotions, "No healing potions");
		AddPunishment(PunishmentType.NoAntiStunPotions, "No anti-stun potions");
		AddPunishment(PunishmentType.NoRedLevelUpVials, "No red level-up vials");
		AddPunishment(PunishmentType.NoGreenLevelUpVials, "No green level-up vials");
		AddPunishment(PunishmentType.NoPurpleLevelUpVials, "No purple level-up vials");
		AddPunishment(PunishmentType.NoTreasureChests, "No treasure chests");
		AddPunishment(PunishmentType.NoMerchants, "No merchants");
		AddPunishment(PunishmentType.NoHealingFromLadyTallowmere, "No healing from Lady Tallowmere");
		AddPunishment(PunishmentType.NoHeartsFromSlainEnemies, "No hearts from slain enemies");
		AddPunishment(PunishmentType.NoHealthGlobesFromSlainEnemies, "No health globes from slain enemies");
		AddPunishment(PunishmentType.NoCoinsFromSlainEnemies, "No coins from slain enemies");
		AddPunishment(PunishmentType.EnemiesDealDoubleDamage, "Enemies deal double damage");
		AddPunishment(PunishmentType.EnemiesAttackTwiceAsFast, "Enemies attack twice as fast");
		AddPunishment(PunishmentType.HealthRegenIsNulled, "Health regeneration is nulled");
		AddPunishment(PunishmentType.ResistancesAreNulled, "Resistances are nulled");
		AddPunishment(PunishmentType.ItemRaritiesForcedToBasic, "Item rarities forced to Basic");
		AddPunishment(PunishmentType.RoomsContainDoubleEnemies, "Rooms contain double enemies");

		// The category is made on the first Init only; later calls reuse it and just rebuild its
		// contents.
		if (!punishmentsCat)
		{
			punishmentsCat = hero.ui.massiveGui.CreateCategory("Punishments", "Punishments");
			punishmentsCat.gameObject.name = "Category_Punishments";
			punishmentsCat.iconTexture = titleTexture;
		}
		UpdatePunishmentItems();
		UpdateBreadcrumb();
		UpdateConversation();
	}

	public virtual void AddPunishment(PunishmentType type, string description)
	{
		Punishment punishment = new Punishment();
		punishment.type = type;
		punishment.description = description;
		punishment.prefName = "Punishment_" + type;
		// The key comes from the enum name, e.g. Punishment_NoMerchants. GetInt gives 0 for a
		// missing key, so a punishment never saved starts off.
		punishment.isEnabled = PlayerPrefs.GetInt(punishment.prefName) == 1;
		punishments.Add(punishment);
		if (punishment.isEnabled)
		{
			// With isEnabled true, this adds the type and also writes the pref back as 1.
			finalPunishments.TogglePunishment(punishment);
		}
	}

	public virtual int GetEnabledCount()
	{
		int count = 0;
		foreach (Punishment punishment in punishments)
		{
			if (punishment.isEnabled) count++;
		}
		return count;
	}

	public virtual void UpdateBreadcrumb()
	{
		// With three enabled out of the seventeen added in Init, this reads "Punishments (3/17)".
		punishmentsCat.breadcrumbName = "Punishments (" + GetEnabledCount() + "/" + punishments.Count + ")";
	}

	// Rebuilds the menu items: a tick and white text for the active ones.
	public virtual void UpdatePunishmentItems()
	{
		// Old items go first, so repeated calls do not pile up duplicates.
		punishmentsCat.DestroyPanelItems();
		foreach (Punishment punishment in punishments)
		{
			string text = (!punishment.isEnabled ? "" : "<color=#05cb00>✓</color> ") + punishment.description;
			MassiveGuiPanelItem item = hero.ui.massiveGui.leftPanel.CreateItem(text, !punishment.isEnabled ? deactivatedColor : "#ffffff", punishment.description + ".", null, punishmentsCat, null);
			item.punishment = punishment;
			item.action = MassiveGuiPanelItemAction.TogglePunishment;
			item.actionText = !punishment.isEnabled ? "Activate" : "Deactivate";
		}
		// The Leave item always comes after every punishment.
		MassiveGuiPanelItem leaveItem = hero.ui.massiveGui.leftPanel.CreateItem("Leave", "#ffffff", "Say goodbye to the Punisher.", null, punishmentsCat, null);
		leaveItem.action = MassiveGuiPanelItemAction.SlideDown;
		leaveItem.actionText = "Say goodbye";
	}

	// In the home town he offers the punishments; once the first dungeon room is made (or a quick restart puts
	// the heroes past the elevator) they are fixed for the run and he only says how many are in force.
	public virtual void UpdateConversation()
	{
		conversation.sentences.Clear();
		// Restarted from the first sentence, since the list was just replaced.
		conversation.nextSentence = 0;
		if (hero.levelCreator.roomsCreated.Count == 0)
		{
			conversation.sentences.Add(CreateSentence(5, "Seeking a greater challenge, mortal?"));
			conversation.sentences.Add(CreateSentence(6, "Choose your punishments before you descend."));
			// Expects a ShowPunishments child; it is given this Punisher and becomes the
			// conversation's ending.
			ShowPunishments showPunishments = (ShowPunishments)GetComponentInChildren(typeof(ShowPunishments));
			showPunishments.punisher = this;
			conversation.ending = showPunishments;
		}
		else
		{
			// Counts finalPunishments, not the menu list: 1 gives "You have chosen 1 punishment.",
			// and 3 gives "You have chosen 3 punishments.".
			int count = finalPunishments.activeCount;
			conversation.sentences.Add(CreateSentence(5, count == 0 ? "No punishments?  How merciful of you." : "You have chosen " + count + (count != 1 ? " punishments." : " punishment.")));
			conversation.sentences.Add(CreateSentence(5, "Your fate is sealed for this journey."));
			// Cleared so the ending set in the home town does not carry over.
			conversation.ending = null;
		}
	}

	public virtual ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}
}
