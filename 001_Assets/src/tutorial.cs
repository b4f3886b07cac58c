/*
 * Runs a step-by-step controls tutorial for the hero reached through the ui field. BeginTutorial
 * fills the instructions list with rich-text lines that match the hero's input method and player
 * count. LateUpdate then watches for the input each line asks for and calls Advance, which moves
 * position to the next line and refreshes the text and its background. When the closing line is
 * reached, BeginFadingOut is scheduled 2.5 seconds later and LateUpdate fades both elements out
 * over one second. After the fade a FinishedTutorial player preference is saved and the component
 * disables itself, so Start skips the tutorial on later runs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Tutorial : MonoBehaviour
{
	public GUIText instructionText;
	public GUITexture instructionBackground;
	[System.NonSerialized]
	public static string blueColor = "00deff";
	/// <summary>
	/// Index of the line on screen, which also selects the case in LateUpdate; it must stay below
	/// instructions.Count because UpdateText indexes the list directly.
	/// </summary>
	public int position;
	public List<string> instructions;
	public bool hasPressedA;
	public bool hasPressedD;
	public int spacebarPresses;
	public int leftClicks;
	/// <summary>
	/// Time the current block hold began; the three right-click fields together let step 2 add up
	/// separate holds until they reach one second.
	/// </summary>
	public float rightClickStartTime;
	public float rightClickEndTime;
	public float rightClickTotalTime;
	public int upDownPresses;
	public bool fadingOut;
	/// <summary>
	/// Timer for the fade-out, null until BeginFadingOut runs; LateUpdate reads it only while
	/// fadingOut is true.
	/// </summary>
	public SmoothStepHelperRealTime ssh;
	public MyUI ui;
	public int mobileShieldToggles;
	public bool inventoryHasBeenShown;
	
	public Tutorial()
	{
		instructions = new List<string>();
	}
	
	/// <summary>
	/// Resets every progress field so the tutorial restarts from the first line, then builds its
	/// text from the hero's input bindings as they are at call time.
	/// </summary>
	public virtual void  BeginTutorial()
	{
		Hero hero = ui.hero;
		
		position = 0;
		hasPressedA = false;
		hasPressedD = false;
		spacebarPresses = 0;
		leftClicks = 0;
		rightClickStartTime = 0;
		rightClickEndTime = 0;
		rightClickTotalTime = 0;
		upDownPresses = 0;
		inventoryHasBeenShown = false;
		mobileShieldToggles = 0;
		fadingOut = false;
		ssh = null;
		
		// Cleared rather than reallocated, so calling this again replaces the old lines instead of
		// appending to them.
		instructions.Clear();
		
		string moveLeft = hero.input.moveLeft.GetDisplayName(hero);
		string moveRight = hero.input.moveRight.GetDisplayName(hero);
		string jump = hero.input.jump.GetDisplayName(hero);
		string shieldBlock = hero.input.block.GetDisplayName(hero);
		string attack = hero.input.attack.GetDisplayName(hero);
		string prevItem = hero.input.prevItem.GetDisplayName(hero);
		string nextItem = hero.input.nextItem.GetDisplayName(hero);
		string inventory = hero.input.showInventory.GetDisplayName(hero);
		string weaponWheel = hero.input.showWeaponWheel.GetDisplayName(hero);
		
		if (hero.mobileButtonArea)
		{
			instructions.Add("Welcome to Tallowmere.  To move, <color=#" + blueColor + ">roll your left thumb side to side</color>.");
			instructions.Add("To jump, <color=#" + blueColor + ">tap Jump</color>.  You can jump repeatedly in mid-air.");
		}
		else
		{
			instructions.Add("Welcome to Tallowmere.  To move, press <color=#" + blueColor + ">" + moveLeft + "</color> and <color=#" + blueColor + ">" + moveRight + "</color>.");
			instructions.Add("To jump, press <color=#" + blueColor + ">" + jump + "</color>.  You can jump repeatedly in mid-air.");
		}
		// Any non-keyboard input is checked before the mobile layout, so such a hero gets the
		// binding-name lines even when mobileButtonArea is set. The finished list holds 8 lines
		// for a single hero outside the mobile layout and 7 otherwise, which decides whether step
		// 5 or step 6 triggers the fade.
		if (hero.GetPlayerInputType() != LocalCoopSetupInputType.Keyboard)
		{
			instructions.Add("Blocking enemy attacks is important.  To block, hold <color=#" + blueColor + ">" + shieldBlock + "</color>.");
			instructions.Add("To attack or use an item, press <color=#" + blueColor + ">" + attack + "</color>.");
			instructions.Add("To quickly switch weapons or items, press <color=#" + blueColor + ">" + prevItem + "</color> and <color=#" + blueColor + ">" + nextItem + "</color>.");
			if (hero.ui.gameInfo.heroes.Count == 1)
			{
				instructions.Add("To view your entire inventory, press <color=#" + blueColor + ">" + inventory + "</color>.");
				instructions.Add("Lastly, to access your Weapon Wheel, hold <color=#" + blueColor + ">" + weaponWheel + "</color>.");
			}
			else
			{
				// Multiplayer; don't show weapon wheel instruction.
				instructions.Add("Lastly, to view your entire inventory, press <color=#" + blueColor + ">" + inventory + "</color>.");
			}
		}
		else if (hero.mobileButtonArea)
		{
			instructions.Add("Blocking enemy attacks is important.  To toggle your shield, <color=#" + blueColor + ">tap Shield Block</color>.");
			instructions.Add("To attack or use an item, <color=#" + blueColor + ">tap Attack</color>.");
			instructions.Add("To switch weapons or items, <color=#" + blueColor + ">tap the item in the top-left corner</color>.");
			instructions.Add("Lastly, to view your inventory, <color=#" + blueColor + ">tap your hero</color>.");
		}
		else
		{
			instructions.Add("Blocking enemy attacks is important.  To block, hold <color=#" + blueColor + ">" + shieldBlock + "</color>, or hold <color=#" + blueColor + ">Right-click</color>.");
			instructions.Add("To attack or use an item, press <color=#" + blueColor + ">" + attack + "</color>, or <color=#" + blueColor + ">Left-click</color>.");
			instructions.Add("To quickly switch weapons or items, press <color=#" + blueColor + ">" + prevItem + "</color>, <color=#" + blueColor + ">" + nextItem + "</color>, or scroll your mousewheel.");
			if (hero.ui.gameInfo.heroes.Count == 1)
			{
				instructions.Add("To view your entire inventory, press <color=#" + blueColor + ">" + inventory + "</color>.");
				instructions.Add("Lastly, to access your Weapon Wheel, hold either <color=#" + blueColor + ">" + weaponWheel + "</color> or <color=#" + blueColor + ">Middle Mouse Button</color>.");
			}
			else
			{
				// Multiplayer; don't show weapon wheel instruction.
				instructions.Add("Lastly, to view your entire inventory, press <color=#" + blueColor + ">" + inventory + "</color>.");
			}
		}
		instructions.Add("Great, you're all set.  Good luck!");
		
		UpdateText();
		// Shows the text and enables this component so LateUpdate runs; ResetAlphas follows
		// because an earlier fade may have left both alphas at zero.
		instructionText.gameObject.SetActive(true);
		((Tutorial) GetComponent(typeof(Tutorial))).enabled = true;
		ResetAlphas();
	}
	
	public virtual void  ResetAlphas()
	{
		Color color = instructionText.color;
		color.a = 1;
		instructionText.color = color;
		
		color = instructionBackground.color;
		// Same starting alpha that the fade in LateUpdate begins from, so the fade starts without
		// a jump.
		color.a = 0.3922f;
		instructionBackground.color = color;
	}

	public virtual void  Start()
	{
		// The key is only written once a fade-out finishes, so the tutorial runs on each start
		// until it has been completed; otherwise the component is disabled and LateUpdate never
		// runs.
		if (!PlayerPrefs.HasKey("FinishedTutorial"))
		{
			BeginTutorial();
		}
		else
		{
			((Tutorial) GetComponent(typeof(Tutorial))).enabled = false;
		}
	}

	public virtual void  UpdateText()
	{
		// Throws if position has run past the list, which the guards on the last steps in
		// LateUpdate prevent.
		instructionText.text = instructions[position];
		UpdateSizes();
	}

	public virtual void  UpdateSizes()
	{
		// Resize instructionBackground so that it covers the instructionText plus a bit of padding.
		float width = instructionText.GetScreenRect().width + 20;
		Rect temp = instructionBackground.pixelInset;
		temp.width = width;
		instructionBackground.pixelInset = temp;
		// Centres the inset on its anchor: text 300 pixels wide gives a width of 320 and an x of
		// -160.
		float x = -(instructionBackground.pixelInset.width * 0.5f);
		temp = instructionBackground.pixelInset;
		temp.x = x;
		instructionBackground.pixelInset = temp;
	}

	public virtual void  LateUpdate()
	{
		Hero hero = ui.hero;

		// All step checks and the fade only progress while the hero can act.
		if (hero.CanDoStuff())
		{
			switch (position)
			{
				case 0:
					if (hero.mobileButtonArea)
					{
						// The flags persist across frames, so left and right can be pressed at
						// different times and in either order.
						if (hero.mobileMovementArea.movingLeft)
						{
							hasPressedA = true;
						}
						if (hero.mobileMovementArea.movingRight)
						{
							hasPressedD = true;
						}
					}
					else
					{
						if (HeroInput.GetActionDown(MimAction.MoveLeft,hero))
						{
							hasPressedA = true;
						}
						if (HeroInput.GetActionDown(MimAction.MoveRight,hero))
						{
							hasPressedD = true;
						}
					}
					if (hasPressedA && hasPressedD)
					{
						Advance();
					}
					break;
				case 1:
					// Counts presses, not held frames: the fifth jump press advances.
					if (HeroInput.GetActionDown(MimAction.Jump,hero))
					{
						spacebarPresses++;
						if (spacebarPresses >= 5)
						{
							Advance();
						}
					}
					break;
				case 2:
					if (hero.mobileButtonArea)
					{
						// Toggle the shield twice (on and off) to move past.
						if (HeroInput.GetActionUp(MimAction.ShieldBlock,hero))
						{
							// Counted on release, so each tap that toggles the shield counts once;
							// two taps advance.
							mobileShieldToggles++;
							if (mobileShieldToggles >= 2)
							{
								Advance();
							}
						}
					}
					else
					{
						// Length of a hold still in progress, added to the completed holds so
						// advancing doesn't wait for a release. Holding for 0.4 seconds,
						// releasing, then holding again passes once the second hold reaches 0.6
						// seconds.
						float timeSoFar = 0;
						if (HeroInput.GetActionDown(MimAction.ShieldBlock,hero))
						{
							rightClickStartTime = Time.time;
						}
						if (HeroInput.GetAction(MimAction.ShieldBlock,hero))
						{
							timeSoFar = Time.time - rightClickStartTime;
						}
						if (HeroInput.GetActionUp(MimAction.ShieldBlock,hero))
						{
							rightClickEndTime = Time.time;
							rightClickTotalTime += rightClickEndTime - rightClickStartTime;
						}
						if (rightClickTotalTime + timeSoFar >= 1)
						{
							Advance();
						}
					}
					break;
				case 3:
					if (HeroInput.GetActionDown(MimAction.Attack, hero))
					{
						leftClicks++;
						if (leftClicks >= 4)
						{
							Advance();
						}
					}
					break;
				case 4:
					// Cycling up and down share one counter, so any mix of four cycles advances.
					if (UserInput.CycleWeaponUp(hero) || UserInput.CycleWeaponDown(hero))
					{
						upDownPresses++;
						if (upDownPresses >= 4)
						{
							Advance();
						}
					}
					break;
				case 5:
					// The tutorial instruction before this one suggests viewing the inventory, which people might do by releasing the mouse button.
					// Remember that so their inventory won't slide up and appear to do nothing.
					if (HeroInput.GetActionDown(MimAction.ShowInventory, hero) || (hero.mobileButtonArea && hero.mobileButtonArea.showInventoryDown) || (inventoryHasBeenShown && hero.ui.massiveGui.slidingDown))
					{
						Advance();
						// With 7 lines this advance lands on the closing line, so the fade is
						// scheduled here; with 8 lines step 6 schedules it after the weapon wheel.
						if (position == instructions.Count - 1)
						{
							Invoke("BeginFadingOut", 2.5f);
						}
					}
					break;
				case 6:
					// The guard keeps a 7-line list, whose last line sits at position 6, from
					// advancing past its end; with 8 lines this waits for the weapon wheel to be
					// hiding.
					if (position < instructions.Count - 1 && hero.ui.weaponWheel.hiding)
					{
						Advance();
						Invoke("BeginFadingOut", 2.5f);
					}
					break;
			}
			if (fadingOut)
			{
			if (Time.time < ssh.endTime)
				{
					// Alpha falls from full to zero along a smooth-step curve as the helper's
					// percentage rises over its one-second duration.
					float newAlpha = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
					Color color = instructionText.color;
					color.a = newAlpha;
					instructionText.color = color;
					
					newAlpha = Mathf.SmoothStep(0.3922f, 0, ssh.GetPercentage());
					color = instructionBackground.color;
					color.a = newAlpha;
					instructionBackground.color = color;
				}
				else
				{
					// Marks the tutorial finished only after the fade completes, so quitting
					// during the fade leaves the key unset.
					PlayerPrefs.SetInt("FinishedTutorial", 1);
					PlayerPrefs.Save();
					instructionText.gameObject.SetActive(false);
					((Tutorial) GetComponent(typeof(Tutorial))).enabled = false;
				}
			}
		}
	}

	public virtual void  BeginFadingOut()
	{
		fadingOut = true;
		// Runs through Invoke 2.5 seconds after the closing line appears.
		ssh = SmoothStepHelperRealTime.CreateWithDuration(1);
	}

	public virtual void  Advance()
	{
		position++;
		UpdateText();
	}

}
