/*
 * Serializable data for one player, plus static methods that convert between PlayerColor and its
 * name. The two switches mirror each other over the same eight colors, so a name converted to a
 * color and back gives the same name.
 */
using UnityEngine;

[System.Serializable]
public class Player {

    public int number;
    public LocalCoopSetupInputType gamepadInputType;

	public string inputDriver;
	public string displayName;
	public GameObject indicatorPoint;
	public GameObject indicatorPointNonMelee;
	public int joystickNumber;
	
	/// <summary>
	/// Matching is exact and case-sensitive. Any unrecognized string returns new PlayerColor(),
	/// which is the enum's zero value.
	/// </summary>
	public static PlayerColor GetPlayerColorFromString(string s)
	{
		PlayerColor attackingHeroPlayerColor = new PlayerColor();
		{
			string colorName = s;
			switch (colorName) {
				case "Green":
				{
					attackingHeroPlayerColor = PlayerColor.Green;
					break;
				}
				case "Red":
				{
					attackingHeroPlayerColor = PlayerColor.Red;
					break;
				}
				case "Blue":
				{
					attackingHeroPlayerColor = PlayerColor.Blue;
					break;
				}
				case "Pink":
				{
					attackingHeroPlayerColor = PlayerColor.Pink;
					break;
				}
				case "Purple":
				{
					attackingHeroPlayerColor = PlayerColor.Purple;
					break;
				}
				case "Turquoise":
				{
					attackingHeroPlayerColor = PlayerColor.Turquoise;
					break;
				}
				case "Orange":
				{
					attackingHeroPlayerColor = PlayerColor.Orange;
					break;
				}
				case "Yellow":
				{
					attackingHeroPlayerColor = PlayerColor.Yellow;
					break;
				}
			}
		}
		return attackingHeroPlayerColor;
	}
	
	/// <summary>
	/// Any value other than the eight listed colors returns an empty string.
	/// </summary>
	public static string GetPlayerColorAsString(PlayerColor playerColor)
	{
		string playerColorAsString = string.Empty;
		{
			PlayerColor colorValue = playerColor;
			switch (colorValue) {
				case PlayerColor.Green:
				{
					playerColorAsString = "Green";
					break;
				}
				case PlayerColor.Red:
				{
					playerColorAsString = "Red";
					break;
				}
				case PlayerColor.Blue:
				{
					playerColorAsString = "Blue";
					break;
				}
				case PlayerColor.Pink:
				{
					playerColorAsString = "Pink";
					break;
				}
				case PlayerColor.Purple:
				{
					playerColorAsString = "Purple";
					break;
				}
				case PlayerColor.Turquoise:
				{
					playerColorAsString = "Turquoise";
					break;
				}
				case PlayerColor.Orange:
				{
					playerColorAsString = "Orange";
					break;
				}
				case PlayerColor.Yellow:
				{
					playerColorAsString = "Yellow";
					break;
				}
			}
		}
		return playerColorAsString;
	}
}
