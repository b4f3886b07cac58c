/*
 * Runs a scripted dialogue, showing its sentences one at a time in spawned speech bubbles.
 * LateUpdate turns an action press or a touch into a call to Advance. Advance clears a fully typed
 * bubble, then either starts the sentence's ConversationEvent, schedules another Advance, or
 * finishes. EndConversation shows the sentence at nextSentence; once none remain, it releases the
 * hero, runs the ConversationEnding and disables this component. Events block input through
 * eventBeingExecuted, and they must clear it and call Advance to resume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Conversation : MonoBehaviour
{
	public bool isImportant;

	public List<ConversationSentence> sentences;

	/// <summary>
	/// Index of the sentence shown next; after sentence i appears it holds i + 1, and it resets to
	/// 0 when the conversation finishes.
	/// </summary>
	public int nextSentence;

	public GameObject speechBubblePrefab;

	public SpeechBubble currentSpeechBubble;

	public ConversationSentence currentSentence;

	public bool hasBeenPlayed;

	public ExclamationMark exclamationMark;

	public ConversationEvent eventBeingExecuted;

	public ControllerSetup controllerSetup;

	public ConversationEnding ending;

	/// <summary>
	/// True only inside EndImmediately; it lets Advance drop a partly typed bubble and makes
	/// EndConversation finish without running the ending.
	/// </summary>
	public bool endingImmediately;

	public Hero hero;

	public Conversation()
	{
		this.sentences = new List<ConversationSentence>();
	}

	/// <summary>
	/// With a bubble up, this finishes the conversation, unless the current sentence has an event,
	/// which starts instead.
	/// </summary>
	public virtual void EndImmediately()
	{
		this.endingImmediately = true;
		this.Advance();
		this.endingImmediately = false;
	}

	public virtual void Awake()
	{
		this.hero = Hero.GetHero();
		this.CheckForImportance();
	}

	public virtual void CheckForImportance()
	{
		if (this.exclamationMark)
		{
			GameObject gameObject = this.exclamationMark.gameObject;
			UnityEngine.Object.Destroy(gameObject);
			this.exclamationMark = null;
		}
		bool isImportant = this.isImportant;
		if (isImportant)
		{
			// Requires at least one sentence, because the mark sits 0.2 units above the first
			// sentence's talking point.
			GameObject original = UnityEngine.Object.Instantiate<GameObject>(PrefabMaster.GetPrefabMaster().exclamationMark);
			this.exclamationMark = (ExclamationMark)original.GetComponent(typeof(ExclamationMark));
			this.hero.levelCreator.AddToCurrentLevel(this.exclamationMark.gameObject);
			this.exclamationMark.talkingPoint = this.sentences[0].talkingPoint;
			this.exclamationMark.transform.position = this.exclamationMark.talkingPoint.transform.position + new Vector3(0f, 0.2f, 0f);
			this.exclamationMark.gameObject.SetActive(true);
			this.isImportant = false;
		}
	}

	public virtual void LateUpdate()
	{
		if (!this.hero)
		{
			this.hero = Hero.GetHero();
		}
		bool anyActionDown = HeroInput.AnyActionDown(this.hero);
		if (!anyActionDown)
		{
			anyActionDown = this.hero.mobileButtonArea != null;
			if (anyActionDown)
			{
				anyActionDown = MobileButtonArea.AnyTouchDown();
			}
		}
		if (anyActionDown && !this.eventBeingExecuted && !this.controllerSetup)
		{
			// A press on a bubble that is mid-typing (more than one but fewer than all characters
			// shown) sets hurryUp and cancels pending Invokes, such as a scheduled Advance. The
			// Advance that follows keeps the bubble, since its text is still short.
			if (this.hero.currentConversation == (Conversation)base.GetComponent(typeof(Conversation)) && this.currentSpeechBubble && this.currentSpeechBubble.text.text.Length > 1 && this.currentSpeechBubble.text.text.Length < this.currentSpeechBubble.words.Length)
			{
				this.currentSpeechBubble.hurryUp = true;
				this.CancelInvoke();
			}
			this.Advance();
		}
		// With no hero alive, the bubble is hidden and the conversation is ended immediately.
		bool allHeroesAreDead = true;
		foreach (Hero anyHero in this.hero.ui.gameInfo.heroes)
		{
			if (anyHero.isAlive)
			{
				allHeroesAreDead = false;
				break;
			}
		}
		if (allHeroesAreDead)
		{
			if (this.currentSpeechBubble)
			{
				this.currentSpeechBubble.gameObject.SetActive(false);
			}
			this.EndImmediately();
		}
	}

	public virtual void EndConversation()
	{
		if (this.nextSentence < this.sentences.Count && !this.endingImmediately)
		{
			if (this.exclamationMark && this.exclamationMark.gameObject.activeSelf)
			{
				GameObject gameObject2 = this.exclamationMark.gameObject;
				UnityEngine.Object.Destroy(gameObject2);
				this.exclamationMark = null;
			}
			this.currentSentence = this.sentences[this.nextSentence];
			GameObject original2 = UnityEngine.Object.Instantiate<GameObject>(this.speechBubblePrefab, Vector3.zero, Quaternion.identity);
			this.currentSpeechBubble = (SpeechBubble)original2.GetComponent(typeof(SpeechBubble));
			this.currentSpeechBubble.words = this.currentSentence.words;
			this.currentSpeechBubble.spawnPoint.transform.parent = this.currentSentence.talkingPoint.transform;
			this.currentSpeechBubble.spawnPoint.transform.localPosition = Vector3.zero;
			this.currentSentence.talkingPoint.lookAtTarget = this.currentSentence.lookAtTarget;
			this.currentSpeechBubble.AppendText();
			this.currentSentence.talkingPoint.lookAtTarget = this.currentSentence.lookAtTarget;
			((TalkingPointCharacterIsLookingAtTarget)this.currentSentence.talkingPoint.gameObject.GetComponent(typeof(TalkingPointCharacterIsLookingAtTarget))).enabled = true;
			// The vocalPlays sounds start 0.095 s apart; 3 plays start at 0, 0.095 and 0.19 s.
			if (this.currentSentence.talkingPoint.vocalSource && this.currentSentence.vocalPlays > 0)
			{
				this.currentSentence.talkingPoint.enabled = true;
				this.currentSentence.talkingPoint.vocalSource.enabled = true;
				for (int j = 0; j < this.currentSentence.vocalPlays; j++)
				{
					this.Invoke("PlayVocalSource", (float)j * 0.095f);
				}
			}
			// Incremented after showing, so while the last sentence is up nextSentence equals
			// sentences.Count, which Advance tests in order to finish.
			this.nextSentence++;
		}
		else
		{
			this.nextSentence = 0;
			((TalkingPointCharacterIsLookingAtTarget)this.currentSentence.talkingPoint.gameObject.GetComponent(typeof(TalkingPointCharacterIsLookingAtTarget))).enabled = false;
			this.hasBeenPlayed = true;
			this.hero.currentConversation = null;
			if (this.ending && !this.endingImmediately)
			{
				this.ending.DoEnding();
			}
			((Conversation)base.GetComponent(typeof(Conversation))).enabled = false;
		}
	}

	/// <summary>
	/// Acts only on a fully typed bubble or when ending immediately. With no bubble it calls
	/// EndConversation, so the first Advance opens sentence 0.
	/// </summary>
	public virtual void Advance()
	{
		if (this.exclamationMark)
		{
			GameObject gameObject3 = this.exclamationMark.gameObject;
			UnityEngine.Object.Destroy(gameObject3);
			this.exclamationMark = null;
		}
		if (this.currentSpeechBubble)
		{
			if (this.currentSpeechBubble.text.text.Length == this.currentSpeechBubble.words.Length || this.endingImmediately)
			{
				// Fully typed lines go to the combat log as "name:  text" when this object's
				// parent has an NPC.
				if (this.currentSpeechBubble.text.text.Length == this.currentSpeechBubble.words.Length && transform.parent)
				{
					NPC npc = (NPC)transform.parent.gameObject.GetComponent(typeof(NPC));
					if (npc)
					{
						string talker = CombatLog.FormatStringWithColorTag(npc.npcName);
						Texture emblemToUse = null;
						string name = this.gameObject.name;
						if (name == ("Conversation QuestGiver"))
						{
							emblemToUse = hero.ui.combatLog.questGiverTexture;
						}
						hero.ui.combatLog.AddEntryWithTextures(talker + ":  " + this.currentSpeechBubble.text.text, emblemToUse, hero.ui.combatLog.heroTexture, null);
					}
				}
				GameObject gameObject4 = this.currentSpeechBubble.gameObject;
				UnityEngine.Object.Destroy(gameObject4);
				this.currentSpeechBubble = null;
				// When the event clears eventBeingExecuted and calls Advance, no bubble is up, so
				// the following sentence appears.
				if (this.currentSentence.@event)
				{
					this.eventBeingExecuted = this.currentSentence.@event;
					this.currentSentence.@event.ExecuteEvent(this.hero);
				}
				else if (this.nextSentence == this.sentences.Count || this.endingImmediately)
				{
					this.EndConversation();
				}
				else
				{
					// Otherwise the next sentence appears 0.13 s later, through an Advance made
					// with no bubble.
					this.Invoke("Advance", 0.13f);
				}
			}
		}
		else
		{
			this.EndConversation();
		}
	}

	public virtual void PlayVocalSource()
	{
		this.currentSentence.talkingPoint.vocalSource.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		this.hero.ui.vm.PlaySoundEffect(this.currentSentence.talkingPoint.vocalSource);
	}
}
