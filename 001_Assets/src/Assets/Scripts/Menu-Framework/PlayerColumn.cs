/*
 * Builds and runs one player's column in a multiplayer setup menu, where the player picks a
 * colour, gender, skin tone and ready state. Init registers the column with the hero's column
 * manager and reparents it. It then clones the first option row to make the colour, gender, skin
 * tone and ready rows, and seeds each one through its matching Set method. Each LateUpdate uses
 * up/down to move currentOption through options with wraparound, and left/right to cycle that
 * row's choice text, then sends the new text back through the Set method for the row's type. The
 * rest of LateUpdate rebuilds the whole GUITexture layout from the screen size and player count:
 * the background, avatar, each option row, the borders, the fade strips, the arrows and the
 * selection frame. The arrows' alpha pulses by flipping direction each time a one-second
 * smoothstep timer finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerColumn : MonoBehaviour
{
    /// <summary>
    /// Rows in display order. Init reads options[0] as an existing row and appends the others, so
    /// the order becomes title, colour, gender, skin tone, ready, and up/down navigation wraps over
    /// exactly this list.
    /// </summary>
    public List<PlayerColumnOption> options;
    /// <summary>
    /// The row with focus. LateUpdate reads its choices and box with no null check, so it must
    /// refer to an entry of options before the first LateUpdate.
    /// </summary>
    public PlayerColumnOption currentOption;
    public Hero hero;
    /// <summary>
    /// 1-based, copied from hero.player.number in Init. It picks the default colour and this
    /// column's horizontal slot in the layout.
    /// </summary>
    public int playerNumber;
    /// <summary>
    /// Every texture in this list is tinted with the border colour by SetPlayerColor. The four
    /// borderX fields below are the ones LateUpdate positions.
    /// </summary>
    public List<GUITexture> borders;
    public GUITexture borderTop;
    public GUITexture borderBottom;
    public GUITexture borderLeft;
    public GUITexture borderRight;
    /// <summary>
    /// Strips laid along the inner top, bottom, left and right edges of the background each frame.
    /// </summary>
    public GUITexture fadeToBlackTop;
    public GUITexture fadeToBlackBottom;
    public GUITexture fadeToBlackLeft;
    public GUITexture fadeToBlackRight;
    /// <summary>
    /// Frame drawn around the focused row's box, repositioned at the end of every LateUpdate.
    /// </summary>
    public GUITexture selectionTop;
    public GUITexture selectionBottom;
    public GUITexture selectionLeft;
    public GUITexture selectionRight;
    public GUITexture background;
    public GUITexture avatar;
    public PlayerColor playerColor;
    public PlayerGender playerGender;
    /// <summary>
    /// Only the int overload of SetSkinTone writes this field. The string overload recolours the
    /// hero's sprites instead.
    /// </summary>
    public int skinTone;
    public bool isReady;
    /// <summary>
    /// One-second real-time timer that drives the arrow alpha. When it finishes, LateUpdate
    /// replaces it and flips sshArrowFadeIn, so the alpha ramps up and down in turn.
    /// </summary>
    public SmoothStepHelperRealTime sshArrow;
    public bool sshArrowFadeIn;
    /// <summary>
    /// One border colour and one background colour per PlayerColor. SetPlayerColor picks a pair in
    /// its matching branch.
    /// </summary>
    public Color greenColorBorder;
    public Color greenColorBackground;
    public Color redColorBorder;
    public Color redColorBackground;
    public Color blueColorBorder;
    public Color blueColorBackground;
    public Color pinkColorBorder;
    public Color pinkColorBackground;
    public Color purpleColorBorder;
    public Color purpleColorBackground;
    public Color turquoiseColorBorder;
    public Color turqouiseColorBackground;
    public Color orangeColorBorder;
    public Color orangeColorBackground;
    public Color yellowColorBorder;
    public Color yellowColorBackground;
    /// <summary>
    /// Tones 1 to 9 correspond to the choice strings "1" to "9" matched in the string overload of
    /// SetSkinTone.
    /// </summary>
    public Color skinTone1;
    public Color skinTone2;
    public Color skinTone3;
    public Color skinTone4;
    public Color skinTone5;
    public Color skinTone6;
    public Color skinTone7;
    public Color skinTone8;
    public Color skinTone9;
    
    public PlayerColumn()
    {
        // Both lists start empty. Init still needs options to hold the title row by the time it
        // runs.
        options = new List<PlayerColumnOption>();
        borders = new List<GUITexture>();
    }
    
    //INITIALIZATION
    public virtual void Init( Hero newHero )
    {
        // A fresh timer per Init, because LateUpdate calls sshArrow.GetPercentage and IsDone every
        // frame.
        sshArrow = SmoothStepHelperRealTime.CreateWithDuration( 1 );
        hero = newHero;
        // Adds this column to the manager's list. GetComponent returns the first PlayerColumn on
        // this object, which is this instance when only one is attached.
        hero.ui.playerColumnManager.columns.Add( (PlayerColumn)this.GetComponent( typeof(PlayerColumn) ) );
        // Parents the column under the manager's container.
        this.transform.parent = hero.ui.playerColumnManager.container.transform;
        playerNumber = hero.player.number;
        this.gameObject.name = ( "PlayerColumn" + playerNumber );
        //PLAYER TITLE OPTION (1, 2, 3, or 4)
        PlayerColumnOption titleOption = options[0];
        titleOption.SetTitle( ( "Player " + playerNumber ) );
        titleOption.type = PlayerColumnOptionType.Name;
        titleOption.SetChoiceText( hero.player.displayName );
        //COLOR OPTION
        GameObject colorOptionObj = (GameObject)Instantiate( titleOption.gameObject );
        PlayerColumnOption colorOption = (PlayerColumnOption)colorOptionObj.GetComponent( typeof(PlayerColumnOption)  );
        colorOption.transform.parent = this.transform;
        colorOption.SetTitle( "Colour" );
        colorOption.type = PlayerColumnOptionType.Color;
        // Sets the default colour from the player number: 1 is Green, 2 is Blue, 3 is Yellow, 4 is
        // Purple. Any other number skips SetPlayerColor, so playerColor is unchanged and the row
        // still shows the display name copied from the title row.
        switch(playerNumber)
        {
            case 1:
                SetPlayerColor( PlayerColor.Green, colorOption );
                break;
            case 2:
                SetPlayerColor( PlayerColor.Blue, colorOption );
                break;
            case 3:
                SetPlayerColor( PlayerColor.Yellow, colorOption );
                break;
            case 4:
                SetPlayerColor( PlayerColor.Purple, colorOption );
                break;
        }
        // The order added here is the left/right cycling order. Right from "Blue" goes to
        // "Purple", and left from "Green" wraps to "Yellow". LateUpdate passes these strings to
        // Player.GetPlayerColorFromString.
        colorOption.choices.Add( "Green" );
        colorOption.choices.Add( "Turquoise" );
        colorOption.choices.Add( "Blue" );
        colorOption.choices.Add( "Purple" );
        colorOption.choices.Add( "Pink" );
        colorOption.choices.Add( "Red" );
        colorOption.choices.Add( "Orange" );
        colorOption.choices.Add( "Yellow" );
        options.Add( colorOption );
        //GENDER OPTION
        GameObject genderOptionObj = (GameObject)Instantiate( titleOption.gameObject );
        PlayerColumnOption genderOption = (PlayerColumnOption)genderOptionObj.GetComponent( typeof(PlayerColumnOption)  );
        genderOption.transform.parent = this.transform;
        genderOption.SetTitle( "Gender" );
        genderOption.type = PlayerColumnOptionType.Gender;
        // Gender starts as Male, shown as "Male" on the cloned row.
        SetGender( PlayerGender.Male, genderOption );
        genderOption.choices.Add( "Male" );
        genderOption.choices.Add( "Female" );
        options.Add( genderOption );
        //SKIN TONE OPTION
        GameObject skinToneOptionObj = (GameObject)Instantiate( titleOption.gameObject );
        PlayerColumnOption skinToneOption = (PlayerColumnOption)skinToneOptionObj.GetComponent( typeof(PlayerColumnOption)  );
        skinToneOption.transform.parent = this.transform;
        skinToneOption.SetTitle( "Skin Tone" );
        skinToneOption.type = PlayerColumnOptionType.Skin;
        // These strings are shown to the player and also matched literally by the string overload
        // of SetSkinTone.
        skinToneOption.choices.Add( "1" );
        skinToneOption.choices.Add( "2" );
        skinToneOption.choices.Add( "3" );
        skinToneOption.choices.Add( "4" );
        skinToneOption.choices.Add( "5" );
        skinToneOption.choices.Add( "6" );
        skinToneOption.choices.Add( "7" );
        skinToneOption.choices.Add( "8" );
        skinToneOption.choices.Add( "9" );
        // The int overload only stores 1 and shows "1". The hero's sprites are tinted only when
        // the player changes the choice, which goes through the string overload.
        SetSkinTone( 1, skinToneOption );
        options.Add( skinToneOption );
        //READY OPTION
        GameObject readyOptionObj = (GameObject)Instantiate( titleOption.gameObject );
        PlayerColumnOption readyOption = (PlayerColumnOption)readyOptionObj.GetComponent( typeof(PlayerColumnOption)  );
        readyOption.transform.parent = this.transform;
        readyOption.SetTitle( "Ready?" );
        readyOption.type = PlayerColumnOptionType.Ready;
        // The labels must match exactly the text that SetReadyState writes and that LateUpdate
        // compares against "Ready!".
        readyOption.choices.Add( "Not ready" );
        readyOption.choices.Add( "Ready!" );
        SetReadyState( false, readyOption );
        options.Add( readyOption );
    }
    
    //READY STATE
    public virtual void SetReadyState( bool r, PlayerColumnOption columnOption )
    {
        // Stores the flag and shows the matching label, so the row text and isReady always agree
        // after this call.
        isReady = r;
        columnOption.SetChoiceText( ( !(isReady) ? "Not ready" : "Ready!" ) );
    }
    
    //SKIN TONE
    public virtual void SetSkinTone( int newTone, PlayerColumnOption columnOption )
    {
        // Stores the tone number and shows it as text. No sprite is recoloured here.
        skinTone = newTone;
        columnOption.SetChoiceText( skinTone.ToString() );
    }
    
    /// <summary>
    /// Maps "1" to "9" onto skinTone1 to skinTone9. Any other string leaves skinColor as
    /// default(Color), which is all zeros, and that value is still applied to the sprites below.
    /// </summary>
    public virtual void SetSkinTone( string number, PlayerColumnOption option )
    {
        Color skinColor = default(Color);
        switch(number)
        {
            case "1":
                skinColor = skinTone1;
                break;
            case "2":
                skinColor = skinTone2;
                break;
            case "3":
                skinColor = skinTone3;
                break;
            case "4":
                skinColor = skinTone4;
                break;
            case "5":
                skinColor = skinTone5;
                break;
            case "6":
                skinColor = skinTone6;
                break;
            case "7":
                skinColor = skinTone7;
                break;
            case "8":
                skinColor = skinTone8;
                break;
            case "9":
                skinColor = skinTone9;
                break;
        }
        ((SpriteRenderer)this.hero.GetComponent( typeof(SpriteRenderer)  )).color = skinColor;
        hero.head.color = skinColor;
        ((SpriteRenderer)hero.leftArm.GetComponent( typeof(SpriteRenderer)  )).color = skinColor;
        ((SpriteRenderer)hero.rightArm.GetComponent( typeof(SpriteRenderer)  )).color = skinColor;
        // Runs after all the recolouring, so the flasher sees the new skin colour.
        hero.skinSpriteFlasher.SetOrigColors();
    }
    
    //GENDER
    public virtual void SetGender( PlayerGender g, PlayerColumnOption option )
    {
        // Anything other than Male is shown as "Female".
        playerGender = g;
        if(playerGender == PlayerGender.Male)
        {
            option.SetChoiceText( "Male" );
        }
        else
        {
            option.SetChoiceText( "Female" );
        }
    }
    
    //PLAYER COLOR
    public virtual void SetPlayerColor( PlayerColor c, PlayerColumnOption option )
    {
        // Each branch sets the column's own border and background colours, the label text, and
        // copies the matching preset colours from the player's indicator and HUD. A PlayerColor
        // with no branch leaves both colours at default(Color) and colorString null.
        playerColor = c;
        GUITexture b = null;
        Color borderColor = default(Color);
        Color backgroundColor = default(Color);
        string colorString = null;
        // hero.player.number is 1-based, so player 1 uses playerIndicators[0] and huds[0]. Both
        // arrays need an entry for every player number.
        PlayerIndicator playerIndicator = hero.ui.playerIndicators[hero.player.number - 1];
        PlayerHud playerHud = hero.ui.playerHudManager.huds[hero.player.number - 1];
        if(playerColor == PlayerColor.Green)
        {
            borderColor = greenColorBorder;
            backgroundColor = greenColorBackground;
            colorString = "Green";
            playerIndicator.texture.color = playerIndicator.green;
            playerIndicator.text.color = playerIndicator.textGreen;
            playerHud.background.color = playerHud.backgroundGreen;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundGreen);
        }
        else if(playerColor == PlayerColor.Red)
        {
            borderColor = redColorBorder;
            backgroundColor = redColorBackground;
            colorString = "Red";
            playerIndicator.texture.color = playerIndicator.red;
            playerIndicator.text.color = playerIndicator.textRed;
            playerHud.background.color = playerHud.backgroundRed;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundRed);
        }
        else if(playerColor == PlayerColor.Blue)
        {
            borderColor = blueColorBorder;
            backgroundColor = blueColorBackground;
            colorString = "Blue";
            playerIndicator.texture.color = playerIndicator.blue;
            playerIndicator.text.color = playerIndicator.textBlue;
            playerHud.background.color = playerHud.backgroundBlue;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundBlue);
        }
        else if(playerColor == PlayerColor.Pink)
        {
            borderColor = pinkColorBorder;
            backgroundColor = pinkColorBackground;
            colorString = "Pink";
            playerIndicator.texture.color = playerIndicator.pink;
            playerIndicator.text.color = playerIndicator.textPink;
            playerHud.background.color = playerHud.backgroundPink;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundPink);
        }
        else if(playerColor == PlayerColor.Purple)
        {
            borderColor = purpleColorBorder;
            backgroundColor = purpleColorBackground;
            colorString = "Purple";
            playerIndicator.texture.color = playerIndicator.purple;
            playerIndicator.text.color = playerIndicator.textPurple;
            playerHud.background.color = playerHud.backgroundPurple;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundPurple);
        }
        else if(playerColor == PlayerColor.Turquoise)
        {
            borderColor = turquoiseColorBorder;
            backgroundColor = turqouiseColorBackground;
            colorString = "Turquoise";
            playerIndicator.texture.color = playerIndicator.turquoise;
            playerIndicator.text.color = playerIndicator.textTurquoise;
            playerHud.background.color = playerHud.backgroundTurquoise;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundTurquoise);
        }
        else if(playerColor == PlayerColor.Orange)
        {
            borderColor = orangeColorBorder;
            backgroundColor = orangeColorBackground;
            colorString = "Orange";
            playerIndicator.texture.color = playerIndicator.orange;
            playerIndicator.text.color = playerIndicator.textOrange;
            playerHud.background.color = playerHud.backgroundOrange;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundOrange);
        }
        else if(playerColor == PlayerColor.Yellow)
        {
            borderColor = yellowColorBorder;
            backgroundColor = yellowColorBackground;
            colorString = "Yellow";
            playerIndicator.texture.color = playerIndicator.yellow;
            playerIndicator.text.color = playerIndicator.textYellow;
            playerHud.background.color = playerHud.backgroundYellow;
            playerHud.itemPopUp.SetBorderColor(playerHud.backgroundYellow);
        }
        // The glow takes the enum directly, so it runs for every value, including one with no
        // branch above.
        playerHud.hero.multiplayerGlow.SetColor(playerColor);
        option.SetChoiceText( colorString );
        // Tints every texture in borders. The positioned border fields are tinted only if they are
        // also in this list.
        foreach (GUITexture border in borders)
        {
            b = border;
            b.color = borderColor;
        }
        // The column background gets the colour picked in the branch above.
        background.color = backgroundColor;
    }
    
    //UPDATE
    public virtual void LateUpdate()
    {
        // Keyboard keys count only when hero.CanUseKeyboard() is true. Otherwise the hero's mapped
        // action is checked. GetKeyDown and GetActionDown fire once per press, so holding a key
        // moves only one step.
        bool keyUp = hero.CanUseKeyboard() && ( Input.GetKeyDown( KeyCode.W ) || Input.GetKeyDown( KeyCode.UpArrow ) );
        if(!keyUp)
        {
            keyUp = HeroInput.GetActionDown( MimAction.MoveUp, hero );
        }
        bool keyRight = hero.CanUseKeyboard() && ( Input.GetKeyDown( KeyCode.D ) || Input.GetKeyDown( KeyCode.RightArrow ) );
        if(!keyRight)
        {
            keyRight = HeroInput.GetActionDown( MimAction.MoveRight, hero );
        }
        bool keyDown = hero.CanUseKeyboard() && ( Input.GetKeyDown( KeyCode.S ) || Input.GetKeyDown( KeyCode.DownArrow ) );
        if(!keyDown)
        {
            keyDown = HeroInput.GetActionDown( MimAction.MoveDown, hero );
        }
        bool keyLeft = hero.CanUseKeyboard() && ( Input.GetKeyDown( KeyCode.A ) || Input.GetKeyDown( KeyCode.LeftArrow ) );
        if(!keyLeft)
        {
            keyLeft = HeroInput.GetActionDown( MimAction.MoveLeft, hero );
        }
        // The position of the focused row in options, used for wraparound.
        int currentIndex = options.IndexOf( currentOption );
        // Up takes priority over down when both fire in one frame. With five rows, up from index 0
        // goes to index 4, and down from index 4 goes back to 0.
        if(keyUp)
        {
            if(currentIndex == 0)
            {
                currentOption = options[options.Count - 1];
            }
            else
            {
                currentOption = options[currentIndex - 1];
            }
        }
        else if(keyDown)
        {
            if(currentIndex == (options.Count - 1))
            {
                currentOption = options[0];
            }
            else
            {
                currentOption = options[currentIndex + 1];
            }
        }
        // Rows with an empty choices list skip left/right handling. Their arrows are hidden
        // further down.
        if(currentOption.choices.Count != 0)
        {
            // The current choice is found by matching the shown text against choices. For example,
            // the colour row showing "Blue" gives 2, so right gives "Purple" and left gives
            // "Turquoise". Text missing from the list gives -1, and right then selects choices[0].
            int currentChoiceIndex = currentOption.choices.IndexOf( currentOption.choice.text );
            // Pressing P while the colour row has focus logs the choice index to the console.
            if(Input.GetKeyDown( KeyCode.P ) && currentOption.type == PlayerColumnOptionType.Color)
            {
                UnityEngine.Debug.Log( ( "currentChoiceIndex = " + currentChoiceIndex ) );
            }
            bool setChoice = false;
            // Left takes priority over right, and both wrap around the ends of choices.
            if(keyLeft)
            {
                setChoice = true;
                if(currentChoiceIndex == 0)
                {
                    currentOption.SetChoiceText( currentOption.choices[currentOption.choices.Count - 1] );
                }
                else
                {
                    currentOption.SetChoiceText( currentOption.choices[currentChoiceIndex - 1] );
                }
            }
            else if(keyRight)
            {
                setChoice = true;
                if(currentChoiceIndex == (currentOption.choices.Count - 1))
                {
                    currentOption.SetChoiceText( currentOption.choices[0] );
                }
                else
                {
                    currentOption.SetChoiceText( currentOption.choices[currentChoiceIndex + 1] );
                }
            }
            // Sends the new text back through the Set method for the row's type, so stored state,
            // labels and colours follow the displayed choice. The Name row has no branch and only
            // changes its text.
            if(setChoice)
            {
                PlayerColumnOptionType optionType = currentOption.type;
                if(optionType == PlayerColumnOptionType.Skin)
                {
                    SetSkinTone( currentOption.choice.text, currentOption );
                }
                else if(optionType == PlayerColumnOptionType.Color)
                {
                    SetPlayerColor( Player.GetPlayerColorFromString(currentOption.choice.text), currentOption );
                }
                else if(optionType == PlayerColumnOptionType.Ready)
                {
                    // Ready only when the text is exactly "Ready!"; any other text means not
                    // ready.
                    SetReadyState( ( (currentOption.choice.text == "Ready!") ? 1 : 0) != 0, currentOption );
                }
                else if(optionType == PlayerColumnOptionType.Gender)
                {
                    SetGender( ( (currentOption.choice.text == "Female") ? PlayerGender.Female : PlayerGender.Male ), currentOption );
                }
            }
        }
        // Height of player 1's HUD background. All columns are laid out relative to it.
        float panelTop = (hero.ui.playerHudManager.huds[0]).background.pixelInset.height;
        Rect inset;
        Vector2 offset;
        //BACKGROUND HEIGHT SIZING
        float backgroundHeight = ( Screen.height - 60 - panelTop );
        inset = background.pixelInset;
        inset.height = backgroundHeight;
        background.pixelInset = inset;
        //POSITION BACKGROUND
        float yPos = panelTop + 36;
        inset = background.pixelInset;
        inset.y = yPos;
        background.pixelInset = inset;
        //LAYOUT FOR DIFFERENT NUMBER OF PLAYERS
        int playerCount = hero.ui.gameInfo.heroes.Count;
        if(playerCount == 2)
        {
            // Two players use W/2 − 60 each. At W = 1920 that is 900, so player 1 spans 40 to 940
            // and player 2 spans 980 to 1880.
            float width = ( Screen.width * 0.5f - 40 - 20 );
            inset = background.pixelInset;
            inset.width = width;
            background.pixelInset = inset;
            if(playerNumber == 1)
            {
                int xPos = 40;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
            else
            {
                float xPos = Screen.width * 0.5f + 20;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
        }
        else if(playerCount == 3)
        {
            // Three players use 0.333W − 60 each, which is 579.36 at W = 1920. Player 1 starts at
            // 40, player 2 is centred at 960 − 289.68 = 670.32, and player 3 is right-aligned at
            // 1920 − 40 − 579.36 = 1300.64.
            float width = ( Screen.width * 0.333f - 40 - 20 );
            inset = background.pixelInset;
            inset.width = width;
            background.pixelInset = inset;
            if(playerNumber == 1)
            {
                int xPos = 40;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
            else if(playerNumber == 2)
            {
                float xPos = Screen.width * 0.5f - background.pixelInset.width * 0.5f;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
            else if(playerNumber == 3)
            {
                float xPos = Screen.width - 40 - background.pixelInset.width;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
        }
        else if(playerCount == 4)
        {
            // Four players use W/4 − 60 each, which is 420 at W = 1920. The x positions are 40, 40
            // + 420 + 20 = 480, 970, and 970 + 420 + 20 = 1410.
            float width = ( Screen.width * 0.25f - 40 - 20 );
            inset = background.pixelInset;
            inset.width = width;
            background.pixelInset = inset;
            if(playerNumber == 1)
            {
                int xPos = 40;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
            else if(playerNumber == 2)
            {
                float xPos = 40 + background.pixelInset.width + 20;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
            else if(playerNumber == 3)
            {
                float xPos = Screen.width * 0.5f + 10;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
            else if(playerNumber == 4)
            {
                float xPos = Screen.width * 0.5f + 10 + background.pixelInset.width + 20;
                inset = background.pixelInset;
                inset.x = xPos;
                background.pixelInset = inset;
            }
        }
        //FIND SCREEN RECT OF BACKGROUND
        Rect backgroundScreenRect = background.GetScreenRect();
        //POSITION AVATAR
        float avatarX = background.pixelInset.x + 1;
        inset = avatar.pixelInset;
        inset.x = avatarX;
        avatar.pixelInset = inset;
        float avatarY = ( backgroundScreenRect.yMax - 11 - avatar.pixelInset.height );
        inset = avatar.pixelInset;
        inset.y = avatarY;
        avatar.pixelInset = inset;
        //POSITION ALL MENU OPTION ITEMS TO MATCH THE BACKGROUND TEXTURE
        PlayerColumnOption prevOption = null;
        foreach (PlayerColumnOption option in options)
        {
            if((bool)prevOption)
            {
                Rect prevOptionBox = prevOption.box.GetScreenRect();
                offset = option.title.pixelOffset;
                offset.x = prevOption.title.pixelOffset.x;
                option.title.pixelOffset = offset;
                offset = option.title.pixelOffset;
                offset.y = prevOptionBox.yMin - 17;
                option.title.pixelOffset = offset;
            }
            else
            {
                offset = option.title.pixelOffset;
                offset.x = avatar.pixelInset.x + avatar.pixelInset.width + 4;
                option.title.pixelOffset = offset;
                offset = option.title.pixelOffset;
                offset.y = background.pixelInset.y + background.pixelInset.height - 14;
                option.title.pixelOffset = offset;
            }
            // The choice sits 4 px below its title, and the box starts 4 px left of and below the
            // choice. The choice x is reset from the title every frame, so the later +3 and arrow
            // shifts never add up across frames.
            Rect titleRect = option.title.GetScreenRect();
            offset = option.choice.pixelOffset;
            offset.x = option.title.pixelOffset.x;
            option.choice.pixelOffset = offset;
            offset = option.choice.pixelOffset;
            offset.y = titleRect.yMin - 4;
            option.choice.pixelOffset = offset;
            Rect choiceRect = option.choice.GetScreenRect();
            inset = option.box.pixelInset;
            inset.x = choiceRect.xMin - 4;
            option.box.pixelInset = inset;
            inset = option.box.pixelInset;
            inset.y = choiceRect.yMin - 4;
            option.box.pixelInset = inset;
            offset = option.choice.pixelOffset;
            offset.y = option.choice.pixelOffset.y - 3;
            option.choice.pixelOffset = offset;
            inset = option.box.pixelInset;
            // The box stretches from the choice's left edge to 6 px short of the background's
            // right edge.
            inset.width = backgroundScreenRect.xMax - choiceRect.xMin - 6;
            option.box.pixelInset = inset;
            prevOption = option;
            //EXPAND BORDERS
            inset = borderLeft.pixelInset;
            inset.x = backgroundScreenRect.xMin - borderLeft.pixelInset.width;
            borderLeft.pixelInset = inset;
            inset = borderLeft.pixelInset;
            inset.y = backgroundScreenRect.yMin;
            borderLeft.pixelInset = inset;
            inset = borderLeft.pixelInset;
            inset.height = backgroundScreenRect.height;
            borderLeft.pixelInset = inset;
            inset = borderRight.pixelInset;
            inset.x = backgroundScreenRect.xMax;
            borderRight.pixelInset = inset;
            inset = borderRight.pixelInset;
            inset.height = backgroundScreenRect.height;
            borderRight.pixelInset = inset;
            inset = borderRight.pixelInset;
            inset.y = backgroundScreenRect.yMin;
            borderRight.pixelInset = inset;
            inset = borderTop.pixelInset;
            inset.y = backgroundScreenRect.yMax;
            borderTop.pixelInset = inset;
            inset = borderTop.pixelInset;
            inset.x = borderLeft.pixelInset.x;
            borderTop.pixelInset = inset;
            // The top border starts at the left border's x and is 4 px wider than the background
            // plus the right border's width. The bottom border copies its x and width.
            float borderTopWidth = backgroundScreenRect.width + 4 + borderRight.pixelInset.width;
            inset = borderTop.pixelInset;
            inset.width = borderTopWidth;
            borderTop.pixelInset = inset;
            inset = borderBottom.pixelInset;
            inset.x = borderTop.pixelInset.x;
            borderBottom.pixelInset = inset;
            inset = borderBottom.pixelInset;
            inset.width = borderTop.pixelInset.width;
            borderBottom.pixelInset = inset;
            inset = borderBottom.pixelInset;
            inset.y = backgroundScreenRect.yMin - borderBottom.pixelInset.height;
            borderBottom.pixelInset = inset;
            //FADE TO BLACK OF ALL OTHER MENU OPTION ITEMS (TOP)
            inset = fadeToBlackTop.pixelInset;
            inset.x = backgroundScreenRect.xMin;
            fadeToBlackTop.pixelInset = inset;
            inset = fadeToBlackTop.pixelInset;
            inset.width = backgroundScreenRect.width;
            fadeToBlackTop.pixelInset = inset;
            inset = fadeToBlackTop.pixelInset;
            inset.y = backgroundScreenRect.yMax - fadeToBlackTop.pixelInset.height;
            fadeToBlackTop.pixelInset = inset;
            //FADE TO BLACK OF ALL OTHER MENU OPTION ITEMS (LEFT AND BOTTOM)
            inset = fadeToBlackLeft.pixelInset;
            inset.x = backgroundScreenRect.xMin;
            fadeToBlackLeft.pixelInset = inset;
            inset = fadeToBlackLeft.pixelInset;
            inset.y = backgroundScreenRect.yMin;
            fadeToBlackLeft.pixelInset = inset;
            inset = fadeToBlackLeft.pixelInset;
            inset.height = backgroundScreenRect.height;
            fadeToBlackLeft.pixelInset = inset;
            inset = fadeToBlackBottom.pixelInset;
            inset.y = backgroundScreenRect.yMin;
            fadeToBlackBottom.pixelInset = inset;
            inset = fadeToBlackBottom.pixelInset;
            inset.width = backgroundScreenRect.width;
            fadeToBlackBottom.pixelInset = inset;
            inset = fadeToBlackBottom.pixelInset;
            inset.x = backgroundScreenRect.xMin;
            fadeToBlackBottom.pixelInset = inset;
            //FADE TO BLACK OF ALL OTHER MENU OPTION ITEMS (RIGHT)
            inset = fadeToBlackRight.pixelInset;
            inset.x = backgroundScreenRect.xMax - fadeToBlackRight.pixelInset.width;
            fadeToBlackRight.pixelInset = inset;
            inset = fadeToBlackRight.pixelInset;
            inset.y = backgroundScreenRect.yMin;
            fadeToBlackRight.pixelInset = inset;
            inset = fadeToBlackRight.pixelInset;
            inset.height = backgroundScreenRect.height;
            fadeToBlackRight.pixelInset = inset;
            //CHOICE SELECTION RECT
            offset = option.choice.pixelOffset;
            offset.x = option.choice.pixelOffset.x + 3;
            option.choice.pixelOffset = offset;
            // Only the focused row with choices shows arrows. Its text moves right by the arrow
            // width plus 10 to clear the left arrow. The arrows sit 8 px inside the box ends and
            // are centred vertically: a 30 px box with a 14 px arrow gives y = yMin + 8.
            if((currentOption == option) && option.choices.Count != 0)
            {
                float choiceX = option.choice.pixelOffset.x + ( option.leftArrow.pixelInset.width + 10 );
                offset = option.choice.pixelOffset;
                offset.x = choiceX;
                option.choice.pixelOffset = offset;
                Rect boxRect = option.box.GetScreenRect();
                inset = option.leftArrow.pixelInset;
                inset.x = boxRect.xMin + 8;
                option.leftArrow.pixelInset = inset;
                float arrowY = boxRect.yMin + ( boxRect.height - option.leftArrow.pixelInset.height ) * 0.5f;
                inset = option.leftArrow.pixelInset;
                inset.y = arrowY;
                option.leftArrow.pixelInset = inset;
                inset = option.rightArrow.pixelInset;
                inset.y = option.leftArrow.pixelInset.y;
                option.rightArrow.pixelInset = inset;
                inset = option.rightArrow.pixelInset;
                inset.x = boxRect.xMax - 8;
                option.rightArrow.pixelInset = inset;
                Color arrowColor = option.leftArrow.color;
                // Alpha eases between 0.25 and 0.5 over the timer's second, in the direction set
                // by sshArrowFadeIn. The right arrow copies the left arrow's alpha.
                if(sshArrowFadeIn)
                {
                    arrowColor.a = Mathf.SmoothStep( 0.25f, 0.5f, sshArrow.GetPercentage() );
                }
                else
                {
                    arrowColor.a = Mathf.SmoothStep( 0.5f, 0.25f, sshArrow.GetPercentage() );
                }
                option.leftArrow.color = arrowColor;
                arrowColor = option.rightArrow.color;
                arrowColor.a = option.leftArrow.color.a;
                option.rightArrow.color = arrowColor;
                // Changes the active state only when the arrows are hidden, so a visible row's
                // arrows are not toggled every frame.
                if(!option.leftArrow.gameObject.activeSelf)
                {
                    option.leftArrow.gameObject.SetActive( true );
                    option.rightArrow.gameObject.SetActive( true );
                }
            }
            else if(option.leftArrow.gameObject.activeSelf)
            {
                option.leftArrow.gameObject.SetActive( false );
                option.rightArrow.gameObject.SetActive( false );
            }
        }
        // The frame is built from the focused row's box rectangle. The bottom edge sits 1 px
        // lower, and the right edge is 2 px taller to close the corners.
        Rect selectionRect = currentOption.box.GetScreenRect();
        //SELECTION BORDER TOP AND BOTTOM
        inset = selectionTop.pixelInset;
        inset.x = selectionRect.xMin;
        selectionTop.pixelInset = inset;
        inset = selectionTop.pixelInset;
        inset.y = selectionRect.yMax;
        selectionTop.pixelInset = inset;
        inset = selectionTop.pixelInset;
        inset.width = selectionRect.width;
        selectionTop.pixelInset = inset;
        inset = selectionBottom.pixelInset;
        inset.width = selectionRect.width;
        selectionBottom.pixelInset = inset;
        inset = selectionBottom.pixelInset;
        inset.y = selectionRect.yMin - 1;
        selectionBottom.pixelInset = inset;
        inset = selectionBottom.pixelInset;
        inset.x = selectionRect.xMin;
        selectionBottom.pixelInset = inset;
        //SELECTION BORDER LEFT
        inset = selectionLeft.pixelInset;
        inset.x = selectionRect.xMin;
        selectionLeft.pixelInset = inset;
        inset = selectionLeft.pixelInset;
        inset.y = selectionRect.yMin;
        selectionLeft.pixelInset = inset;
        inset = selectionLeft.pixelInset;
        inset.height = selectionRect.height;
        selectionLeft.pixelInset = inset;
        //SELECTION BORDER RIGHT
        inset = selectionRight.pixelInset;
        inset.x = selectionRect.xMax;
        selectionRight.pixelInset = inset;
        inset = selectionRight.pixelInset;
        inset.height = selectionRect.height + 2;
        selectionRight.pixelInset = inset;
        inset = selectionRight.pixelInset;
        inset.y = selectionRect.yMin - 1;
        selectionRight.pixelInset = inset;
        //ARROW FADE DIRECTION
        if(sshArrow.IsDone())
        {
            sshArrow = SmoothStepHelperRealTime.CreateWithDuration( 1 );
            sshArrowFadeIn = !sshArrowFadeIn;
        }
    }
}
