/*
 * Ending that re-prepares the old man's conversation. If its exclamation mark is then active, and
 * the hometown needs a laxative the hero lacks, it shows an instruction on a black background.
 */
using System;
using UnityEngine;

[Serializable]
public class OldMan1PrepareConvo : ConversationEnding
{
	public OldMan1 oldMan;

	public override void DoEnding()
	{
		this.oldMan.PrepareConversation(false);
		if (this.oldMan.conversation.exclamationMark && this.oldMan.conversation.exclamationMark.gameObject.activeSelf && this.oldMan.hero.ui.homeTownManager.biggunsNeedsLaxative && !this.oldMan.hero.ui.homeTownManager.heroHasLaxativeForBigguns)
		{
			this.oldMan.hero.ui.collectablesText.SetInstructionText("Tell Old Man Mazaar about Mr Bigguns.");
			this.oldMan.hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
		}
	}
}
