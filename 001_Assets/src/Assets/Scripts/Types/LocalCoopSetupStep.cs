/// <summary>
/// Numbers the steps 1 to 3, then jumps to 5 to 7, so no member has the value 4.
/// </summary>
[System.Serializable]
public enum LocalCoopSetupStep {    HowManyPlayers = 1,
    PlayerEnterName,
    PlayerChooseInputType,
    PlayerMapButtons = 5,
    LoadingDungeon,
    PlayerColumns,
};
