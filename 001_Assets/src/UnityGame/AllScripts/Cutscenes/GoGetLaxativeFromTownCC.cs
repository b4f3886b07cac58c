/*
 * Runs an eight-step cutscene in which the caged ladyT explains that Mr Bigguns ate the keys and
 * asks the hero to fetch a laxative from Mazaar. Querying the sequence count already marks the
 * quest as started by setting biggunsNeedsLaxative on the home-town manager. Each
 * BeginNextSequence step moves the camera anchor, picks a speaker and subtitle, and in several
 * steps turns every hero in gameInfo.heroes toward the current subject. Finish schedules the new
 * objective text for after the screen transition and respawns mobs.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GoGetLaxativeFromTownCC : CutsceneController
{
	public QuestGiver ladyT;
	public GameObject humanCage;
	public RhinoCat mrBigguns;
	public GameObject leaperGibs;
	public BoxCollider2D trigger;
	public ExclamationMark exclamationMark;

	/// <summary>
	/// Side effect: sets biggunsNeedsLaxative every time the total is queried. Eight steps means
	/// sequence values 0 through 7 play.
	/// </summary>
	public override int GetTotalSequences()
	{
		hero.ui.homeTownManager.biggunsNeedsLaxative = true;
		return 8;
	}

	public override void BeginNextSequence()
	{
		// Loop variable for the hero-turning loops. It shadows the hero field, so steps that mean
		// the controller's own hero write this.hero.
		Hero hero = null;
		sequence++;
		if (sequence > totalSequences - 1)
		{
			EndScene();
			return;
		}
		switch (sequence)
		{
		case 0:
			// Removes the exclamation mark as the scene opens.
			UnityEngine.Object.Destroy(exclamationMark.gameObject);
			// Parenting the anchor to the cat and zeroing its local position puts the camera
			// target on him. The target then moves with him until step 1 reparents it.
			anchor.transform.parent = mrBigguns.transform;
			cutscene.PanToTarget(anchor, 6f, 0.9f);
			anchor.transform.localPosition = new Vector3(0f, 0f, 0f);
			subtitle = "Meow?";
			{
				// Every hero in gameInfo.heroes, not only this.hero, is turned to face the cat.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					// Items that are not a Hero are converted with RuntimeServices.Coerce.
					hero = ((current as Hero) ? (current as Hero) : ((Hero)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Hero))));
					(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(mrBigguns.transform.position.x);
					UnityRuntimeServices.Update(enumerator, hero);
				}
			}
			(mrBigguns.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(this.hero.transform.position.x);
			// The speaker is found through the cat's child named TalkingPoint rather than a field.
			cutscene.SetTalkingPoint((
				mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)) ? (mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)) as TalkingPoint) : ((TalkingPoint)Boo.Lang.Runtime.RuntimeServices.Coerce(mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)), typeof(TalkingPoint)))));
			cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.rigidbody2D);
			UpdateCutscene();
			break;
		case 1:
			anchor.transform.parent = humanCage.transform;
			// The camera target sits 4.5 units below the cage's origin, the same offset the
			// laxative-giving cutscene uses.
			anchor.transform.localPosition = new Vector3(0f, -4.5f, 0f);
			cutscene.PanToTarget(anchor, 7f, 1f);
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			subtitle = "Oh hero, there you are!";
			cutscene.rigidbodyJumper.SetRigidbody(null);
			{
				IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
				while (enumerator2.MoveNext())
				{
					object current2 = enumerator2.Current;
					hero = ((current2 as Hero) ? (current2 as Hero) : ((Hero)Boo.Lang.Runtime.RuntimeServices.Coerce(current2, typeof(Hero))));
					(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x);
					UnityRuntimeServices.Update(enumerator2, hero);
				}
			}
			UpdateCutscene();
			break;
		case 2:
			// ladyT's automatic facing is switched off from here until step 6, and she is turned
			// toward +x.
			subtitle = "Mr Bigguns managed to kill that horrible monster...";
			(ladyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
			(ladyT.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x + 10f);
			// Aims between the cat and the monster's remains. For example, a cat at (10, 0, 0) and
			// leaperGibs at x = 20 give ((10 + 20) / 2, (0 + 0 + 2) / 2, 0) = (15, 1, 0), one unit
			// above the cat's height.
			anchor.transform.position = (mrBigguns.transform.position + new Vector3(leaperGibs.transform.position.x, mrBigguns.transform.position.y + 2f, mrBigguns.transform.position.z)) * 0.5f;
			cutscene.PanToTarget(anchor, 6f, 1f);
			UpdateCutscene();
			break;
		case 3:
			subtitle = "...but then Mr Bigguns ate the keys he was holding.";
			{
				IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
				while (enumerator3.MoveNext())
				{
					object current3 = enumerator3.Current;
					hero = ((current3 as Hero) ? (current3 as Hero) : ((Hero)Boo.Lang.Runtime.RuntimeServices.Coerce(current3, typeof(Hero))));
					(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(mrBigguns.transform.position.x);
					UnityRuntimeServices.Update(enumerator3, hero);
				}
			}
			UpdateCutscene();
			break;
		case 4:
			subtitle = "Bad Mr Bigguns!";
			anchor.transform.position = mrBigguns.transform.position;
			// A faster, closer pan onto the cat for the scolding line.
			cutscene.PanToTarget(anchor, 5f, 0.33f);
			UpdateCutscene();
			break;
		case 5:
			subtitle = "Meow?";
			(mrBigguns.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(this.hero.transform.position.x);
			cutscene.SetTalkingPoint(
				(mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)) ? (mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)) as TalkingPoint) : ((TalkingPoint)Boo.Lang.Runtime.RuntimeServices.Coerce(mrBigguns.transform.Find("TalkingPoint").GetComponent(typeof(TalkingPoint)), typeof(TalkingPoint)))));
			cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.rigidbody2D);
			// The same anchor as step 4, zoomed in further.
			cutscene.PanToTarget(anchor, 4.1f, 0.75f);
			UpdateCutscene();
			break;
		case 6:
			(ladyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = true;
			cutscene.SetTalkingPoint(ladyT.talkingPoint);
			subtitle = "Could you ask Ol' Mazaar if he has a laxative we could try?";
			{
				IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(this.hero.ui.gameInfo.heroes);
				while (enumerator4.MoveNext())
				{
					object current4 = enumerator4.Current;
					hero = ((current4 as Hero) ? (current4 as Hero) : ((Hero)Boo.Lang.Runtime.RuntimeServices.Coerce(current4, typeof(Hero))));
					(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x);
					UnityRuntimeServices.Update(enumerator4, hero);
				}
			}
			(mrBigguns.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x);
			// The anchor goes back under the cage at step 1's offset for ladyT's request.
			anchor.transform.parent = humanCage.transform;
			anchor.transform.localPosition = new Vector3(0f, -4.5f, 0f);
			cutscene.PanToTarget(anchor, 7f, 1f);
			UpdateCutscene();
			break;
		case 7:
			subtitle = "Please hurry!  This cage is uncomfortable.";
			UpdateCutscene();
			break;
		}
	}

	public override void Finish()
	{
		// Waits two quick-cutscene durations plus 0.25 s before showing the objective; if the
		// duration were 0.5, the delay would be 1.25 s.
		Invoke("UpdateObjective", BigBlackScreenOverlay.quickCutsceneDuration * 2f + 0.25f);
		FlagBanner.RespawnMobs(hero);
	}

	public override void UpdateObjective()
	{
		// Replaces the instruction text with the next goal and switches its background from blue
		// to black.
		hero.ui.collectablesText.SetInstructionText("Return home and talk to Old Man Mazaar.");
		hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
	}

	public override void Main()
	{
	}
}
