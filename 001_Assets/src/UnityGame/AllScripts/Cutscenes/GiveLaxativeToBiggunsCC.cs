/*
 * Drives a nine-step cutscene: the hero throws a laxative to the cat Mr Bigguns, backs away, and
 * the cat grows. Finish then replaces the cat with a boss enemy. Each BeginNextSequence call
 * advances the inherited sequence counter and sets the camera anchor, speaker, subtitle and facing
 * before UpdateCutscene shows them. Steps 3 and 5 advance themselves: they schedule
 * DestroyLaxative and HeroHasLanded with Invoke, and each of those calls BeginNextSequence. Finish
 * gives the new boss ladyT and the scene's treasure chests, and clears the two laxative flags on
 * the home-town manager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GiveLaxativeToBiggunsCC : CutsceneController
{
	public QuestGiver ladyT;
	public GameObject humanCage;
	public RhinoCat mrBigguns;
	public Laxative laxative;
	public AudioSource enlargeSound;
	public AudioSource rhinoCatDrinkSound;

	/// <summary>
	/// Nine steps means sequence values 0 through 8 play; BeginNextSequence ends the scene once the
	/// counter passes 8.
	/// </summary>
	public override int GetTotalSequences()
	{
		return 9;
	}

	/// <summary>
	/// Plays the drinking sound and hands the cat's rigidbody to the cutscene's rigidbodyJumper.
	/// </summary>
	public override void PlayDrinkSound()
	{
		hero.ui.vm.PlaySoundEffect(rhinoCatDrinkSound);
		cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.rigidbody2D);
	}

	public override void BeginNextSequence()
	{
		// The counter is incremented before the range check, so reaching totalSequences (9) calls
		// EndScene instead of running a case.
		sequence++;
		if (sequence > totalSequences - 1)
		{
			EndScene();
		}
		else
		{
			switch (sequence)
			{
			case 0:
				anchor.transform.position = mrBigguns.transform.position;
				cutscene.PanToTarget(anchor, 7f, 1f);
				cutscene.SetTalkingPoint(mrBigguns.talkingPoint);
				subtitle = "Meow?";
				(mrBigguns.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(hero.transform.position.x);
				// Fades out the hero's instruction text, passing this controller's GameObject as
				// the second argument.
				FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, base.gameObject);
				cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.rigidbody2D);
				(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(mrBigguns.transform.position.x);
				UpdateCutscene();
				break;
			case 1:
				cutscene.SetTalkingPoint(ladyT.talkingPoint);
				subtitle = "Did you get the laxative for Mr Bigguns?";
				// Passing null clears the jumper's rigidbody while ladyT speaks.
				cutscene.rigidbodyJumper.SetRigidbody(null);
				(ladyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = false;
				(ladyT.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(ladyT.transform.position.x + 10f);
				// The camera aims 4.5 units below the cage's origin. Just above, ladyT's
				// ObjectAlwaysFacesHero is disabled before she is turned toward +x, and it stays
				// off until Finish re-enables it.
				anchor.transform.position = humanCage.transform.position + new Vector3(0f, -4.5f, 0f);
				cutscene.PanToTarget(anchor, 7f, 1f);
				UpdateCutscene();
				break;
			case 2:
				subtitle = "Go ahead and give it to him.";
				(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(mrBigguns.transform.position.x);
				anchor.transform.position = mrBigguns.transform.position;
				cutscene.PanToTarget(anchor, 6.5f, 1f);
				UpdateCutscene();
				break;
			case 3:
				// Spawns a fresh laxative from the prefab at the hero and overwrites the laxative
				// field, so DestroyLaxative removes this instance.
				laxative = (Instantiate(hero.ui.prefabMaster.laxative.gameObject, hero.transform.position, Quaternion.identity) as GameObject).GetComponent(typeof(Laxative)) as Laxative;
				// The launch velocity is computed from the hero toward the cat's head.
				laxative.rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity(hero.transform.position, mrBigguns.head.transform.position, 1);
				cutscene.rigidbodyJumper.SetRigidbody(hero.rigidbody2D);
				hero.ui.vm.PlaySoundEffect(rhinoCatDrinkSound);
				// DestroyLaxative calls BeginNextSequence itself, so step 3 moves on to step 4
				// after one second without further input.
				Invoke("DestroyLaxative", 1f);
				subtitle = string.Empty;
				cutscene.SetTalkingPoint(null);
				UpdateCutscene();
				break;
			case 4:
				subtitle = "Mazaar's laxatives can be fast-acting, so you might want to move back.";
				(mrBigguns.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(hero.transform.position.x);
				cutscene.SetTalkingPoint(ladyT.talkingPoint);
				UpdateCutscene();
				break;
			case 5:
				// isPlayingEvent stays true until HeroHasLanded clears it one second later.
				cutscene.isPlayingEvent = true;
				subtitle = string.Empty;
				cutscene.SetTalkingPoint(null);
				(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(hero.transform.position.x - 10f);
				// Aims the hop at a point 12 units left of the cat; HeroHasLanded then snaps the
				// hero to that same point.
				hero.rigidbody2D.velocity = BaseballGrenade.GetDesiredVelocity(hero.transform.position, mrBigguns.transform.position + new Vector3(-12f, 0f, 0f), 1);
				hero.DoJumpEffects(true);
				Invoke("HeroHasLanded", 1f);
				(mrBigguns.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(hero.transform.position.x);
				UpdateCutscene();
				break;
			case 6:
				subtitle = "...Meow...";
				cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.rigidbody2D);
				cutscene.SetTalkingPoint(mrBigguns.talkingPoint);
				cutscene.PanToTarget(anchor, 6f, 1f);
				UpdateCutscene();
				break;
			case 7:
				cutscene.rigidbodyJumper.SetRigidbody(mrBigguns.rigidbody2D);
				subtitle = "... Meow?!";
				// Sets the cat's scale to (-1, 1, 1) together with the enlarge sound.
				mrBigguns.transform.localScale = new Vector3(-1f, 1f, 1f);
				hero.ui.vm.PlaySoundEffect(enlargeSound);
				UpdateCutscene();
				break;
			case 8:
				cutscene.rigidbodyJumper.SetRigidbody(null);
				cutscene.SetTalkingPoint(ladyT.talkingPoint);
				subtitle = "Oh no, not again...";
				UpdateCutscene();
				break;
			}
		}
	}

	public override void DestroyLaxative()
	{
		UnityEngine.Object.Destroy(laxative.gameObject);
		BeginNextSequence();
	}

	public override void HeroHasLanded()
	{
		// Zeroes the velocity and snaps the hero to the target, so the hero ends exactly 12 units
		// left of the cat wherever the jump came down. For example, a cat at x = 30 puts the hero
		// at x = 18.
		hero.rigidbody2D.velocity = Vector2.zero;
		hero.transform.position = mrBigguns.transform.position + new Vector3(-12f, 0f, 0f);
		(hero.GetComponent(typeof(ObjectIsFlipping)) as ObjectIsFlipping).FlipTowardsX(mrBigguns.transform.position.x);
		UpdateCutscene();
		// Clears the flag set in step 5 before advancing to step 6.
		cutscene.isPlayingEvent = false;
		BeginNextSequence();
	}

	public override void Finish()
	{
		hero.currentConversation = null;
		// The cat is destroyed and a boss prefab is spawned at the saved position; from here on
		// the mrBigguns field refers to the boss.
		Vector3 position = mrBigguns.transform.position;
		UnityEngine.Object.Destroy(mrBigguns.gameObject);
		mrBigguns = (Instantiate(hero.ui.prefabMaster.rhinoCatBoss, position, Quaternion.identity) as GameObject).GetComponent(typeof(RhinoCat)) as RhinoCat;
		// The new object is registered with the level creator's current level.
		hero.levelCreator.AddToCurrentLevel(mrBigguns.gameObject);
		Vector3 localScale = mrBigguns.transform.localScale;
		// Negates the boss's x scale; for example, 1 becomes -1.
		localScale.x = mrBigguns.transform.localScale.x * -1f;
		mrBigguns.transform.localScale = localScale;
		(ladyT.GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).enabled = true;
		(mrBigguns.GetComponent(typeof(RhinoCatBoss)) as RhinoCatBoss).ladyT = ladyT;
		// Objects tagged TreasureChest are added to the boss's list unless NoTreasureChests
		// reports true; with no tagged objects the loop adds nothing.
		if (!hero.ui.punisher.finalPunishments.NoTreasureChests())
		{
			int num = 0;
			GameObject[] array = GameObject.FindGameObjectsWithTag("TreasureChest");
			int num2 = array.Length;
			while (num < num2)
			{
				(mrBigguns.GetComponent(typeof(RhinoCatBoss)) as RhinoCatBoss).treasureChests.Add(array[num].GetComponent(typeof(TreasureChest)) as TreasureChest);
				num++;
			}
		}
		// Both laxative flags are cleared before ladyT is prepared for the fight.
		hero.ui.homeTownManager.biggunsNeedsLaxative = false;
		hero.ui.homeTownManager.heroHasLaxativeForBigguns = false;
		ladyT.PrepForBiggunsBeatdown();
	}
}
