/*
 * Rebuilds Lady Tallowmere's single Conversation for each situation. Each Prep method starts with
 * ResetConversation and then appends sentences made by CreateSentence. A sentence that should
 * trigger something gets an event component found under the conversation (HealHero for healing,
 * AwardSouls for the flag reward). Init has to run first, because AddHealingSentences reads
 * hero.ui. EscapeFromCage updates the home town's cage flags, launches her in an arc as a physics
 * body, and leaves her with the healing conversation marked important.
 */
using UnityEngine;
using System;

// Lady Tallowmere: introduces herself, heals the heroes (HealHero), rewards a turned-in flag (AwardSouls),
// cheers from her cage while the heroes fight Mr Bigguns, and jumps out once the cage is unlocked.
[Serializable]
public class QuestGiver : MonoBehaviour
{
	[NonSerialized]
	public static string fontColor = "#ff7ac8";
	public Hero hero;
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public bool hasIntroducedHerself;
	public GameObject cageUnlockTrigger;
	/// <summary>
	/// World position her escape jump aims at. The velocity is computed for a one-second flight, so
	/// she reaches it after about a second.
	/// </summary>
	public Vector3 cageEscapeLandingPosition;
	public GameObject finaleTrigger;
	public AudioSource jumpSound;
	public ParticleSystem kidnappingTearsLeftEye;
	public ParticleSystem kidnappingTearsRightEye;

	/// <summary>
	/// Stores the hero, activates her object and queues the introduction. It must come before any
	/// other Prep call, since they all read hero.ui.
	/// </summary>
	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		gameObject.SetActive(true);
		PrepForIntroduction();
	}

	public virtual void PrepForIntroduction()
	{
		ResetConversation();
		conversation.sentences.Add(CreateSentence(5, "Hello, hero!  I am Lady Tallowmere."));
		conversation.sentences.Add(CreateSentence(6, "The dungeon below is a dangerous place."));
		conversation.sentences.Add(CreateSentence(7, "Come back to me whenever you are hurt, and I shall heal you."));
		// The introduction ends with the healing lines, so a first meeting also heals an injured
		// party.
		AddHealingSentences();
		conversation.CheckForImportance();
	}

	public virtual void PrepForHealing()
	{
		ResetConversation();
		AddHealingSentences();
		conversation.CheckForImportance();
	}

	public virtual void AddHealingSentences()
	{
		// The Punisher check comes first, so she refuses even when someone is hurt. The `&&` skips
		// the check when hero.ui.punisher is not set.
		if (hero.ui.punisher && hero.ui.punisher.finalPunishments.NoHealingFromLadyTallowmere())
		{
			conversation.sentences.Add(CreateSentence(4, "I'm sorry, hero..."));
			conversation.sentences.Add(CreateSentence(6, "The Punisher forbids me from healing you."));
		}
		else if (hero.ui.gameInfo.SomeoneIsInjured())
		{
			conversation.sentences.Add(CreateSentence(3, "You look hurt."));
			// Only this second sentence carries the HealHero event, so healing comes with it and
			// not with "You look hurt."
			ConversationSentence healing = CreateSentence(4, "Let me heal your wounds.");
			// If no HealHero exists under the conversation, GetComponentInChildren returns null
			// and the sentence has no event.
			healing.@event = (HealHero)conversation.GetComponentInChildren(typeof(HealHero));
			conversation.sentences.Add(healing);
		}
		else
		{
			conversation.sentences.Add(CreateSentence(5, "You look perfectly healthy to me!"));
			conversation.sentences.Add(CreateSentence(4, "Take care down there."));
		}
	}

	public virtual void PrepForFlagTurnIn()
	{
		ResetConversation();
		conversation.sentences.Add(CreateSentence(3, "My flag!  You found it!"));
		// The middle sentence of the three carries the AwardSouls event.
		ConversationSentence reward = CreateSentence(6, "Please, take these souls as thanks.");
		reward.@event = (AwardSouls)conversation.GetComponentInChildren(typeof(AwardSouls));
		conversation.sentences.Add(reward);
		conversation.sentences.Add(CreateSentence(5, "And a key, for your troubles.  Good luck!"));
		conversation.CheckForImportance();
	}

	// Her cheers during the fight: the boss advances them when it starts, at each third of its health lost,
	// and jumps to the last one when it dies.  Key presses must not advance them, so the conversation stays disabled.
	public virtual void PrepForBiggunsBeatdown()
	{
		ResetConversation();
		conversation.sentences.Add(CreateSentence(4, "Mr Bigguns, no!  Be a good kitty!"));
		conversation.sentences.Add(CreateSentence(3, "Careful, hero!"));
		conversation.sentences.Add(CreateSentence(4, "Please don't hurt him too much!"));
		conversation.sentences.Add(CreateSentence(3, "Oh, my poor kitty..."));
		conversation.sentences.Add(CreateSentence(6, "Quickly, hero, unlock this cage!"));
		// Unlike the other Prep methods, this one sets the conversation's hero and does not call
		// CheckForImportance.
		conversation.hero = hero;
		conversation.enabled = false;
	}

	public virtual void EscapeFromCage()
	{
		HomeTownManager homeTownManager = hero.ui.homeTownManager;
		homeTownManager.ladyTIsCaged = false;
		homeTownManager.ladyTHasEscapedFromCage = true;
		cageUnlockTrigger.SetActive(false);
		// Ends any speech bubble still on screen, such as a fight cheer, before PrepForHealing
		// below rebuilds the sentences.
		if (conversation.currentSpeechBubble)
		{
			conversation.EndImmediately();
		}

		// Registers her with the current level through the level creator, as Monster.Slay does for
		// its gibs.
		hero.levelCreator.AddToCurrentLevel(gameObject);
		Rigidbody2D body = (Rigidbody2D)gameObject.AddComponent(typeof(Rigidbody2D));
		// fixedAngle stops the new body from rotating, so she stays upright in flight.
		body.fixedAngle = true;
		((BoxCollider2D)GetComponent(typeof(BoxCollider2D))).enabled = true;
		// Worked example with gravity (0, -9.81): from (0, 0) to (4, 2) in 1 s the velocity is (4,
		// 2) - (0, -4.905) = (4, 6.905).
		body.velocity = BaseballGrenade.GetDesiredVelocity(transform.position, cageEscapeLandingPosition, 1f);
		hero.ui.vm.PlaySoundEffect(jumpSound);

		// Talking to her now starts her mourning for Mr Bigguns (see Hero's interact code).
		LadyTMournsBiggunsCC mourning = (LadyTMournsBiggunsCC)gameObject.AddComponent(typeof(LadyTMournsBiggunsCC));
		mourning.ladyT = this;
		mourning.enabled = false;
		((CircleCollider2D)conversation.GetComponent(typeof(CircleCollider2D))).enabled = true;
		PrepForHealing();
		// PrepForHealing clears isImportant through ResetConversation, so it is set again here and
		// CheckForImportance runs a second time.
		conversation.isImportant = true;
		conversation.CheckForImportance();
	}

	/// <summary>
	/// Every sentence is tied to this object's talkingPoint. Its event stays empty unless the
	/// caller sets one.
	/// </summary>
	public virtual ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

	/// <summary>
	/// Clears the sentences and rewinds to the first one. It also drops the ending and the
	/// important and played flags, so nothing from the previous situation carries over.
	/// </summary>
	public virtual void ResetConversation()
	{
		conversation.sentences.Clear();
		conversation.nextSentence = 0;
		conversation.ending = null;
		conversation.isImportant = false;
		conversation.hasBeenPlayed = false;
	}
}
