using System;

// A kind of monster's (or trap's) health and damage, levelled up by the LevelCreator and saved with the game.
[Serializable]
public class MonsterStats
{
	public int health;
	public int damage;
}
