/*
 * Shows the picked-up item pop-up above a player's HUD. SetText cancels any pending hide and lets
 * the base class fill the text. It then positions the box, hides the triangle, activates the
 * object and schedules Hide for 3 s later. Reposition runs here and, while the pop-up is active,
 * every frame from PlayerHud. It aligns the pop-up with the HUD background and places it above the
 * avatar, higher when the interaction text is shown. It also fits the four borders around the
 * pop-up's background. SetBorderColor colours these borders and the HUD's interaction-text borders
 * together.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerHudItemPopUp : HeroEquipmentText
{
    public PlayerHud playerHud;
    public GUITexture triangle;
    public GUITexture borderTop;
    public GUITexture borderBottom;
    public GUITexture borderLeft;
    public GUITexture borderRight;

    public virtual void SetBorderColor(Color c)
    {
        borderTop.color = c;
        borderBottom.color = c;
        borderLeft.color = c;
        borderRight.color = c;
        playerHud.interactionText.borderTop.color = c;
        playerHud.interactionText.borderBottom.color = c;
        playerHud.interactionText.borderLeft.color = c;
        playerHud.interactionText.borderRight.color = c;
    }

    public override bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero)
    {
        // Cancelling first lets a new item replace the shown one and still get a full 3 s before
        // hiding.
        CancelInvoke();
        base.SetText(newTitleText, newTitleColor, newStars, newDescription, correspondingGameObject, hero);
        Reposition();
        triangle.gameObject.SetActive(false);
        gameObject.SetActive(true);
        Invoke("Hide", 3);
        // Always returns false.
        return false;
    }

    public virtual void Reposition()
    {
        Rect screenRect = playerHud.avatar.GetScreenRect();
        Rect rect = playerHud.background.GetScreenRect();
        // When the interaction text is active, the pop-up is raised by that box's height plus a 6
        // px gap.
        float single = (!playerHud.interactionText.gameObject.activeSelf ? 0f : playerHud.interactionText.background.pixelInset.height + 6f);
        // Positions are fractions of the screen. A background xMin of 109 on a 1000 px screen
        // gives (109-9)/1000 = 0.1.
        float single1 = (rect.xMin - 9f) / (float)Screen.width;
        Vector3 vector3 = transform.position;
        float single2 = single1;
        vector3.x = single2;
        transform.position = vector3;
        // Y adds the avatar top, 4 + 5 + 14 px of spacing, the interaction offset and the pop-up's
        // height. The height is taken as an absolute value, so a negative inset height still
        // counts. For example, avatar yMax 100, no interaction text and height 60 give 183/720 ≈
        // 0.254 on a 720 px screen.
        float single3 = ((screenRect.yMax + 4f) + single + 5f + 14f + Mathf.Abs(background.pixelInset.height)) / (float)Screen.height;
        Vector3 vector31 = transform.position;
        float single4 = single3;
        vector31.y = single4;
        transform.position = vector31;
        // The borders follow the pop-up background. The top border uses its y, x and width, and
        // the bottom border sits at y + height - 1.
        float single5 = background.pixelInset.y;
        Rect pixelInset = borderTop.pixelInset;
        float single6 = single5;
        pixelInset.y = single6;
        borderTop.pixelInset = pixelInset;
        float single7 = background.pixelInset.x;
        Rect rect1 = borderTop.pixelInset;
        float single8 = single7;
        rect1.x = single8;
        borderTop.pixelInset = rect1;
        float single9 = background.pixelInset.width;
        Rect pixelInset1 = borderTop.pixelInset;
        float single10 = single9;
        pixelInset1.width = single10;
        borderTop.pixelInset = pixelInset1;
        // The side borders start 1 px above y and are 2 px shorter than the background. The left
        // border sits 1 px left of x and the right border at x + width.
        float single11 = background.pixelInset.y + 1f;
        Rect rect2 = borderLeft.pixelInset;
        float single12 = single11;
        rect2.y = single12;
        borderLeft.pixelInset = rect2;
        float single13 = background.pixelInset.x - 1f;
        Rect pixelInset2 = borderLeft.pixelInset;
        float single14 = single13;
        pixelInset2.x = single14;
        borderLeft.pixelInset = pixelInset2;
        float single15 = background.pixelInset.height - 2f;
        Rect rect3 = borderLeft.pixelInset;
        float single16 = single15;
        rect3.height = single16;
        borderLeft.pixelInset = rect3;
        float single17 = background.pixelInset.y + 1f;
        Rect pixelInset3 = borderRight.pixelInset;
        float single18 = single17;
        pixelInset3.y = single18;
        borderRight.pixelInset = pixelInset3;
        float single19 = background.pixelInset.x + background.pixelInset.width;
        Rect rect4 = borderRight.pixelInset;
        float single20 = single19;
        rect4.x = single20;
        borderRight.pixelInset = rect4;
        float single21 = background.pixelInset.height - 2f;
        Rect pixelInset4 = borderRight.pixelInset;
        float single22 = single21;
        pixelInset4.height = single22;
        borderRight.pixelInset = pixelInset4;
        float single23 = background.pixelInset.x;
        Rect rect5 = borderBottom.pixelInset;
        float single24 = single23;
        rect5.x = single24;
        borderBottom.pixelInset = rect5;
        float single25 = (background.pixelInset.y + background.pixelInset.height) - 1f;
        Rect pixelInset5 = borderBottom.pixelInset;
        float single26 = single25;
        pixelInset5.y = single26;
        borderBottom.pixelInset = pixelInset5;
        float single27 = background.pixelInset.width;
        Rect rect6 = borderBottom.pixelInset;
        float single28 = single27;
        rect6.width = single28;
        borderBottom.pixelInset = rect6;
    }

    public override void Hide()
    {
        // Cancelling here also stops a Hide that SetText scheduled from firing later.
        CancelInvoke();
        gameObject.SetActive(false);
    }
}
