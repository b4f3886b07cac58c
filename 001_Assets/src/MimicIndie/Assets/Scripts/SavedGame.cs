/*
 * Plain serializable snapshot of a game run: progress counters, elapsed time, the saved heroes,
 * completed room sequences, the room numbers at which enemy stats level up, and one MonsterStats
 * record per enemy or trap kind. The constructor fills every list and stats field with a fresh
 * empty instance. A newly created save therefore holds no null collections or stats objects before
 * any values are copied in.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SavedGame
{

  public int savedGameVersion;
  public int roomsCleared;//meaning successfully summited so far.
  public List<SavedHero> savedHeroes;
  public List<string> roomSequencesCompleted;
  public float timeElapsed;
  public List<int> roomNumbersToLevelUpEnemyStats;
  public MonsterStats archerStats;
  public MonsterStats conductorStats;
  public MonsterStats fireMageStats;
  public MonsterStats ogreStats;
  public MonsterStats zaerieStats;
  public MonsterStats leaperStats;
  public MonsterStats flailKnightStats;
  public MonsterStats hydraStats;
  public MonsterStats jazzaStats;
  public MonsterStats biggunsStats;
  public MonsterStats poisonTrapStats;
  public MonsterStats spikeTrapStats;
  public MonsterStats pinwheelStats;

  /// <summary>
  /// New saves start with empty lists and default MonsterStats rather than nulls, so code filling a
  /// fresh SavedGame can add to them directly.
  /// </summary>
  public SavedGame(){
    savedHeroes = new List<SavedHero>();
    roomSequencesCompleted = new List<String>();
    roomNumbersToLevelUpEnemyStats = new List<int>();
    archerStats = new MonsterStats();
    conductorStats = new MonsterStats();
    fireMageStats = new MonsterStats();
    ogreStats = new MonsterStats();
    zaerieStats = new MonsterStats();
    leaperStats = new MonsterStats();
    flailKnightStats = new MonsterStats();
    hydraStats = new MonsterStats();
    jazzaStats = new MonsterStats();
    biggunsStats = new MonsterStats();
    poisonTrapStats = new MonsterStats();
    spikeTrapStats = new MonsterStats();
    pinwheelStats = new MonsterStats();
  }

}
