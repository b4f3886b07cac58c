// Scene 2, "LocalCoopSetup": what the co-op setup scene file would hold. The setup's directive, its four choices
// (each with a "TextShadow"), the glow under the chosen one, the name input box, the button prompt, the gamepads
// note, the wall and block containers the setup lays out, its sounds and the camera. LocalCoopSetup does the rest.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class LocalCoopScene
	{
		public const string Name = "LocalCoopSetup";

		public static void Build()
		{
			Console.WriteLine("Scene 2 loaded: " + Name);
			GameObject go = Kit.Root("LocalCoopSetup");
			Transform t = go.transform;
			LocalCoopSetup setup = go.AddComponent<LocalCoopSetup>();

			setup.mainMenu = Kit.Go("MainMenu", t);
			setup.columnsContainer = Kit.Go("Columns", t);
			setup.directive = Kit.Text(setup.mainMenu.transform, "Directive", 0.5f, 0.8f);
			setup.choice0 = Choice(setup.mainMenu.transform, "Choice0", 0.6f);
			setup.choice1 = Choice(setup.mainMenu.transform, "Choice1", 0.52f);
			setup.choice2 = Choice(setup.mainMenu.transform, "Choice2", 0.44f);
			setup.choice3 = Choice(setup.mainMenu.transform, "Choice3", 0.36f);
			setup.choiceGlow = Kit.Texture(setup.mainMenu.transform, "ChoiceGlow", 0.5f, 0);
			setup.choiceGlow.pixelInset = new Rect(-200, 0, 400, 36);
			setup.buttonToPress = Kit.Text(setup.mainMenu.transform, "ButtonToPress", 0.5f, 0.6f);
			setup.connectedGamepads = Kit.Text(setup.mainMenu.transform, "ConnectedGamepads", 0.02f, 0.2f);
			setup.inputBox = Kit.Go("InputBox", setup.mainMenu.transform);
			Kit.Texture(setup.inputBox.transform, "Background", 0.5f, 0.6f);
			setup.inputBoxInput = Kit.Text(setup.inputBox.transform, "Input", 0.5f, 0.6f);
			for (KeyCode key = KeyCode.A; key <= KeyCode.Z; key++) setup.inputKeyCodes.Add(key);

			// The walls: a row of tiles laid from the left wall tile, and the block columns kept at the screen's edges.
			GameObject walls = Kit.Go("Walls", t);
			setup.leftWallTileContainer = Kit.Go("LeftWallTile", walls.transform, null, -24, -6);
			Kit.Sprite(setup.leftWallTileContainer, 0);
			setup.leftBlockContainer = Kit.Go("LeftBlocks", t);
			Kit.Sprite(Kit.Go("Block", setup.leftBlockContainer.transform), 0);
			setup.rightBlockContainer = Kit.Go("RightBlocks", t);
			Kit.Sprite(Kit.Go("Block", setup.rightBlockContainer.transform), 0);

			setup.letsPlay = go.AddComponent<AudioSource>();
			setup.letsPlay.clip = AudioClip.Create("LetsPlay", 88200, 1, 44100, false);
			setup.music = go.AddComponent<AudioSource>();
			setup.music.loop = true;

			Camera camera = Kit.Child<Camera>(t, "Main Camera");
			camera.gameObject.tag = "MainCamera";
			camera.transform.localPosition = new Vector3(0, 0, -10);
			camera.orthographicSize = 9;

			Art.Fill(go);
			Serialized.Fill(go);
			go.SetActive(true);
		}

		static GUIText Choice(Transform parent, string name, float y)
		{
			GUIText choice = Kit.Text(parent, name, 0.5f, y);
			Kit.Text(choice.transform, "TextShadow", 0, 0);
			choice.gameObject.SetActive(false);
			return choice;
		}
	}
}
