/*
 * Shows a two-line caption when the hero receives the laxative. Finish then destroys the held
 * laxative, returns the item-get pose to normal, re-initialises the equipped item, and later sets
 * the objective to giving the laxative to Mr Bigguns.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroGotLaxativeCC : CutsceneController
{
	public Laxative laxative;

	public override int GetTotalSequences()
	{
		return 2;
	}

	public override void BeginNextSequence()
	{
		sequence++;
		if (sequence > totalSequences - 1)
		{
			EndScene();
			return;
		}
		switch (sequence)
		{
		case 0:
			// The camera aims at the midpoint between the hero and the item-get display.
			anchor.transform.position = (hero.transform.position + hero.itemGet.transform.position) * 0.5f;
			cutscene.PanToTarget(anchor, 7f, 1f);
			cutscene.SetTalkingPoint(null);
			subtitle = "You got the laxative!";
			UpdateCutscene();
			break;
		case 1:
			subtitle = "Hopefully this will help Mr Bigguns.";
			UpdateCutscene();
			break;
		}
	}

	public override void Finish()
	{
		RestoreControlToHero();
		// The objective text is delayed by two quick-cutscene durations plus 0.25 s.
		Invoke("UpdateObjective", BigBlackScreenOverlay.quickCutsceneDuration * 2f + 0.25f);
	}

	public override void RestoreControlToHero()
	{
		UnityEngine.Object.Destroy(laxative.gameObject);
		hero.itemGet.ReturnToNormal();
		hero.inventory.equippedItem.Init(hero);
	}

	public override void UpdateObjective()
	{
		hero.ui.collectablesText.SetInstructionText("Give the laxative to Mr Bigguns.");
		hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
	}

	public override void Main()
	{
	}
}
