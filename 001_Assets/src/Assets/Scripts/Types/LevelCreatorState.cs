/// <summary>
/// Tracks whether the level creator is idle or building a level; numbering starts at 1, so a
/// default-initialised field holds 0, which matches no member.
/// </summary>
[System.Serializable]
public enum LevelCreatorState {    Idle = 1,
    CreatingLevel = 2,
};
