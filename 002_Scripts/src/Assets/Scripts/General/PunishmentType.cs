using System;

// The rules a Punishment imposes on a run (see Punishments).
[Serializable]
public enum PunishmentType
{
	NoHealingPotions = 1,
	NoAntiStunPotions,
	NoRedLevelUpVials,
	NoGreenLevelUpVials,
	NoPurpleLevelUpVials,
	NoTreasureChests,
	NoMerchants,
	NoHealingFromLadyTallowmere,
	NoHeartsFromSlainEnemies,
	NoHealthGlobesFromSlainEnemies,
	NoCoinsFromSlainEnemies,
	EnemiesDealDoubleDamage,
	EnemiesAttackTwiceAsFast,
	HealthRegenIsNulled,
	ResistancesAreNulled,
	ItemRaritiesForcedToBasic,
	RoomsContainDoubleEnemies,
}
