// The gamepad setup corner the home town holds (DungeonScene places it): Ixre Nex (the little wizard, "Conversation
// Wizard") and the "ButtonsController" terminal the hero interacts with (ControllerSetup with its sixteen PS3 buttons
// and the SaveControllerButtons ending), the room's centre point for the camera. Only construction and wiring.
using System;
using UnityEngine;

namespace Host
{
	public static class ControllerSetupPrefabs
	{
		public static GameObject Build(Prefabs p)
		{
			// The corner is the root the caller parents and positions; the wizard, terminal and
			// centre point all hang under t, so moving the corner moves them together.
			GameObject corner = p.Make("ControllerSetupCorner");
			Transform t = corner.transform;

			// The bubble is its own prefab object, not a child of the corner, so it gets its own
			// Art.Fill and Serialized.Fill calls at the end; the conversation holds it only as
			// speechBubblePrefab.
			SpeechBubble bubble = p.Make<SpeechBubble>("SpeechBubble");
			bubble.text = Kit.Text(bubble.transform, "Text", 0, 0);
			bubble.whitePadding = 8;
			bubble.spawnPoint = Kit.Go("SpawnPoint", bubble.transform);

			GameObject wizardGo = Kit.Go("IxreNex", t, "NPC", 3, 0);	// beside the terminal, a tile to its right
			Kit.Sprite(wizardGo, 6);
			Kit.Box(wizardGo, 1, 2.5f, true);
			wizardGo.AddComponent<NPC>().npcName = "Ixre Nex";
			IxreNex wizard = wizardGo.AddComponent<IxreNex>();
			// The talking point sits 1.5 above the wizard's origin and points back at the wizard
			// as its character; the neck is a separate child of the wizard, 0.8 up.
			wizard.talkingPoint = Kit.Child<TalkingPoint>(wizardGo.transform, "TalkingPoint", 0, 1.5f);
			wizard.talkingPoint.character = wizardGo;
			wizard.talkingPoint.neck = Kit.Go("Neck", wizardGo.transform, null, 0, 0.8f);
			wizard.talkingPoint.vocalSource = wizard.talkingPoint.gameObject.AddComponent<AudioSource>();
			TalkingPointCharacterIsLookingAtTarget looking = wizard.talkingPoint.gameObject.AddComponent<TalkingPointCharacterIsLookingAtTarget>();
			looking.talkingPoint = wizard.talkingPoint;
			looking.enabled = false;
			// The conversation lives on a child tagged Conversation on the interaction layer, with
			// a circle of radius 2.5; it and the look-at component both start disabled.
			wizard.conversation = Kit.Child<Conversation>(wizardGo.transform, "Conversation Wizard");
			wizard.conversation.gameObject.tag = "Conversation";
			wizard.conversation.gameObject.layer = Kit.InteractionLayer;
			Kit.Circle(wizard.conversation.gameObject, 2.5f, true);
			wizard.conversation.speechBubblePrefab = bubble.gameObject;
			wizard.conversation.enabled = false;

			GameObject terminal = Kit.Go("PS3ButtonsController", t, "ButtonsController");
			terminal.layer = Kit.InteractionLayer;
			Kit.Sprite(terminal, 4);
			Kit.Box(terminal, 2, 3, true);
			// ControllerSetup gets the wizard, a centre point at (4, 3) under the corner rather
			// than the terminal, and sixteen button entries, each a fresh object from Button.
			ControllerSetup setup = terminal.AddComponent<ControllerSetup>();
			setup.ixreNex = wizard;
			setup.roomCenterPoint = Kit.Go("RoomCenterPoint", t, null, 4, 3);
			setup.up = Button("Up"); setup.down = Button("Down"); setup.left = Button("Left"); setup.right = Button("Right");
			setup.select = Button("Select"); setup.start = Button("Start");
			setup.triangle = Button("Triangle"); setup.circle = Button("Circle"); setup.cross = Button("Cross"); setup.square = Button("Square");
			setup.l1 = Button("L1"); setup.l2 = Button("L2"); setup.l3 = Button("L3");
			setup.r1 = Button("R1"); setup.r2 = Button("R2"); setup.r3 = Button("R3");
			// SaveControllerButtons sits on the same terminal and reaches the buttons only through
			// this setup reference.
			terminal.AddComponent<SaveControllerButtons>().controllerSetup = setup;

			Art.Fill(corner);
			Serialized.Fill(corner);
			Art.Fill(bubble.gameObject);
			Serialized.Fill(bubble.gameObject);
			return corner;
		}

		/// <summary>
		/// Each call builds a new ControllerSetupButton with only its display name set, so no two
		/// fields share a button.
		/// </summary>
		static ControllerSetupButton Button(string name)
		{
			return new ControllerSetupButton { displayName = name };
		}
	}
}
