/*
 * Unity component that keeps one hero's running tallies as public integer counters, such as jumps,
 * coins, kills, damage and items; the shown code only declares them.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroStats : MonoBehaviour
{
	public Hero hero;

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

	/// <summary>
	/// Empty virtual method with no behaviour of its own.
	/// </summary>
	public virtual void Main()
	{
	}
}
