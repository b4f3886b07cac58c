/// <summary>
/// Menu actions numbered from 1: advance a column, go back, or exit.
/// </summary>
[System.Serializable]
public enum IWM_Action {    AdvanceToColumn = 1,
    GoBack,
    ExitGame,
};
