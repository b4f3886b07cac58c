/*
 * Flashes a glow behind a HUD stat icon when the hero's stat grows. Start records the current
 * health, coins, small keys and souls, and gives the heart, coin, key and soul glows near-instant
 * helpers. Each LateUpdate compares those stats to the recorded values. On a rise it restarts that
 * glow with a 0.66 s helper and records the new value. It then sets each glow's alpha by
 * SmoothStep from 0.5 down to 0 over its helper's percentage. Start must run before LateUpdate,
 * since the recorded values begin there.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerHudGlowHelper : MonoBehaviour
{
    public PlayerHud hud;
    public GUITexture heartGlow;
    public GUITexture coinGlow;
    public GUITexture keyGlow;
    public GUITexture soulGlow;
    public GUITexture swordGlow;
    public SmoothStepHelper sshHeartGlow;
    public SmoothStepHelper sshCoinGlow;
    public SmoothStepHelper sshKeyGlow;
    public SmoothStepHelper sshSoulGlow;
    public SmoothStepHelper sshSwordGlow;
    public int lastHealthCount;
    public int lastCoinCount;
    public int lastKeyCount;
    public int lastAttackCount;
    public int lastSoulCount;

    public virtual void Start()
    {
        lastHealthCount = hud.hero.health;
        lastCoinCount = hud.hero.coins;
        lastKeyCount = hud.hero.smallKeys;
        lastSoulCount = hud.hero.souls;
        sshHeartGlow = SmoothStepHelper.CreateWithDuration(0.01f);
        sshCoinGlow = SmoothStepHelper.CreateWithDuration(0.01f);
        sshKeyGlow = SmoothStepHelper.CreateWithDuration(0.01f);
        sshSoulGlow = SmoothStepHelper.CreateWithDuration(0.01f);
    }

    public virtual void LateUpdate()
    {
        // The record only moves on an increase. If health goes 100 → 40 → 70, nothing flashes,
        // because 70 is still below the recorded 100; the next flash needs more than 100.
        if (hud.hero.health > lastHealthCount)
        {
            sshHeartGlow = SmoothStepHelper.CreateWithDuration(0.66f);
            lastHealthCount = hud.hero.health;
        }
        if (hud.hero.coins > lastCoinCount)
        {
            sshCoinGlow = SmoothStepHelper.CreateWithDuration(0.66f);
            lastCoinCount = hud.hero.coins;
        }
        if (hud.hero.smallKeys > lastKeyCount)
        {
            sshKeyGlow = SmoothStepHelper.CreateWithDuration(0.66f);
            lastKeyCount = hud.hero.smallKeys;
        }
        // Souls also flash when they fall from above zero to exactly zero, for example 3 → 0.
        // Recording 0 means any later gain flashes again.
        if (hud.hero.souls > lastSoulCount || lastSoulCount > 0 && hud.hero.souls == 0)
        {
            sshSoulGlow = SmoothStepHelper.CreateWithDuration(0.66f);
            lastSoulCount = hud.hero.souls;
        }
        // A percentage of 0 gives alpha 0.5, and 1 gives alpha 0.
        float single = Mathf.SmoothStep(0.5f, 0f, sshHeartGlow.GetPercentage());
        Color color = heartGlow.color;
        float single1 = single;
        color.a = single1;
        heartGlow.color = color;
        float percentage = Mathf.SmoothStep(0.5f, 0f, sshCoinGlow.GetPercentage());
        Color color1 = coinGlow.color;
        float single2 = percentage;
        color1.a = single2;
        coinGlow.color = color1;
        float single3 = Mathf.SmoothStep(0.5f, 0f, sshKeyGlow.GetPercentage());
        Color color2 = keyGlow.color;
        float single4 = single3;
        color2.a = single4;
        keyGlow.color = color2;
        float percentage1 = Mathf.SmoothStep(0.5f, 0f, sshSoulGlow.GetPercentage());
        Color color3 = soulGlow.color;
        float single5 = percentage1;
        color3.a = single5;
        soulGlow.color = color3;
    }

    public virtual void Main()
    {
    }
}
