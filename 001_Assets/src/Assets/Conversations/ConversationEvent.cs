/*
 * Base for sentence events; ExecuteEvent does nothing unless it is overridden.
 */
using System;
using UnityEngine;

[Serializable]
public class ConversationEvent : MonoBehaviour
{
	public virtual void ExecuteEvent(Hero commandingHero)
	{
	}
}
