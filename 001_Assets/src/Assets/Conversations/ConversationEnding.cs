/*
 * Base Unity component whose virtual DoEnding does nothing, so subclasses supply the action.
 */
using System;
using UnityEngine;

[Serializable]
public class ConversationEnding : MonoBehaviour
{
	public virtual void DoEnding()
	{
	}
}
