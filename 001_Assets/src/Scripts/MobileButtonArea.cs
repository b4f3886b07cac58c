/*
 * Turns raw touches into per-frame button flags for a mobile control layout, and keeps the
 * on-screen buttons in step with game state. Update clears the flags, then tests every touch
 * against screen-fraction zones. When the triangle panel is shown those zones are menu arrows,
 * escape and confirm; otherwise they are inventory, pause, next item, interact, shield, attack and
 * jump. Afterwards Update derives attackUp and fades the button images. LateUpdate then updates
 * labels, shows or hides images and moves the escape and confirm buttons beside the menu panels.
 * The next Update's hit tests read those positions and the interact image's active state, and only
 * the shield flag carries over between frames, as a toggle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MobileButtonArea : MonoBehaviour
{
    public Hero hero;
    /// <summary>
    /// Each action has a held flag and a ...Down flag. The held flag is true while a touch in its
    /// zone is Began, Moved or Stationary; the Down flag is true only in the frame the touch began.
    /// Ended or Canceled touches set nothing, so both clear in the frame the finger lifts.
    /// </summary>
    public bool jump;
    public bool jumpDown;
    public bool attack;
    public bool attackDown;
    public bool attackUp;
    /// <summary>
    /// Not cleared at the start of Update, so it keeps its value across frames and is flipped by
    /// taps in the shield zone.
    /// </summary>
    public bool shield;
    public bool shieldDown;
    public bool shieldUp;
    public bool interact;
    public bool interactDown;
    public bool nextItemDown;
    public GameObject panel;
    public Image top;
    public Image bottomLeft;
    public Image bottomRight;
    public Text bottomLeftText;
    public Image interactImage;
    public Text pauseText;
    public GameObject trianglePanel;
    public Image triangleUpImage;
    public Image triangleDownImage;
    /// <summary>
    /// Same held/Down pairing as the action flags, for the up and down menu arrows at the left edge
    /// while the triangle panel is shown.
    /// </summary>
    public bool triangleUp;
    public bool triangleUp_Down;
    public bool triangleDown;
    public bool triangleDown_Down;
    public Image escapeImage;
    public bool escape;
    public bool escapeDown;
    public Image confirmImage;
    public bool confirm;
    public bool confirmDown;
    public bool showInventory;
    public bool showInventoryDown;
    public bool pause;
    public bool pauseDown;
    /// <summary>
    /// Set only in the frame a touch begins on the high-score screen, on the left or right half of
    /// its kittens rect.
    /// </summary>
    public bool highScoreLeftDown;
    public bool highScoreRightDown;
    public GameObject youAcquiredAnItem;
    /// <summary>
    /// Set true in Start; nothing in these two files clears them.
    /// </summary>
    public bool needToShowHowToSwitchItems;
    public GameObject youAcquiredAGarment;
    public bool needToShowHowToOpenInventory;

    /// <summary>
    /// The triangle panel is activated before it is deactivated, so it ends inactive. If the object
    /// had never been active, this also runs Unity's Awake and OnEnable on its components once.
    /// </summary>
    public void DisableGameObjects()
    {
        this.trianglePanel.SetActive(true);
        this.trianglePanel.SetActive(false);
        this.pauseText.gameObject.SetActive(false);
        this.panel.SetActive(false);
        this.interactImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-enables the interact image's parent and the main panel, which DisableGameObjects may have
    /// hidden.
    /// </summary>
    public void Start()
    {
        this.needToShowHowToSwitchItems = true;
        this.needToShowHowToOpenInventory = true;
        this.interactImage.transform.parent.gameObject.SetActive(true);
        this.panel.SetActive(true);
    }

    /// <summary>
    /// Returns true when at least one touch is in its Began phase this frame; with no touches the
    /// loop is skipped and it returns false.
    /// </summary>
    public static bool AnyTouchDown()
    {
        bool result = false;
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int touchIndex = 0; (touchIndex < touches.Length); touchIndex++)
            {
                Touch i = touches[touchIndex];
                if (i.phase == TouchPhase.Began)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    public void Update()
    {
        // Captured before the reset so that attackUp can be set after the loop when attack drops
        // from true to false.
        bool wasAttackingBeforeThisUpdate = this.attack;

        // Every flag except shield is cleared, so a flag stays true only if some touch sets it
        // again this frame.
        this.jump = false;
        this.jumpDown = false;
        this.attack = false;
        this.attackDown = false;
        this.attackUp = false;

        bool wasShieldingBeforeThisUpdate = this.shield;
        this.shieldDown = false;
        this.shieldUp = false;

        this.interact = false;
        this.interactDown = false;
        this.nextItemDown = false;

        this.triangleUp = false;
        this.triangleUp_Down = false;
        this.triangleDown = false;
        this.triangleDown_Down = false;

        this.escape = false;
        this.escapeDown = false;

        this.confirm = false;
        this.confirmDown = false;

        this.showInventory = false;
        this.showInventoryDown = false;

        this.pause = false;
        this.pauseDown = false;

        this.highScoreLeftDown = false;
        this.highScoreRightDown = false;

        // Places this object at the world point under 85% of screen width and 33% of screen
        // height, which is the jump/attack split used below.
        this.transform.position = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 0.85f, Screen.height * 0.33f));

        // The triangle panel is shown while the big menu is open and not sliding down. It is
        // hidden otherwise, and this choice switches the touch handling between menu mode and game
        // mode.
        if ((this.hero.ui.massiveGui.gameObject.activeSelf && !this.trianglePanel.activeSelf) && !this.hero.ui.massiveGui.slidingDown)
        {
            this.trianglePanel.SetActive(true);
        }
        else if ((!this.hero.ui.massiveGui.gameObject.activeSelf || this.hero.ui.massiveGui.slidingDown) && this.trianglePanel.activeSelf)
        {
            this.trianglePanel.SetActive(false);
        }
        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int touchIndex = 0; (touchIndex < touches.Length); touchIndex++)
            {
                Touch i = touches[touchIndex];
                Vector2 touchingInputPosition = i.position;
                // Mirrors a negative x back onto the screen. For example, with width 1080, x =
                // -100 becomes |100 - 1080| = 980.
                if (touchingInputPosition.x < 0)
                {
                    touchingInputPosition.x *= -1;
                    touchingInputPosition.x = (Mathf.Abs((touchingInputPosition.x - Screen.width)));
                }

                // Checked independently of the zones below, so the same touch can also trigger a
                // game or menu button.
                if (this.hero.ui.highScoresGUI.gameObject.activeSelf && i.phase == TouchPhase.Began)
                {
                    Rect rect = this.hero.ui.highScoresGUI.kittens.GetScreenRect();
                    // Only touches at or above 50 pixels below the rect's bottom edge count. A
                    // touch exactly on the centre x sets neither side.
                    if (touchingInputPosition.y >= (rect.yMin - 50))
                    {
                        if (touchingInputPosition.x < rect.center.x)
                        {
                            this.highScoreLeftDown = true;
                        }
                        else if (touchingInputPosition.x > rect.center.x)
                        {
                            this.highScoreRightDown = true;
                        }
                    }
                }

                // Menu mode: only escape, the arrows and confirm are tested, so no game action can
                // fire while the panel is shown.
                if (this.trianglePanel.activeSelf)
                {

                    // The anchored position is compared directly with the touch's screen pixels,
                    // giving a 120-pixel square around it. LateUpdate writes screen-rect
                    // coordinates into this position, so the two agree.
                    Vector2 escapeButtonPosition = this.escapeImage.GetComponent<RectTransform>().anchoredPosition;
                    if ((((touchingInputPosition.x >= (escapeButtonPosition.x - 60))
                                && (touchingInputPosition.x <= (escapeButtonPosition.x + 60))) && (touchingInputPosition.y >= (escapeButtonPosition.y - 60))) && (touchingInputPosition.y <= (escapeButtonPosition.y + 60)))
                    {
                        if (i.phase == TouchPhase.Began)
                        {
                            this.escapeDown = true;
                            this.escape = true;
                        }
                        else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                        {
                            this.escapeDown = false;
                            this.escape = true;
                        }
                    }
                    else if (touchingInputPosition.x <= (Screen.width * 0.125f))
                    {
                        // The left 12.5% strip is split at half height: the upper half is up and
                        // the lower half is down. A touch exactly at half height sets neither.
                        if (touchingInputPosition.y > (Screen.height * 0.5f))
                        {
                            if (i.phase == TouchPhase.Began)
                            {
                                this.triangleUp_Down = true;
                                this.triangleUp = true;
                            }
                            else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                            {
                                this.triangleUp_Down = false;
                                this.triangleUp = true;
                            }
                        }
                        else if (touchingInputPosition.y < (Screen.height * 0.5f))
                        {
                            if (i.phase == TouchPhase.Began)
                            {
                                this.triangleDown_Down = true;
                                this.triangleDown = true;
                            }
                            else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                            {
                                this.triangleDown_Down = false;
                                this.triangleDown = true;
                            }
                        }
                    }
                    else
                    {
                        // Confirm uses the same ±60-pixel square test. It is reached only when the
                        // touch is neither on escape nor in the arrow strip.
                        Vector2 confirmButtonPos = this.confirmImage.GetComponent<RectTransform>().anchoredPosition;
                        if (((touchingInputPosition.x >= (confirmButtonPos.x - 60)) && (touchingInputPosition.x <= (confirmButtonPos.x + 60))) && ((touchingInputPosition.y >= (confirmButtonPos.y - 60)) && (touchingInputPosition.y <= (confirmButtonPos.y + 60))))
                        {
                            if (i.phase == TouchPhase.Began)
                            {
                                this.confirmDown = true;
                                this.confirm = true;
                            }
                            else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                            {
                                this.confirmDown = false;
                                this.confirm = true;
                            }
                        }
                    }

                }

                else if ((((touchingInputPosition.x >= (Screen.width * 0.4f))
                            && (touchingInputPosition.x <= (Screen.width * 0.6f))) && (touchingInputPosition.y >= (Screen.height * 0.4f))) && (touchingInputPosition.y <= (Screen.height * 0.6f)))
                {
                    // Centre zone, 40–60% on both axes. The first tap also marks the inventory as
                    // shown for the tutorial.
                    if (i.phase == TouchPhase.Began)
                    {
                        this.showInventoryDown = true;
                        this.showInventory = true;
                        this.hero.ui.tutorial.inventoryHasBeenShown = true;
                    }
                    else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                    {
                        this.showInventoryDown = false;
                        this.showInventory = true;

                    }
                }
                else if ((((touchingInputPosition.x >= (Screen.width * 0.4f))
                            && (touchingInputPosition.x <= (Screen.width * 0.6f))) && (touchingInputPosition.y <= (Screen.height * 0.1f))))
                {
                    // Bottom 10% of the middle band. It is tested after the centre zone, so the
                    // two zones cannot both match.
                    if (i.phase == TouchPhase.Began)
                    {
                        this.pauseDown = true;
                        this.pause = true;
                    }
                    else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                    {
                        this.pauseDown = false;
                        this.pause = true;

                    }
                }

                else if (touchingInputPosition.x <= (Screen.width * 0.2f))
                {
                    // Left 20% strip: only a new touch in its top quarter counts, and holding it
                    // has no effect. Touches between 20% and 50% of width fall through every
                    // branch and set nothing.
                    if ((i.phase == TouchPhase.Began) && (touchingInputPosition.y >= (Screen.height * 0.75f)))
                    {
                        this.nextItemDown = true;
                    }
                }
                else if (touchingInputPosition.x > (Screen.width * 0.5f))
                {

                    // Holds screen-pixel fractions, not a world position. The y value (32% of
                    // height) splits the shield band from the attack/jump row, and the x value
                    // (85.5% of width) splits attack from jump.
                    Vector3 interactionTextWorldPos = new Vector3((Screen.width * 0.855f), (Screen.height * 0.32f), 0);
                    // Interact takes the top third of the right half, but only while its image is
                    // visible. Otherwise that area falls through to the shield band.
                    if (this.interactImage.gameObject.activeSelf && (touchingInputPosition.y >= (Screen.height * 0.66f)))
                    {
                        if (i.phase == TouchPhase.Began)
                        {
                            this.interactDown = true;
                            this.interact = true;
                        }
                        else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                        {
                            this.interactDown = false;
                            this.interact = true;
                        }
                    }
                    else if (touchingInputPosition.y >= interactionTextWorldPos.y)
                    {
                        // Tap toggle. When the shield is on, a tap raises shieldUp and turns it
                        // off; when it is off, a tap sets shieldDown and shield. Two new touches
                        // in one frame toggle it twice. No toggle happens while hero.CanDoStuff()
                        // is false.
                        if (this.hero.CanDoStuff() && (i.phase == TouchPhase.Began))
                        {
                            if (this.shield)
                            {
                                this.shieldUp = true;
                            }

                            // Computed from the value before the toggle: shield true gives
                            // shieldDown false and shield false; shield false gives both true.
                            this.shieldDown = !this.shield;
                            this.shield = this.shieldDown;
                        }
                        else if (this.shield && ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary)))
                        {
                            this.shieldDown = false;
                            this.shield = true;
                        }
                    }
                    else if (touchingInputPosition.x <= interactionTextWorldPos.x)
                    {
                        // Attack covers the lower right area from 50% to 85.5% of width, below 32%
                        // of height.
                        if (i.phase == TouchPhase.Began)
                        {
                            this.attackDown = true;
                            this.attack = true;
                        }
                        else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                        {
                            this.attackDown = false;
                            this.attack = true;
                        }
                    }
                    else if (touchingInputPosition.x > interactionTextWorldPos.x)
                    {

                        // Jump covers the strip right of 85.5% of width, below 32% of height.
                        if (i.phase == TouchPhase.Began)
                        {
                            this.jumpDown = true;
                            this.jump = true;
                        }
                        else if ((i.phase == TouchPhase.Moved) || (i.phase == TouchPhase.Stationary))
                        {
                            this.jumpDown = false;
                            this.jump = true;
                        }
                    }
                }
            }
        }

        // attackUp is true for exactly one frame, the first frame with no attack touch after a
        // frame with one.
        if (wasAttackingBeforeThisUpdate && !this.attack)
        {
            this.attackUp = true;
        }

        // Starting an attack drops an active shield. shieldUp is not raised here, unlike a shield
        // tap.
        if ((this.attackDown && this.shield) && this.hero.CanDoStuff())
        {
            this.shield = false;
            this.shieldDown = false;
        }

        // The alpha shows the pressed state: the shield image is 0.66 while on and 0.25 while off.
        // The attack and jump images are 0.75 while held and 0.25 otherwise.
        float topImageTransparency = (!this.shield) ? 0.25f : 0.66f;
        Color topTransparency = this.top.color;
        topTransparency.a = topImageTransparency;
        this.top.color = topTransparency;


        float bottomLeftImageTransparency = (!this.attack) ? 0.25f : 0.75f;
        Color bottomLeftTransparency = this.bottomLeft.color;
        bottomLeftTransparency.a = bottomLeftImageTransparency;
        this.bottomLeft.color = bottomLeftTransparency;

        float bottomRightImageTransparency = (!this.jump) ? 0.25f : 0.75f;
        Color bottomRightTransparency = this.bottomRight.color;
        bottomRightTransparency.a = bottomRightImageTransparency;
        this.bottomRight.color = bottomRightTransparency;

        if (this.trianglePanel.activeSelf)
        {

            // The menu images only fade to 0.75 when idle and go fully opaque at 1 while pressed.
            // They are updated only while the panel is shown.
            float triangleUpImageTransparency = (!this.triangleUp) ? 0.75f : 1;
            Color triangleUpTransparency = this.triangleUpImage.color;
            triangleUpTransparency.a = triangleUpImageTransparency;
            this.triangleUpImage.color = triangleUpTransparency;


            float triangleDownImageTransparency = (!this.triangleDown) ? 0.75f : 1;
            Color triangleDownTransparency = this.triangleDownImage.color;
            triangleDownTransparency.a = triangleDownImageTransparency;
            this.triangleDownImage.color = triangleDownTransparency;

            float confirmButtonImageTransparency = (!this.confirm) ? 0.75f : 1;
            Color confirmImageTransparency = this.confirmImage.color;
            confirmImageTransparency.a = confirmButtonImageTransparency;
            this.confirmImage.color = confirmImageTransparency;
        }

        // The game button panel is visible exactly when hero.CanDoStuff() is true. The panel is
        // only switched when its state differs.
        if (this.panel.activeSelf && !this.hero.CanDoStuff())
        {
            this.panel.SetActive(false);
        }
        else if (!this.panel.activeSelf && this.hero.CanDoStuff())
        {
            this.panel.SetActive(true);
        }
    }

    public void LateUpdate()
    {
        // The left button's label reads Consume when the equipped item has a Consumable component,
        // and Attack otherwise.
        if (this.hero.inventory.equippedItem.gameObject.GetComponent(typeof(Consumable)))
        {
            this.bottomLeftText.text = "Consume";
        }
        else
        {
            this.bottomLeftText.text = "Attack";
        }

        // The interact image follows the interaction text's visibility, which in turn gates the
        // interact zone in the next Update.
        if (this.hero.ui.interactionText.gameObject.activeSelf && !this.interactImage.gameObject.activeSelf)
        {
            this.interactImage.gameObject.SetActive(true);
        }
        else if (!this.hero.ui.interactionText.gameObject.activeSelf && this.interactImage.gameObject.activeSelf)
        {
            this.interactImage.gameObject.SetActive(false);
        }
        if (this.trianglePanel.activeSelf)
        {
            // The confirm button is shown only when the selected menu item has non-empty action
            // text.
            if ((this.hero.ui.massiveGui.currentCategory.selectedItem.actionText.Length > 0) && !this.confirmImage.gameObject.activeSelf)
            {
                this.confirmImage.gameObject.SetActive(true);
            }
            else if ((this.hero.ui.massiveGui.currentCategory.selectedItem.actionText.Length <= 0) && this.confirmImage.gameObject.activeSelf)
            {
                this.confirmImage.gameObject.SetActive(false);
            }

            if (this.hero.ui.massiveGui.gameObject.activeSelf)
            {
                if (this.escapeImage.gameObject.activeSelf)
                {
                    // Moves escape to the top-left corner (xMin, yMax) of the menu background's
                    // screen rect. Update hit-tests against this anchored position in the next
                    // frame.
                    Rect rect = this.hero.ui.massiveGui.background.GetScreenRect();
                    float offSetFromEdgeY2 = rect.yMax;
                    Vector2 vector2 = this.escapeImage.GetComponent<RectTransform>().anchoredPosition;
                    vector2.y = offSetFromEdgeY2;
                    this.escapeImage.GetComponent<RectTransform>().anchoredPosition = vector2;
                    float offSetFromEdgeX2 = rect.xMin;
                    Vector2 vector21 = this.escapeImage.GetComponent<RectTransform>().anchoredPosition;
                    vector21.x = offSetFromEdgeX2;
                    this.escapeImage.GetComponent<RectTransform>().anchoredPosition = vector21;
                }
                if (this.confirmImage.gameObject.activeSelf)
                {
                    // Confirm sits at the right panel's top-right corner, 10 pixels lower and 11
                    // pixels further right.
                    Rect rectConfirm = this.hero.ui.massiveGui.rightPanel.background.GetScreenRect();
                    float offSetFromEdgeY = (rectConfirm.yMax - 10);
                    Vector2 vector22 = this.confirmImage.GetComponent<RectTransform>().anchoredPosition;
                    vector22.y = offSetFromEdgeY;
                    this.confirmImage.GetComponent<RectTransform>().anchoredPosition = vector22;
                    float offSetFromEdgeX = (rectConfirm.xMax + 11);
                    Vector2 vector23 = this.confirmImage.GetComponent<RectTransform>().anchoredPosition;
                    vector23.x = offSetFromEdgeX;
                    this.confirmImage.GetComponent<RectTransform>().anchoredPosition = vector23;
                }
            }
        }

        // Hides the equipment text when cutscene bars and pause text are both shown, and shows it
        // when neither is. The block at the end runs later and sets the final state.
        if (this.hero.ui.cutsceneBlackBars.activeSelf && this.pauseText.gameObject.activeSelf)
        {
            this.hero.ui.heroEquipmentText.gameObject.SetActive(false);
        }
        else if (!this.hero.ui.cutsceneBlackBars.activeSelf && !this.pauseText.gameObject.activeSelf)
        {
            this.hero.ui.heroEquipmentText.gameObject.SetActive(true);
        }

        // When the hero is dead the pause text is hidden, so the final block below also hides the
        // equipment text.
        if (!this.hero.isAlive && this.pauseText.gameObject.activeSelf)
        {
            this.pauseText.gameObject.SetActive(false);
        }


        // Runs last, so at the end of each LateUpdate the equipment text is visible exactly when
        // the pause text is.
        if (this.pauseText.gameObject.activeSelf && !this.hero.ui.heroEquipmentText.gameObject.activeSelf)
        {
            this.hero.ui.heroEquipmentText.gameObject.SetActive(true);
        }
        else if (!this.pauseText.gameObject.activeSelf && this.hero.ui.heroEquipmentText.gameObject.activeSelf)
        {
            this.hero.ui.heroEquipmentText.gameObject.SetActive(false);
        }
    }
}
