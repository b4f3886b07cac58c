using System;
using UnityEngine;

// Readies the dungeon's game mode before the heroes wake (it must be the first to wake in the scene): the GameInfo
// the heroes share gets what the co-op setup left in "/NewGameInfo" (kept for a quick restart; gone after a new
// single-player game, when a one-player keyboard game is made), and there is one hero per player: the scene's hero
// is player 1, the others are copies of it, each with its number, name, input type and joystick, its HUD, indicator and player column.
[Serializable]
public class GameModeInitialiser : MonoBehaviour {
	public Hero hero;
	public GameObject playerColumnPrefab;	// each co-op player's column (colour, gender, skin tone, ready) for the PlayerColumnManager

	public virtual void Awake() {
		MyUI ui = MyUI.GetUI();
		GameInfo gameInfo = ui.gameInfo;
		GameInfo.global = gameInfo;
		GameObject newGameInfoObject = GameObject.Find("/NewGameInfo");
		GameInfo newGameInfo = newGameInfoObject ? (GameInfo)newGameInfoObject.GetComponent(typeof(GameInfo)) : null;

		if (newGameInfo == gameInfo) {
			// MyUI already took the setup's GameInfo (kept for a quick restart): only the heroes of a previous run go.
			gameInfo.heroes.Clear();
		}
		else if (newGameInfo) {
			gameInfo.gameMode = newGameInfo.gameMode;
			gameInfo.totalPlayers = newGameInfo.totalPlayers;
			gameInfo.playerNames.AddRange(newGameInfo.playerNames);
			gameInfo.playerInputTypes.AddRange(newGameInfo.playerInputTypes);
			gameInfo.playerJoystickKeycodes.AddRange(newGameInfo.playerJoystickKeycodes);
			gameInfo.joystickNumbers.AddRange(newGameInfo.joystickNumbers);
		}
		else {
			gameInfo.gameMode = GameMode.Singleplayer;
			gameInfo.totalPlayers = 1;
			gameInfo.playerNames.Add("Player 1");
			gameInfo.playerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
			gameInfo.joystickNumbers.Add(0);
		}

		Hero[] heroes = new Hero[gameInfo.totalPlayers];
		SetPlayer(hero, 1, gameInfo);
		heroes[0] = hero;
		for (int i = 1; i < gameInfo.totalPlayers; i++) {
			// Copied while the pattern is inactive, so the copy wakes only once it knows its player.
			bool wasActive = hero.gameObject.activeSelf;
			hero.gameObject.SetActive(false);
			GameObject copy = (GameObject)Instantiate(hero.gameObject, hero.transform.position + new Vector3(i, 0, 0), hero.transform.rotation);
			hero.gameObject.SetActive(wasActive);
			copy.name = "Hero " + (i + 1);
			heroes[i] = (Hero)copy.GetComponent(typeof(Hero));
			SetPlayer(heroes[i], i + 1, gameInfo);
			copy.SetActive(true);
		}

		if (gameInfo.totalPlayers > 1) {
			PlayerHudManager hudManager = ui.playerHudManager;
			for (int i = 0; i < heroes.Length && hudManager.huds.Count > 0; i++) {
				PlayerHud hud = null;
				if (i < hudManager.huds.Count) {
					hud = hudManager.huds[i];
				}
				else {
					hud = (PlayerHud)((GameObject)Instantiate(hudManager.huds[0].gameObject)).GetComponent(typeof(PlayerHud));
					hud.transform.parent = hudManager.huds[0].transform.parent;
				}
				hud.gameObject.SetActive(true);
				hud.Init(heroes[i]);
				if (i < ui.playerIndicators.Count) {
					ui.playerIndicators[i].Init(heroes[i]);
				}
				((PlayerColumn)((GameObject)Instantiate(playerColumnPrefab)).GetComponent(typeof(PlayerColumn))).Init(heroes[i]);
			}
		}
	}

	public virtual void SetPlayer(Hero playerHero, int number, GameInfo gameInfo) {
		Player player = playerHero.player;
		player.number = number;
		player.displayName = gameInfo.playerNames[number - 1];
		player.gamepadInputType = gameInfo.playerInputTypes[number - 1];
		player.joystickNumber = number - 1 < gameInfo.joystickNumbers.Count ? gameInfo.joystickNumbers[number - 1] : 0;
	}
}
