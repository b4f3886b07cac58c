/*
 * Checks that high scores saved to prefs rank by rooms cleared, then by time, that a float of
 * seconds splits into whole hours, minutes and seconds, and that a saved file loads back only when
 * it holds the game's own types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tallowmere.Tests
{
	// The rules of the run's records: high scores kept in prefs in order, times split, files saved.
	public class RecordTests : World
	{
		static HighScore Score(int rooms, int seconds)
		{
			return new HighScore { roomsCleared = rooms, secondsPlayed = seconds, kittensSacrificed = 2, enemiesSlain = rooms * 3, dateTime = new DateTime(2015, 3, 1) };
		}

		[Fact]
		public void HighScoresAreRankedByRoomsThenTime()
		{
			Assert.Equal(1, Score(5, 300).SaveToPrefs());
			Assert.Equal(1, Score(8, 600).SaveToPrefs());
			// With 5 rooms, 200 s ranks above the earlier 300 s, so fewer seconds wins a tie on
			// rooms.
			Assert.Equal(2, Score(5, 200).SaveToPrefs());
			Assert.Equal(new[] { 8, 5, 5 }, new[] { 1, 2, 3 }.Select(r => HighScore.GetFromPrefs(r, 2).roomsCleared));
			HighScore third = HighScore.GetFromPrefs(3, 2);
			Assert.Equal(300, third.secondsPlayed);
			// 15 is 5 rooms times 3, the value Score derives.
			Assert.Equal(15, third.enemiesSlain);
			Assert.Null(HighScore.GetFromPrefs(1, 3));
		}

		[Fact]
		public void SecondsSplitIntoHoursMinutesSeconds()
		{
			// 3725.9 is 3600 + 120 + 5.9, and the .9 is dropped, not rounded.
			HoursMinsSecs hms = HoursMinsSecs.CreateFromFloat(3725.9f);
			Assert.Equal((1, 2, 5), (hms.hours, hms.mins, hms.secs));
		}

		[Fact]
		public void SaveLoadReadsBackTheGamesOwnTypesOnly()
		{
			string file = Path.Combine(dataPath, "record.tallowmere");
			Assert.True(SaveLoad.SaveFile(file, new List<HighScore> { Score(4, 90) }));
			var back = (List<HighScore>)SaveLoad.LoadFile(file);
			Assert.Equal(4, back[0].roomsCleared);
			Assert.True(SaveLoad.SaveFile(file, new Version(1, 2)));
			// A Version is written fine but loads back as null.
			Assert.Null(SaveLoad.LoadFile(file));
			Assert.True(SaveLoad.DeleteFile(file));
			Assert.Null(SaveLoad.LoadFile(file));
		}
	}
}
