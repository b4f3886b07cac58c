/*
 * Serializable data for one conversation line: talking point, words, vocal play count, look-at
 * target and event.
 */
using System;
using UnityEngine;

[Serializable]
public class ConversationSentence
{
	public TalkingPoint talkingPoint;

	public string words;

	public int vocalPlays;

	public GameObject lookAtTarget;

	public ConversationEvent @event;
}
