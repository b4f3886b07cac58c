/// <summary>
/// Names two values: Male is 1 and Female is 2, so zero matches neither.
/// </summary>
[System.Serializable]
public enum PlayerGender {    Male = 1,
    Female,
};
