// The scenes the game loads, built as their scene files would hold them: the game's own
// components on GameObjects with their fields wired. Art is a blank placeholder (Art.Fill).
using System;
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public const string Dungeon = "Dungeon-Day14";

		public static void Register()
		{
			// The layer collision matrix is set up once, here, before any scene is registered.
			ProjectSettings.Apply();
			Engine.RegisterScene(0, "Title", BuildTitle);
			Engine.RegisterScene(1, Dungeon, DungeonScene.Build);
			Engine.RegisterScene(2, LocalCoopScene.Name, LocalCoopScene.Build);
		}

		public static string Status()
		{
			string status = "scene: " + Engine.CurrentScene;
			GameObject heroObject = GameObject.FindWithTag("Hero");
			Hero hero = heroObject ? heroObject.GetComponent<Hero>() : null;
			if (hero)
			{
				Vector3 p = hero.transform.position;
				// InvariantCulture keeps a dot as the decimal mark in any locale; a hero at (1.5,
				// -2) prints as "position (1.50, -2.00)".
				status += string.Format(System.Globalization.CultureInfo.InvariantCulture, "\nhero: position ({0:0.00}, {1:0.00}), health {2}/{3}, jumps {4}", p.x, p.y, hero.health, hero.maxHealth, hero.stats.jumps);
				LevelCreator lc = hero.levelCreator;
				// The room line is added only when the hero has a level creator with a current
				// level container, and the room's name is shown in parentheses only if it is
				// non-empty.
				if (lc && lc.currentLevelContainer)
				{
					LevelCreatorRoom room = lc.currentLevelContainer.GetComponent<LevelCreatorRoom>();
					status += "\nroom: " + lc.GetCurrentRoomNumber() + (room && room.roomName.Length > 0 ? " (" + room.roomName + ")" : "");
				}
			}
			return status;
		}

		// Scene 0: the title menu, START and EXIT.
		public static void BuildTitle()
		{
			Console.WriteLine("Scene 0 loaded: title");
			var menu = new GameObject("TitleMenu").AddComponent<TitleMenu>();
			menu.highlightColor = new Color(1f, 0.8f, 0.2f, 1f);
			menu.menuOptions = new[] { Option("START", 0, 0.4f), Option("EXIT", 1, 0.3f) };
			// The highlight starts on START, the first option.
			menu.highlightedMenuOption = menu.menuOptions[0];
			Art.Fill(menu.gameObject);
		}

		static MenuOption Option(string text, int number, float height)
		{
			var go = new GameObject(text);
			// GUIText places itself by its transform in screen fractions: x 0.5 centres each
			// option, and START at 0.4 sits above EXIT at 0.3.
			go.transform.position = new Vector3(0.5f, height, 0f);
			go.AddComponent<GUIText>().text = text;
			var option = go.AddComponent<MenuOption>();
			option.normalText = text;
			option.numberInArray = number;
			return option;
		}
	}
}
