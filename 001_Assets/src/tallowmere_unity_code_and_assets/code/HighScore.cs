/*
 * Stores one run's statistics and keeps a best-first table of up to ten runs in PlayerPrefs, with
 * a separate table for each kittens-sacrificed count. Each score is one string of comma-separated
 * "Name=value" pairs. Its key joins the rank and the kitten count, so rank 3 with 2 kittens uses
 * "HighScore_Rank3_KittensSacrificed2". SaveToPrefs reads ranks 1 to 10 through GetFromPrefs,
 * inserts this score in order and rewrites every rank from 1 with WriteToPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HighScore
{
	public int enemiesSlain;

	public int soulsAcquired;

	public int roomsCleared;

	public int secondsPlayed;

	public int kittensSacrificed;

	public int eventsCompleted;

	public int weaponsObtained;

	public int punishmentsActivated;

	public int coinsLeftover;

	public int tallowmereVersion;

	public DateTime dateTime;

	public virtual void WriteToPrefs(int rank)
	{
		// The string holds exactly ten pairs, which is the count GetFromPrefs requires.
		// weaponsObtained is not stored and reads back as 0.
		string value = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("EnemiesSlain=", enemiesSlain), ",SoulsAcquired="), soulsAcquired), ",RoomsCleared="), roomsCleared), ",SecondsPlayed="), secondsPlayed), ",KittensSacrificed="), kittensSacrificed), ",EventsCompleted="), eventsCompleted), ",PunishmentsActivated="), punishmentsActivated), ",CoinsLeftover="), coinsLeftover), ",TallowmereVersion="), tallowmereVersion), ",DateTime="), dateTime.ToString());
		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("HighScore_Rank", rank), "_KittensSacrificed"), kittensSacrificed), value);
	}

	/// <summary>
	/// Returns the rank this score was written at. Example: the stored ranks clear 10, 7 and 5
	/// rooms, and this run clears 7 rooms in fewer seconds. Rank 1 is rewritten, this run takes
	/// rank 2, and the old ranks 2 and 3 move to 3 and 4; the method returns 2.
	/// </summary>
	public virtual int SaveToPrefs()
	{
		int num = default(int);
		HighScore highScore = null;
		List<HighScore> list = new List<HighScore>();
		int i;
		for (i = 1; i < 11; i++)
		{
			// Missing or unreadable ranks are left out, so a gap at rank 2 closes up when the
			// table is rewritten.
			highScore = GetFromPrefs(i, kittensSacrificed);
			if (!RuntimeServices.EqualityOperator(highScore, null))
			{
				list.Add(highScore);
			}
		}
		bool flag = false;
		int num2 = 1;
		if (list.Count > 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(list);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is HighScore))
				{
					current = RuntimeServices.Coerce(current, typeof(HighScore));
				}
				highScore = (HighScore)current;
				// More rooms wins, and equal rooms with fewer seconds wins. A full tie ranks below
				// the stored score. The flag makes sure the score is inserted only once.
				if (!flag && (roomsCleared > highScore.roomsCleared || (roomsCleared == highScore.roomsCleared && secondsPlayed < highScore.secondsPlayed)))
				{
					WriteToPrefs(num2);
					num = num2;
					flag = true;
					num2++;
				}
				// Every stored score is rewritten one rank lower after the insertion point. With
				// ten stored, the last one goes to rank 11, which the read loop never reaches.
				highScore.WriteToPrefs(num2);
				UnityRuntimeServices.Update(enumerator, highScore);
				num2++;
			}
		}
		// With no stored scores, or none beaten, the score goes last: rank 1 for an empty table.
		if (!flag)
		{
			WriteToPrefs(num2);
			num = num2;
		}
		PlayerPrefs.Save();
		return num;
	}

	/// <summary>
	/// Returns null when the key is absent, the string is empty or it does not split into exactly
	/// ten parts. Otherwise it returns a score built from those parts.
	/// </summary>
	public static HighScore GetFromPrefs(int rank, int kittensSacrificed)
	{
		HighScore highScore = new HighScore();
		bool flag = false;
		string key = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("HighScore_Rank", rank), "_KittensSacrificed"), kittensSacrificed);
		if ((bool)PlayerPrefs.HasKey(key))
		{
			string savedValue = PlayerPrefs.GetString(key);
			if (savedValue.Length != 0)
			{
				string[] array = savedValue.Split(',');
				if (((Array)array).Length == 10)
				{
					string[] array2;
					int num = 0;
					array2 = array;
					for (int j = ((Array)array2).Length; num < j; num++)
					{
						if (array2[num].Length != 0)
						{
							// A part without exactly one '=' is skipped. Unknown names are
							// ignored, and fields not found keep their default of zero.
							string[] array3 = array2[num].Split('=');
							if (((Array)array3).Length == 2)
							{
								string fieldName = array3[0];
								if (fieldName == "EnemiesSlain")
								{
									highScore.enemiesSlain = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "SoulsAcquired")
								{
									highScore.soulsAcquired = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "RoomsCleared")
								{
									highScore.roomsCleared = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "SecondsPlayed")
								{
									highScore.secondsPlayed = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "KittensSacrificed")
								{
									highScore.kittensSacrificed = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "EventsCompleted")
								{
									highScore.eventsCompleted = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "PunishmentsActivated")
								{
									highScore.punishmentsActivated = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "CoinsLeftover")
								{
									highScore.coinsLeftover = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "TallowmereVersion")
								{
									highScore.tallowmereVersion = UnityBuiltins.parseInt(array3[1]);
								}
								else if (fieldName == "DateTime")
								{
									highScore.dateTime = DateTime.Parse(array3[1]);
								}
							}
						}
					}
					flag = true;
				}
			}
		}
		return (!flag) ? null : highScore;
	}
}
