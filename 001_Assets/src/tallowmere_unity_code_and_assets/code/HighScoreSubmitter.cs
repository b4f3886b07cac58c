/*
 * Reports the rooms-cleared count when a run ends. The count is rooms created plus rooms cleared
 * in the previous game minus 2, so 7 created with none before reports 5. With a steamManager
 * present, the count goes to the achievement helper by message. Only when mobileButtonArea is set
 * is the score reported through Unity's Social API. The board id is built from the kitten and
 * active-punishment counts, for example "RoomsCleared_KittensSacrificed1_Punishments3".
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class HighScoreSubmitter : MonoBehaviour
{
	public virtual void SubmitScore(Hero hero)
	{
		if ((bool)hero.ui.steamManager)
		{
			Debug.Log("Submitter is sending message to achievement helper");
			hero.ui.achievementHelper.SendMessage("SubmitScoreToStandardLeaderboard", hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2);
		}
		if (!hero.mobileButtonArea)
		{
			// Without a mobile button area no Social report is made, so ProcessResponse never runs
			// and this object is not destroyed.
			return;
		}
		string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("RoomsCleared_KittensSacrificed", hero.kittensSacrificed), "_Punishments"), hero.ui.punisher.finalPunishments.activeCount);
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		leaderboard.id = text;
		Debug.Log("Submitting high score...");
		Social.ReportScore(hero.levelCreator.roomsCreated.Count + hero.levelCreator.roomsClearedInPreviousGame - 2, text, ProcessResponse);
	}

	public virtual void ProcessResponse(bool success)
	{
		if (success)
		{
			Debug.Log("High score submitted okay.");
		}
		else
		{
			Debug.LogWarning("High score was not submitted.");
		}
		// The submitter object is destroyed after either result.
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
