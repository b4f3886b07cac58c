/// <summary>
/// Vertical direction, numbered from 1: Up is 1, Down 2.
/// </summary>
[System.Serializable]
public enum Direction {    Up = 1,
    Down,
};
