using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Conversation : MonoBehaviour
{
	public bool isImportant;

	public List<ConversationSentence> sentences;

	public int nextSentence;

	public GameObject speechBubblePrefab;

	public SpeechBubble currentSpeechBubble;

	public ConversationSentence currentSentence;

	public bool hasBeenPlayed;

	public ExclamationMark exclamationMark;

	public ConversationEvent eventBeingExecuted;

	public ControllerSetup controllerSetup;

	public ConversationEnding ending;

	public bool endingImmediately;

	public Hero hero;

	public Conversation()
	{
		this.sentences = new List<ConversationSentence>();
	}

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
		bool flag = this.exclamationMark;
		if (flag)
		{
			GameObject gameObject = this.exclamationMark.gameObject;
			UnityEngine.Object.Destroy(gameObject);
			this.exclamationMark = null;
		}
		bool isImportant = this.isImportant;
		if (isImportant)
		{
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
		bool flag = !this.hero;
		if (flag)
		{
			this.hero = Hero.GetHero();
		}
		bool flag3 = HeroInput.AnyActionDown(this.hero);
		if (!flag3)
		{
			flag3 = this.hero.mobileButtonArea != null;
			if (flag3)
			{
				flag3 = MobileButtonArea.AnyTouchDown();
			}
		}
		bool flag4 = flag3;
		if (flag4 && !this.eventBeingExecuted && !this.controllerSetup)
		{
			bool flag5 = this.hero.currentConversation == (Conversation)base.GetComponent(typeof(Conversation)) && this.currentSpeechBubble && this.currentSpeechBubble.text.text.Length > 1 && this.currentSpeechBubble.text.text.Length < this.currentSpeechBubble.words.Length;
			if (flag5)
			{
				this.currentSpeechBubble.hurryUp = true;
				this.CancelInvoke();
			}
			this.Advance();
		}
		bool flag2 = true;
		foreach (Hero anyHero in this.hero.ui.gameInfo.heroes)
		{
			bool flag8 = anyHero.isAlive;
			if (flag8)
			{
				flag2 = false;
				break;
			}
		}
		if (flag2)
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
			bool flag9 = this.exclamationMark && this.exclamationMark.gameObject.activeSelf;
			if (flag9)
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
			bool enabled = ((TalkingPointCharacterIsLookingAtTarget)this.currentSentence.talkingPoint.gameObject.GetComponent(typeof(TalkingPointCharacterIsLookingAtTarget))).enabled = true;
			bool flag10 = this.currentSentence.talkingPoint.vocalSource && this.currentSentence.vocalPlays > 0;
			if (flag10)
			{
				bool flag11 = this.currentSentence.talkingPoint.enabled = true;
				if (flag11)
				{
					flag11 = (this.currentSentence.talkingPoint.vocalSource.enabled = true);
				}
				for (int j = 0; j < this.currentSentence.vocalPlays; j++)
				{
					this.Invoke("PlayVocalSource", (float)j * 0.095f);
				}
			}
			this.nextSentence++;
		}
		else
		{
			this.nextSentence = 0;
			bool enabled = ((TalkingPointCharacterIsLookingAtTarget)this.currentSentence.talkingPoint.gameObject.GetComponent(typeof(TalkingPointCharacterIsLookingAtTarget))).enabled = false;
			this.hasBeenPlayed = true;
			this.hero.currentConversation = null;
			bool flag12 = this.ending && !this.endingImmediately;
			if (flag12)
			{
				this.ending.DoEnding();
			}
			((Conversation)base.GetComponent(typeof(Conversation))).enabled = false;
		}
	}

	public virtual void Advance()
	{
		bool flag13 = this.exclamationMark;
		if (flag13)
		{
			GameObject gameObject3 = this.exclamationMark.gameObject;
			UnityEngine.Object.Destroy(gameObject3);
			this.exclamationMark = null;
		}
		bool flag14 = this.currentSpeechBubble;
		if (flag14)
		{
			bool flag15 = this.currentSpeechBubble.text.text.Length == this.currentSpeechBubble.words.Length || this.endingImmediately;
			if (flag15)
			{
				bool flag16 = this.currentSpeechBubble.text.text.Length == this.currentSpeechBubble.words.Length && transform.parent;
				if (flag16)
				{
					NPC npc = (NPC)transform.parent.gameObject.GetComponent(typeof(NPC));
					bool flag17 = npc;
					if (flag17)
					{
						string talker = CombatLog.FormatStringWithColorTag(npc.npcName);
						Texture emblemToUse = null;
						string name = this.gameObject.name;
						bool flag18 = name == ("Conversation QuestGiver");
						if (flag18)
						{
							emblemToUse = hero.ui.combatLog.questGiverTexture;
						}
						hero.ui.combatLog.AddEntryWithTextures(talker + ":  " + this.currentSpeechBubble.text.text, emblemToUse, hero.ui.combatLog.heroTexture, null);
					}
				}
				GameObject gameObject4 = this.currentSpeechBubble.gameObject;
				UnityEngine.Object.Destroy(gameObject4);
				this.currentSpeechBubble = null;
				bool flag19 = this.currentSentence.@event;
				if (flag19)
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
