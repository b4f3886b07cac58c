/*
 * Groups the high scores that share one kittens-sacrificed count.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class HighScoreList
{
	public int kittensSacrificed;

	public List<HighScore> highScores;

	public HighScoreList()
	{
		highScores = new List<HighScore>();
	}
}
