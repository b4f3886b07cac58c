/// <summary>
/// Numbers five column option kinds from 1 to 5 in the order listed.
/// </summary>
[System.Serializable]
public enum PlayerColumnOptionType {    Name = 1,
    Color,
    Gender,
    Skin,
    Ready,
};
