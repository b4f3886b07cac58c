/*
 * Plain serializable data pairing a SpriteRenderer, display name and KeyCode, not a component.
 */
using UnityEngine;
using System;

[Serializable]
public class ControllerSetupButton {
	
	public SpriteRenderer sprite;
	
	public String displayName;
	
	public KeyCode keyCode;
}
