/// <summary>
/// Turns one player's analog stick, d-pad and right trigger axes into key-style booleans that other
/// code polls through the public fields. In each Update it reads nine raw axes, named with the
/// player's "P&lt;n&gt; " prefix, decides for each whether it is held, and then updates a pair of
/// flags. The _getKey flag stays true for as long as the input is held. The _getKeyDown flag is
/// true only in the first frame of a press, so a reader that does not check every frame can miss
/// it. The trigger's held test depends on the operating system and controller type, and its raw
/// value is also stored.
/// </summary>
[System.Serializable]
public class HeroInputAxisHelper : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Supplies the player number for the axis names, the controller type for the trigger test and
    /// the UI debug label; it must be set before the first Update.
    /// </summary>
    public Hero hero;
    
    /// <summary>
    /// Press edges: each is set in the frame its direction first passes the threshold and cleared
    /// in the next Update, whether or not the input is still held.
    /// </summary>
    public bool thumbstickUp_getKeyDown;
    public bool thumbstickDown_getKeyDown;
    public bool thumbstickLeft_getKeyDown;
    public bool thumbstickRight_getKeyDown;
    
    public bool dpadUp_getKeyDown;
    public bool dpadDown_getKeyDown;
    public bool dpadLeft_getKeyDown;
    public bool dpadRight_getKeyDown;
    
    public bool rightTrigger_getKeyDown;
    
    
    /// <summary>
    /// Held states: true in every frame the direction is past its threshold, and false from the
    /// first frame it is not.
    /// </summary>
    public bool thumbstickUp_getKey;
    public bool thumbstickDown_getKey;
    public bool thumbstickLeft_getKey;
    public bool thumbstickRight_getKey;
    
    public bool dpadUp_getKey;
    public bool dpadDown_getKey;
    public bool dpadLeft_getKey;
    public bool dpadRight_getKey;
    
    public bool rightTrigger_getKey;
    
    
    /// <summary>
    /// Raw trigger axis from the most recent Update, stored whatever the held test decided.
    /// </summary>
    public float rightTriggerValue;
    
    /// <summary>
    /// Recomputed in every Update from the running platform, so any value set from outside is
    /// overwritten.
    /// </summary>
    public bool mac;
    
    public virtual void Update()
    {
        Hero _hero1 = hero;
        // The axis names must exist in the Input Manager; for player 2 the first read is "P2 Left
        // Stick Y Axis".
        string inputPrefix = "P" + hero.player.number + " ";
        // Stick up is a Y value at or below -0.5; the negated comparison makes the threshold
        // itself count as held.
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "Left Stick Y Axis") > -0.5f))
        {
            // With the axis at -0.8 for three frames, the first frame sets both flags, the second
            // finds getKey already true and clears getKeyDown, and the third keeps getKey true and
            // getKeyDown false.
            if(thumbstickUp_getKey)
            {
                if(thumbstickUp_getKeyDown)
                {
                    thumbstickUp_getKeyDown = false;
                }
            }
            else
            {
                thumbstickUp_getKey = true;
                thumbstickUp_getKeyDown = true;
            }
        }
        else
        {
            // A release, e.g. the axis back at -0.2, clears both flags, so the next press produces
            // a new edge.
            if(thumbstickUp_getKey)
            {
                thumbstickUp_getKey = false;
            }
            if(thumbstickUp_getKeyDown)
            {
                thumbstickUp_getKeyDown = false;
            }
        }
        // Stick down is the mirror case, with Y at or above 0.5.
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "Left Stick Y Axis") < 0.5f))
        {
            if(thumbstickDown_getKey)
            {
                if(thumbstickDown_getKeyDown)
                {
                    thumbstickDown_getKeyDown = false;
                }
            }
            else
            {
                thumbstickDown_getKey = true;
                thumbstickDown_getKeyDown = true;
            }
        }
        else
        {
            if(thumbstickDown_getKey)
            {
                thumbstickDown_getKey = false;
            }
            if(thumbstickDown_getKeyDown)
            {
                thumbstickDown_getKeyDown = false;
            }
        }
        // Left and right use the X axis the same way: at or below -0.5 is left, and at or above
        // 0.5 is right.
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "Left Stick X Axis") > -0.5f))
        {
            if(thumbstickLeft_getKey)
            {
                if(thumbstickLeft_getKeyDown)
                {
                    thumbstickLeft_getKeyDown = false;
                }
            }
            else
            {
                thumbstickLeft_getKey = true;
                thumbstickLeft_getKeyDown = true;
            }
        }
        else
        {
            if(thumbstickLeft_getKey)
            {
                thumbstickLeft_getKey = false;
            }
            if(thumbstickLeft_getKeyDown)
            {
                thumbstickLeft_getKeyDown = false;
            }
        }
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "Left Stick X Axis") < 0.5f))
        {
            if(thumbstickRight_getKey)
            {
                if(thumbstickRight_getKeyDown)
                {
                    thumbstickRight_getKeyDown = false;
                }
            }
            else
            {
                thumbstickRight_getKey = true;
                thumbstickRight_getKeyDown = true;
            }
        }
        else
        {
            if(thumbstickRight_getKey)
            {
                thumbstickRight_getKey = false;
            }
            if(thumbstickRight_getKeyDown)
            {
                thumbstickRight_getKeyDown = false;
            }
        }
        // The d-pad Y axis has the opposite sign to the stick: up is at or above 0.5 and down is
        // at or below -0.5.
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "D-Pad Y Axis") < 0.5f))
        {
            if(dpadUp_getKey)
            {
                if(dpadUp_getKeyDown)
                {
                    dpadUp_getKeyDown = false;
                }
            }
            else
            {
                dpadUp_getKey = true;
                dpadUp_getKeyDown = true;
            }
        }
        else
        {
            if(dpadUp_getKey)
            {
                dpadUp_getKey = false;
            }
            if(dpadUp_getKeyDown)
            {
                dpadUp_getKeyDown = false;
            }
        }
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "D-Pad Y Axis") > -0.5f))
        {
            if(dpadDown_getKey)
            {
                if(dpadDown_getKeyDown)
                {
                    dpadDown_getKeyDown = false;
                }
            }
            else
            {
                dpadDown_getKey = true;
                dpadDown_getKeyDown = true;
            }
        }
        else
        {
            if(dpadDown_getKey)
            {
                dpadDown_getKey = false;
            }
            if(dpadDown_getKeyDown)
            {
                dpadDown_getKeyDown = false;
            }
        }
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "D-Pad X Axis") > -0.5f))
        {
            if(dpadLeft_getKey)
            {
                if(dpadLeft_getKeyDown)
                {
                    dpadLeft_getKeyDown = false;
                }
            }
            else
            {
                dpadLeft_getKey = true;
                dpadLeft_getKeyDown = true;
            }
        }
        else
        {
            if(dpadLeft_getKey)
            {
                dpadLeft_getKey = false;
            }
            if(dpadLeft_getKeyDown)
            {
                dpadLeft_getKeyDown = false;
            }
        }
        if(!(UnityEngine.Input.GetAxisRaw(inputPrefix + "D-Pad X Axis") < 0.5f))
        {
            if(dpadRight_getKey)
            {
                if(dpadRight_getKeyDown)
                {
                    dpadRight_getKeyDown = false;
                }
            }
            else
            {
                dpadRight_getKey = true;
                dpadRight_getKeyDown = true;
            }
        }
        else
        {
            if(dpadRight_getKey)
            {
                dpadRight_getKey = false;
            }
            if(dpadRight_getKeyDown)
            {
                dpadRight_getKeyDown = false;
            }
        }
        // Stays false on macOS when the controller type is neither PlayStation nor Xbox, so the
        // trigger never registers there.
        bool getRightTrigger = false;
        mac = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor;
        if(mac)
        {
            if(_hero1.GetPlayerInputType() == LocalCoopSetupInputType.PlayStation)
            {
                // On macOS with a PlayStation controller a reading near either end counts, so -0.9
                // or 0.7 is held while 0.2 is not.
                getRightTrigger = !(UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis") > -0.5f) || !(UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis") < 0.5f);
            }
            else
            {
                if(_hero1.GetPlayerInputType() == LocalCoopSetupInputType.Xbox)
                {
                    // On macOS with an Xbox controller any reading at or below 0 counts as held.
                    getRightTrigger = !(UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis") > 0);
                }
            }
        }
        else
        {
            if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.LinuxPlayer)
            {
                // On Linux only the low end counts: -0.6 is held and 0.6 is not.
                getRightTrigger = !(UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis") > -0.5f);
            }
            else
            {
                // On other platforms the magnitude decides, so -0.5 and 0.5 both count as held and
                // 0.4 does not.
                getRightTrigger = !(UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis")) < 0.5f);
            }
        }
        // The raw trigger reading is written as text only while the debug label is active.
        if(hero.ui.debugRightTrigger.gameObject.activeSelf)
        {
            hero.ui.debugRightTrigger.text = UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis").ToString();
        }
        rightTriggerValue = UnityEngine.Input.GetAxisRaw(inputPrefix + "Right Trigger Axis");
        // Same held and edge update as the directions above.
        if(getRightTrigger)
        {
            if(rightTrigger_getKey)
            {
                if(rightTrigger_getKeyDown)
                {
                    rightTrigger_getKeyDown = false;
                }
            }
            else
            {
                rightTrigger_getKey = true;
                rightTrigger_getKeyDown = true;
            }
        }
        else
        {
            if(rightTrigger_getKey)
            {
                rightTrigger_getKey = false;
            }
            if(rightTrigger_getKeyDown)
            {
                rightTrigger_getKeyDown = false;
            }
        }
    }
    
}
