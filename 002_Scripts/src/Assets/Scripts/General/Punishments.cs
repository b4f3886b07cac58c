/*
 * Keeps the active punishment types in a list, with activeCount held equal to its length.
 * TogglePunishment is the only method here that changes them, and it also saves the choice to
 * PlayerPrefs. Each named query only checks membership through IsActive, so it answers from
 * whatever the list holds at the moment.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// The punishments in force for the run (Punisher.finalPunishments): the game asks it each rule.
[Serializable]
public class Punishments
{
	public List<PunishmentType> activeTypes = new List<PunishmentType>();
	public int activeCount;

	// Brings the rules in line with a punishment just switched on or off, and keeps the choice for the next runs.
	public virtual void TogglePunishment(Punishment punishment)
	{
		if (punishment.isEnabled)
		{
			// The Contains check keeps duplicates out, so switching a punishment on twice leaves
			// one entry and activeCount stays right.
			if (!activeTypes.Contains(punishment.type)) activeTypes.Add(punishment.type);
		}
		else
		{
			// Removing a type that is not in the list changes nothing.
			activeTypes.Remove(punishment.type);
		}
		activeCount = activeTypes.Count;
		// Written and saved on every toggle, under the same key that Punisher.AddPunishment reads
		// at its next Init.
		PlayerPrefs.SetInt(punishment.prefName, punishment.isEnabled ? 1 : 0);
		PlayerPrefs.Save();
	}

	public virtual bool IsActive(PunishmentType type) => activeTypes.Contains(type);

	public virtual bool NoHealingPotions() => IsActive(PunishmentType.NoHealingPotions);
	public virtual bool NoAntiStunPotions() => IsActive(PunishmentType.NoAntiStunPotions);
	public virtual bool NoRedLevelUpVials() => IsActive(PunishmentType.NoRedLevelUpVials);
	public virtual bool NoGreenLevelUpVials() => IsActive(PunishmentType.NoGreenLevelUpVials);
	public virtual bool NoPurpleLevelUpVials() => IsActive(PunishmentType.NoPurpleLevelUpVials);
	public virtual bool NoTreasureChests() => IsActive(PunishmentType.NoTreasureChests);
	public virtual bool NoMerchants() => IsActive(PunishmentType.NoMerchants);
	public virtual bool NoHealingFromLadyTallowmere() => IsActive(PunishmentType.NoHealingFromLadyTallowmere);
	public virtual bool NoHeartsFromSlainEnemies() => IsActive(PunishmentType.NoHeartsFromSlainEnemies);
	public virtual bool NoHealthGlobesFromSlainEnemies() => IsActive(PunishmentType.NoHealthGlobesFromSlainEnemies);
	public virtual bool NoCoinsFromSlainEnemies() => IsActive(PunishmentType.NoCoinsFromSlainEnemies);
	public virtual bool EnemiesDealDoubleDamage() => IsActive(PunishmentType.EnemiesDealDoubleDamage);
	public virtual bool EnemiesAttackTwiceAsFast() => IsActive(PunishmentType.EnemiesAttackTwiceAsFast);
	public virtual bool HealthRegenIsNulled() => IsActive(PunishmentType.HealthRegenIsNulled);
	public virtual bool ResistancesAreNulled() => IsActive(PunishmentType.ResistancesAreNulled);
	public virtual bool ItemRaritiesForcedToBasic() => IsActive(PunishmentType.ItemRaritiesForcedToBasic);
	public virtual bool RoomsContainDoubleEnemies() => IsActive(PunishmentType.RoomsContainDoubleEnemies);
}
