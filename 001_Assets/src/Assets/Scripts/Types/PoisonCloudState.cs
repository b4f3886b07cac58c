/// <summary>
/// Poison cloud phases numbered from 1: Growing 1, Shrinking 2.
/// </summary>
[System.Serializable]
public enum PoisonCloudState {    Growing = 1,
    Shrinking,
};
