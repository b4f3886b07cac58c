/// <summary>
/// Lists three room kinds valued 1 to 3, and the default zero is unnamed.
/// </summary>
[System.Serializable]
public enum LevelCreatorRoomType {    DrunkenWalk = 1,
    HomeTown = 2,
    PoisonTest = 3,
};
