/*
 * Runs a cutscene in numbered steps for one commanding hero. StartScene points each hero in the
 * game's hero list at this controller, resets the step counter, opens the UI cutscene and begins
 * the first step. Subclasses supply the step count and step logic through virtual hooks, which do
 * nothing here. Each frame, a press or touch either advances to the next step or speeds up text
 * that is still being typed.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CutsceneController : MonoBehaviour
{
    public MyUI ui;
    public Cutscene cutscene;
    public string subtitle;
    public GameObject anchor;
    public bool isRunning;
    public int sequence;
    public int totalSequences;
    public Hero hero;

    public virtual void StartScene(Hero commandingHero)
    {
        hero = commandingHero;
        Hero h;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hero.ui.gameInfo.heroes);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (!(current is Hero))
                current = RuntimeServices.Coerce(current, typeof(Hero));
            h = (Hero)current;
            h.cutsceneController = (CutsceneController)((Component)this).GetComponent(typeof(CutsceneController));
            UnityRuntimeServices.Update(enumerator, h);
        }
        // Starts at -1, before any step, since BeginNextSequence is called just below to begin the
        // first one.
        sequence = -1;
        totalSequences = GetTotalSequences();
        ui = hero.ui;
        cutscene = ui.cutscene;
        cutscene.StartCutscene();
        isRunning = true;
        BeginNextSequence();
        ((Behaviour)((CutsceneController)((Component)this).GetComponent(typeof(CutsceneController)))).enabled = true;
    }

    public virtual int GetTotalSequences()
    {
        return 0;
    }

    public virtual void EndScene()
    {
        cutscene.EndCutscene();
        isRunning = false;
        ((Behaviour)((CutsceneController)((Component)this).GetComponent(typeof(CutsceneController)))).enabled = false;
    }

    public virtual void BeginNextSequence()
    {
    }

    public virtual void Finish()
    {
    }

    public virtual void PlayDrinkSound() {}
    public virtual void DestroyLaxative() {}
    public virtual void HeroHasLanded() {}
    public virtual void UpdateObjective() {}
    public virtual void RestoreControlToHero() {}

    /// <summary>
    /// Restarts typing from the first character of subtitle, so subtitle must be set before this
    /// call.
    /// </summary>
    public virtual void UpdateCutscene()
    {
        cutscene.hurryUp = false;
        cutscene.isWritingDialogue = true;
        cutscene.substringPosition = 0;
        cutscene.textToDisplay = subtitle;
        cutscene.DisplayNextDialogueCharacter();
    }

    public virtual void Update()
    {
        bool hasTouchedOrPressedAction = HeroInput.AnyActionDown(hero);
        // Touch input counts only when the hero has a mobile button area.
        if (!hasTouchedOrPressedAction)
            hasTouchedOrPressedAction = hero.mobileButtonArea != null ? MobileButtonArea.AnyTouchDown() : false;
        if (hasTouchedOrPressedAction)
        {
            // Advances only when no text is being typed, no event is playing and the cutscene
            // component is disabled.
            if (!cutscene.isWritingDialogue && !cutscene.isPlayingEvent && !cutscene.enabled)
                BeginNextSequence();
            // Speeds up typing only once more than three characters are shown.
            if ((bool)cutscene && cutscene.substringPosition > 3)
                cutscene.hurryUp = true;
        }
    }

    public virtual void Main()
    {
    }

    public CutsceneController()
    {
    }

}
