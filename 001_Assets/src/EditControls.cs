/*
 * Runs a key-rebinding menu for one hero: ShowControls pauses time, resets the selection and
 * activates the menu, and Update then drives it frame by frame as a small state machine. While not
 * waiting, Update moves the arrow through keybindOptions, closes the menu or starts listening on
 * the selected option. While waitingForInput is true, it stores the first matching key or gamepad
 * button into that option's HeroInputOption. ShowPs3Buttons rewrites each option's label and icon
 * from the hero's current bindings, and a per-frame flag makes Update refresh all option texts
 * afterwards.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class EditControls : UnityEngine.MonoBehaviour {
	public UnityEngine.GUIText title;
	/// <summary>
	/// Menu rows in display order; keybindIndex selects one of them, and the arrow's height is
	/// computed from that index.
	/// </summary>
	public List<KeybindOption> keybindOptions =  new List<KeybindOption>();
	/// <summary>
	/// Index into keybindOptions, kept within 0..Count-1 by the wrapping in Update and reset to 0
	/// by ShowControls.
	/// </summary>
	public int keybindIndex;
	public UnityEngine.GUITexture arrow;
	/// <summary>
	/// True from confirming an editable option until a key, a button, a cancel or a right-trigger
	/// press ends it; while true, Update only listens and ignores navigation and closing.
	/// </summary>
	public bool waitingForInput;
	
	public UnityEngine.AudioSource moveArrowSound;
	public UnityEngine.AudioSource preChangeSound;
	public UnityEngine.AudioSource cancelSound;
	public UnityEngine.AudioSource applySound;
	public UnityEngine.AudioSource resetSound;
	public UnityEngine.AudioSource switchInputTypeSound;
	public UnityEngine.AudioSource errorSound;
	public UnityEngine.GUIText visitIxreNex;
	public Hero hero;
	/// <summary>
	/// Candidate keys for keyboard rebinding, scanned in list order, so the earliest listed key
	/// pressed in a frame is the one stored.
	/// </summary>
	public List<UnityEngine.KeyCode> bigListOfKeyCodes =  new List<UnityEngine.KeyCode>();
	/// <summary>
	/// Button suffixes for gamepad rebinding; Update prefixes each with "P", the player number and
	/// a space, so player 2 and "Start" give "P2 Start".
	/// </summary>
	public List<String> bigListOfButtonStrings =  new List<String>();
	public HeroInputOption currentHeroInputOption;
	/// <summary>
	/// Cleared at the start of each Update and set by ShowPs3Buttons when it rewrote any label, so
	/// Update knows to refresh all texts at the end of that frame.
	/// </summary>
	public bool ps3ButtonsHaveBeenShown;
	public virtual void OnEnable () {
		// The visitIxreNex text shows only for non-keyboard input types; this reads hero, so hero
		// must be set before the object is activated, which ShowControls does.
		var isVisible = hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard;
		visitIxreNex.gameObject.SetActive(isVisible);
	}
	
	public virtual void Awake() {
		// Both lists are filled only here, so their order, which decides which input wins in
		// Update, stays fixed for the object's lifetime.
		bigListOfButtonStrings.Add("Back / Select");
		bigListOfButtonStrings.Add("Start");
		bigListOfButtonStrings.Add("A / Cross");
		bigListOfButtonStrings.Add("B / Circle");
		bigListOfButtonStrings.Add("X / Square");
		bigListOfButtonStrings.Add("Y / Triangle");
		bigListOfButtonStrings.Add("Left Bumper / L1");
		bigListOfButtonStrings.Add("Left Trigger / L2");
		bigListOfButtonStrings.Add("Right Bumper / R1");
		bigListOfButtonStrings.Add("Right Trigger / R2");
		bigListOfButtonStrings.Add("D-Pad Up");
		bigListOfButtonStrings.Add("D-Pad Down");
		bigListOfButtonStrings.Add("D-Pad Left");
		bigListOfButtonStrings.Add("D-Pad Right");
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.None);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Backspace);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Delete);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Tab);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Clear);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Pause);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Space);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad0);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad1);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad2);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad3);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad4);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad5);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad6);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad7);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad8);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Keypad9);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadPeriod);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadDivide);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadMultiply);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadMinus);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadPlus);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadEnter);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.KeypadEquals);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.UpArrow);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.DownArrow);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightArrow);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftArrow);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Insert);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Home);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.End);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.PageUp);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.PageDown);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F1);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F2);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F3);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F4);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F5);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F6);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F7);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F8);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F9);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F10);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F11);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F12);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F13);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F14);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F15);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha0);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha1);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha2);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha3);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha4);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha5);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha6);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha7);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha8);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Alpha9);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Exclaim);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.DoubleQuote);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Hash);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Dollar);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Ampersand);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Quote);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftParen);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightParen);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Asterisk);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Plus);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Comma);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Minus);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Period);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Slash);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Colon);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Semicolon);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Less);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Equals);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Greater);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Question);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.At);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftBracket);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Backslash);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightBracket);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Caret);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Underscore);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.A);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.B);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.C);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.D);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.E);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.F);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.G);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.H);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.I);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.J);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.K);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.L);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.M);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.N);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.O);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.P);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Q);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.R);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.S);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.T);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.U);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.V);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.W);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.X);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Y);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Z);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Numlock);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.CapsLock);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.ScrollLock);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightShift);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftShift);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightControl);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftControl);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightAlt);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftAlt);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftCommand);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftCommand);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.LeftWindows);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightCommand);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightCommand);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.RightWindows);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.AltGr);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Help);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Print);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.SysReq);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Break);
		bigListOfKeyCodes.Add(UnityEngine.KeyCode.Menu);
	}
	
	/// <summary>
	/// Always returns true, so every guarded ShowPs3Buttons call in this class runs.
	/// </summary>
	public virtual bool WeShouldShowPs3Buttons() {
		return true;
	}
	
	public virtual void ShowControls(Hero newHero) {
		hero = newHero;
		// The title names the player only when there is more than one hero; playerNames is indexed
		// from 0 while player numbers start at 1, so player 1 reads entry 0.
		if (hero.ui.gameInfo.heroes.Count > 1) {
			title.text = "Edit controls for " + hero.ui.gameInfo.playerNames[hero.player.number - 1];
		}
		
		// Disables prefabMaster and sets time scale to 0 while the menu is open; the closing
		// branch in Update restores both.
		hero.ui.prefabMaster.enabled = false;
		UnityEngine.Time.timeScale = 0f;
		keybindIndex = 0;
		UpdateArrowPosition();

		if (WeShouldShowPs3Buttons()) {
			ShowPs3Buttons();
		}
		
		hero.ui.HideCornerGUIs();
		// Activating last lets OnEnable see the hero assigned above.
		gameObject.SetActive(true);
	}
	
	public virtual void UpdateAllTexts() {
		foreach (KeybindOption keybindOption in keybindOptions) {
			keybindOption.UpdateText();
		}
	}
	
	public virtual void Update() {
		// Reset every frame so the refresh at the end of Update reflects only this frame's
		// ShowPs3Buttons calls.
		this.ps3ButtonsHaveBeenShown = false;
		var ui = hero.ui;
		
		if (waitingForInput) {
			if (UnityEngine.Input.anyKeyDown) {
				// Escape or the Pause action cancels listening; the option's text is restored from
				// its unchanged binding.
				if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) || HeroInput.GetActionDown(MimAction.Pause, hero)) {
					// Stop listening for input
					ui.vm.PlaySoundEffect(cancelSound);
					waitingForInput = false;
					keybindOptions[keybindIndex].UpdateText();
					if (WeShouldShowPs3Buttons()) {
						ShowPs3Buttons();
					}
				} else if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard) {
					// Listen for keyboard inputs
					foreach (UnityEngine.KeyCode keyCode in bigListOfKeyCodes) {
						// Takes the first listed key that went down this frame and stops scanning
						// with the break, so two keys pressed together bind only the earlier one
						// in bigListOfKeyCodes.
						if (UnityEngine.Input.GetKeyDown(keyCode)) {
							var isBadKeyCode = false;
							var keyCodeName = keyCode.ToString();
							// A key whose enum name starts with "Joystick" is not stored: the
							// error sound plays and waitingForInput stays true, so another key can
							// be pressed.
							if (keyCodeName.Length >= 8 && keyCodeName.Substring(0, 8) == "Joystick") {
								isBadKeyCode = true;
							} else {
								keybindOptions[keybindIndex].GetHeroInputOption().keyboardKeyCode = keyCode;
							}
							
							if (isBadKeyCode) {
								ui.vm.PlaySoundEffect(errorSound);
							} else {
								// Flushes PlayerPrefs to disk right after the binding changes;
								// HeroInput.SaveInputToFile runs only when the menu closes.
								UnityEngine.PlayerPrefs.Save();
								keybindOptions[keybindIndex].UpdateText();
								if (WeShouldShowPs3Buttons()) {
									ShowPs3Buttons();
								}
								waitingForInput = false;
								ui.vm.PlaySoundEffect(applySound);
							}
							
							break;
						}
					}
				} else {
					// Listen for button inputs
					foreach (String buttonString in bigListOfButtonStrings) {
						// Builds the per-player prefix, so for player 1 the button queried and
						// stored is "P1 " plus the listed suffix, such as "P1 A / Cross".
						var button = "P" + hero.player.number + " ";
						if (UnityEngine.Input.GetButtonDown(button + buttonString)) {
							keybindOptions[keybindIndex].GetHeroInputOption().gamepadButtonString = button + buttonString;
							UnityEngine.PlayerPrefs.Save();
							keybindOptions[keybindIndex].UpdateText();
							
							if (WeShouldShowPs3Buttons()) {
								ShowPs3Buttons();
							}
							
							waitingForInput = false;
							ui.vm.PlaySoundEffect(applySound);
							break;
						}
					}
				}
			} else if (hero.inputAxisHelper.rightTrigger_getKeyDown) {
				// A right-trigger press that is not seen as anyKeyDown ends listening without
				// storing a new binding and restores the labels and icons.
				keybindOptions[keybindIndex].UpdateText();
				ShowPs3Buttons();
				waitingForInput = false;
				ui.vm.PlaySoundEffect(applySound);
			}
		} else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) || HeroInput.GetActionDown(MimAction.Pause, hero) || HeroInput.GetActionDown(MimAction.GoBack, hero)) {
			// Closing saves bindings to file, restores time scale 1 and prefabMaster, plays the
			// close sound, shows the corner GUIs and deactivates the menu; because of the branch
			// order, closing wins over navigation and confirming in the same frame.
			HeroInput.SaveInputToFile(hero);
			UnityEngine.Time.timeScale = 1f;
			hero.ui.prefabMaster.enabled = true;
			hero.ui.vm.PlaySoundEffect(hero.ui.editControlsCloseSound);
			hero.ui.ShowCornerGUIs();
			gameObject.SetActive(false);
		} else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.DownArrow) || HeroInput.GetActionDown(MimAction.MoveDown, hero) || hero.inputAxisHelper.thumbstickDown_getKeyDown || hero.inputAxisHelper.dpadDown_getKeyDown) {
			// Moving down wraps around: with 5 options, index 4 goes back to 0.
			if (keybindIndex < (keybindOptions.Count - 1)) {
				keybindIndex += 1;
			} else {
				keybindIndex = 0;
			}
			hero.ui.vm.PlaySoundEffect(moveArrowSound);
			UpdateArrowPosition();
		} else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.W) || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.UpArrow) || HeroInput.GetActionDown(MimAction.MoveUp, hero) || hero.inputAxisHelper.thumbstickUp_getKeyDown || hero.inputAxisHelper.dpadUp_getKeyDown) {
			// Moving up wraps the other way: index 0 goes to Count-1, which is 4 with 5 options.
			if (keybindIndex > 0) {
				keybindIndex -= 1;
			} else {
				keybindIndex = (keybindOptions.Count - 1);
			}
			hero.ui.vm.PlaySoundEffect(moveArrowSound);
			UpdateArrowPosition();
		}
		else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return) || HeroInput.GetActionDown(MimAction.Confirm, hero) || HeroInput.GetActionDown(MimAction.Interact, hero)) {
			// ResetToDefaults reinitializes hero.input with true as its second argument, then
			// BroadcastMessage calls UpdateText on every component of this object and its children
			// that defines it, so all labels show the reset bindings.
			if (keybindOptions[keybindIndex].keyBind == KeyBind.ResetToDefaults) {
				hero.input.Init(hero, true);
				BroadcastMessage("UpdateText", 0);
				ui.vm.PlaySoundEffect(resetSound);
				
				if (WeShouldShowPs3Buttons()) {
					ShowPs3Buttons();
				}
			} else if (keybindOptions[keybindIndex].keyBind == KeyBind.SwitchInputType ||
				keybindOptions[keybindIndex].keyBind == KeyBind.SwitchInputDriver) {
				// Don't listen for input
			} else {
				// Any other option enters listening mode: its label becomes a prompt and, for
				// gamepad input, its icon material is cleared until ShowPs3Buttons sets it again.
				ui.vm.PlaySoundEffect(preChangeSound);
				if (hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard) {
					keybindOptions[keybindIndex].guiText.text = "PRESS ANY KEY";
				} else {
					keybindOptions[keybindIndex].guiText.text = "PRESS ANY BUTTON";
					keybindOptions[keybindIndex].buttonIcon.material = null;
				}
				// GetKeyDown is true only on the frame of the press and listening starts with the
				// next Update, so the Return press that opened listening is not stored as the
				// binding.
				waitingForInput = true;
			}
		}
		
		// We need to update the ps3 buttons texts because we are setting the button icons to null while listening for input.
		if (this.ps3ButtonsHaveBeenShown) {
			// Runs only after a ShowPs3Buttons call this frame changed a label, and has every
			// KeybindOption update its text.
			UpdateAllTexts();
		}
	}
	
	public virtual void UpdateArrowPosition() {
		// Rows are 26 pixels apart starting at -76, and the last row gets 14 more: with 6 options,
		// index 2 gives -128 and index 5 gives -76 - 130 - 14 = -220.
		var desiredYCords = -76 + keybindIndex * -26;
		if (keybindIndex >= keybindOptions.Count - 1) {
			desiredYCords += -14;
		}
		
		var temp = desiredYCords;
		// pixelInset is a Rect struct, so it is copied, changed and assigned back for the change
		// to take effect.
		UnityEngine.Rect temp2 = arrow.pixelInset;
		temp2.y = temp;
		arrow.pixelInset = temp2;
	}
	
	public virtual void ShowPs3Buttons() {
		UnityEngine.GUIText guiText = null;
		// Gamepad labels get a seven-space prefix, keyboard labels none; button is the per-player
		// prefix such as "P1 " used for the icon lookup below.
		var space = hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard ? string.Empty : "       ";
		var button = "P" + hero.player.number + " ";
		foreach (KeybindOption keybindOption in keybindOptions) {
			// Each option's label is the GUIText on the option's own GameObject.
			guiText = (UnityEngine.GUIText)keybindOption.GetComponent(typeof(UnityEngine.GUIText));
			// Reactivates a hidden icon, for example one hidden elsewhere, before its material is
			// set.
			if (keybindOption.buttonIcon != null && !keybindOption.buttonIcon.gameObject.activeSelf) {
				keybindOption.buttonIcon.gameObject.SetActive(true);
			}
			
			string buttonName = null;
			UnityEngine.Material material = null;
			var shouldChangeText = true;
			// The option's player1ControllerKeyBind picks which hero.input action supplies the
			// name; SwitchInventoryType keeps a null name, so its label becomes just the padding,
			// and binds matching no case leave the option untouched.
			KeyBind bind = keybindOption.player1ControllerKeyBind;
			if (bind == KeyBind.Player1_Controller_MoveLeft) { buttonName = hero.input.moveLeft.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_MoveRight) { buttonName = hero.input.moveRight.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_Jump) { buttonName = hero.input.jump.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_Interact) { buttonName = hero.input.interact.GetDisplayName(hero); hero.interactionText.controllerButton.material = material; }
			else if (bind == KeyBind.Player1_Controller_Attack) { buttonName = hero.input.attack.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_Block) { buttonName = hero.input.block.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_SwitchWeaponUp) { buttonName = hero.input.prevItem.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_SwitchWeaponDown) { buttonName = hero.input.nextItem.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_SwitchInventoryType) { }
			else if (bind == KeyBind.Player1_Controller_ShowCombatLog) { buttonName = hero.input.combatLog.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_ShowInventory) { buttonName = hero.input.showInventory.GetDisplayName(hero); }
			else if (bind == KeyBind.Player1_Controller_ShowWeaponWheel) { buttonName = hero.input.showWeaponWheel.GetDisplayName(hero); }
			else { shouldChangeText = false; }
			
			if (shouldChangeText) {
				guiText.text = (space + buttonName); // Adding space because the fonts are not monospaced or something
				if (keybindOption.buttonIcon != null) {
					// The icon material is looked up by the prefixed name, such as "P1 " plus the
					// display name, while the label shows the name without the prefix.
					material = HeroInput.GetButtonMaterialFromButtonName(button + buttonName, hero);
					keybindOption.buttonIcon.material = material;
				}
				// Set only when a label was rewritten, which makes Update refresh all texts at the
				// end of the frame.
				this.ps3ButtonsHaveBeenShown = true;
			}
		}
	}
}
