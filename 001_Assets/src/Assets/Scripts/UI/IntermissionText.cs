using UnityEngine;
using System;

// The line shown on the black screen between two rooms ("Your enemies grow stronger...").
[Serializable]
public class IntermissionText : MonoBehaviour
{
	public GUIText text;
	public float duration = 2.5f;	// PassageFadeToBlack loads the next room 2.5 seconds after asking for the text.

	public virtual void Start()
	{
		text.enabled = false;
	}

	public virtual void ShowText(string newText)
	{
		text.text = newText;
		text.enabled = true;
		CancelInvoke("HideText");
		Invoke("HideText", duration);
	}

	public virtual void HideText()
	{
		text.enabled = false;
	}
}
