/*
 * Drives the non-combat cat character. Init lowers it one unit and shows it. PrepareConversation
 * rebuilds its one-line dialogue and tilts the head while the hero talks to it. Update levels the
 * head again once the hero has no current conversation.
 */
using System;
using UnityEngine;

[Serializable]
public class RhinoCat : MonoBehaviour
{
	public AudioSource jumpSound;
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public GameObject head;
	public Hero hero;
	public GiveLaxativeToBiggunsCC giveLaxativeToBiggunsCC;
	public ParticleSystem jumpParticles;

	
	public virtual void Init (Hero newHero)
	{
		Vector3 tempPos = transform.position;
		tempPos.y = transform.position.y - 1;
		transform.position = tempPos;
		hero = newHero;
		gameObject.SetActive (true);
	}

	
	public virtual void PrepareConversation (bool heroIsTalkingToRhinoCat)
	{
		// Clearing first stops repeated calls from stacking the same line more than once.
		conversation.sentences.Clear ();
		conversation.sentences.Add (CreateSentence (1, "Meow?"));
		conversation.CheckForImportance ();
		if (heroIsTalkingToRhinoCat) {
			Vector3 tempAngles = head.transform.localEulerAngles;
			tempAngles.z = 27.24f;
			head.transform.localEulerAngles = tempAngles;
			((RhinoCat)GetComponent (typeof(RhinoCat))).enabled = true;
		}
	}

	
	public virtual ConversationSentence CreateSentence (int vocalPlays, string words)
	{
		ConversationSentence newSentence = new ConversationSentence ();
		newSentence.vocalPlays = vocalPlays;
		newSentence.words = words;
		// Every sentence built here is spoken from this cat's talking point.
		newSentence.talkingPoint = talkingPoint;
		return newSentence;
	}


	
	public virtual void Update ()
	{
		// Looks the hero up when Init has not supplied one.
		if (!(bool)hero) {
			hero = Hero.GetHero ();
		}
		if (!(bool)hero.currentConversation) {
			Vector3 tempAngles = head.transform.localEulerAngles;
			tempAngles.z = 0;
			head.transform.localEulerAngles = tempAngles;
		}
	}
	
	
	public virtual void Main ()
	{
	}
}
