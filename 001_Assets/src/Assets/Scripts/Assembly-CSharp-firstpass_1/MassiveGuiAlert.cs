using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class MassiveGuiAlert : MonoBehaviour
{
    public AlertColor color;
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
    public SmoothStepHelperRealTime ssh;
    public bool fadingIn;
    public List<GUITexture> textures = new List<GUITexture>();
    public virtual void ShowAlert(string newText, AlertColor newColor, Hero hero)
    {
        CancelInvoke();
        color = newColor;
        text.text = newText;
        textShadow.text = newText;
        int num = 0;
        Color color2 = text.color;
        float num2 = color2.a = num;
        Color color3 = text.color = color2;
        int num3 = 0;
        Color color4 = textShadow.color;
        float num4 = color4.a = num3;
        Color color5 = textShadow.color = color4;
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
                hero.ui.vm.PlaySoundEffect(hero.ui.massiveGui.errorSound);
                hero.ShakeScreen();
                break;
            }
        }
        int num5 = 0;
        Color color6 = background.color;
        float num6 = color6.a = num5;
        Color color7 = background.color = color6;
        int num7 = 0;
        Color color8 = glow.color;
        float num8 = color8.a = num7;
        Color color9 = glow.color = color8;
        int num9 = 0;
        Color color10 = fadeTop.color;
        float num10 = color10.a = num9;
        Color color11 = fadeTop.color = color10;
        int num11 = 0;
        Color color12 = fadeBottom.color;
        float num12 = color12.a = num11;
        Color color13 = fadeBottom.color = color12;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(textures);
        while (enumerator.MoveNext()) {
            object current = enumerator.Current;
            if (!(current is GUITexture))
                current = RuntimeServices.Coerce(current, typeof(GUITexture));
            GUITexture item = (GUITexture)current;
            int num13 = 0;
            Color color14 = item.color;
            float num14 = color14.a = num13;
            Color color15 = item.color = color14;
            UnityRuntimeServices.Update(enumerator, (object)item);
        }
        fadingIn = true;
        float num15 = -(0.015f);
        Vector3 localPosition = transform.localPosition;
        float num16 = localPosition.y = num15;
        Vector3 localPosition2 = transform.localPosition = localPosition;
        ssh = SmoothStepHelperRealTime.CreateWithDuration(0.2f);
        ((Behaviour)((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert)))).enabled = true;
        gameObject.SetActive(true);
    }

    public virtual void FadeOut()
    {
        fadingIn = false;
        ssh = SmoothStepHelperRealTime.CreateWithDuration(0.75f);
        ((Behaviour)((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert)))).enabled = true;
    }

    public virtual void Update()
    {
        GUITexture gUITexture = null;
        if (fadingIn)
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(textures);
            while (enumerator.MoveNext()) {
                object current = enumerator.Current;
                if (!(current is GUITexture))
                    current = RuntimeServices.Coerce(current, typeof(GUITexture));
                gUITexture = (GUITexture)current;
                float num = Mathf.SmoothStep(0, 0.5f, ssh.GetPercentage());
                Color color = gUITexture.color;
                float a = color.a = num;
                Color color2 = gUITexture.color = color;
                UnityRuntimeServices.Update(enumerator, (object)gUITexture);
            }
            switch (color)
            {
                case AlertColor.Green:
                {
                    float num2 = Mathf.SmoothStep(0, backgroundColorGreen.a, ssh.GetPercentage());
                    Color color3 = background.color;
                    float a2 = color3.a = num2;
                    Color color4 = background.color = color3;
                    float num3 = Mathf.SmoothStep(0, glowColorGreen.a, ssh.GetPercentage());
                    Color color5 = glow.color;
                    float a3 = color5.a = num3;
                    Color color6 = glow.color = color5;
                    float num4 = Mathf.SmoothStep(0, fadeColorGreen.a, ssh.GetPercentage());
                    Color color7 = fadeTop.color;
                    float a4 = color7.a = num4;
                    Color color8 = fadeTop.color = color7;
                    float num5 = Mathf.SmoothStep(0, fadeColorGreen.a, ssh.GetPercentage());
                    Color color9 = fadeBottom.color;
                    float a5 = color9.a = num5;
                    Color color10 = fadeBottom.color = color9;
                    break;
                }
                case AlertColor.Orange:
                {
                    float num27 = Mathf.SmoothStep(0, backgroundColorOrange.a, ssh.GetPercentage());
                    Color color45 = background.color;
                    float a23 = color45.a = num27;
                    Color color46 = background.color = color45;
                    float num28 = Mathf.SmoothStep(0, glowColorOrange.a, ssh.GetPercentage());
                    Color color47 = glow.color;
                    float a24 = color47.a = num28;
                    Color color48 = glow.color = color47;
                    float num29 = Mathf.SmoothStep(0, fadeColorOrange.a, ssh.GetPercentage());
                    Color color49 = fadeTop.color;
                    float a25 = color49.a = num29;
                    Color color50 = fadeTop.color = color49;
                    float num30 = Mathf.SmoothStep(0, fadeColorOrange.a, ssh.GetPercentage());
                    Color color51 = fadeBottom.color;
                    float a26 = color51.a = num30;
                    Color color52 = fadeBottom.color = color51;
                    break;
                }
                case AlertColor.Red:
                {
                    float num6 = Mathf.SmoothStep(0, backgroundColorRed.a, ssh.GetPercentage());
                    Color color11 = background.color;
                    float a6 = color11.a = num6;
                    Color color12 = background.color = color11;
                    float num7 = Mathf.SmoothStep(0, glowColorRed.a, ssh.GetPercentage());
                    Color color13 = glow.color;
                    float a7 = color13.a = num7;
                    Color color14 = glow.color = color13;
                    float num8 = Mathf.SmoothStep(0, fadeColorRed.a, ssh.GetPercentage());
                    Color color15 = fadeTop.color;
                    float a8 = color15.a = num8;
                    Color color16 = fadeTop.color = color15;
                    float num9 = Mathf.SmoothStep(0, fadeColorRed.a, ssh.GetPercentage());
                    Color color17 = fadeBottom.color;
                    float a9 = color17.a = num9;
                    Color color18 = fadeBottom.color = color17;
                    break;
                }
            }
            float num10 = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
            Color color19 = text.color;
            float a10 = color19.a = num10;
            Color color20 = text.color = color19;
            float num11 = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
            Color color21 = textShadow.color;
            float a11 = color21.a = num11;
            Color color22 = textShadow.color = color21;
            float num12 = Mathf.SmoothStep(-(0.015f), 0, ssh.GetPercentage());
            Vector3 localPosition = transform.localPosition;
            float num13 = localPosition.y = num12;
            Vector3 localPosition2 = transform.localPosition = localPosition;
            if (ssh.IsDone())
            {
                ((Behaviour)((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert)))).enabled = false;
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
                float num14 = Mathf.SmoothStep(0.5f, 0, ssh.GetPercentage());
                Color color23 = gUITexture.color;
                float a12 = color23.a = num14;
                Color color24 = gUITexture.color = color23;
                UnityRuntimeServices.Update(enumerator2, (object)gUITexture);
            }
            switch (color)
            {
                case AlertColor.Green:
                {
                    float num15 = Mathf.SmoothStep(backgroundColorGreen.a, 0, ssh.GetPercentage());
                    Color color25 = background.color;
                    float a13 = color25.a = num15;
                    Color color26 = background.color = color25;
                    float num16 = Mathf.SmoothStep(glowColorGreen.a, 0, ssh.GetPercentage());
                    Color color27 = glow.color;
                    float a14 = color27.a = num16;
                    Color color28 = glow.color = color27;
                    float num17 = Mathf.SmoothStep(fadeColorGreen.a, 0, ssh.GetPercentage());
                    Color color29 = fadeTop.color;
                    float a15 = color29.a = num17;
                    Color color30 = fadeTop.color = color29;
                    float num18 = Mathf.SmoothStep(fadeColorGreen.a, 0, ssh.GetPercentage());
                    Color color31 = fadeBottom.color;
                    float a16 = color31.a = num18;
                    Color color32 = fadeBottom.color = color31;
                    break;
                }
                case AlertColor.Orange:
                {
                    float num31 = Mathf.SmoothStep(backgroundColorOrange.a, 0, ssh.GetPercentage());
                    Color color53 = background.color;
                    float a27 = color53.a = num31;
                    Color color54 = background.color = color53;
                    float num32 = Mathf.SmoothStep(glowColorOrange.a, 0, ssh.GetPercentage());
                    Color color55 = glow.color;
                    float a28 = color55.a = num32;
                    Color color56 = glow.color = color55;
                    float num33 = Mathf.SmoothStep(fadeColorOrange.a, 0, ssh.GetPercentage());
                    Color color57 = fadeTop.color;
                    float a29 = color57.a = num33;
                    Color color58 = fadeTop.color = color57;
                    float num34 = Mathf.SmoothStep(fadeColorOrange.a, 0, ssh.GetPercentage());
                    Color color59 = fadeBottom.color;
                    float a30 = color59.a = num34;
                    Color color60 = fadeBottom.color = color59;
                    break;
                }
                case AlertColor.Red:
                {
                    float num19 = Mathf.SmoothStep(backgroundColorRed.a, 0, ssh.GetPercentage());
                    Color color33 = background.color;
                    float a17 = color33.a = num19;
                    Color color34 = background.color = color33;
                    float num20 = Mathf.SmoothStep(glowColorRed.a, 0, ssh.GetPercentage());
                    Color color35 = glow.color;
                    float a18 = color35.a = num20;
                    Color color36 = glow.color = color35;
                    float num21 = Mathf.SmoothStep(fadeColorRed.a, 0, ssh.GetPercentage());
                    Color color37 = fadeTop.color;
                    float a19 = color37.a = num21;
                    Color color38 = fadeTop.color = color37;
                    float num22 = Mathf.SmoothStep(fadeColorRed.a, 0, ssh.GetPercentage());
                    Color color39 = fadeBottom.color;
                    float a20 = color39.a = num22;
                    Color color40 = fadeBottom.color = color39;
                    break;
                }
            }
            float num23 = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
            Color color41 = text.color;
            float a21 = color41.a = num23;
            Color color42 = text.color = color41;
            float num24 = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
            Color color43 = textShadow.color;
            float a22 = color43.a = num24;
            Color color44 = textShadow.color = color43;
            float num25 = Mathf.SmoothStep(0, -(0.015f), ssh.GetPercentage());
            Vector3 localPosition3 = transform.localPosition;
            float num26 = localPosition3.y = num25;
            Vector3 localPosition4 = transform.localPosition = localPosition3;
            if (ssh.IsDone())
            {
                ((Behaviour)((MassiveGuiAlert)GetComponent(typeof(MassiveGuiAlert)))).enabled = false;
                gameObject.SetActive(false);
            }
        }
    }

    public virtual void Main()
    {
    }
}
