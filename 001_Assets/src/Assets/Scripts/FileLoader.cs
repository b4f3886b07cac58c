/*
 * Loads three kinds of saved object through SaveLoad.LoadFile and casts each one with as. A fresh
 * default instance is returned when the load gives null or another type. Saved games and high
 * scores sit under GameSaver's save path, and hero input under Application.persistentDataPath.
 */
using System;
using UnityEngine;

[Serializable]
public class FileLoader
{
	public static SavedGame GetSavedGame(int players)
	{
		string filePath;
		// For example, 1 player gives SavedGame_1Player.tallowmere and 2 give
		// SavedGame_2Players.tallowmere.
		filePath = GameSaver.GetSavePath() + "/SavedGame_" + players + (players != 1 ? "Players" : "Player") + ".tallowmere";
		object file;
		file = SaveLoad.LoadFile(filePath);
		SavedGame savedGame;
		savedGame = file as SavedGame;
		if (savedGame == null) savedGame = new SavedGame();
		return savedGame;
	}

	public static HeroInput GetHeroInput(Hero hero)
	{
		string filePath;
		filePath = Application.persistentDataPath + "/HeroInput_Player" + hero.player.number + ".tallowmere";
		object file;
		file = SaveLoad.LoadFile(filePath);
		HeroInput heroInput;
		heroInput = file as HeroInput;
		if (heroInput == null) heroInput = new HeroInput();
		return heroInput;
	}

	public static HighScoreList GetHighScoreList(int kittensSacrificed)
	{
		string filePath;
		filePath = GameSaver.GetSavePath() + "/HighScoreList_KittensSacrificed_" + kittensSacrificed.ToString() + ".tallowmere";
		object file;
		file = SaveLoad.LoadFile(filePath);
		HighScoreList list;
		list = file as HighScoreList;
		if (list == null) list = new HighScoreList();
		return list;
	}
}
