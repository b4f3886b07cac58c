/// <summary>
/// Holds the shield's two states; Lowered is 0, so a default-initialised field starts Lowered.
/// </summary>
[System.Serializable]
public enum ShieldState {    Lowered = 0,
    Raised = 1,
};
