/*
 * Enums that name small sets of states, modes and categories shared by gameplay, UI and equipment
 * code. Every enum gives its first member an explicit value of 1 or more, so none of them names
 * zero, and a field left at its default value matches no member.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
[Serializable]
public enum AlertColor
{
	Green = 1,
	Orange,
	Red,
}

[Serializable]
public enum ArmToUse
{
	Left = 1,
	Right,
}

[Serializable]
public enum AudiophileMood
{
	Happy = 1,
	Sad,
	Depressed,
}

[Serializable]
public enum BigBlackScreenOverlayState
{
	HidingOverlay = 1,
	ShowingOverlay,
}

[Serializable]
public enum DamageImpactType
{
	Melee = 1,
	Ranged,
	Explosion,
}

[Serializable]
public enum DevConsoleState
{
	Hidden = 1,
	BecomingShown,
	Showing,
	BecomingHidden,
}

[Serializable]
public enum ElementType
{
	Physical = 1,
	Fire,
	Lightning,
	/// <summary>
	/// The explicit 5 skips 4, so no member has the value 4 and Acid becomes 6.
	/// </summary>
	SacrificialKittens = 5,
	Acid,
}

[Serializable]
public enum EquipmentAttributeType
{
	/// <summary>
	/// The values come in blocks of a hundred, and each member after an explicit value counts up by
	/// one. For example, CritChance is 102, HealthOnKill is 309 and SpikedClubDamage is 408.
	/// </summary>
	BaseDamage = 101,
	CritChance,
	MaxHealth,
	MovementSpeed,
	AllResistances = 201,
	AcidResistance,
	FireResistance,
	LightningResistance,
	PhysicalResistance,
	ExplosionDamage = 301,
	HealthRegen,
	ExtraCoins,
	ExtraHealthDropChance,
	ExtraSouls,
	ReducedStunDuration,
	HealthOnHit,
	MeleeDamage,
	HealthOnKill,
	AxeDamage = 401,
	EmeraldDaggerDamage,
	FlamethrowerDamage,
	GrenadeDamage,
	IceWandDamage,
	KatanaDamage,
	RocketLauncherDamage,
	SpikedClubDamage,
	INTERNAL_ItemRarity = 501,
	INTERNAL_TotalAttributePoints,
}

[Serializable]
public enum FlailKnightBallSpinnerState
{
	IdleIn = 1,
	GoingOut,
	SpinningMax,
	GoingIn,
}

[Serializable]
public enum GameMode
{
	Singleplayer = 1,
	LocalCoop,
}

[Serializable]
public enum HydraBodyPart
{
	Head = 1,
	Body,
}

[Serializable]
public enum HydraFlinchState
{
	Flinching = 1,
	Recovering,
}

[Serializable]
public enum HydraJawState
{
	Opening = 1,
	Closing,
}

[Serializable]
public enum InventoryType
{
	Weapons = 1,
	Consumables,
}
