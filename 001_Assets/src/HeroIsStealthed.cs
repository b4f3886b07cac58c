/// <summary>
/// Fades the hero into stealth and back out. FadeOut records which sprite renderers to fade along
/// with their current colors, shows the eyes and dagger glow at zero alpha, and enables this
/// component. Update then blends over 0.75 s: it darkens the skin, fades the recorded renderers to
/// transparent and brings in the eyes and glow, then disables itself when done. Unstealth restores
/// the recorded colors, hides the effects and clears the stealth flag. otherSpriteRenderers and
/// otherSpriteRendererColors are parallel lists that FadeOut rebuilds together.
/// </summary>
[System.Serializable]
public class HeroIsStealthed : UnityEngine.MonoBehaviour
{
    public Hero hero;
    public SmoothStepHelper ssh;
    /// <summary>
    /// Skin renderers are darkened rather than faded, and skin shadow renderers are not changed
    /// here; FadeOut only excludes both from its scan and never adds to them.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.SpriteRenderer> skinSpriteRenderers;
    public System.Collections.Generic.List<UnityEngine.SpriteRenderer> skinShadowSpriteRenderers;
    public System.Collections.Generic.List<UnityEngine.SpriteRenderer> otherSpriteRenderers;
    /// <summary>
    /// Original color of the renderer at the same index in otherSpriteRenderers, used as the fade
    /// start and the restore value.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.Color> otherSpriteRendererColors;
    
    public UnityEngine.Color blackSkinColor;
    public UnityEngine.Color emeraldEyeColor;
    
    /// <summary>
    /// Time of the last Unstealth call, whether or not that call had anything to undo.
    /// </summary>
    public float timeCheck;
    
    /// <summary>
    /// Renderer of the last child carrying an EmeraldDagger that FadeOut found; Unstealth resets
    /// its alpha to 1 and clears it.
    /// </summary>
    public UnityEngine.SpriteRenderer emeraldDagger;
    
    public UnityEngine.Color normalHeroEmeraldDaggerGlow;
    public UnityEngine.AudioSource fadeOutSound;
    
        
    
    public HeroIsStealthed()
    {
        skinSpriteRenderers = new System.Collections.Generic.List<UnityEngine.SpriteRenderer>();
        skinShadowSpriteRenderers = new System.Collections.Generic.List<UnityEngine.SpriteRenderer>();
        otherSpriteRenderers = new System.Collections.Generic.List<UnityEngine.SpriteRenderer>();
        otherSpriteRendererColors = new System.Collections.Generic.List<UnityEngine.Color>();
                
    }
    
    public virtual void FadeOut()
    {
        hero.isStealthed = true;
        // Clearing both lists first keeps their indices matched and drops renderers recorded by an
        // earlier stealth.
        otherSpriteRenderers.Clear();
        otherSpriteRendererColors.Clear();
        UnityEngine.Component[] AllSpriteRenderers = hero.gameObject.GetComponentsInChildren(typeof(UnityEngine.SpriteRenderer));
        UnityEngine.SpriteRenderer sr;
        EmeraldDagger tempEmeraldDagger;
        for(int i = 0; i < AllSpriteRenderers.Length; i++)
        {
            // Reads the renderer through its GameObject, which yields the first SpriteRenderer on
            // that object.
            sr = (UnityEngine.SpriteRenderer)AllSpriteRenderers[i].gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer));
            tempEmeraldDagger = (EmeraldDagger)sr.gameObject.GetComponent(typeof(EmeraldDagger));
            if(tempEmeraldDagger)
            {
                emeraldDagger = (UnityEngine.SpriteRenderer)tempEmeraldDagger.GetComponent(typeof(UnityEngine.SpriteRenderer));
            }
            // Skin, skin shadow, the eye whites, the dagger and any object named
            // "EmeraldDaggerGlow" are left out, since each is handled separately.
            if(!skinSpriteRenderers.Contains(sr) && !skinShadowSpriteRenderers.Contains(sr) && hero.eyesWhite != sr && !tempEmeraldDagger && sr.gameObject.name != "EmeraldDaggerGlow")
            {
                otherSpriteRenderers.Add(sr);
                otherSpriteRendererColors.Add(sr.color);
            }
        }
        ssh = SmoothStepHelper.CreateWithDuration(0.75f);
        // The eyes take the emerald color but start invisible, so Update can fade them in from
        // alpha 0.
        hero.eyesWhite.color = emeraldEyeColor;
        UnityEngine.Color eyesWhiteColor = hero.eyesWhite.color;
        eyesWhiteColor.a = 0;
        hero.eyesWhite.color = eyesWhiteColor;
        hero.eyesWhite.gameObject.SetActive(true);
        hero.emeraldStealthSmoke.enableEmission = true;
        // One burst of 24 particles on entry; the other smoke emitter keeps emitting until
        // Unstealth.
        hero.emeraldStealthSmoke2.Emit(24);
        UnityEngine.Color glowColor = hero.emeraldDaggerGlow.color;
        glowColor.a = 0;
        hero.emeraldDaggerGlow.color = glowColor;
        hero.emeraldDaggerGlow.gameObject.SetActive(true);
        hero.ui.vm.PlaySoundEffect(fadeOutSound);
        ((HeroIsStealthed)GetComponent(typeof(HeroIsStealthed))).enabled = true;
    }
    
    public virtual void Unstealth()
    {
        timeCheck = UnityEngine.Time.time;
        // Does nothing unless the stealth component is on or the hero is flagged as stealthed, so
        // a second call changes nothing but timeCheck.
        if(hero.stealthComponent.enabled || hero.isStealthed)
        {
            if(hero.ui.cameraContainer.stealthKillZoom.zoomingIn)
            {
                hero.ui.cameraContainer.stealthKillZoom.Zoom(false);
            }
            hero.eyesWhite.gameObject.SetActive(false);
            foreach(UnityEngine.SpriteRenderer skinSpriteRenderer in skinSpriteRenderers)
            {
                skinSpriteRenderer.color = hero.skinColor;
            }
            foreach(UnityEngine.SpriteRenderer otherSpriteRenderer in otherSpriteRenderers)
            {
                // Renderers destroyed since FadeOut are skipped, and each color index comes from
                // the renderer's position in the parallel list.
                if(otherSpriteRenderer)
                {
                    otherSpriteRenderer.color = otherSpriteRendererColors[otherSpriteRenderers.IndexOf(otherSpriteRenderer)];
                }
            }
            CombatLog combatLog;
            // The exit burst and combat log line appear only when the flag is set, not when only
            // the stealth component was enabled.
            if(hero.isStealthed)
            {
                hero.emeraldStealthSmoke2.Emit(50);
                hero.isStealthed = false;
                if(hero && hero.ui && hero.ui.combatLog)
                {
                    combatLog = hero.ui.combatLog;
                    hero.ui.combatLog.AddEntryWithTextures("Your <color=" + EmeraldDagger.fontColor + ">Stealth</color> wore off.", combatLog.stealthTexture, combatLog.rightArrowTexture, combatLog.heroTexture);
                }
            }
            // Puts the dagger back at full alpha and forgets it, so a later FadeOut must find it
            // again.
            if(emeraldDagger)
            {
                UnityEngine.Color daggerColor = emeraldDagger.color;
                daggerColor.a = 1;
                emeraldDagger.color = daggerColor;
                emeraldDagger = null;
            }
            UnityEngine.Color glowColor = hero.emeraldDaggerGlow.color;
            glowColor.a = 0;
            hero.emeraldDaggerGlow.color = glowColor;
            hero.emeraldDaggerGlow.gameObject.SetActive(false);
            hero.emeraldStealthSmoke.enableEmission = false;
            if(hero.stealthComponent.enabled)
            {
                hero.stealthComponent.enabled = false;
            }
        }
    }
    
    public virtual void Update()
    {
        foreach(UnityEngine.SpriteRenderer skinSpriteRenderer in skinSpriteRenderers)
        {
            // Progress p from the helper drives every blend. At p = 0.5 SmoothStep gives 0.5, so
            // the skin is halfway to black, the eyes are at alpha 0.5, the dagger is at 0.75, and
            // a renderer that started at alpha 1 is at 0.5.
            skinSpriteRenderer.color = UnityEngine.Color.Lerp(hero.skinColor, blackSkinColor, UnityEngine.Mathf.SmoothStep(0, 1f, ssh.GetPercentage()));
        }
        CombatLog combatLog;
        foreach(UnityEngine.SpriteRenderer otherSpriteRenderer in otherSpriteRenderers)
        {
            if(otherSpriteRenderer)
            {
                float alpha1 = UnityEngine.Mathf.SmoothStep(otherSpriteRendererColors[otherSpriteRenderers.IndexOf(otherSpriteRenderer)].a, 0, ssh.GetPercentage());
                UnityEngine.Color otherColor = otherSpriteRenderer.color;
                otherColor.a = alpha1;
                otherSpriteRenderer.color = otherColor;
            }
        }
        float alpha = UnityEngine.Mathf.SmoothStep(0, 1f, ssh.GetPercentage());
        UnityEngine.Color color = hero.eyesWhite.color;
        color.a = alpha;
        hero.eyesWhite.color = color;
        hero.emeraldDaggerGlow.color = UnityEngine.Color.Lerp(new UnityEngine.Color(0, 0, 0, 0), normalHeroEmeraldDaggerGlow, UnityEngine.Mathf.SmoothStep(0, 1f, ssh.GetPercentage()));
        if(emeraldDagger)
        {
            float alphaEmeraldDagger1 = UnityEngine.Mathf.SmoothStep(1f, 0.5f, ssh.GetPercentage());
            UnityEngine.Color daggerColor = emeraldDagger.color;
            daggerColor.a = alphaEmeraldDagger1;
            emeraldDagger.color = daggerColor;
        }
        // The cloaking message is logged once, because the component disables itself in the same
        // frame.
        if(ssh.IsDone())
        {
            combatLog = hero.ui.combatLog;
            hero.ui.combatLog.AddEntryWithTextures("Your <color=" + EmeraldDagger.fontColor + ">Emerald Dagger</color> cloaked you with <color=" + EmeraldDagger.fontColor + ">Stealth</color>.", combatLog.emeraldDaggerTexture, combatLog.plusTexture, combatLog.stealthTexture);
            ((HeroIsStealthed)GetComponent(typeof(HeroIsStealthed))).enabled = false;
        }
    }
    
}
