/*
 * Turns one hero's configured keys and gamepad buttons into per-frame action queries, and loads
 * and saves those bindings per player. Init fills every binding from the player's saved file, or
 * from built-in defaults when the file is missing or unusable, and must run before any query.
 * GetAction, GetActionDown and GetActionUp read hero.input and follow one pattern: a keyboard,
 * mouse or touch check runs first, and a gamepad check runs only if that fails. AnyActionDown
 * folds most of these into one "anything pressed" test. GetButtonMaterialFromButtonName maps a
 * stored gamepad button name to the icon material for the player's controller type.
 */
using UnityEngine;
using System;

/// <summary>
/// Marked serializable so the whole binding set, including playerInputType, can be written by
/// SaveInputToFile and read back through FileLoader.GetHeroInput.
/// </summary>
[System.Serializable]
public class HeroInput
{
	/// <summary>
	/// Each option pairs a keyboardKeyCode with a gamepadButtonString, the named input button read
	/// through Input.GetButton; Init replaces every one of these with a new instance.
	/// </summary>
	public HeroInputOption moveUp;
	public HeroInputOption moveDown;
	public HeroInputOption moveLeft;
	public HeroInputOption moveRight;
	public HeroInputOption jump;
	public HeroInputOption attack;
	public HeroInputOption interact;
	public HeroInputOption block;
	public HeroInputOption prevItem;
	public HeroInputOption nextItem;
	public HeroInputOption showInventory;
	public HeroInputOption combatLog;
	public HeroInputOption devConsole;
	public HeroInputOption confirm;
	public HeroInputOption goBack;
	public HeroInputOption pause;
	public HeroInputOption showWeaponWheel;
	/// <summary>
	/// Saved with the bindings so that a later Init in singleplayer can restore the input type the
	/// player last used.
	/// </summary>
	public LocalCoopSetupInputType playerInputType;
	
	/// <summary>
	/// Escape and Space are checked as raw keys whatever the bindings are, so they count as a press
	/// even after being rebound. Movement actions are not part of the test. Evaluation stops at the
	/// first true term, and the Attack term can update hero.timeLastAttacked through
	/// GetActionDown's rate limit.
	/// </summary>
	public static bool AnyActionDown( Hero hero )
	{
		var result = Input.GetKeyDown( KeyCode.Escape )
				  || Input.GetKeyDown( KeyCode.Space )
				  || GetActionDown( MimAction.Jump, hero )
				  || GetActionDown( MimAction.Attack, hero )
				  || GetActionDown( MimAction.Interact, hero )
				  || GetActionDown( MimAction.ShieldBlock, hero )
				  || GetActionDown( MimAction.PrevItem, hero )
				  || GetActionDown( MimAction.NextItem, hero )
				  || GetActionDown( MimAction.ShowInventory, hero )
				  || GetActionDown( MimAction.CombatLog, hero )
				  || GetActionDown( MimAction.DevConsole, hero )
				  || GetActionDown( MimAction.Confirm, hero )
				  || GetActionDown( MimAction.GoBack, hero )
				  || GetActionDown( MimAction.Pause, hero )
				  || GetActionDown( MimAction.ShowWeaponWheel, hero )
				  ;
		
		return result;
	}
	
	/// <summary>
	/// Writes hero.input to a per-player file under Application.persistentDataPath and returns
	/// whether SaveLoad reported success, logging either way.
	/// </summary>
	public static bool SaveInputToFile( Hero hero )
	{
		// The player number is part of the file name, so player 1 and player 2 keep separate
		// files, for example ".../HeroInput_Player2" plus the extension.
		var fileName = Application.persistentDataPath + "/" + "HeroInput_Player" + hero.player.number + ".tallowmere";
		// Stamps the hero's current input type onto the bindings before writing, so the file
		// records the device in use at save time rather than a stale value.
		hero.input.playerInputType = hero.GetPlayerInputType();
		
		var success = SaveLoad.SaveFile( fileName, hero.input );
		
		if( success )
			Debug.Log( fileName + " saved successfully" );
		else
			Debug.LogWarning( "Failed to save HeroInput" );
		
		return success;
	}
	
	/// <summary>
	/// Rebuilds every binding on this instance, so any earlier values are discarded. When
	/// useDefaults is false it first tries the saved file and may still fall back to defaults. In
	/// singleplayer it can also change the input type stored in hero.ui.gameInfo, so it must run
	/// before code that reads that type.
	/// </summary>
	public virtual void Init( Hero hero, bool useDefaults )
	{
		// Prefix for default gamepad button names, for example "P2 " for player 2, giving names
		// like "P2 A / Cross". GetButtonMaterialFromButtonName removes this three-character prefix
		// again.
		var gamepadPlayerString = "P" + hero.player.number + " ";
		// Fresh option objects are created for every action before anything is read, so the
		// assignments below never write into the loaded heroInput or into shared instances.
		moveUp = new HeroInputOption();
		moveDown = new HeroInputOption();
		moveLeft = new HeroInputOption();
		moveRight = new HeroInputOption();
		jump = new HeroInputOption();
		attack = new HeroInputOption();
		interact = new HeroInputOption();
		block = new HeroInputOption();
		prevItem = new HeroInputOption();
		nextItem = new HeroInputOption();
		showInventory = new HeroInputOption();
		combatLog = new HeroInputOption();
		devConsole = new HeroInputOption();
		confirm = new HeroInputOption();
		goBack = new HeroInputOption();
		pause = new HeroInputOption();
		showWeaponWheel = new HeroInputOption();
		
		// Define whether we should apply defaults to show weapon wheel
		var forceDefaultsToShowWeaponWheelInput = false;
		
		// Define HeroInput from saved file
		HeroInput heroInput = null;
		
		// Only the jump binding's gamepad string is used to test the saved data. If the file is
		// missing or jump has no gamepad name, all bindings use defaults. showWeaponWheel is
		// tracked separately, so saved data without that entry keeps every other binding and
		// defaults only that one. After this, in singleplayer with saved data in use, the saved
		// input type is copied into gameInfo.playerInputTypes (index number - 1, so player 1 is
		// slot 0). This happens only when that type is not Keyboard and Unity reports at least one
		// joystick; otherwise the slot is set to Keyboard.
		if( !useDefaults )
		{
			// May return null; the checks below cover that before any field of heroInput is read.
			heroInput = FileLoader.GetHeroInput( hero );
			
			if( heroInput == null || heroInput.jump == null ||
				string.IsNullOrEmpty( heroInput.jump.gamepadButtonString ) || heroInput.jump.gamepadButtonString.Length == 0 )
				useDefaults = true;
			
			// Force defaults for showWeaponWheel input when the saved input has none
			if( heroInput == null || heroInput.showWeaponWheel == null )
				forceDefaultsToShowWeaponWheelInput = true;
		}
		
		// Apply gameInfo player input type if in singleplayer
		if( !useDefaults && hero.ui.gameInfo.gameMode == GameMode.Singleplayer )
			if( heroInput.playerInputType != LocalCoopSetupInputType.Keyboard && Input.GetJoystickNames().Length > 0 )
				hero.ui.gameInfo.playerInputTypes[hero.player.number - 1] = heroInput.playerInputType;
			else
				hero.ui.gameInfo.playerInputTypes[hero.player.number - 1] = LocalCoopSetupInputType.Keyboard;
		
		// Apply key and button bindings
		moveUp.keyboardKeyCode = !useDefaults ? heroInput.moveUp.keyboardKeyCode : KeyCode.W;
		// Each binding takes the saved value when the saved data passed the check above, and the
		// default otherwise. The whole set switches together, so one unusable save resets every
		// key and button.
		moveUp.gamepadButtonString = !useDefaults ? heroInput.moveUp.gamepadButtonString : gamepadPlayerString + "D-Pad Up";
		moveDown.keyboardKeyCode = !useDefaults ? heroInput.moveDown.keyboardKeyCode : KeyCode.S;
		moveDown.gamepadButtonString = !useDefaults ? heroInput.moveDown.gamepadButtonString : gamepadPlayerString + "D-Pad Down";
		moveLeft.keyboardKeyCode = !useDefaults ? heroInput.moveLeft.keyboardKeyCode : KeyCode.A;
		moveLeft.gamepadButtonString = !useDefaults ? heroInput.moveLeft.gamepadButtonString : gamepadPlayerString + "D-Pad Left";
		moveRight.keyboardKeyCode = !useDefaults ? heroInput.moveRight.keyboardKeyCode : KeyCode.D;
		moveRight.gamepadButtonString = !useDefaults ? heroInput.moveRight.gamepadButtonString : gamepadPlayerString + "D-Pad Right";
		jump.keyboardKeyCode = !useDefaults ? heroInput.jump.keyboardKeyCode : KeyCode.Space;
		jump.gamepadButtonString = !useDefaults ? heroInput.jump.gamepadButtonString : gamepadPlayerString + "A / Cross";
		attack.keyboardKeyCode = !useDefaults ? heroInput.attack.keyboardKeyCode : KeyCode.LeftArrow;
		attack.gamepadButtonString = !useDefaults ? heroInput.attack.gamepadButtonString : gamepadPlayerString + "X / Square";
		interact.keyboardKeyCode = !useDefaults ? heroInput.interact.keyboardKeyCode : KeyCode.E;
		interact.gamepadButtonString = !useDefaults ? heroInput.interact.gamepadButtonString : gamepadPlayerString + "Y / Triangle";
		block.keyboardKeyCode = !useDefaults ? heroInput.block.keyboardKeyCode : KeyCode.RightArrow;
		block.gamepadButtonString = !useDefaults ? heroInput.block.gamepadButtonString : gamepadPlayerString + "Right Trigger / R2";
		prevItem.keyboardKeyCode = !useDefaults ? heroInput.prevItem.keyboardKeyCode : KeyCode.UpArrow;
		// Up and down on the d-pad are bound twice by default: to movement and to item selection.
		// Which action a press triggers depends on which one the caller asks about.
		prevItem.gamepadButtonString = !useDefaults ? heroInput.prevItem.gamepadButtonString : gamepadPlayerString + "D-Pad Up";
		nextItem.keyboardKeyCode = !useDefaults ? heroInput.nextItem.keyboardKeyCode : KeyCode.DownArrow;
		nextItem.gamepadButtonString = !useDefaults ? heroInput.nextItem.gamepadButtonString : gamepadPlayerString + "D-Pad Down";
		showInventory.keyboardKeyCode = !useDefaults ? heroInput.showInventory.keyboardKeyCode : KeyCode.I;
		showInventory.gamepadButtonString = !useDefaults ? heroInput.showInventory.gamepadButtonString : gamepadPlayerString + "Back / Select";
		combatLog.keyboardKeyCode = !useDefaults ? heroInput.combatLog.keyboardKeyCode : KeyCode.Tab;
		combatLog.gamepadButtonString = !useDefaults ? heroInput.combatLog.gamepadButtonString : gamepadPlayerString + "Left Bumper / L1";
		devConsole.keyboardKeyCode = !useDefaults ? heroInput.devConsole.keyboardKeyCode : KeyCode.BackQuote;
		// The console gets no default gamepad button. GetActionDown checks for this empty name
		// before it polls the console button.
		devConsole.gamepadButtonString = !useDefaults ? heroInput.devConsole.gamepadButtonString : string.Empty;
		confirm.keyboardKeyCode = !useDefaults ? heroInput.confirm.keyboardKeyCode : KeyCode.Return;
		confirm.gamepadButtonString = !useDefaults ? heroInput.confirm.gamepadButtonString : gamepadPlayerString + "A / Cross";
		goBack.keyboardKeyCode = !useDefaults ? heroInput.goBack.keyboardKeyCode : KeyCode.Escape;
		goBack.gamepadButtonString = !useDefaults ? heroInput.goBack.gamepadButtonString : gamepadPlayerString + "B / Circle";
		pause.keyboardKeyCode = !useDefaults ? heroInput.pause.keyboardKeyCode : KeyCode.Escape;
		pause.gamepadButtonString = !useDefaults ? heroInput.pause.gamepadButtonString : gamepadPlayerString + "Start";
		// Needs both a usable save and a saved showWeaponWheel entry. If heroInput was null,
		// useDefaults is already true, so heroInput is not dereferenced here.
		showWeaponWheel.keyboardKeyCode = ( !useDefaults && !forceDefaultsToShowWeaponWheelInput ) ? heroInput.showWeaponWheel.keyboardKeyCode : KeyCode.LeftShift;
		showWeaponWheel.gamepadButtonString = ( !useDefaults && !forceDefaultsToShowWeaponWheelInput ) ? heroInput.showWeaponWheel.gamepadButtonString : gamepadPlayerString + "B / Circle";
	}
	
	/// <summary>
	/// Reports whether an action is held this frame. The keyboard side runs for Keyboard players,
	/// and also for every player when only one hero exists, so a lone gamepad player can use the
	/// keyboard too. The gamepad side runs only for non-Keyboard players, and only when the
	/// keyboard side found nothing. The result is the OR of the two.
	/// </summary>
	public static bool GetAction( MimAction action, Hero hero )
	{
		var moveByKeyboard = false;
		var heroInput = hero.input;
		
		// With two or more heroes, a gamepad player's keyboard is ignored, so it cannot trigger
		// actions for a keyboard player sharing the machine.
		if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || hero.ui.gameInfo.heroes.Count == 1 )
		{
			switch( action )
			{
				case MimAction.MoveUp:
					// Unity objects convert to false when unassigned or destroyed. When a touch
					// area exists, its flag replaces the keyboard key entirely, and the bound key
					// is not read.
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.triangleUp : Input.GetKey( heroInput.moveUp.keyboardKeyCode );
					break;
				case MimAction.MoveDown:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.triangleDown : Input.GetKey( heroInput.moveDown.keyboardKeyCode );
					break;
				case MimAction.MoveLeft:
					moveByKeyboard = hero.mobileMovementArea ? hero.mobileMovementArea.movingLeft : Input.GetKey( heroInput.moveLeft.keyboardKeyCode );
					break;
				case MimAction.MoveRight:
					moveByKeyboard = hero.mobileMovementArea ? hero.mobileMovementArea.movingRight : Input.GetKey( heroInput.moveRight.keyboardKeyCode );
					break;
				case MimAction.Jump:
					moveByKeyboard = Input.GetKey( heroInput.jump.keyboardKeyCode );
					break;
				case MimAction.Attack:
					// Attack also responds to the left mouse button (0), and block below to the
					// right mouse button (1), unless a touch area exists.
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.attack : ( Input.GetKey( heroInput.attack.keyboardKeyCode ) || Input.GetMouseButton( 0 ) );
					break;
				case MimAction.Interact:
					moveByKeyboard = Input.GetKey( heroInput.interact.keyboardKeyCode );
					break;
				case MimAction.ShieldBlock:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.shield : ( Input.GetKey( heroInput.block.keyboardKeyCode ) || Input.GetMouseButton( 1 ) );
					break;
				case MimAction.PrevItem:
					moveByKeyboard = Input.GetKey( heroInput.prevItem.keyboardKeyCode );
					break;
				case MimAction.NextItem:
					moveByKeyboard = Input.GetKey( heroInput.nextItem.keyboardKeyCode );
					break;
				case MimAction.ShowInventory:
					moveByKeyboard = Input.GetKey( heroInput.showInventory.keyboardKeyCode );
					break;
				case MimAction.CombatLog:
					moveByKeyboard = Input.GetKey( heroInput.combatLog.keyboardKeyCode );
					break;
				case MimAction.DevConsole:
					moveByKeyboard = Input.GetKey( heroInput.devConsole.keyboardKeyCode );
					break;
				case MimAction.Confirm:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.confirm : Input.GetKey( heroInput.confirm.keyboardKeyCode );
					break;
				case MimAction.GoBack:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.escape : Input.GetKey( heroInput.goBack.keyboardKeyCode );
					break;
				case MimAction.Pause:
					moveByKeyboard = Input.GetKey( heroInput.pause.keyboardKeyCode );
					break;
				case MimAction.ShowWeaponWheel:
					// Holding the middle mouse button (Mouse2) counts as well as the bound key.
					moveByKeyboard = Input.GetKey( heroInput.showWeaponWheel.keyboardKeyCode ) || Input.GetKey( KeyCode.Mouse2 );
					break;
				default:
					break;
			}
		}
		
		// If the keyboard branch already returned true, the gamepad branch is skipped and the
		// gamepad is not polled.
		var moveByGamepad = false;
		if( !moveByKeyboard && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			switch( action )
			{
				case MimAction.MoveUp:
					// Movement is true if the named button is held or hero.inputAxisHelper reports
					// the matching d-pad or thumbstick direction. This is how stick input becomes
					// movement without its own button name.
					moveByGamepad = Input.GetButton( heroInput.moveUp.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadUp_getKey ||
									hero.inputAxisHelper.thumbstickUp_getKey;
					break;
				case MimAction.MoveDown:
					moveByGamepad = Input.GetButton( heroInput.moveDown.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadDown_getKey ||
									hero.inputAxisHelper.thumbstickDown_getKey;
					break;
				case MimAction.MoveLeft:
					moveByGamepad = Input.GetButton( heroInput.moveLeft.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadLeft_getKey ||
									hero.inputAxisHelper.thumbstickLeft_getKey;
					break;
				case MimAction.MoveRight:
					moveByGamepad = Input.GetButton( heroInput.moveRight.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadRight_getKey ||
									hero.inputAxisHelper.thumbstickRight_getKey;
					break;
				case MimAction.Jump:
					moveByGamepad = Input.GetButton( heroInput.jump.gamepadButtonString );
					break;
				case MimAction.Attack:
					moveByGamepad = Input.GetButton( heroInput.attack.gamepadButtonString );
					break;
				case MimAction.Interact:
					// Interact is the one gamepad case that checks the touch area first; with a
					// touch area present, the named button is not read.
					moveByGamepad = hero.mobileButtonArea ? hero.mobileButtonArea.interact : Input.GetButton( heroInput.interact.gamepadButtonString );
					break;
				case MimAction.ShieldBlock:
					moveByGamepad = Input.GetButton( heroInput.block.gamepadButtonString ) ||
									hero.inputAxisHelper.rightTrigger_getKey;
					break;
				case MimAction.PrevItem:
					moveByGamepad = ( Input.GetButton( heroInput.prevItem.gamepadButtonString ) ||
										hero.inputAxisHelper.dpadUp_getKey );
					break;
				case MimAction.NextItem:
					moveByGamepad = ( Input.GetButton( heroInput.nextItem.gamepadButtonString ) ||
										hero.inputAxisHelper.dpadDown_getKey );
					break;
				case MimAction.ShowInventory:
					moveByGamepad = Input.GetButton( heroInput.showInventory.gamepadButtonString );
					break;
				case MimAction.CombatLog:
					moveByGamepad = Input.GetButton( heroInput.combatLog.gamepadButtonString );
					break;
				case MimAction.DevConsole:
					moveByGamepad = Input.GetButton( heroInput.devConsole.gamepadButtonString );
					break;
				case MimAction.Confirm:
					moveByGamepad = Input.GetButton( heroInput.confirm.gamepadButtonString );
					break;
				case MimAction.GoBack:
					moveByGamepad = Input.GetButton( heroInput.goBack.gamepadButtonString );
					break;
				case MimAction.Pause:
					moveByGamepad = Input.GetButton( heroInput.pause.gamepadButtonString );
					break;
				case MimAction.ShowWeaponWheel:
					moveByGamepad = Input.GetButton( heroInput.showWeaponWheel.gamepadButtonString );
					break;
				default:
					break;
			}
		}
		
		// False when no branch ran, for example a Keyboard player whose key is up, or an action
		// that hits the default case.
		return moveByKeyboard || moveByGamepad;
	}
	
	/// <summary>
	/// Same gating as GetAction, but reports releases this frame. Only Attack and ShieldBlock
	/// consult the touch area (attackUp, shieldUp), and the gamepad side reads only the named
	/// buttons, with no inputAxisHelper flags.
	/// </summary>
	public static bool GetActionUp( MimAction action, Hero hero )
	{
		var moveByKeyboard = false;
		var heroInput = hero.input;
		
		if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || hero.ui.gameInfo.heroes.Count == 1 )
		{
			switch( action )
			{
				case MimAction.MoveUp:
					moveByKeyboard = Input.GetKeyUp( heroInput.moveUp.keyboardKeyCode );
					break;
				case MimAction.MoveDown:
					moveByKeyboard = Input.GetKeyUp( heroInput.moveDown.keyboardKeyCode );
					break;
				case MimAction.MoveLeft:
					moveByKeyboard = Input.GetKeyUp( heroInput.moveLeft.keyboardKeyCode );
					break;
				case MimAction.MoveRight:
					moveByKeyboard = Input.GetKeyUp( heroInput.moveRight.keyboardKeyCode );
					break;
				case MimAction.Jump:
					moveByKeyboard = Input.GetKeyUp( heroInput.jump.keyboardKeyCode );
					break;
				case MimAction.Attack:
					// A left or right mouse release also counts for attack and block, matching the
					// mouse presses accepted by GetAction.
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.attackUp : ( Input.GetKeyUp( heroInput.attack.keyboardKeyCode ) || Input.GetMouseButtonUp( 0 ) );
					break;
				case MimAction.Interact:
					moveByKeyboard = Input.GetKeyUp( heroInput.interact.keyboardKeyCode );
					break;
				case MimAction.ShieldBlock:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.shieldUp : ( Input.GetKeyUp( heroInput.block.keyboardKeyCode ) || Input.GetMouseButtonUp( 1 ) );
					break;
				case MimAction.PrevItem:
					moveByKeyboard = Input.GetKeyUp( heroInput.prevItem.keyboardKeyCode );
					break;
				case MimAction.NextItem:
					moveByKeyboard = Input.GetKeyUp( heroInput.nextItem.keyboardKeyCode );
					break;
				case MimAction.ShowInventory:
					moveByKeyboard = Input.GetKeyUp( heroInput.showInventory.keyboardKeyCode );
					break;
				case MimAction.CombatLog:
					moveByKeyboard = Input.GetKeyUp( heroInput.combatLog.keyboardKeyCode );
					break;
				case MimAction.DevConsole:
					moveByKeyboard = Input.GetKeyUp( heroInput.devConsole.keyboardKeyCode );
					break;
				case MimAction.Confirm:
					moveByKeyboard = Input.GetKeyUp( heroInput.confirm.keyboardKeyCode );
					break;
				case MimAction.GoBack:
					moveByKeyboard = Input.GetKeyUp( heroInput.goBack.keyboardKeyCode );
					break;
				case MimAction.Pause:
					moveByKeyboard = Input.GetKeyUp( heroInput.pause.keyboardKeyCode );
					break;
				case MimAction.ShowWeaponWheel:
					moveByKeyboard = Input.GetKeyUp( heroInput.showWeaponWheel.keyboardKeyCode ) || Input.GetKeyUp( KeyCode.Mouse2 );
					break;
				default:
					break;
			}
		}
		
		var moveByGamepad = false;
		// A stick or d-pad direction read through inputAxisHelper never produces an Up event here;
		// only a named button release does.
		if( !moveByKeyboard && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			switch( action )
			{
				case MimAction.MoveUp:
					moveByGamepad = Input.GetButtonUp( heroInput.moveUp.gamepadButtonString );
					break;
				case MimAction.MoveDown:
					moveByGamepad = Input.GetButtonUp( heroInput.moveDown.gamepadButtonString );
					break;
				case MimAction.MoveLeft:
					moveByGamepad = Input.GetButtonUp( heroInput.moveLeft.gamepadButtonString );
					break;
				case MimAction.MoveRight:
					moveByGamepad = Input.GetButtonUp( heroInput.moveRight.gamepadButtonString );
					break;
				case MimAction.Jump:
					moveByGamepad = Input.GetButtonUp( heroInput.jump.gamepadButtonString );
					break;
				case MimAction.Attack:
					moveByGamepad = Input.GetButtonUp( heroInput.attack.gamepadButtonString );
					break;
				case MimAction.Interact:
					moveByGamepad = Input.GetButtonUp( heroInput.interact.gamepadButtonString );
					break;
				case MimAction.ShieldBlock:
					moveByGamepad = Input.GetButtonUp( heroInput.block.gamepadButtonString );
					break;
				case MimAction.PrevItem:
					moveByGamepad = Input.GetButtonUp( heroInput.prevItem.gamepadButtonString );
					break;
				case MimAction.NextItem:
					moveByGamepad = Input.GetButtonUp( heroInput.nextItem.gamepadButtonString );
					break;
				case MimAction.ShowInventory:
					moveByGamepad = Input.GetButtonUp( heroInput.showInventory.gamepadButtonString );
					break;
				case MimAction.CombatLog:
					moveByGamepad = Input.GetButtonUp( heroInput.combatLog.gamepadButtonString );
					break;
				case MimAction.DevConsole:
					moveByGamepad = Input.GetButtonUp( heroInput.devConsole.gamepadButtonString );
					break;
				case MimAction.Confirm:
					moveByGamepad = Input.GetButtonUp( heroInput.confirm.gamepadButtonString );
					break;
				case MimAction.GoBack:
					moveByGamepad = Input.GetButtonUp( heroInput.goBack.gamepadButtonString );
					break;
				case MimAction.Pause:
					moveByGamepad = Input.GetButtonUp( heroInput.pause.gamepadButtonString );
					break;
				case MimAction.ShowWeaponWheel:
					moveByGamepad = Input.GetButtonUp( heroInput.showWeaponWheel.gamepadButtonString );
					break;
				default:
					break;
			}
		}
		
		return moveByKeyboard || moveByGamepad;
	}
	
	/// <summary>
	/// Same gating as GetAction, but true only on the frame a press starts. Touch areas supply
	/// their own "Down" flags for more actions here than in the other two queries. Unlike them,
	/// this query can change hero state: an accepted keyboard, mouse or touch attack updates
	/// hero.timeLastAttacked.
	/// </summary>
	public static bool GetActionDown( MimAction action, Hero hero )
	{
		var moveByKeyboard = false;
		var heroInput = hero.input;
		
		if( hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard || hero.ui.gameInfo.heroes.Count == 1 )
		{
			switch( action )
			{
				case MimAction.MoveUp:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.triangleUp_Down : Input.GetKeyDown( heroInput.moveUp.keyboardKeyCode );
					break;
				case MimAction.MoveDown:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.triangleDown_Down : Input.GetKeyDown( heroInput.moveDown.keyboardKeyCode );
					break;
				case MimAction.MoveLeft:
					moveByKeyboard = Input.GetKeyDown( heroInput.moveLeft.keyboardKeyCode );
					break;
				case MimAction.MoveRight:
					moveByKeyboard = Input.GetKeyDown( heroInput.moveRight.keyboardKeyCode );
					break;
				case MimAction.Jump:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.jumpDown : Input.GetKeyDown( heroInput.jump.keyboardKeyCode );
					break;
				case MimAction.Attack:
					// Worked example: with attackRateLimit 0.5 and timeLastAttacked 10.0, at
					// Time.time 10.3 the test is 10.0 <= 9.8, which is false, so no attack is read
					// and moveByKeyboard stays false. At 10.6 it is 10.0 <= 10.1, which is true.
					// Tutorial position 3 skips the limit.
					if( ( hero.timeLastAttacked <= Time.time - hero.attackRateLimit ) || // If we have attacked recently, we cannot attack again...
						( hero.ui.tutorial.enabled && hero.ui.tutorial.position == 3 ) ) // ...unless we're in the tutorial attack stage.
					{
						moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.attackDown : ( Input.GetKeyDown( heroInput.attack.keyboardKeyCode ) || Input.GetMouseButtonDown( 0 ) );
						// The time is stored only when a press is actually detected, so polling
						// without a press does not restart the cooldown.
						if( moveByKeyboard )
							hero.timeLastAttacked = Time.time;
					}
					break;
				case MimAction.Interact:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.interactDown : Input.GetKeyDown( heroInput.interact.keyboardKeyCode );
					break;
				case MimAction.ShieldBlock:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.shieldDown : ( Input.GetKeyDown( heroInput.block.keyboardKeyCode ) || Input.GetMouseButtonDown( 1 ) );
					break;
				case MimAction.PrevItem:
					moveByKeyboard = Input.GetKeyDown( heroInput.prevItem.keyboardKeyCode );
					break;
				case MimAction.NextItem:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.nextItemDown : Input.GetKeyDown( heroInput.nextItem.keyboardKeyCode );
					break;
				case MimAction.ShowInventory:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.showInventoryDown : Input.GetKeyDown( heroInput.showInventory.keyboardKeyCode );
					break;
				case MimAction.CombatLog:
					moveByKeyboard = Input.GetKeyDown( heroInput.combatLog.keyboardKeyCode );
					break;
				case MimAction.DevConsole:
					moveByKeyboard = Input.GetKeyDown( heroInput.devConsole.keyboardKeyCode );
					break;
				case MimAction.Confirm:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.confirmDown : Input.GetKeyDown( heroInput.confirm.keyboardKeyCode );
					break;
				case MimAction.GoBack:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.escapeDown : Input.GetKeyDown( heroInput.goBack.keyboardKeyCode );
					break;
				case MimAction.Pause:
					moveByKeyboard = hero.mobileButtonArea ? hero.mobileButtonArea.pauseDown : Input.GetKeyDown( heroInput.pause.keyboardKeyCode );
					break;
				case MimAction.ShowWeaponWheel:
					moveByKeyboard = Input.GetKeyDown( heroInput.showWeaponWheel.keyboardKeyCode ) || Input.GetKeyDown( KeyCode.Mouse2 );
					break;
				default:
					break;
			}
		}
		
		var moveByGamepad = false;
		// Movement again includes inputAxisHelper's d-pad and thumbstick "getKeyDown" flags, and
		// block includes the right trigger flag, so a direction or trigger crossing into its
		// pressed state counts as a press.
		if( !moveByKeyboard && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			switch( action )
			{
				case MimAction.MoveUp:
					moveByGamepad = Input.GetButtonDown( heroInput.moveUp.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadUp_getKeyDown ||
									hero.inputAxisHelper.thumbstickUp_getKeyDown;
					break;
				case MimAction.MoveDown:
					moveByGamepad = Input.GetButtonDown( heroInput.moveDown.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadDown_getKeyDown ||
									hero.inputAxisHelper.thumbstickDown_getKeyDown;
					break;
				case MimAction.MoveLeft:
					moveByGamepad = Input.GetButtonDown( heroInput.moveLeft.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadLeft_getKeyDown ||
									hero.inputAxisHelper.thumbstickLeft_getKeyDown;
					break;
				case MimAction.MoveRight:
					moveByGamepad = Input.GetButtonDown( heroInput.moveRight.gamepadButtonString ) ||
									hero.inputAxisHelper.dpadRight_getKeyDown ||
									hero.inputAxisHelper.thumbstickRight_getKeyDown;
					break;
				case MimAction.Jump:
					moveByGamepad = Input.GetButtonDown( heroInput.jump.gamepadButtonString );
					break;
				case MimAction.Attack:
					moveByGamepad = Input.GetButtonDown( heroInput.attack.gamepadButtonString );
					break;
				case MimAction.Interact:
					moveByGamepad = Input.GetButtonDown( heroInput.interact.gamepadButtonString );
					break;
				case MimAction.ShieldBlock:
					moveByGamepad = Input.GetButtonDown( heroInput.block.gamepadButtonString ) ||
									hero.inputAxisHelper.rightTrigger_getKeyDown;
					break;
				case MimAction.PrevItem:
					moveByGamepad = ( Input.GetButtonDown( heroInput.prevItem.gamepadButtonString ) ||
										hero.inputAxisHelper.dpadUp_getKeyDown );
					break;
				case MimAction.NextItem:
					moveByGamepad = ( Input.GetButtonDown( heroInput.nextItem.gamepadButtonString ) ||
										hero.inputAxisHelper.dpadDown_getKeyDown );
					break;
				case MimAction.ShowInventory:
					moveByGamepad = Input.GetButtonDown( heroInput.showInventory.gamepadButtonString );
					break;
				case MimAction.CombatLog:
					moveByGamepad = Input.GetButtonDown( heroInput.combatLog.gamepadButtonString );
					break;
				case MimAction.DevConsole:
					// Uses the same empty-string default set in Init; when no console button is
					// bound, Input.GetButtonDown is never called with an empty name and
					// moveByGamepad stays false.
					if( heroInput.devConsole.gamepadButtonString != string.Empty )
						moveByGamepad = Input.GetButtonDown( heroInput.devConsole.gamepadButtonString );
					break;
				case MimAction.Confirm:
					moveByGamepad = Input.GetButtonDown( heroInput.confirm.gamepadButtonString );
					break;
				case MimAction.GoBack:
					moveByGamepad = Input.GetButtonDown( heroInput.goBack.gamepadButtonString );
					break;
				case MimAction.Pause:
					moveByGamepad = Input.GetButtonDown( heroInput.pause.gamepadButtonString );
					break;
				case MimAction.ShowWeaponWheel:
					moveByGamepad = Input.GetButtonDown( heroInput.showWeaponWheel.gamepadButtonString );
					break;
				default:
					break;
			}
		}
		
		return moveByKeyboard || moveByGamepad;
	}
	
	/// <summary>
	/// Returns the icon material for a stored gamepad button name, or null when the player uses the
	/// keyboard, the name is shorter than three characters, or the remaining text matches no case.
	/// </summary>
	public static Material GetButtonMaterialFromButtonName( string buttonName, Hero hero )
	{
		var bm = null as Material;
		
		// The input type is checked first, so keyboard players always get null, even when their
		// binding strings hold gamepad names.
		if( buttonName.Length >= 3 && hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard )
		{
			// Example: "P1 X / Square" becomes "X / Square". The fixed count of three assumes a
			// one-digit player number, matching the prefix Init builds.
			buttonName = buttonName.Substring( 3 ); // Remove leading player number and space from the input string we're going to base the result off of.
			
			// When the input type is the Xbox value, the xbox materials from fontManager are used;
			// every other non-keyboard type gets the ps3 set.
			var xbox = hero.GetPlayerInputType() == LocalCoopSetupInputType.Xbox;
			// Each button has a combined label used by Init's defaults, such as "A / Cross", plus
			// both single labels, all mapping to the same material pair. The d-pad directions have
			// only one label each.
			switch( buttonName )
			{
				case "Back / Select":
					bm = xbox ? hero.ui.fontManager.xboxBackMaterial : hero.ui.fontManager.ps3SelectMaterial;
					break;
				case "Back":
					bm = xbox ? hero.ui.fontManager.xboxBackMaterial : hero.ui.fontManager.ps3SelectMaterial;
					break;
				case "Select":
					bm = xbox ? hero.ui.fontManager.xboxBackMaterial : hero.ui.fontManager.ps3SelectMaterial;
					break;
				case "Start":
					bm = xbox ? hero.ui.fontManager.xboxStartMaterial : hero.ui.fontManager.ps3StartMaterial;
					break;
				case "A / Cross":
					bm = xbox ? hero.ui.fontManager.xboxAMaterial : hero.ui.fontManager.ps3CrossMaterial;
					break;
				case "A":
					bm = xbox ? hero.ui.fontManager.xboxAMaterial : hero.ui.fontManager.ps3CrossMaterial;
					break;
				case "Cross":
					bm = xbox ? hero.ui.fontManager.xboxAMaterial : hero.ui.fontManager.ps3CrossMaterial;
					break;
				case "B / Circle":
					bm = xbox ? hero.ui.fontManager.xboxBMaterial : hero.ui.fontManager.ps3CircleMaterial;
					break;
				case "B":
					bm = xbox ? hero.ui.fontManager.xboxBMaterial : hero.ui.fontManager.ps3CircleMaterial;
					break;
				case "Circle":
					bm = xbox ? hero.ui.fontManager.xboxBMaterial : hero.ui.fontManager.ps3CircleMaterial;
					break;
				case "X / Square":
					bm = xbox ? hero.ui.fontManager.xboxXMaterial : hero.ui.fontManager.ps3SquareMaterial;
					break;
				case "X":
					bm = xbox ? hero.ui.fontManager.xboxXMaterial : hero.ui.fontManager.ps3SquareMaterial;
					break;
				case "Square":
					bm = xbox ? hero.ui.fontManager.xboxXMaterial : hero.ui.fontManager.ps3SquareMaterial;
					break;
				case "Y / Triangle":
					bm = xbox ? hero.ui.fontManager.xboxYMaterial : hero.ui.fontManager.ps3TriangleMaterial;
					break;
				case "Y":
					bm = xbox ? hero.ui.fontManager.xboxYMaterial : hero.ui.fontManager.ps3TriangleMaterial;
					break;
				case "Triangle":
					bm = xbox ? hero.ui.fontManager.xboxYMaterial : hero.ui.fontManager.ps3TriangleMaterial;
					break;
				case "Left Bumper / L1":
					bm = xbox ? hero.ui.fontManager.xboxLBMaterial : hero.ui.fontManager.ps3L1Material;
					break;
				case "Left Bumper":
					bm = xbox ? hero.ui.fontManager.xboxLBMaterial : hero.ui.fontManager.ps3L1Material;
					break;
				case "L1":
					bm = xbox ? hero.ui.fontManager.xboxLBMaterial : hero.ui.fontManager.ps3L1Material;
					break;
				case "Right Bumper / R1":
					bm = xbox ? hero.ui.fontManager.xboxRBMaterial : hero.ui.fontManager.ps3R1Material;
					break;
				case "Right Bumper":
					bm = xbox ? hero.ui.fontManager.xboxRBMaterial : hero.ui.fontManager.ps3R1Material;
					break;
				case "R1":
					bm = xbox ? hero.ui.fontManager.xboxRBMaterial : hero.ui.fontManager.ps3R1Material;
					break;
				case "Left Trigger / L2":
					bm = xbox ? hero.ui.fontManager.xboxLTMaterial : hero.ui.fontManager.ps3L2Material;
					break;
				case "Left Trigger":
					bm = xbox ? hero.ui.fontManager.xboxLTMaterial : hero.ui.fontManager.ps3L2Material;
					break;
				case "L2":
					bm = xbox ? hero.ui.fontManager.xboxLTMaterial : hero.ui.fontManager.ps3L2Material;
					break;
				case "Right Trigger / R2":
					bm = xbox ? hero.ui.fontManager.xboxRTMaterial : hero.ui.fontManager.ps3R2Material;
					break;
				case "Right Trigger":
					bm = xbox ? hero.ui.fontManager.xboxRTMaterial : hero.ui.fontManager.ps3R2Material;
					break;
				case "R2":
					bm = xbox ? hero.ui.fontManager.xboxRTMaterial : hero.ui.fontManager.ps3R2Material;
					break;
				case "D-Pad Up":
					bm = xbox ? hero.ui.fontManager.xboxUpMaterial : hero.ui.fontManager.ps3UpMaterial;
					break;
				case "D-Pad Down":
					bm = xbox ? hero.ui.fontManager.xboxDownMaterial : hero.ui.fontManager.ps3DownMaterial;
					break;
				case "D-Pad Left":
					bm = xbox ? hero.ui.fontManager.xboxLeftMaterial : hero.ui.fontManager.ps3LeftMaterial;
					break;
				case "D-Pad Right":
					bm = xbox ? hero.ui.fontManager.xboxRightMaterial : hero.ui.fontManager.ps3RightMaterial;
					break;
			}
		}
		
		// Null stays the result for any label not listed, so callers must handle a missing icon.
		return bm;
	}
}
