/*
 * Serializable record of one hero: health, currency, souls and keys, lifetime statistics counters,
 * passive bonuses, and the owned consumables, weapons, shields, hats and outfits. The constructor
 * creates the passives object and every list, so a fresh record has empty collections rather than
 * nulls. Hats and outfits are kept in their own typed lists even though both types derive from
 * SavedShield.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedHero
{

  public int baseDamage;
  public int smallKeys;
  public int health;
  public int maxHealth;
  public int kittensSacrificed;
  public int eventsCompleted;
  public int coins;
  public int souls;
  public int maxSouls;
  public int jumps;
  public int coinsEarned;
  public int coinsSpent;
  public int enemiesSlain;
  public int treasureChestsOpened;
  public int damageTaken;
  public int damageDealt;
  public int attacksPerformed;
  public int healthRecovered;
  public int shieldBlocks;
  public int itemsGainedFromChests;
  public int itemsPurchased;
  public int itemsSold;
  public int soulsEarned;
  public int soulGroupsTurnedIn;
  public int soulGroups;
  public SavedPassives savedPassives;
  public List<SavedConsumable> savedConsumables;
  public List<SavedWeapon> savedWeapons;
  public List<SavedShield> savedShields;
  public List<SavedHat> savedHats;
  public List<SavedOutfit> savedOutfits;

  public SavedHero(){
    savedPassives = new SavedPassives();
    savedConsumables = new List<SavedConsumable>();
    savedWeapons = new List<SavedWeapon>();
    savedShields = new List<SavedShield>();
    savedHats = new List<SavedHat>();
    savedOutfits = new List<SavedOutfit>();
  }

}
