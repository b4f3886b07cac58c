/// <summary>
/// Names two states: Zooming is 1 and Fading follows as 2.
/// </summary>
[System.Serializable]
public enum MonsterExclamationState {    Zooming = 1,
    Fading,
};
