/*
 * Shows a full-width alert banner and animates it in and out. ShowAlert sets the text, picks the
 * background, glow and fade tints for the AlertColor, zeroes every alpha, moves the banner down
 * slightly and starts a 0.2 second fade-in; a red alert also plays the error sound and shakes the
 * screen. Each frame, Update drives all alphas and the vertical offset from ssh's progress. When
 * the fade-in ends, the component disables itself and schedules FadeOut two seconds later. FadeOut
 * starts a 0.75 second reverse animation, and the GameObject is deactivated when it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiAlert : MonoBehaviour
{
    /// <summary>
    /// Selects which set of tint fields ShowAlert copies and which alpha targets Update animates
    /// toward; it must not change between ShowAlert and the end of the fade-out.
    /// </summary>
    public AlertColor color;
    /// <summary>
    /// The alpha of each per-colour tint is the peak opacity its texture reaches at the end of the
    /// fade-in.
    /// </summary>
    public Color backgroundColorGreen;
    public Color backgroundColorOrange;
    public Color backgroundColorRed;
    public Color glowColorGreen;
    public Color glowColorOrange;
    public Color glowColorRed;
    public Color fadeColorGreen;
    public Color fadeColorOrange;
    public Color fadeColorRed;
    public GUIText text;
    public GUIText textShadow;
    public GUITexture background;
    public GUITexture glow;
    public GUITexture fadeTop;
    public GUITexture fadeBottom;
    /// <summary>
    /// Timer for the current animation phase, replaced by ShowAlert and FadeOut; Update reads its
    /// progress and IsDone on every frame.
    /// </summary>
    public SmoothStepHelperRealTime ssh;
    /// <summary>
    /// True for the fade-in phase and false for the fade-out phase; it picks which branch of Update
    /// runs.
    /// </summary>
    public bool fadingIn;
    /// <summary>
    /// Extra textures faded together with the banner; their peak alpha is always 0.5 rather than a
    /// per-colour value.
    /// </summary>
    public List<GUITexture> textures = new List<GUITexture>();
    public virtual void ShowAlert(string newText, AlertColor newColor, Hero hero)
    {
        // Cancels a FadeOut still scheduled by an earlier alert, so a new alert is not faded out
        // two seconds after the previous one finished.
        CancelInvoke();
        color = newColor;
        text.text = newText;
        textShadow.text = newText;
        // Text starts fully transparent and reaches alpha 1 at the end of the fade-in.
        Color color2 = text.color;
        color2.a = 0;
        text.color = color2;
        Color color4 = textShadow.color;
        color4.a = 0;
        textShadow.color = color4;
        switch (color)
        {
            case AlertColor.Green:
            {
                background.color = backgroundColorGreen;
                glow.color = glowColorGreen;
                fadeTop.color = fadeColorGreen;
                fadeBottom.color = fadeColorGreen;
                break;
            }
            case AlertColor.Orange:
            {
                background.color = backgroundColorOrange;
                glow.color = glowColorOrange;
                fadeTop.color = fadeColorOrange;
                fadeBottom.color = fadeColorOrange;
                break;
            }
            case AlertColor.Red:
            {
                background.color = backgroundColorRed;
                glow.color = glowColorRed;
                fadeTop.color = glowColorRed;
                fadeBottom.color = glowColorRed;
                // Only the red alert has side effects beyond colour: a sound through the hero's UI
                // and a screen shake, so hero must be non-null for red alerts.
                hero.ui.vm.PlaySoundEffect(hero.ui.massiveGui.errorSound);
                hero.ShakeScreen();
                break;
            }
        }
        // The tints copied above include their own alphas, so each one is zeroed afterwards; the
        // fade-in then raises it from 0 back to the tint's alpha.
        Color color6 = background.color;
        color6.a = 0;
        background.color = color6;
        Color color8 = glow.color;
        color8.a = 0;
        glow.color = color8;
        Color color10 = fadeTop.color;
        color10.a = 0;
        fadeTop.color = color10;
        Color color12 = fadeBottom.color;
        color12.a = 0;
        fadeBottom.color = color12;
        // Entries that are not GUITexture are coerced by the Boo runtime before their alpha is
        // zeroed.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(textures);
        while (enumerator.MoveNext()) {
            object current = enumerator.Current;
            if (!(current is GUITexture))
                current = RuntimeServices.Coerce(current, typeof(GUITexture));
            GUITexture item = (GUITexture)current;
            Color color14 = item.color;
            color14.a = 0;
            item.color = color14;
            UnityRuntimeServices.Update(enumerator, item);
        }
        fadingIn = true;
        // The banner starts 0.015 below its rest height and slides up to 0 during the fade-in.
        Vector3 localPosition = transform.localPosition;
        localPosition.y = -(0.015f);
        transform.localPosition = localPosition;
        ssh = SmoothStepHelperRealTime.CreateWithDuration(0.2f);
        ((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert))).enabled = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Can also be called directly; it restarts the animation from the peak alphas, so calling it
    /// during the fade-in makes the alphas jump to their peak before fading.
    /// </summary>
    public virtual void FadeOut()
    {
        fadingIn = false;
        ssh = SmoothStepHelperRealTime.CreateWithDuration(0.75f);
        ((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert))).enabled = true;
    }

    /// <summary>
    /// Both branches map ssh's progress through Mathf.SmoothStep, which clamps its t to 0..1; for
    /// example halfway through a fade-in, the text alpha is SmoothStep(0, 1, 0.5) = 0.5 and the
    /// offset is -0.0075.
    /// </summary>
    public virtual void Update()
    {
        GUITexture gUITexture = null;
        // Fade-in: every alpha rises from 0 to its peak and the offset rises from -0.015 to 0.
        if (fadingIn)
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(textures);
            while (enumerator.MoveNext()) {
                object current = enumerator.Current;
                if (!(current is GUITexture))
                    current = RuntimeServices.Coerce(current, typeof(GUITexture));
                gUITexture = (GUITexture)current;
                Color color = gUITexture.color;
                color.a = Mathf.SmoothStep(0, 0.5f, ssh.GetPercentage());
                gUITexture.color = color;
                UnityRuntimeServices.Update(enumerator, gUITexture);
            }
            switch (color)
            {
                case AlertColor.Green:
                {
                    Color color3 = background.color;
                    color3.a = Mathf.SmoothStep(0, backgroundColorGreen.a, ssh.GetPercentage());
                    background.color = color3;
                    Color color5 = glow.color;
                    color5.a = Mathf.SmoothStep(0, glowColorGreen.a, ssh.GetPercentage());
                    glow.color = color5;
                    Color color7 = fadeTop.color;
                    color7.a = Mathf.SmoothStep(0, fadeColorGreen.a, ssh.GetPercentage());
                    fadeTop.color = color7;
                    Color color9 = fadeBottom.color;
                    color9.a = Mathf.SmoothStep(0, fadeColorGreen.a, ssh.GetPercentage());
                    fadeBottom.color = color9;
                    break;
                }
                case AlertColor.Orange:
                {
                    Color color45 = background.color;
                    color45.a = Mathf.SmoothStep(0, backgroundColorOrange.a, ssh.GetPercentage());
                    background.color = color45;
                    Color color47 = glow.color;
                    color47.a = Mathf.SmoothStep(0, glowColorOrange.a, ssh.GetPercentage());
                    glow.color = color47;
                    Color color49 = fadeTop.color;
                    color49.a = Mathf.SmoothStep(0, fadeColorOrange.a, ssh.GetPercentage());
                    fadeTop.color = color49;
                    Color color51 = fadeBottom.color;
                    color51.a = Mathf.SmoothStep(0, fadeColorOrange.a, ssh.GetPercentage());
                    fadeBottom.color = color51;
                    break;
                }
                case AlertColor.Red:
                {
                    Color color11 = background.color;
                    color11.a = Mathf.SmoothStep(0, backgroundColorRed.a, ssh.GetPercentage());
                    background.color = color11;
                    Color color13 = glow.color;
                    color13.a = Mathf.SmoothStep(0, glowColorRed.a, ssh.GetPercentage());
                    glow.color = color13;
                    Color color15 = fadeTop.color;
                    color15.a = Mathf.SmoothStep(0, fadeColorRed.a, ssh.GetPercentage());
                    fadeTop.color = color15;
                    Color color17 = fadeBottom.color;
                    color17.a = Mathf.SmoothStep(0, fadeColorRed.a, ssh.GetPercentage());
                    fadeBottom.color = color17;
                    break;
                }
            }
            Color color19 = text.color;
            color19.a = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
            text.color = color19;
            Color color21 = textShadow.color;
            color21.a = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
            textShadow.color = color21;
            Vector3 localPosition = transform.localPosition;
            localPosition.y = Mathf.SmoothStep(-(0.015f), 0, ssh.GetPercentage());
            transform.localPosition = localPosition;
            // Disabling stops further frames from recomputing the final values; FadeOut re-enables
            // the component when the scheduled call runs.
            if (ssh.IsDone())
            {
                ((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert))).enabled = false;
                Invoke("FadeOut", 2);
            }
        }
        else
        {
            IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(textures);
            while (enumerator2.MoveNext()) {
                object current2 = enumerator2.Current;
                if (!(current2 is GUITexture))
                    current2 = RuntimeServices.Coerce(current2, typeof(GUITexture));
                gUITexture = (GUITexture)current2;
                Color color23 = gUITexture.color;
                color23.a = Mathf.SmoothStep(0.5f, 0, ssh.GetPercentage());
                gUITexture.color = color23;
                UnityRuntimeServices.Update(enumerator2, gUITexture);
            }
            switch (color)
            {
                case AlertColor.Green:
                {
                    Color color25 = background.color;
                    color25.a = Mathf.SmoothStep(backgroundColorGreen.a, 0, ssh.GetPercentage());
                    background.color = color25;
                    Color color27 = glow.color;
                    color27.a = Mathf.SmoothStep(glowColorGreen.a, 0, ssh.GetPercentage());
                    glow.color = color27;
                    Color color29 = fadeTop.color;
                    color29.a = Mathf.SmoothStep(fadeColorGreen.a, 0, ssh.GetPercentage());
                    fadeTop.color = color29;
                    Color color31 = fadeBottom.color;
                    color31.a = Mathf.SmoothStep(fadeColorGreen.a, 0, ssh.GetPercentage());
                    fadeBottom.color = color31;
                    break;
                }
                case AlertColor.Orange:
                {
                    Color color53 = background.color;
                    color53.a = Mathf.SmoothStep(backgroundColorOrange.a, 0, ssh.GetPercentage());
                    background.color = color53;
                    Color color55 = glow.color;
                    color55.a = Mathf.SmoothStep(glowColorOrange.a, 0, ssh.GetPercentage());
                    glow.color = color55;
                    Color color57 = fadeTop.color;
                    color57.a = Mathf.SmoothStep(fadeColorOrange.a, 0, ssh.GetPercentage());
                    fadeTop.color = color57;
                    Color color59 = fadeBottom.color;
                    color59.a = Mathf.SmoothStep(fadeColorOrange.a, 0, ssh.GetPercentage());
                    fadeBottom.color = color59;
                    break;
                }
                case AlertColor.Red:
                {
                    Color color33 = background.color;
                    color33.a = Mathf.SmoothStep(backgroundColorRed.a, 0, ssh.GetPercentage());
                    background.color = color33;
                    Color color35 = glow.color;
                    color35.a = Mathf.SmoothStep(glowColorRed.a, 0, ssh.GetPercentage());
                    glow.color = color35;
                    Color color37 = fadeTop.color;
                    color37.a = Mathf.SmoothStep(fadeColorRed.a, 0, ssh.GetPercentage());
                    fadeTop.color = color37;
                    Color color39 = fadeBottom.color;
                    color39.a = Mathf.SmoothStep(fadeColorRed.a, 0, ssh.GetPercentage());
                    fadeBottom.color = color39;
                    break;
                }
            }
            Color color41 = text.color;
            color41.a = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
            text.color = color41;
            Color color43 = textShadow.color;
            color43.a = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
            textShadow.color = color43;
            Vector3 localPosition3 = transform.localPosition;
            localPosition3.y = Mathf.SmoothStep(0, -(0.015f), ssh.GetPercentage());
            transform.localPosition = localPosition3;
            // Deactivating the GameObject hides the banner until the next ShowAlert calls
            // SetActive(true).
            if (ssh.IsDone())
            {
                ((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert))).enabled = false;
                gameObject.SetActive(false);
            }
        }
    }

    public virtual void Main()
    {
    }
}
