/*
 * Drives one player's on-screen HUD from the hero it is bound to. Init binds the hero and adds
 * this HUD to the HUD manager's list once. It names the object by player number, copies the
 * display name into the name text and its shadow, hides the item pop-up and gives the interaction
 * text to the hero. Each LateUpdate refreshes the stat texts and lays out the interaction box and
 * its borders above the background. It also scales the health bar, fades the damage glow and moves
 * the soul object under the heart icon. ShowDamageGlow restarts the glow fade that LateUpdate
 * reads.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerHud : MonoBehaviour
{
    public Hero hero;
    public InteractionText interactionText;
    public GUITexture background;
    public GUITexture backgroundBlackTop;
    public GUITexture bevel;
    public GUITexture avatar;
    public GUITexture avatarWall;
    public GUIText nameText;
    public GUIText nameTextShadow;
    public GUITexture heart;
    public GUIText healthText;
    public GUITexture sword;
    public GUIText attackText;
    public GUIText soulText;
    public GUITexture key;
    public GUIText keyText;
    public GUITexture coin;
    public GUIText coinText;
    public Color backgroundGreen;
    public Color backgroundRed;
    public Color backgroundYellow;
    public Color backgroundBlue;
    public Color backgroundTurquoise;
    public Color backgroundOrange;
    public Color backgroundPurple;
    public Color backgroundPink;
    public PlayerHudIsShaking isShaking;
    public PlayerHudItemPopUp itemPopUp;
    public GUITexture healthBar;
    public GUITexture healthBarBackground;
    public GUITexture healthBarWhiteLine;
    public GUITexture damageGlow;
    public SmoothStepHelper sshDamageGlow;
    public GameObject soul;

    public virtual void Init(Hero newHero)
    {
        hero = newHero;
        // The Contains check stops a repeated Init from adding this HUD to the manager's list
        // twice.
        PlayerHud me = (PlayerHud)GetComponent(typeof(PlayerHud));
        if (!hero.ui.playerHudManager.huds.Contains(me))
            hero.ui.playerHudManager.huds.Add(me);
        // Player 2, for example, becomes "Player2HUD".
        gameObject.name = "Player" + hero.player.number + "HUD";
        nameText.text = hero.player.displayName;
        nameTextShadow.text = nameText.text;
        itemPopUp.Hide();
        hero.interactionText = interactionText;
        // This duration is far shorter than the 1.5 s in ShowDamageGlow, so the helper LateUpdate
        // reads from the start finishes almost at once.
        sshDamageGlow = SmoothStepHelper.CreateWithDuration(0.01f);
    }

    public virtual void ShowDamageGlow()
    {
        // Replacing the helper restarts the fade. LateUpdate maps its percentage through
        // SmoothStep from alpha 0.45 at 0 down to 0 at 1.
        sshDamageGlow = SmoothStepHelper.CreateWithDuration(1.5f);
    }

    public virtual void LateUpdate()
    {
        // The Unity object check is false while hero is unassigned or destroyed, so nothing is
        // written before Init.
        if (hero)
        {
            healthText.text = NumberHelper.NumberFormat(hero.health) + " / " + NumberHelper.NumberFormat(hero.maxHealth);
            attackText.text = NumberHelper.NumberFormat(hero.GetCurrentBaseDamageWithWeapon());
            soulText.text = NumberHelper.NumberFormat(hero.souls) + " / " + NumberHelper.NumberFormat(hero.maxSouls);
            keyText.text = hero.smallKeys.ToString();
            coinText.text = NumberHelper.NumberFormat(hero.coins);
            // Order matters here. The box's y is set first, then UpdateBackgroundWidth runs, and
            // every border reads the box's inset only after that. Moving a step would place the
            // borders using stale values.
            if (interactionText.gameObject.activeSelf)
            {
                // The interaction box sits 5 px above the HUD background's top edge. For example,
                // background y 20 and height 80 give a box y of 105.
                float single = background.pixelInset.y + background.pixelInset.height + 5;
                Rect pixelInset = interactionText.background.pixelInset;
                float single1 = single;
                pixelInset.y = single1;
                interactionText.background.pixelInset = pixelInset;
                interactionText.UpdateBackgroundWidth();
                // The text sits 10 px above the box's y.
                float single2 = interactionText.background.pixelInset.y + 10f;
                Vector2 pixelOffset = interactionText.GetComponent<GUIText>().pixelOffset;
                float single3 = single2;
                pixelOffset.y = single3;
                interactionText.GetComponent<GUIText>().pixelOffset = pixelOffset;
                // The top border goes at box y + height, and the bottom border 1 px below box y.
                // Both take the box's width.
                float single4 = interactionText.background.pixelInset.y + interactionText.background.pixelInset.height;
                Rect rect = interactionText.borderTop.pixelInset;
                float single5 = single4;
                rect.y = single5;
                interactionText.borderTop.pixelInset = rect;
                float single6 = interactionText.background.pixelInset.width;
                Rect pixelInset1 = interactionText.borderTop.pixelInset;
                float single7 = single6;
                pixelInset1.width = single7;
                interactionText.borderTop.pixelInset = pixelInset1;
                float single8 = interactionText.background.pixelInset.y - 1f;
                Rect pixelInset2 = interactionText.borderBottom.pixelInset;
                float single9 = single8;
                pixelInset2.y = single9;
                interactionText.borderBottom.pixelInset = pixelInset2;
                float single10 = interactionText.background.pixelInset.width;
                Rect rect1 = interactionText.borderBottom.pixelInset;
                float single11 = single10;
                rect1.width = single11;
                interactionText.borderBottom.pixelInset = rect1;
                // The right border goes at the box's right edge and the left border 1 px left of
                // its x. Both start 1 px below the box and are 2 px taller, reaching 1 px past its
                // top.
                float single12 = interactionText.background.pixelInset.x + interactionText.background.pixelInset.width;
                Rect pixelInset3 = interactionText.borderRight.pixelInset;
                float single13 = single12;
                pixelInset3.x = single13;
                interactionText.borderRight.pixelInset = pixelInset3;
                float single14 = interactionText.background.pixelInset.y - 1f;
                Rect rect2 = interactionText.borderRight.pixelInset;
                float single15 = single14;
                rect2.y = single15;
                interactionText.borderRight.pixelInset = rect2;
                float single16 = interactionText.background.pixelInset.height + 2f;
                Rect pixelInset4 = interactionText.borderRight.pixelInset;
                float single17 = single16;
                pixelInset4.height = single17;
                interactionText.borderRight.pixelInset = pixelInset4;
                float single18 = interactionText.background.pixelInset.height + 2f;
                Rect rect3 = interactionText.borderLeft.pixelInset;
                float single19 = single18;
                rect3.height = single19;
                interactionText.borderLeft.pixelInset = rect3;
                float single20 = interactionText.background.pixelInset.y - 1f;
                Rect pixelInset5 = interactionText.borderLeft.pixelInset;
                float single21 = single20;
                pixelInset5.y = single21;
                interactionText.borderLeft.pixelInset = pixelInset5;
                float single22 = interactionText.background.pixelInset.x - 1f;
                Rect rect4 = interactionText.borderLeft.pixelInset;
                float single23 = single22;
                rect4.x = single23;
                interactionText.borderLeft.pixelInset = rect4;
            }
            if (itemPopUp.gameObject.activeSelf)
                itemPopUp.Reposition();
            // Health is divided as floats, so 30/120 gives 0.25. With a 202 px background that
            // yields a bar (202-2)*0.25 = 50 px wide. A maxHealth of 0 gives Infinity or NaN
            // rather than an exception.
            float single24 = (float)hero.health / (float)hero.maxHealth;
            float pixelInset6 = (float)(healthBarBackground.pixelInset.width - 2) * single24;
            Rect rect5 = healthBar.pixelInset;
            float single25 = pixelInset6;
            rect5.width = single25;
            healthBar.pixelInset = rect5;
            float single26 = Mathf.SmoothStep(0.45f, 0f, sshDamageGlow.GetPercentage());
            Color color = damageGlow.color;
            float single27 = single26;
            color.a = single27;
            damageGlow.color = color;
            // The soul is placed at the heart's horizontal centre, 14 px below its bottom. That
            // point is converted to world space through the above-the-GUI camera, then local z is
            // forced to 200 so depth does not depend on the conversion.
            Rect screenRect = heart.GetScreenRect();
            Vector3 vector = hero.ui.aboveTheGuiCamera.ScreenToWorldPoint(new Vector3(screenRect.center.x, screenRect.yMin - 14f, 0f));
            soul.transform.position = vector;
            int num = 200;
            Vector3 localPosition = soul.transform.localPosition;
            float single28 = (float)num;
            localPosition.z = single28;
            soul.transform.localPosition = localPosition;
            // While the controller button is shown, it is pinned at pixel offset (7, 103) every
            // frame.
            if (interactionText.controllerButton.gameObject.activeSelf)
            {
                int single29 = 7;
                Vector2 pixelOffset1 = interactionText.controllerButton.pixelOffset;
                float single30 = (float)single29;
                pixelOffset1.x = single30;
                interactionText.controllerButton.pixelOffset = pixelOffset1;
                int single31 = 103;
                Vector2 vector1 = interactionText.controllerButton.pixelOffset;
                float single32 = (float)single31;
                vector1.y = single32;
                interactionText.controllerButton.pixelOffset = vector1;
            }
        }
    }

    public virtual void Main()
    {
    }
}
