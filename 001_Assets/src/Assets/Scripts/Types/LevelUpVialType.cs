/// <summary>
/// Names three level-up vial kinds; numbering starts at 1, so the default value 0 matches no
/// member.
/// </summary>
[System.Serializable]
public enum LevelUpVialType {    MaxHealth = 1,
    AttackPower = 2,
    Mystery = 3,
};
