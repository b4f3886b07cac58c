/// <summary>
/// Numbers eight colors from 1 to 8, so an unset field holds an unnamed zero.
/// </summary>
[System.Serializable]
public enum PlayerColor {    Green = 1,
    Red,
    Blue,
    Pink,
    Purple,
    Turquoise,
    Orange,
    Yellow,
};
