/// <summary>
/// Numbers eleven monster kinds from 1 through 11 in the order listed.
/// </summary>
[System.Serializable]
public enum MonsterType {    Bat = 1,
    Slime,
    Dwarf,
    Archer,
    RedBandit,
    Conductor,
    FireMage,
    Ogre,
    Zaerie,
    Leaper,
    FlailKnight,
};
