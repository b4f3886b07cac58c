// The dungeon scene's menu and options parts beside the MassiveGui: the edit-controls rows, the combat log's
// controller, the low-health warning, the tooltip, the "Generating new dungeon" text, and the Versionia prefab.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class MenuPrefabs
	{
		public static void Build(MyUI ui, Hero hero, Prefabs p)
		{
			Transform t = ui.transform;
			ui.fontSizeHelper.hero = hero;
			BuildEditControlsRows(ui.editControls);

			CombatLogController controller = Kit.Child<CombatLogController>(t, "CombatLogController");
			controller.combatLog = ui.combatLog;

			WarningMessage warning = Kit.Child<WarningMessage>(t, "WarningMessage", 0.5f, 0.75f);
			warning.ui = ui;
			warning.text = Kit.Text(warning.transform, "Text", 0, 0);
			warning.shadow = Kit.Text(warning.transform, "Shadow", 0, 0);
			warning.glow = Kit.Texture(warning.transform, "Glow", 0, 0);
			warning.glow.gameObject.SetActive(false);

			Tooltip tooltip = Kit.Child<Tooltip>(t, "Tooltip");
			tooltip.gameObject.tag = "Tooltip";
			tooltip.title = Kit.Text(tooltip.transform, "Title", 0, 0);
			tooltip.background = Kit.Texture(tooltip.transform, "Background", 0, 0);
			tooltip.borderTop = Kit.Texture(tooltip.transform, "BorderTop", 0, 0);
			tooltip.borderBottom = Kit.Texture(tooltip.transform, "BorderBottom", 0, 0);
			tooltip.borderLeft = Kit.Texture(tooltip.transform, "BorderLeft", 0, 0);
			tooltip.borderRight = Kit.Texture(tooltip.transform, "BorderRight", 0, 0);
			GameObject paragraph = p.Make("TooltipParagraph");
			paragraph.AddComponent<GUIText>();
			tooltip.paragraphPrefab = paragraph;

			// Shown by LevelCreator.LoadNewLevel while the next dungeon is made, hidden by the loading bar; kept through loads.
			GameObject generating = Kit.Go("GeneratingNewDungeon", null, "GeneratingNewDungeon", 0.5f, 0.5f);
			generating.AddComponent<GUIText>().text = "Generating new dungeon...";
			generating.guiText.enabled = false;
			generating.AddComponent<GeneratingNewDungeon>();

			// A person as the town's others are. The conversation sits before Versionia on the same object: it has its
			// hero when Versionia fills it in OnEnable.
			GameObject versionia = HomeTownPrefabs.Npc(p.Make("Versionia", "NPC"), "Versionia", "Versionia", ui.prefabMaster.questGiver.GetComponentsInChildren<Conversation>(true)[0].speechBubblePrefab, out Conversation conversation, out TalkingPoint talkingPoint);
			Versionia teller = conversation.gameObject.AddComponent<Versionia>();
			teller.conversation = conversation;
			teller.talkingPoint = talkingPoint;
			talkingPoint.enabled = false;	// Her neck bobs once she talks (Conversation enables it).
			ui.prefabMaster.versionia = versionia;
		}

		// One row a binding, in the order the screen lists them, then "Reset to defaults".
		static void BuildEditControlsRows(EditControls edit)
		{
			edit.arrow = Kit.Texture(edit.transform, "Arrow", 0.3f, 0.8f);
			var rows = new[]
			{
				(MimAction.MoveLeft, KeyBind.MoveLeft, KeyBind.Player1_Controller_MoveLeft),
				(MimAction.MoveRight, KeyBind.MoveRight, KeyBind.Player1_Controller_MoveRight),
				(MimAction.Jump, KeyBind.Jump, KeyBind.Player1_Controller_Jump),
				(MimAction.Interact, KeyBind.Interact, KeyBind.Player1_Controller_Interact),
				(MimAction.Attack, KeyBind.Attack, KeyBind.Player1_Controller_Attack),
				(MimAction.ShieldBlock, KeyBind.Block, KeyBind.Player1_Controller_Block),
				(MimAction.PrevItem, KeyBind.SwitchWeaponUp, KeyBind.Player1_Controller_SwitchWeaponUp),
				(MimAction.NextItem, KeyBind.SwitchWeaponDown, KeyBind.Player1_Controller_SwitchWeaponDown),
				(MimAction.ShowInventory, KeyBind.ShowInventory, KeyBind.Player1_Controller_ShowInventory),
				(MimAction.CombatLog, KeyBind.ShowCombatLog, KeyBind.Player1_Controller_ShowCombatLog),
				(MimAction.ShowWeaponWheel, KeyBind.ShowWeaponWheel, KeyBind.Player1_Controller_ShowWeaponWheel),
				((MimAction)0, KeyBind.ResetToDefaults, KeyBind.ResetToDefaults),
			};
			for (int i = 0; i < rows.Length; i++)
			{
				KeybindOption option = Kit.Child<KeybindOption>(edit.transform, rows[i].Item2.ToString(), 0.5f, 0.8f - i * 0.05f);
				option.gameObject.AddComponent<GUIText>();
				option.mimAction = rows[i].Item1;
				option.keyBind = rows[i].Item2;
				option.player1ControllerKeyBind = rows[i].Item3;
				option.editControls = edit;
				edit.keybindOptions.Add(option);
			}
		}
	}
}
