// Item rarities: the values of EquipmentAttributes.rarity (names from EquipmentAttributes.GetRarityNameFromInt).
public static class ItemRarity {
    public const int Basic = 1;
    public const int Uncommon = 2;
    public const int Fabled = 3;
    public const int Rare = 4;
    public const int Legendary = 5;
    public const int Mythical = 6;
    public const int Otherworldly = 7;
};
