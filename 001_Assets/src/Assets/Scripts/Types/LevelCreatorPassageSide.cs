/// <summary>
/// Names four passage sides numbered 1 to 4, so a default zero matches none of them.
/// </summary>
[System.Serializable]
public enum LevelCreatorPassageSide {    Top = 1,
    Right = 2,
    Bottom = 3,
    Left = 4,
};
