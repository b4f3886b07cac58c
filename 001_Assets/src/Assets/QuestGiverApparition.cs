/*
 * Fills the apparition's conversation once, in Init. An introduction line is followed either by
 * the Punisher's refusal or by a healing line carrying the HealHero found under the conversation.
 * Its CreateSentence matches QuestGiver's and ties each sentence to this object's talkingPoint.
 */
using UnityEngine;
using System;

// A ghostly Lady Tallowmere met in the dungeon: she heals the heroes once, then floats away (HealHero.isForApparition).
[Serializable]
public class QuestGiverApparition : MonoBehaviour
{
	public Hero hero;
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public bool hasBeenTalkedTo;
	public AudioSource fadeSound;

	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		// Clears any sentences first, so a second Init does not stack duplicates.
		conversation.sentences.Clear();
		conversation.sentences.Add(CreateSentence(5, "Hero...  I am but an apparition of Lady Tallowmere."));
		if (hero.ui.punisher.finalPunishments.NoHealingFromLadyTallowmere())
		{
			conversation.sentences.Add(CreateSentence(6, "The Punisher forbids me from healing you."));
		}
		else
		{
			ConversationSentence healing = CreateSentence(4, "Let me ease your wounds.");
			healing.@event = (HealHero)conversation.GetComponentInChildren(typeof(HealHero));
			conversation.sentences.Add(healing);
		}
	}

	public virtual ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}
}
