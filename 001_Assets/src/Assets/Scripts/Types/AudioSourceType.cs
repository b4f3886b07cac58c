/// <summary>
/// Audio source kinds; Effect is the only value, numbered 1.
/// </summary>
[System.Serializable]
public enum AudioSourceType {    Effect = 1,
};
