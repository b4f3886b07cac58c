/// <summary>
/// Holds one action's keyboard key and gamepad button name, and turns them into the label shown for
/// a given hero's controller type.
/// </summary>
[System.Serializable]
public class HeroInputOption
{
    public UnityEngine.KeyCode keyboardKeyCode;
    public string gamepadButtonString;
    
    public virtual string GetDisplayName(Hero hero)
    {
        // Player numbers are 1-based here: player 1 reads entry 0, and a number outside the array
        // throws.
        var playerInput = hero.ui.gameInfo.playerInputTypes[hero.player.number - 1];
        
        System.String displayKey;
        if(playerInput == LocalCoopSetupInputType.Keyboard)
        {
            displayKey = keyboardKeyCode.ToString();
        }
        else
        {
            displayKey = gamepadButtonString;
            // Drops the first three characters, so "P1 A / Cross" becomes "A / Cross"; strings
            // shorter than three characters are kept whole.
            if(displayKey.Length >= 3)
            {
                displayKey = displayKey.Substring(3);
            }
        }
        var buttonName = displayKey;
        // Combined names are split by controller type. Xbox gets the left half and every other
        // type gets the right half, so "A / Cross" shows "Cross" for PlayStation. Names not in
        // this list are returned unchanged.
        if(buttonName == "Back / Select")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "Back" : "Select");
        }
        else if(buttonName == "A / Cross")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "A" : "Cross");
        }
        else if(buttonName == "B / Circle")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "B" : "Circle");
        }
        else if(buttonName == "X / Square")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "X" : "Square");
        }
        else if(buttonName == "Y / Triangle")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "Y" : "Triangle");
        }
        else if(buttonName == "Left Bumper / L1")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "Left Bumper" : "L1");
        }
        else if(buttonName == "Left Trigger / L2")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "Left Trigger" : "L2");
        }
        else if(buttonName == "Right Bumper / R1")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "Right Bumper" : "R1");
        }
        else if(buttonName == "Right Trigger / R2")
        {
            displayKey = (playerInput == LocalCoopSetupInputType.Xbox ? "Right Trigger" : "R2");
        }
        return displayKey;
    }
    
}
