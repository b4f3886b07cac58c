// The co-op parts of the dungeon scene: one player indicator per possible player (MyUI.playerIndicators), and the
// player column prefab the GameModeInitialiser makes for each co-op player (its first option, the player's title,
// is copied by PlayerColumn.Init for colour, gender, skin tone and ready). Only construction and wiring.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class CoopPrefabs
	{
		public static void Build(MyUI ui, GameModeInitialiser initialiser, Prefabs p)
		{
			// With n from 1 to 4 this gives Player1Indicator to Player4Indicator labelled P1 to
			// P4, added to ui.playerIndicators in that order, so index 0 is player 1.
			for (int n = 1; n <= 4; n++)
			{
				PlayerIndicator indicator = Kit.Child<PlayerIndicator>(ui.transform, "Player" + n + "Indicator");
				indicator.texture = Kit.Texture(indicator.transform, "Texture", 0, 0);
				// A 16 by 16 pixel texture.
				indicator.texture.pixelInset = new Rect(0, 0, 16, 16);
				indicator.text = Kit.Text(indicator.transform, "Text", 0, 0, "P" + n);
				indicator.textShadow = Kit.Text(indicator.transform, "TextShadow", 0, 0, "P" + n);
				// Each chained assignment gives the indicator and its text the same colour; these
				// eight colours are the same values the player column uses for its borders below.
				indicator.green = indicator.textGreen = Kit.Rgb(60, 200, 60);
				indicator.red = indicator.textRed = Kit.Rgb(200, 50, 50);
				indicator.blue = indicator.textBlue = Kit.Rgb(60, 110, 230);
				indicator.pink = indicator.textPink = Kit.Rgb(230, 90, 190);
				indicator.purple = indicator.textPurple = Kit.Rgb(150, 60, 220);
				indicator.turquoise = indicator.textTurquoise = Kit.Rgb(40, 200, 200);
				indicator.orange = indicator.textOrange = Kit.Rgb(240, 140, 30);
				indicator.yellow = indicator.textYellow = Kit.Rgb(230, 210, 40);
				// Every indicator is left inactive; nothing here turns one on.
				indicator.gameObject.SetActive(false);
				ui.playerIndicators.Add(indicator);
			}

			PlayerColumn column = p.Make<PlayerColumn>("PlayerColumn");
			Transform t = column.transform;
			column.background = Kit.Texture(t, "Background", 0, 0);
			column.avatar = Kit.Texture(t, "Avatar", 0, 0);
			column.borderTop = Kit.Texture(t, "BorderTop", 0, 0);
			column.borderBottom = Kit.Texture(t, "BorderBottom", 0, 0);
			column.borderLeft = Kit.Texture(t, "BorderLeft", 0, 0);
			column.borderRight = Kit.Texture(t, "BorderRight", 0, 0);
			// The borders list holds the same four textures as the named fields, in the order top,
			// bottom, left, right.
			column.borders = new List<GUITexture> { column.borderTop, column.borderBottom, column.borderLeft, column.borderRight };
			PlayerColumnOption title = Kit.Child<PlayerColumnOption>(t, "TitleOption");
			title.title = Kit.Text(title.transform, "Title", 0, 0);
			title.choice = Kit.Text(title.transform, "Choice", 0, 0);
			title.box = Kit.Texture(title.transform, "Box", 0, 0);
			// The column has a single option, the title, and currentOption is that same instance.
			column.options = new List<PlayerColumnOption> { title };
			column.currentOption = title;
			// Each player colour pairs a border at full strength with a darker background passed
			// 0.9 as the fourth Kit.Rgb argument.
			column.greenColorBorder = Kit.Rgb(60, 200, 60); column.greenColorBackground = Kit.Rgb(20, 70, 20, 0.9f);
			column.redColorBorder = Kit.Rgb(200, 50, 50); column.redColorBackground = Kit.Rgb(70, 20, 20, 0.9f);
			column.blueColorBorder = Kit.Rgb(60, 110, 230); column.blueColorBackground = Kit.Rgb(20, 35, 80, 0.9f);
			column.pinkColorBorder = Kit.Rgb(230, 90, 190); column.pinkColorBackground = Kit.Rgb(80, 30, 65, 0.9f);
			column.purpleColorBorder = Kit.Rgb(150, 60, 220); column.purpleColorBackground = Kit.Rgb(50, 20, 75, 0.9f);
			column.turquoiseColorBorder = Kit.Rgb(40, 200, 200); column.turqouiseColorBackground = Kit.Rgb(15, 70, 70, 0.9f);
			column.orangeColorBorder = Kit.Rgb(240, 140, 30); column.orangeColorBackground = Kit.Rgb(80, 45, 10, 0.9f);
			column.yellowColorBorder = Kit.Rgb(230, 210, 40); column.yellowColorBackground = Kit.Rgb(75, 70, 15, 0.9f);
			// Nine skin tones run from lightest to darkest; skinTone1 is the same 255, 220, 177
			// that DungeonScene gives the hero's skinColor.
			column.skinTone1 = Kit.Rgb(255, 220, 177); column.skinTone2 = Kit.Rgb(240, 200, 160); column.skinTone3 = Kit.Rgb(225, 184, 143);
			column.skinTone4 = Kit.Rgb(200, 160, 120); column.skinTone5 = Kit.Rgb(180, 138, 100); column.skinTone6 = Kit.Rgb(155, 115, 80);
			column.skinTone7 = Kit.Rgb(130, 92, 62); column.skinTone8 = Kit.Rgb(100, 70, 48); column.skinTone9 = Kit.Rgb(75, 52, 36);
			// The column is not placed in the UI; the initialiser holds it only as
			// playerColumnPrefab.
			initialiser.playerColumnPrefab = column.gameObject;
		}
	}
}
