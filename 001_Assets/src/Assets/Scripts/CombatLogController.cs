/*
 * Builds the combat log's icon rows at start. It then opens the log while the hero holds the
 * combat-log action and closes it on release, playing a sound for each; UpdateGUIText relies on
 * the rows made here.
 */
using UnityEngine;

[System.Serializable]
public class CombatLogController : MonoBehaviour
{
    public CombatLog combatLog;

    public AudioSource showSound;
    public AudioSource hideSound;

    public virtual void Start ()
    {
        combatLog.hero = Hero.GetHero();
        combatLog.isLocked = false;

        // Makes 50 groups (i from 0 to 49), matching the 50-entry cap. All three icons in a row
        // share y = 21 + 17 * i, e.g. 21 for i = 0 and 55 for i = 2.
        for (int i=0; i<=49; i++)
        {
            CombatLogIconGroup iconGroup = (Object.Instantiate(combatLog.iconGroupPrefab) as GameObject).GetComponent(typeof(CombatLogIconGroup)) as CombatLogIconGroup;

            iconGroup.transform.parent = combatLog.iconGroupContainer.transform;
            iconGroup.transform.localPosition = new Vector3 (0,0,1);

            float originalY = (21+(17*i));
            float y = originalY;
            Rect inset = iconGroup.icon1.pixelInset;
            inset.y = y;
            iconGroup.icon1.pixelInset = inset;

            y = originalY;
            inset = iconGroup.icon2.pixelInset;
            inset.y = y;
            iconGroup.icon2.pixelInset = inset;

            y = originalY;
            inset = iconGroup.icon3.pixelInset;
            inset.y = y;
            iconGroup.icon3.pixelInset = inset;

            combatLog.iconGroups.Add(iconGroup);
        }
    }

    public virtual void Update () 
    {   
        MyUI ui = combatLog.hero.ui;
        
        // Opening needs a running time scale, so the log can't open while paused. The activeSelf
        // checks make each sound play once per open or close.
        if (Time.timeScale > 0 && HeroInput.GetAction (MimAction.CombatLog, combatLog.hero))
        {
            if (combatLog.gameObject.activeSelf == false)
            {
                combatLog.ShowCombatLog();
                ui.vm.PlaySoundEffect (showSound);
            }
        }
        else if (HeroInput.GetActionUp (MimAction.CombatLog, combatLog.hero))
        {
            if (combatLog.gameObject.activeSelf == true)
            {
                combatLog.HideCombatLog();
                ui.vm.PlaySoundEffect (hideSound);
            }
        }
    }
}
