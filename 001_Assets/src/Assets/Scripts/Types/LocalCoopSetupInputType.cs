/// <summary>
/// Lists three input kinds, which take the values 1, 2 and 3 counting on from Keyboard.
/// </summary>
[System.Serializable]
public enum LocalCoopSetupInputType {    Keyboard = 1,
    PlayStation,
    Xbox,
};
