using System;
using UnityEngine;

[Serializable]
public class SaveControllerButtons : ConversationEnding
{
	public ControllerSetup controllerSetup;

	public override void DoEnding()
	{
	}
}
