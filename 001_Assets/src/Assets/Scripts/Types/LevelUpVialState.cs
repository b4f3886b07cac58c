/// <summary>
/// Numbers seven vial states from 1 to 7, and zero, the default, names none of them.
/// </summary>
[System.Serializable]
public enum LevelUpVialState {    Idle = 1,
    Uncorking = 2,
    LiningUpStraw = 3,
    InsertingStraw = 4,
    Drinking1 = 5,
    Drinking2 = 6,
    Drinking3 = 7,
};
