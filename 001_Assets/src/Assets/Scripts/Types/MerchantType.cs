/// <summary>
/// Names two merchant kinds: Home is 1 and Jail follows as 2.
/// </summary>
[System.Serializable]
public enum MerchantType {    Home = 1,
    Jail,
};
