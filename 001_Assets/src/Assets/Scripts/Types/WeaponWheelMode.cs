/// <summary>
/// Names two wheel modes: Normal is 1 and Edit is 2.
/// </summary>
[System.Serializable]
public enum WeaponWheelMode {    Normal = 1,
    Edit,
};
