/// <summary>
/// Names two throwing states: WindingUp is 1 and Releasing is 2.
/// </summary>
[System.Serializable]
public enum OgreThrowingState {    WindingUp = 1,
    Releasing,
};
