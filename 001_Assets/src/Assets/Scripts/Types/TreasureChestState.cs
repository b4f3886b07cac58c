/// <summary>
/// Numbers four chest states from 1 to 4, from Closed through Closing.
/// </summary>
[System.Serializable]
public enum TreasureChestState {    Closed = 1,
    Opening,
    Open,
    Closing,
};
