/*
 * Names input actions as shared string constants and answers whether the player asked to cycle
 * weapons, from the hero's mapped actions first and, for heroes that can use a keyboard, the mouse
 * wheel as a fallback.
 */
using UnityEngine;

[System.Serializable]
public class UserInput : MonoBehaviour
{
	[System.NonSerialized]
	public static string MoveLeft = "Move Left";
	[System.NonSerialized]
	public static string MoveRight = "Move Right";
	[System.NonSerialized]
	public static string Jump = "Jump";
	[System.NonSerialized]
	public static string Attack = "Attack";
	[System.NonSerialized]
	public static string Block = "Block";
	[System.NonSerialized]
	public static string Interact = "Interact";
	[System.NonSerialized]
	public static string EquipWeapon1 = "Equip Weapon #1";
	[System.NonSerialized]
	public static string EquipWeapon2 = "Equip Weapon #2";
	[System.NonSerialized]
	public static string EquipWeapon3 = "Equip Weapon #3";
	[System.NonSerialized]
	public static string EquipWeapon4 = "Equip Weapon #4";
	
	public static float Wheel()
	{
		return Input.GetAxis("Mouse ScrollWheel");
	}
	
	/// <summary>
	/// Up pairs with the previous-item action and a positive wheel value (scrolling up); the wheel
	/// is only read when no action fired.
	/// </summary>
	public static bool CycleWeaponUp(Hero hero)
	{
		bool check = HeroInput.GetActionDown(MimAction.PrevItem, hero);
		
		// Also check the keyboard/mouse type for wheel support.
		if (!check && hero.CanUseKeyboard())
		{
			check = (Wheel() > 0);
		}
		
		return check;
	}
	
	public static bool CycleWeaponDown(Hero hero)
	{
		bool check = HeroInput.GetActionDown(MimAction.NextItem, hero);
		
		// Also check the keyboard/mouse type for wheel support.
		if (!check && hero.CanUseKeyboard())
		{
			// Negative wheel values mean scrolling down, matching the next-item action.
			check = (Wheel() < 0);
		}
		
		return check;		
	}
}
