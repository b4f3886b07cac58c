/*
 * Runs an in-game controller mapping session. Start builds the ordered list of sixteen buttons and
 * disables the component until Begin. Begin clears earlier results, starts the NPC conversation
 * and begins a 1.15-second camera move toward the room center. Update then records one key or axis
 * for each prompt sentence, and advances the conversation after each capture. Escape or Finish
 * re-enables the collider and starts ZoomOut, and Update disables the component when that timer
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class ControllerSetup : MonoBehaviour {
	
	public ControllerSetupButton up;
	public ControllerSetupButton down;
	public ControllerSetupButton left;
	public ControllerSetupButton right;
	public ControllerSetupButton select;
	public ControllerSetupButton start;
	public ControllerSetupButton triangle;
	public ControllerSetupButton circle;
	public ControllerSetupButton cross;
	public ControllerSetupButton square;
	public ControllerSetupButton l1;
	public ControllerSetupButton l2;
	public ControllerSetupButton l3;
	public ControllerSetupButton r1;
	public ControllerSetupButton r2;
	public ControllerSetupButton r3;
	/// <summary>
	/// The list order gives currentIndex its meaning: 0 to 3 are up, down, left and right, 11 is l2
	/// and 14 is r2, which the axis checks in Update rely on.
	/// </summary>
	public List<ControllerSetupButton> buttons = new List<ControllerSetupButton>();
	/// <summary>
	/// keyCodes and axisNames get one entry each per capture. A key capture stores an empty axis
	/// name, an axis capture stores KeyCode.None, and a Space skip stores both.
	/// </summary>
	public List< KeyCode > keyCodes = new List< KeyCode >();
	public List< string > axisNames = new List< string >();
	public int currentIndex = 0;
	public IxreNex ixreNex;
	public bool zoomingCamera = false;
	public bool zoomingIn = false;
	public SmoothStepHelper zoomSsh;
	public Vector3 cameraContainerOrigPosition;
	public Hero hero;
	public GameObject roomCenterPoint;
	public bool isXboxGamepad = false;

	public virtual void  Start (){
		this.buttons.Add(this.up);
		this.buttons.Add(this.down);
		this.buttons.Add(this.left);
		this.buttons.Add(this.right);
		this.buttons.Add(this.select);
		this.buttons.Add(this.start);
		this.buttons.Add(this.triangle);
		this.buttons.Add(this.circle);
		this.buttons.Add(this.cross);
		this.buttons.Add(this.square);
		this.buttons.Add(this.l1);
		this.buttons.Add(this.l2);
		this.buttons.Add(this.l3);
		this.buttons.Add(this.r1);
		this.buttons.Add(this.r2);
		this.buttons.Add(this.r3);
		GetComponent<ControllerSetup>().enabled = false;
	}

	public virtual void  Begin ( Hero newHero  ){
		this.keyCodes.Clear();
		this.axisNames.Clear();

		// The collider stays off for the whole session, and Finish turns it back on.
		GetComponent<BoxCollider2D>().enabled = false;
		this.currentIndex = 0;
		var c = GetComponent<ControllerSetup>();
		this.ixreNex.PrepForControllerSetup(c);
		this.hero = newHero;
		((ObjectIsFlipping)this.hero.GetComponent(typeof(ObjectIsFlipping))).FlipTowardsX(this.ixreNex.transform.position.x);
		this.hero.currentConversation = c.ixreNex.conversation;
		this.hero.currentConversation.enabled = true;
		this.zoomingCamera = true;
		this.zoomingIn = true;
		this.zoomSsh = SmoothStepHelper.CreateWithDuration(1.15f);
		// The camera container component is off while Update drives its transform, and ZoomOut
		// turns it back on. The saved position is the start of the lerp.
		this.hero.ui.cameraContainer.enabled = false;
		this.cameraContainerOrigPosition = this.hero.ui.cameraContainer.transform.position;
		c.enabled = true;
	}

	public virtual void  ZoomOut (){
		this.zoomingCamera = true;
		this.zoomingIn = false;
		this.zoomSsh = SmoothStepHelper.CreateWithDuration(1.15f);
		this.hero.ui.cameraContainer.enabled = true;
	}

	public virtual void  Finish (){
		GetComponent<BoxCollider2D>().enabled = true;
		ZoomOut();
	}

	// Zooms the camera onto the room, then, while Ixre Nex asks for a button ("Please press D-PAD UP."), holds the
	// conversation and keeps the joystick button (or the D-pad / trigger axis) pressed; Space skips it, Escape quits.
	public virtual void  Update (){
		if (this.zoomingCamera) {
			if (this.zoomingIn) {
				// The z value is kept from the original position, so only x and y move.
				Vector3 target = new Vector3(this.roomCenterPoint.transform.position.x, this.roomCenterPoint.transform.position.y, this.cameraContainerOrigPosition.z);
				this.hero.ui.cameraContainer.transform.position = Vector3.Lerp(this.cameraContainerOrigPosition, target, Mathf.SmoothStep(0, 1, this.zoomSsh.GetPercentage()));
			}
			if (this.zoomSsh.IsDone()) {
				this.zoomingCamera = false;
			}
		}
		// After Begin, zoomingIn stays true until ZoomOut. On the way out, the camera is not moved
		// here; the code only waits for the timer, then the component disables itself.
		if (!this.zoomingIn) {
			if (!this.zoomingCamera) GetComponent<ControllerSetup>().enabled = false;
			return;
		}

		Conversation conversation = this.ixreNex.conversation;
		// The prompts are the buttons.Count sentences just before the last three. For example,
		// with 25 sentences and 16 buttons, firstPrompt is 6, the prompts are 6 to 21, and 22 to
		// 24 follow.
		int firstPrompt = conversation.sentences.Count - this.buttons.Count - 3;
		// nextSentence minus 1 is the sentence currently shown. With firstPrompt 6 and
		// currentIndex 2, onPrompt needs nextSentence to be 9.
		bool onPrompt = this.hero.currentConversation == conversation && this.currentIndex < this.buttons.Count && conversation.nextSentence - 1 == firstPrompt + this.currentIndex;
		// The conversation holds this component only while a prompt is showing.
		conversation.controllerSetup = onPrompt ? GetComponent<ControllerSetup>() : null;

		if (Input.GetKeyDown(KeyCode.Escape)) {
			conversation.controllerSetup = null;
			// Escape works at any point and ends the conversation only if it is still the hero's
			// current one.
			if (this.hero.currentConversation == conversation) conversation.EndImmediately();
			Finish();
			return;
		}
		// Input is ignored until the bubble's text has reached the length of its words.
		if (!onPrompt || !conversation.currentSpeechBubble || conversation.currentSpeechBubble.text.text.Length < conversation.currentSpeechBubble.words.Length) return;

		bool captured = Input.GetKeyDown(KeyCode.Space);
		KeyCode pressed = KeyCode.None;
		string axisName = string.Empty;
		if (!captured) {
			// Every KeyCode is scanned each frame, and the first joystick key pressed in enum
			// order is the one recorded.
			foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) {
				if (key.ToString().StartsWith("Joystick") && Input.GetKeyDown(key)) {
					pressed = key;
					captured = true;
					break;
				}
			}
		}
		if (!captured) {
			// The axis name uses the player's number, so player 1 reads "Gamepad1 D-Pad Y-Axis".
			string gamepad = "Gamepad" + this.hero.player.number;
			// The D-pad counts in either direction at 0.5 or more, while the triggers count only
			// when positive.
			if ((this.currentIndex == 0 || this.currentIndex == 1) && Mathf.Abs(Input.GetAxis(gamepad + " D-Pad Y-Axis")) >= 0.5f) axisName = gamepad + " D-Pad Y-Axis";
			else if ((this.currentIndex == 2 || this.currentIndex == 3) && Mathf.Abs(Input.GetAxis(gamepad + " D-Pad X-Axis")) >= 0.5f) axisName = gamepad + " D-Pad X-Axis";
			else if (this.currentIndex == 11 && Input.GetAxis(gamepad + " Left Trigger") >= 0.5f) axisName = gamepad + " Left Trigger";
			else if (this.currentIndex == 14 && Input.GetAxis(gamepad + " Right Trigger") >= 0.5f) axisName = gamepad + " Right Trigger";
			captured = axisName.Length > 0;
		}
		if (captured) {
			this.keyCodes.Add(pressed);
			this.axisNames.Add(axisName);
			// After sixteen captures, currentIndex equals buttons.Count and onPrompt stays false.
			this.currentIndex++;
			// The reference is cleared before Advance, so the next sentence is never shown while
			// it is still set.
			conversation.controllerSetup = null;
			conversation.Advance();
		}
	}
}
