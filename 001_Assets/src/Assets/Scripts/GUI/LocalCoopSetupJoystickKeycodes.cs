/*
 * Builds one local co-op player's control mapping. Setup appends sixteen labelled buttons in a
 * fixed order, with PlayStation labels for PlayStation input and Xbox-style labels otherwise. For
 * keyboard input it also fills buttonsFinal and axisNames, kept index-aligned with buttons.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LocalCoopSetupJoystickKeycodes {
	public LocalCoopSetupInputType inputType;
	
	public int joystickNumber;

	public List<ControllerSetupButton> buttons = new List<ControllerSetupButton>();
	
	public List<ControllerSetupButton> buttonsFinal = new List<ControllerSetupButton>();

	//Order of buttons in this List:
	
	//D-Pad Up,
	//D-Pad Down,
	//D-Pad Left,
	//D-Pad Right,
	
	//Back,
	
	//Start,
	
	//Y Button,
	
	//B Button,
	
	//A Button,
	
	//X Button,

	//Left Bumper,
	//Left Trigger,
	//Left Stick,

	//Right Bumper,
	//Right Trigger,
	//Right Stick,

	public List<string> axisNames = new List<string>();
		
	public bool tattieBogle;

	public string joystickName;

	public LocalCoopSetupJoystickKeycodes () {
		
	}
	
	/// <summary>
	/// Appends without clearing the lists, so calling Setup twice on one object duplicates every
	/// entry.
	/// </summary>
	public virtual void Setup (LocalCoopSetupInputType newInputType) {
		inputType = newInputType;
		
		AddButton ("D-Pad Up");
		AddButton ("D-Pad Down");
		AddButton ("D-Pad Left");
		AddButton ("D-Pad Right");
		
		// Each branch adds the same number of buttons at the same positions, so an index names the
		// same physical control whichever labels are used.
		if (IsPS3 ()) {
			AddButton ("Select");
		}
		else {
			AddButton ("Back");
		}
		
		AddButton ("Start");
		
		if (IsPS3 ()) {
			AddButton ("Triangle");
			AddButton ("Circle");
			AddButton ("Cross");
			AddButton ("Square");
		}
		else {
			AddButton ("Y");
			AddButton ("B");
			AddButton ("A");
			AddButton ("X");
		}
		
		if (IsPS3 ()) {
			AddButton ("L1");
			AddButton ("L2");
			AddButton ("L3");
			AddButton ("R1");
			AddButton ("R2");
			AddButton ("R3");
		}
		else {
			AddButton ("Left Bumper");
			AddButton ("Left Trigger");
			AddButton ("Left Stick");
			AddButton ("Right Bumper");
			AddButton ("Right Trigger");
			AddButton ("Right Stick");
		}
		
		// Only keyboard fills buttonsFinal and axisNames here; for other input types both stay
		// empty after Setup.
		if (inputType == LocalCoopSetupInputType.Keyboard) {
			foreach (ControllerSetupButton button in buttons) {
				ControllerSetupButton newButton = new ControllerSetupButton ();
				newButton.displayName = button.displayName;
				newButton.keyCode = KeyCode.None;
				buttonsFinal.Add (newButton);
				
				// One empty axis name per button keeps axisNames the same length as buttonsFinal,
				// so index i refers to one control in both.
				axisNames.Add (string.Empty);
			}
		}		
	}
	
	public virtual void AddButton (string displayName) {
		ControllerSetupButton newButton = new ControllerSetupButton ();
		newButton.displayName = displayName;
		buttons.Add (newButton);
	}


	/// <summary>
	/// Keyboard and every input type other than PlayStation get the Xbox-style labels.
	/// </summary>
	public virtual bool IsPS3 () {
		return (inputType == LocalCoopSetupInputType.PlayStation);
	}
}
