/*
 * Integer passive bonus values kept with each saved hero; every field starts at zero.
 */
using System;

[Serializable]
public class SavedPassives
{

  public int critChance;
  public int extraCoins;
  public int extraHealthDropChance;
  public int extraSouls;
  public int reducedStunDuration;
  public int acidResistance;
  public int fireResistance;
  public int lightningResistance;
  public int physicalResistance;
  public int resistAll;
  public int healthRegen;
  public int healthOnKill;

}
