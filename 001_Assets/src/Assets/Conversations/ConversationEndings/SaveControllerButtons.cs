using System;
using UnityEngine;

[Serializable]
public class SaveControllerButtons : ConversationEnding
{
	public ControllerSetup controllerSetup;

	// Keeps the buttons captured for Ixre Nex's prompts, in their order, under the prefs LocalCoopSetup writes.
	public override void DoEnding()
	{
		string[] buttonNames = { "Up", "Down", "Left", "Right", "Select", "Start", "Triangle", "Circle", "Cross", "Square", "L1", "L2", "L3", "R1", "R2", "R3" };
		string prefix = "Player" + this.controllerSetup.hero.player.number + "_PS3Controller_";
		for (int i = 0; i < buttonNames.Length && i < this.controllerSetup.keyCodes.Count; i++)
		{
			PlayerPrefs.SetString(prefix + buttonNames[i], this.controllerSetup.keyCodes[i].ToString());
		}
		PlayerPrefs.Save();
		this.controllerSetup.Finish();
	}
}
