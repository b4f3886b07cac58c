/*
 * Runs the local co-op setup menu as a step-by-step wizard: pick the player count, enter each
 * name, pick each player's input type, optionally map gamepad buttons one at a time, then load the
 * dungeon scene. Each InitStep_ method resets the shared labels and input box, sets currentStep,
 * and fills the prompt. Update reads that step every frame, either to move forward or, on Escape,
 * to undo the last entry. The lists playerNames, playerInputTypes, joystickNumbers and
 * playerJoystickKeycodes grow one entry per player and are popped from the end when the player
 * goes back. The final step hands all of them to a persistent GameInfo object before the scene
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LocalCoopSetup : MonoBehaviour {
    /// <summary>
    /// Columns and main menu objects: Start hides the columns container and shows the main menu,
    /// and nothing else in this class touches them.
    /// </summary>
    public GameObject columnPrefab;
    public GameObject mainMenu;
    public GameObject columnsContainer;
    /// <summary>
    /// Wizard state read by Update; only the InitStep_ methods assign it.
    /// </summary>
    public LocalCoopSetupStep currentStep;
    public GUIText directive;
    /// <summary>
    /// Pool of four reusable menu labels; each step activates the ones it needs and adds them, in
    /// order, to choices.
    /// </summary>
    public GUIText choice0;
    public GUIText choice1;
    public GUIText choice2;
    public GUIText choice3;
    /// <summary>
    /// Currently highlighted label. ClearChoices does not reset it, so it can still point at a
    /// hidden label until the next SelectChoice.
    /// </summary>
    public GUIText choice;
    public GUITexture choiceGlow;
    /// <summary>
    /// Labels selectable in the current step, in navigation order; empty while the name box or a
    /// button prompt is showing.
    /// </summary>
    public List<GUIText> choices = new List<GUIText>();
    public GUIText buttonToPress;
    /// <summary>
    /// Filled once in Start with buttons 0-19 of joysticks 1-4; during button mapping it is scanned
    /// in this order and the first matching key wins.
    /// </summary>
    public List<KeyCode> possibleJoystickKeycodes = new List<KeyCode>();
    public GUIText connectedGamepads;
    public GameObject inputBox;
    public GUIText inputBoxInput;
    /// <summary>
    /// Keys accepted as name characters; each one is appended as its KeyCode enum name.
    /// </summary>
    public List<KeyCode> inputKeyCodes = new List<KeyCode>();
    /// <summary>
    /// Player count chosen in the first step (2, 3 or 4); name entry ends once playerNames reaches
    /// it.
    /// </summary>
    public int players;
    /// <summary>
    /// Per-player lists kept in step: the entry at index i belongs to player i+1. Escape handling
    /// removes the last entry from several of them together, so they must stay the same length as
    /// each step completes.
    /// </summary>
    public List<string> playerNames = new List<string>();
    public List<LocalCoopSetupInputType> playerInputTypes = new List<LocalCoopSetupInputType>();
    public List<LocalCoopSetupJoystickKeycodes> playerJoystickKeycodes = new List<LocalCoopSetupJoystickKeycodes>();
    public List<int> joystickNumbers = new List<int>();
    public GameObject leftBlockContainer;
    public GameObject rightBlockContainer;
    public GameObject leftWallTileContainer;
    public AudioSource confirmSound;
    public AudioSource escapeSound;
    public AudioSource keyDownSound;
    public AudioSource letsPlay;
    public AudioSource pleaseEnterYourNames;
    public AudioSource pleaseSelectYourInputTypes;
    public AudioSource loading;
    public AudioSource music;

    /// <summary>
    /// Edge-detected first-player stick/D-pad directions: button_ flags hold while the direction is
    /// held, and buttonDown_ flags are true only on the first frame of a press. UpdateButtonStates
    /// refreshes them once per Update.
    /// </summary>
    public bool button_Up;
    public bool button_Down;
    public bool buttonDown_Up;
    public bool buttonDown_Down;

    /// <summary>
    /// Builds edge detection for the player-one analog stick and D-pad, because axes have no
    /// GetButtonDown. "Up" is pressed when the stick Y axis is at or below -0.5 or the D-pad Y axis
    /// is at or above 0.5; "Down" uses the mirrored thresholds. The stick and D-pad read opposite
    /// signs for the same direction. Example: on the first frame the stick reads -0.8,
    /// buttonDown_Up becomes true. On the next frame button_Up is already true, so buttonDown_Up
    /// drops to false until the stick returns above -0.5.
    /// </summary>
    public virtual void UpdateButtonStates() {
        if (((Input.GetAxisRaw(@"P1 Left Stick Y Axis") > (0.5f * - 1)) && (Input.GetAxisRaw(@"P1 D-Pad Y Axis") < 0.5f))) {
            button_Up = false;
            buttonDown_Up = false;
        } else {
            if (button_Up) {
                buttonDown_Up = false;
            } else {
                buttonDown_Up = true;
                button_Up = true;
            }
        }
        if (((Input.GetAxisRaw(@"P1 Left Stick Y Axis") < 0.5f) && (Input.GetAxisRaw(@"P1 D-Pad Y Axis") > (0.5f * - 1)))) {
            button_Down = false;
            buttonDown_Down = false;
        } else {
            if (button_Down) {
                buttonDown_Down = false;
            } else {
                buttonDown_Down = true;
                button_Down = true;
            }
        }
    }

    /// <summary>
    /// Runs every frame so the left and right block containers stay pinned to the world-space x of
    /// the screen's left and right edges after a resolution or aspect change; their y and z are
    /// kept.
    /// </summary>
    public virtual void RepositionBlockContainers() {
        float xLeftBorder = Camera.main.ScreenToWorldPoint(new Vector2(0, 0)).x;
        Vector3 leftBlockPos = leftBlockContainer.transform.position;
        leftBlockPos.x = xLeftBorder;
        leftBlockContainer.transform.position = leftBlockPos;
        float xRightBorder = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        Vector3 rightBlockPos = rightBlockContainer.transform.position;
        rightBlockPos.x = xRightBorder;
        rightBlockContainer.transform.position = rightBlockPos;
    }
    
    /// <summary>
    /// Destroys any NewGameInfo object left over from an earlier run, because InitStep_LoadDungeon
    /// marks it DontDestroyOnLoad. It then builds the scrolling wall, loads the volume settings and
    /// opens the first step.
    /// </summary>
    public virtual void Start() { 
        GameObject infoObject = GameObject.Find(@"/NewGameInfo");
        if (((bool)(infoObject))) {
            Destroy(infoObject);
        }
        AudioListener.volume = 1;
        bool finished = true;
        int counter = 0;
        // Clones the wall tile template sideways until it covers twice the screen width. Clone k
        // is placed at the template's x plus 3k world units. The loop stops after creating the
        // first clone whose screen x reaches Screen.width * 2, so that clone is kept too.
        while (finished) {
            GameObject leftWallTile = (GameObject)GameObject.Instantiate(leftWallTileContainer, leftWallTileContainer.transform.position, Quaternion.identity);
            counter++;
            leftWallTile.transform.parent = leftWallTileContainer.transform.parent;
            float tempX = (leftWallTile.transform.position.x + (counter * 3));
            Vector3 vect3 = leftWallTile.transform.position;
            vect3.x = tempX;
            leftWallTile.transform.position = vect3;
            if (!(Camera.main.WorldToScreenPoint(leftWallTile.transform.position).x < (Screen.width * 2))) {
                finished = false;
            }
        }
        // Stored volume levels default to 10 and are scaled by 0.1, so level 10 gives full volume
        // 1.0 and level 5 gives 0.5.
        int sfxVolumeLevel = (!PlayerPrefs.HasKey(@"SfxVolumeLevel") ? 10 : PlayerPrefs.GetInt(@"SfxVolumeLevel"));
        int musicVolumeLevel = (!PlayerPrefs.HasKey(@"MusicVolumeLevel") ? 10 : PlayerPrefs.GetInt(@"MusicVolumeLevel"));
        confirmSound.volume = (sfxVolumeLevel * 0.1f);
        escapeSound.volume = (sfxVolumeLevel * 0.1f);
        keyDownSound.volume = (sfxVolumeLevel * 0.1f);
        // Must run once only; a second call would duplicate every keycode in the scan list.
        AddPossibleJoystickKeycodes();
        columnsContainer.SetActive(false);
        mainMenu.SetActive(true);
        InitStep_HowManyPlayers();
        music.volume = (musicVolumeLevel * 0.1f);
        // Starts the music after a delay equal to the length of the letsPlay clip.
        Invoke(@"PlayMusic", letsPlay.clip.length);
    }
    /// <summary>
    /// Invoked by name from Start, so renaming it breaks the delayed start of the music.
    /// </summary>
    public virtual void PlayMusic() => music.Play();

    public virtual void AddPossibleJoystickKeycodes() {
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button0);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button1);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button2);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button3);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button4);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button5);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button6);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button7);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button8);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button9);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button10);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button11);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button12);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button13);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button14);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button15);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button16);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button17);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button18);
        possibleJoystickKeycodes.Add(KeyCode.Joystick1Button19);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button0);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button1);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button2);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button3);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button4);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button5);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button6);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button7);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button8);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button9);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button10);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button11);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button12);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button13);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button14);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button15);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button16);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button17);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button18);
        possibleJoystickKeycodes.Add(KeyCode.Joystick2Button19);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button0);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button1);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button2);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button3);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button4);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button5);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button6);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button7);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button8);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button9);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button10);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button11);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button12);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button13);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button14);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button15);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button16);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button17);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button18);
        possibleJoystickKeycodes.Add(KeyCode.Joystick3Button19);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button0);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button1);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button2);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button3);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button4);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button5);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button6);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button7);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button8);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button9);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button10);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button11);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button12);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button13);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button14);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button15);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button16);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button17);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button18);
        possibleJoystickKeycodes.Add(KeyCode.Joystick4Button19);
    }
    
    /// <summary>
    /// Counts the players whose chosen input type is not Keyboard, which gives a 1-based gamepad
    /// index for the latest gamepad player. Example: types [Xbox, Keyboard, PlayStation] give 2, so
    /// the third player maps buttons on joystick 2 and its name is read from joystickNames[1].
    /// </summary>
    public virtual int GetCurrentJoystickNumber() {
        int joystickNumber = 0;
        foreach (LocalCoopSetupInputType playerInputType in playerInputTypes) {
            if (!(playerInputType == LocalCoopSetupInputType.Keyboard)) {
                joystickNumber = (joystickNumber + 1);
            }
        }
        return joystickNumber;
    }

    /// <summary>
    /// Chooses the step after a player's input choice or after each mapped button. Keyboard
    /// players, or groups whose buttonsFinal already matches buttons in length, are finished. They
    /// move on to the next player's input type, or to loading once every named player has a keycode
    /// group. Otherwise the next unmapped button is prompted.
    /// </summary>
    public virtual void FinishSettingUpCurrentPlayerInput(LocalCoopSetupJoystickKeycodes currentKeycodeGroup) {
        LocalCoopSetupInputType currentInputType = playerInputTypes[(playerInputTypes.Count - 1)];
        bool joystickButtonsComplete = (currentKeycodeGroup.buttonsFinal.Count == currentKeycodeGroup.buttons.Count);
        if (((currentInputType == LocalCoopSetupInputType.Keyboard) || joystickButtonsComplete)) {
            // A finished gamepad mapping is written to PlayerPrefs before moving on.
            if (joystickButtonsComplete) {
                SaveJoystickButtons();
            }
            if ((playerJoystickKeycodes.Count == playerNames.Count)) {
                InitStep_LoadDungeon();
            } else {
                InitStep_PlayerChooseInputType();
            }
        } else {
            InitStep_PlayerMapButtons();
        }
	}

    /// <summary>
    /// Drives the whole wizard each frame. Escape undoes the last action of the current step.
    /// Otherwise it refreshes the gamepad list, captures a mapped button, moves and confirms menu
    /// choices, positions the highlight, and edits the name box, in that order.
    /// </summary>
    public virtual void Update() {
        bool updateColumn = false;
        UpdateButtonStates();
        RepositionBlockContainers();
        if (Input.GetKeyDown(KeyCode.Escape)) { // If the user hit the escape key
            escapeSound.Play(); // Play the escape sound
            LocalCoopSetupStep step = currentStep; // Get the current step in the setup process
            // From the first step, Escape leaves the setup by loading scene 0.
            if (step == LocalCoopSetupStep.HowManyPlayers) {
                Application.LoadLevel(0);
            } else if (step == LocalCoopSetupStep.PlayerEnterName) {
                // Removes the last entered name and asks for that player's name again; with no
                // names yet, it returns to the player-count question.
                if ((playerNames.Count > 0)) {
                    playerNames.RemoveAt((playerNames.Count - 1));
                    InitStep_PlayerEnterName();
                } else {
                    InitStep_HowManyPlayers();
                }
            } else if (step == LocalCoopSetupStep.PlayerChooseInputType) {
                // Undoes the previous player's input choice by popping all three per-player lists
                // together. With no input types chosen yet, it removes the last name and goes back
                // to name entry for that player.
                if ((playerInputTypes.Count > 0)) {
                    playerInputTypes.RemoveAt((playerInputTypes.Count - 1));
                    joystickNumbers.RemoveAt((joystickNumbers.Count - 1));
                    playerJoystickKeycodes.RemoveAt((playerJoystickKeycodes.Count - 1));
                    InitStep_PlayerChooseInputType();
                } else {
                    playerNames.RemoveAt((playerNames.Count - 1));
                    InitStep_PlayerEnterName();
                }
            } else if (step == LocalCoopSetupStep.PlayerMapButtons) {
                // Within button mapping, Escape first removes the last mapped button, together
                // with its axis-name entry, and re-prompts for it. Once no mapped buttons remain,
                // it discards the player's whole input choice and returns to the input type menu.
                bool finishedTwoWayBinding = false;
                if ((0 < playerJoystickKeycodes.Count)) {
                    LocalCoopSetupJoystickKeycodes tempKeycodes = playerJoystickKeycodes[(playerJoystickKeycodes.Count - 1)];
                    if ((0 < tempKeycodes.buttonsFinal.Count)) {
                        tempKeycodes.buttonsFinal.RemoveAt((tempKeycodes.buttonsFinal.Count - 1));
                        tempKeycodes.axisNames.RemoveAt((tempKeycodes.axisNames.Count - 1));
                        InitStep_PlayerMapButtons();
                    } else {
                        finishedTwoWayBinding = true;
                    }
                } else {
                    finishedTwoWayBinding = true;
                }
                if (finishedTwoWayBinding) {
                    playerInputTypes.RemoveAt((playerInputTypes.Count - 1));
                    joystickNumbers.RemoveAt((joystickNumbers.Count - 1));
                    playerJoystickKeycodes.RemoveAt((playerJoystickKeycodes.Count - 1));
                    InitStep_PlayerChooseInputType();
                }
            }
        } else {
            int joystickNumber = 0;
            // The help line and gamepad list are rebuilt from scratch each frame, so plugging or
            // unplugging a pad shows up at once.
            connectedGamepads.text = (@"<size=18><color=#a7a7a7>Note:  To go back a step, press Escape.</color></size>");
            string[] joystickNames = Input.GetJoystickNames();
            if ((0 < joystickNames.Length)) {
                connectedGamepads.text = (connectedGamepads.text + "\n\n\nGamepads detected:");
                foreach (string gamepad in joystickNames) {
                    connectedGamepads.text = (connectedGamepads.text + ("\n" + gamepad));
                }
            } else {
                connectedGamepads.text = (connectedGamepads.text + "\n\nWarning:  No gamepads detected");
            }
            
            // During button mapping, the current player's joystick is taken from
            // GetCurrentJoystickNumber, and the prompt is for buttons at index buttonsFinal.Count,
            // the first unmapped one.
            if ((currentStep == LocalCoopSetupStep.PlayerMapButtons)) {
                bool finishedJoystickButton = false;
                int playerJoystickKeycodesIndex = playerJoystickKeycodes.Count;
                joystickNumber = GetCurrentJoystickNumber();
                LocalCoopSetupJoystickKeycodes currentKeycodeGroup = playerJoystickKeycodes[(playerJoystickKeycodesIndex - 1)];
                ControllerSetupButton currentButton = new ControllerSetupButton();
                currentButton.displayName = currentKeycodeGroup.buttons[currentKeycodeGroup.buttonsFinal.Count].displayName;
                if (Input.anyKeyDown) { // This doesn't seem to detect D-Pad input...
                    foreach (KeyCode key in possibleJoystickKeycodes) {
                        if ((Input.GetKeyDown(key) == true)) {
                            Debug.Log(key);
                            // The first nine characters of the key name hold the joystick prefix:
                            // "Joystick2Button5" gives "Joystick2", which is compared with
                            // "Joystick" + joystickNumber. Presses from other players' pads are
                            // therefore ignored. The check depends on joystick numbers having one
                            // digit, as all 1-4 entries do.
                            if (((key.ToString().Substring(0, 9) == (@"Joystick" + joystickNumber)))) {
                                currentButton.keyCode = key;
                                currentKeycodeGroup.buttonsFinal.Add(currentButton);
                                currentKeycodeGroup.joystickName = joystickNames[(joystickNumber - 1)];
                                currentKeycodeGroup.joystickNumber = joystickNumber;
                                // An empty axis name is stored for key-mapped buttons so axisNames
                                // stays index-aligned with buttonsFinal; Escape removes from both
                                // lists together.
                                currentKeycodeGroup.axisNames.Add(string.Empty);
                                finishedJoystickButton = true;
                                confirmSound.Play();
                                break;
                            }
                        }
                    }
                } else {
                    // With no key pressed, some positions can be mapped from an axis instead.
                    // buttonIndex is 1-based: positions 1-2 accept the D-pad Y axis and 3-4 the
                    // D-pad X axis, at an absolute value of 0.5 or more. Position 12
                    // (buttonsFinal[11], saved as L2) accepts the left trigger, and position 15
                    // (buttonsFinal[14], saved as R2) the right trigger, at 0.5 or more.
                    int buttonIndex = (currentKeycodeGroup.buttonsFinal.Count + 1);
                    string axisName = string.Empty;
                    if (((buttonIndex == 1) || (buttonIndex == 2)) && !((Mathf.Abs(Input.GetAxis((@"Gamepad" + joystickNumber + @" D-Pad Y-Axis"))) < 0.5f))) {
                        axisName = (@"Gamepad" + joystickNumber + @" D-Pad Y-Axis");
                    } else if (((buttonIndex == 3) || (buttonIndex == 4)) && !((Mathf.Abs(Input.GetAxis((@"Gamepad" + joystickNumber + @" D-Pad X-Axis"))) < 0.5f))) {
                        axisName = (@"Gamepad" + joystickNumber + @" D-Pad X-Axis");
                    } else if (((buttonIndex == 12) && !((Input.GetAxis((@"Gamepad" + joystickNumber + @" Left Trigger")) < 0.5f)))) {
                        axisName = (@"Gamepad" + joystickNumber + @" Left Trigger");
                    } else {
                        if (((buttonIndex == 15) && !((Input.GetAxis((@"Gamepad" + joystickNumber + @" Right Trigger")) < 0.5f)))) {
                            axisName = (@"Gamepad" + joystickNumber + @" Right Trigger");
                        }
                    }
                    // Any matched axis name is longer than one character, so this test means an
                    // axis was found. The button is stored with KeyCode.None and the axis name
                    // carries the binding.
                    if ((axisName.Length > 1)) {
                        currentKeycodeGroup.axisNames.Add(axisName);
                        currentButton.keyCode = KeyCode.None;
                        currentKeycodeGroup.buttonsFinal.Add(currentButton);
                        currentKeycodeGroup.joystickName = joystickNames[(joystickNumber - 1)];
                        currentKeycodeGroup.joystickNumber = joystickNumber;
                        finishedJoystickButton = true;
                        confirmSound.Play();
                    }
                }
                
                // Returns right after a button is captured so the same input cannot also reach the
                // menu or name handling below in this frame.
                if ((finishedJoystickButton == true)) {
                    FinishSettingUpCurrentPlayerInput(currentKeycodeGroup);
                    return;
                }
            }
            if (choices.Count > 0) {
                // Moving down wraps from the last choice to the first. Example: with three choices
                // and the third selected, IndexOf gives 2, the new index 3 equals Count, and
                // selection wraps to 0.
                if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) || Input.GetButtonDown(@"P1 D-Pad Down") || buttonDown_Down) {
                    int indexOfNewChoice = (choices.IndexOf(choice) + 1);
                    if ((choices.Count == indexOfNewChoice)) {
                        indexOfNewChoice = 0;
                    }
                    SelectChoice(choices[indexOfNewChoice]);
                } else { // Up arrow
                    if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetButtonDown(@"P1 D-Pad Up") || buttonDown_Up) {
                        // Moving up from the first choice gives -1, which wraps to the last
                        // choice.
                        int indexOfNewChoice = (choices.IndexOf(choice) - 1);
                        if ((indexOfNewChoice < 0)) {
                            indexOfNewChoice = (choices.Count - 1);
                        }
                        SelectChoice(choices[indexOfNewChoice]);
                    }
                }
            }
            if (choices.Count > 0) {
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetButtonDown(@"P1 A / Cross") || Input.GetButtonDown(@"P1 Start")) {
                    confirmSound.Play();
                    LocalCoopSetupStep step = currentStep;
                    if (step == LocalCoopSetupStep.HowManyPlayers) {
                        string tempString = choice.text;
                        // Any label text other than these three leaves players unchanged.
                        if ((tempString == @"Two")) {
                            players = 2;
                        } else {
                            if ((tempString == @"Three")) {
                                players = 3;
                            } else {
                                if ((tempString == @"Four")) {
                                    players = 4;
                                }
                            }
                        }
                        InitStep_PlayerEnterName();
                    } else if (step == LocalCoopSetupStep.PlayerChooseInputType) {
                        LocalCoopSetupJoystickKeycodes newKeycodeGroup = new LocalCoopSetupJoystickKeycodes();
                        joystickNumber = 1;
                        foreach (int tempJoystickNumber in joystickNumbers) {
                            if ((tempJoystickNumber > 0)) {
                                joystickNumber = (tempJoystickNumber + 1);
                            }
                        }
                        // Records the player's input type from the selected label's text. Both
                        // Xbox labels map to the same Xbox type.
                        if ((choice.text == @"PlayStation Gamepad")) {
                            playerInputTypes.Add(LocalCoopSetupInputType.PlayStation);
                        } else {
                            if (((choice.text == @"Xbox Gamepad") || (choice.text == @"Xbox Gamepad with TattieBogle driver"))) {
                                playerInputTypes.Add(LocalCoopSetupInputType.Xbox);
                            } else {
                                if ((choice.text == @"Keyboard & Mouse")) {
                                    playerInputTypes.Add(LocalCoopSetupInputType.Keyboard);
                                }
                            }
                        }
                        // Every player gets joystick number 0 here, and the new keycode group is
                        // set up with the Keyboard type. FinishSettingUpCurrentPlayerInput then
                        // uses the buttons and buttonsFinal lists of that group to decide whether
                        // mapping is needed.
                        joystickNumber = 0;
                        joystickNumbers.Add(joystickNumber);
                        newKeycodeGroup.Setup(LocalCoopSetupInputType.Keyboard);
                        playerJoystickKeycodes.Add(newKeycodeGroup);
                        FinishSettingUpCurrentPlayerInput(newKeycodeGroup);
                    }
                    // Makes Update return before the name box is handled. Confirming the player
                    // count opens the name box in this same frame, and the Return press still
                    // counts as down, so without this it would submit the name at once.
                    updateColumn = true;
                }
            }
            if ((choices.Count > 0)) {
                // Places the highlight 18 pixels below the vertical centre of the selected label's
                // screen rect, and shows it only while there are choices.
                float choiceNudgePosition = (choice.GetScreenRect().center.y - 18);
                Rect pixelInset = choiceGlow.pixelInset;
                pixelInset.y = choiceNudgePosition;
                choiceGlow.pixelInset = pixelInset;
                if (!(choiceGlow.gameObject.activeSelf)) {
                    choiceGlow.gameObject.SetActive(true);
                }
            } 
            else if (choiceGlow.gameObject.activeSelf) {
                choiceGlow.gameObject.SetActive(false);
            }
            if (updateColumn) { return; }
            // Name box editing: each listed key appends its enum name, uppercased while either
            // Shift is held and lowercased otherwise.
            if ((inputBox.activeSelf && Input.anyKeyDown)) {
                foreach (KeyCode key in inputKeyCodes) {
                    if ((Input.GetKeyDown(key) == true)) {
                        if (((Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift)) == true)) {
                            inputBoxInput.text = (inputBoxInput.text + key.ToString().ToUpper());
                            keyDownSound.Play();
                        } else {
                            inputBoxInput.text = (inputBoxInput.text + key.ToString().ToLower());
                            keyDownSound.Play();
                        }
                    }
                }
                if ((Input.GetKeyDown(KeyCode.Space) == true)) {
                    // Space is appended only when the text is empty or does not already end in a
                    // space, which prevents runs of spaces.
                    if (((inputBoxInput.text.Length == 0) || !(inputBoxInput.text.Substring((inputBoxInput.text.Length - 1), 1) == @" "))) {
                        inputBoxInput.text = (inputBoxInput.text + @" ");
                        keyDownSound.Play();
                    }
                }
                if (((Input.GetKeyDown(KeyCode.Backspace) == true) && (inputBoxInput.text.Length > 0))) {
                    inputBoxInput.text = inputBoxInput.text.Substring(0, (inputBoxInput.text.Length - 1));
                    keyDownSound.Play();
                }
                // Confirming a non-empty name stores it with its outer spaces trimmed. Name entry
                // repeats until there are as many names as players, then moves to input type
                // selection. An empty box calls ShakeWithError instead.
                if (((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown(@"P1 A / Cross") || Input.GetButtonDown(@"P1 Start")) == true)) {
                    if ((0 < inputBoxInput.text.Length)) {
                        LocalCoopSetupStep step = currentStep;
                        if ((step == LocalCoopSetupStep.PlayerEnterName)) {
                            confirmSound.Play();
                            playerNames.Add(inputBoxInput.text.Trim());
                            if ((playerNames.Count < players)) {
                                InitStep_PlayerEnterName();
                            } else {
                                InitStep_PlayerChooseInputType();
                            }
                        }
                    } else {
                        ShakeWithError();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called when an empty name is confirmed; its body is empty, so nothing happens on screen.
    /// </summary>
    public virtual void ShakeWithError() {
    }
    
    /// <summary>
    /// Changes only the highlighted label and plays the key sound; the glow follows in the next
    /// Update.
    /// </summary>
    public virtual void SelectChoice(GUIText newChoice) {
        choice = newChoice;
        keyDownSound.Play();
    }

    /// <summary>
    /// Mirrors the text into the label's child "TextShadow" GUIText and activates the label. The
    /// label must have that child or the Find call returns null.
    /// </summary>
    public virtual void SetChoiceText(GUIText choice, string newString) {
        choice.text = newString;
        ((GUIText)(((Component)((Component)choice).transform.Find(@"TextShadow")).GetComponent(typeof(GUIText)))).text = newString;
        ((Component)choice).gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Empties the selectable list and hides all four pooled labels; each step then re-adds only
    /// the labels it uses.
    /// </summary>
    public virtual void ClearChoices() {
        choices.Clear();
        ((Component)choice0).gameObject.SetActive(false);
        ((Component)choice1).gameObject.SetActive(false);
        ((Component)choice2).gameObject.SetActive(false);
        ((Component)choice3).gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears any previous text before showing the box; InitStep_PlayerEnterName may refill it
    /// afterwards.
    /// </summary>
    public virtual void EnableInputBox() {
        inputBoxInput.text = string.Empty;
        inputBox.SetActive(true);
    }

    /// <summary>
    /// Common reset run by every InitStep_ method, so that exactly the widgets of the new step are
    /// shown.
    /// </summary>
    public virtual void ResetGameObjects() {
        inputBox.SetActive(false);
        ClearChoices();
        ((Component)buttonToPress).gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Offers three counts and selects the first, so a plain confirm picks two players.
    /// </summary>
    public virtual void InitStep_HowManyPlayers() {
        ResetGameObjects();
        currentStep = LocalCoopSetupStep.HowManyPlayers;
        directive.text = @"How many players?";
        choices.Add(choice0);
        choices.Add(choice1);
        choices.Add(choice2);
        SetChoiceText(choice0, @"Two");
        SetChoiceText(choice1, @"Three");
        SetChoiceText(choice2, @"Four");
        SelectChoice(choices[0]);
    }
    
    /// <summary>
    /// The player number is one more than the names entered so far. The box is prefilled with the
    /// name saved for that slot by an earlier InitStep_LoadDungeon, if one exists.
    /// </summary>
    public virtual void InitStep_PlayerEnterName() {
        ResetGameObjects();
        currentStep = LocalCoopSetupStep.PlayerEnterName;
        int newPlayerNumber = (playerNames.Count + 1);
        directive.text = (@"Please enter Player " + newPlayerNumber + @"'s name:");
        EnableInputBox();
        if (PlayerPrefs.HasKey(@"PreviousPlayerName" + newPlayerNumber) == true) {
            inputBoxInput.text = PlayerPrefs.GetString(@"PreviousPlayerName" + newPlayerNumber);
        }
    }
    
    public virtual void InitStep_PlayerChooseInputType() {
        ResetGameObjects();
        // Prompts for the player after those who already have an input type, so playerNames must
        // already hold that player's name.
        int newPlayerNumber = (playerInputTypes.Count + 1);
        bool gamepadMode = ((Application.platform == RuntimePlatform.OSXPlayer) || (Application.platform == RuntimePlatform.OSXEditor));
        directive.text = (@"Choose input type for Player " + newPlayerNumber + @" (" + playerNames[(newPlayerNumber - 1)] + @"):");
        currentStep = LocalCoopSetupStep.PlayerChooseInputType;
        choices.Add(choice0);
        choices.Add(choice1);
        // Only the player whose choice would complete the set (Count equal to players - 1) is
        // offered the third option, "Keyboard & Mouse". Example: with three players, players one
        // and two see two gamepad options and player three sees all three.
        if ((playerInputTypes.Count == (players - 1))) {
            choices.Add(choice2);
        }
        if ((playerInputTypes.Count == (players - 1))) {
            SetChoiceText(choice0, (!gamepadMode ? @"Xbox Gamepad" : @"Xbox Gamepad"));
            SetChoiceText(choice1, @"PlayStation Gamepad");
            SetChoiceText(choice2, @"Keyboard & Mouse");
        } else {
            SetChoiceText(choice0, (!gamepadMode ? @"Xbox Gamepad" : @"Xbox Gamepad"));
            SetChoiceText(choice1, @"PlayStation Gamepad");
        }
        SelectChoice(choices[0]);
    }
    
    public virtual void InitStep_PlayerMapButtons() {
        ResetGameObjects();
        currentStep = LocalCoopSetupStep.PlayerMapButtons;
        // The player being mapped is the one whose keycode group was added last. The prompt shows
        // the display name of buttons[buttonsFinal.Count], the next button still to map.
        int playerNumber = (playerJoystickKeycodes.Count);
        LocalCoopSetupJoystickKeycodes currentKeycodeGroup = playerJoystickKeycodes[(playerNumber - 1)];
        ControllerSetupButton currentButton = currentKeycodeGroup.buttons[currentKeycodeGroup.buttonsFinal.Count];
        directive.text = (@"Player " + playerNumber + @" (" + playerNames[(playerNumber - 1)] + @"), please press:");
        buttonToPress.text = currentButton.displayName.ToUpper();
        ((Component)buttonToPress).gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Final step: builds a persistent NewGameInfo object with a GameInfo component holding the
    /// mode, player count and copies of every per-player list, then loads the dungeon scene by
    /// name. The object survives the scene change through DontDestroyOnLoad, and Start destroys it
    /// if this setup scene is opened again.
    /// </summary>
    public virtual void InitStep_LoadDungeon() {
        PlayerPrefs.Save();
        ResetGameObjects();
        directive.text = @"Loading...";
        currentStep = LocalCoopSetupStep.LoadingDungeon;
        GameObject info = new GameObject();
        info.name = @"NewGameInfo";
        DontDestroyOnLoad(info);
        GameInfo gameInfoScript = info.AddComponent<GameInfo>();
        gameInfoScript.gameMode = GameMode.LocalCoop;
        gameInfoScript.totalPlayers = playerNames.Count;
        int nameNum = 1;
        foreach (string playerName in playerNames) {
            gameInfoScript.playerNames.Add(playerName);
            // Stores each name under PreviousPlayerName1, PreviousPlayerName2 and so on, which
            // InitStep_PlayerEnterName reads to prefill the box next time.
            PlayerPrefs.SetString(@"PreviousPlayerName" + nameNum, playerName);
            nameNum = (nameNum + 1);
        }
        PlayerPrefs.Save();
        foreach (LocalCoopSetupInputType playerInputType in playerInputTypes) {
            gameInfoScript.playerInputTypes.Add(playerInputType);
        }
        foreach (LocalCoopSetupJoystickKeycodes keycodeGroup in playerJoystickKeycodes) {
            gameInfoScript.playerJoystickKeycodes.Add(keycodeGroup);
        }
        foreach (int joystickNumber in joystickNumbers) {
            gameInfoScript.joystickNumbers.Add(joystickNumber);
        }
        Application.LoadLevel(@"Dungeon-Day14");
    }

    /// <summary>
    /// Writes the latest player's mapping to PlayerPrefs as KeyCode names under fixed per-position
    /// keys, so buttonsFinal must hold at least 16 entries in the order Up, Down, Left, Right,
    /// Select, Start, then face, shoulder and stick buttons. Positions mapped from an axis are
    /// saved as "None", because only keyCode is written and the axis names are not stored here.
    /// </summary>
    public virtual void SaveJoystickButtons() {
        int playerNumber = playerJoystickKeycodes.Count;
        LocalCoopSetupJoystickKeycodes currentKeycodeGroup = playerJoystickKeycodes[(playerNumber - 1)];
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Up", currentKeycodeGroup.buttonsFinal[0].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Down", currentKeycodeGroup.buttonsFinal[1].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Left", currentKeycodeGroup.buttonsFinal[2].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Right", currentKeycodeGroup.buttonsFinal[3].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Select", currentKeycodeGroup.buttonsFinal[4].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Start", currentKeycodeGroup.buttonsFinal[5].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Triangle", currentKeycodeGroup.buttonsFinal[6].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Circle", currentKeycodeGroup.buttonsFinal[7].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Cross", currentKeycodeGroup.buttonsFinal[8].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_Square", currentKeycodeGroup.buttonsFinal[9].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_L1", currentKeycodeGroup.buttonsFinal[10].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_L2", currentKeycodeGroup.buttonsFinal[11].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_L3", currentKeycodeGroup.buttonsFinal[12].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_R1", currentKeycodeGroup.buttonsFinal[13].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_R2", currentKeycodeGroup.buttonsFinal[14].keyCode.ToString());
        PlayerPrefs.SetString(@"Player" + playerNumber + @"_PS3Controller_R3", currentKeycodeGroup.buttonsFinal[15].keyCode.ToString());
    }
}
