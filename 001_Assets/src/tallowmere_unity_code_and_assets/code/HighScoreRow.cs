/*
 * Holds the text labels of one row in the high score display, one label for each statistic.
 */
using System;
using UnityEngine;

[Serializable]
public class HighScoreRow : MonoBehaviour
{
	public int rowNumber;

	public GUIText roomsCleared;

	public GUIText timePlayed;

	public GUIText soulsAcquired;

	public GUIText enemiesSlain;

	public GUIText eventsCompleted;

	public GUIText punishmentsActivated;

	public GUIText coinsLeftover;

	public GUIText dateAchieved;

	public virtual void Main()
	{
	}
}
