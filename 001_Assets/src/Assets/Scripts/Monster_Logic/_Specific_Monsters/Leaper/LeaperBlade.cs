/*
 * Each frame, casts a line between the blade's two endpoints against a fixed layer mask. On a hit
 * it resolves damage or a shield block, pushes the Leaper and the hero apart, then disables itself
 * until the Leaper re-enables it on the next leap, so one leap hits at most once. A hero hit is
 * blocked when hero.CanBlockExplosion accepts the Leaper's position; otherwise it deals the
 * monster's base damage with blood effects and a combat-log entry. Hitting a Shield-tagged
 * collider always counts as a block.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Random = UnityEngine.Random;
 
[System.Serializable]
public class LeaperBlade : MonoBehaviour
{
    public Leaper leaper;
    public GameObject pointA;
    public GameObject pointB;

    public virtual void Update()
    {
        Vector3 cutPointA = new Vector3();
        Vector3 cutPointB = new Vector3();
        // The cast runs from the left endpoint to the right one, except when the Leaper's X scale
        // is negative, where it always runs from pointA to pointB.
        if (pointA.transform.position.x < pointB.transform.position.x || leaper.transform.localScale.x < 0)
        {
            cutPointA = pointA.transform.position;
            cutPointB = pointB.transform.position;
        }
        else
        {
            cutPointA = pointB.transform.position;
            cutPointB = pointA.transform.position;
        }
        RaycastHit2D cast = Physics2D.Linecast(cutPointA, cutPointB, 1056768);
        if ((bool) cast)
        {
            Vector3 floaterSpawn = new Vector3();
            Hero hero = leaper.hero;
            CombatLog combatLog = hero.ui.combatLog;
            string s1 = ((cast.collider.gameObject.tag));
            if (s1 == "Hero")
            {
                // If the hero can't take damage, nothing happens to them, but the knockback and
                // self-disable below still run.
                if ((bool) hero.CanTakeDamage())
                {
                    if ((bool) hero.CanBlockExplosion(leaper.transform.position))
                    {
                        hero.stats.shieldBlocks = hero.stats.shieldBlocks+1;
                        FloatingText.CreateFloatingText(cast.point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
                        hero.shield.HitShield(cast.point);
                        combatLog.AddEntryWithTextures((("Your <color=" + Shield.fontColor) + ">Shield</color> blocked <color=" + Leaper.fontColor + ">Leaper's Blades</color>."), (Texture) combatLog.shieldTexture, (Texture) combatLog.shieldTexture, (Texture) combatLog.leaperTexture);
                    }
                    else
                    {
                        // The damage text uses the hero's own spawn point if one is set, and falls
                        // back to the hit point.
                        if (hero.floatingTextSpawnPoint != null)
                        {
                            floaterSpawn = hero.floatingTextSpawnPoint.transform.position;
                        }
                        else
                        {
                            floaterSpawn = cast.point;
                        }
                        // The floating text and the log show the value DealDamage returns, not
                        // baseDamage.
                        int damageDone = hero.DealDamage(leaper.monster.baseDamage, ElementType.Physical);
                        FloatingText.CreateFloatingText(floaterSpawn, FloatingText.FormatDamageForText(damageDone), Color.white, FloatingText.HeroTookDamageFontSize, hero);
                        hero.ui.prefabMaster.CreateBloodSplat(cast.point);
                        hero.ui.EmitBloodSplashAtPosition(cast.point);
                        hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor((((("<color=" + Leaper.fontColor) + ">Leaper's Blades</color> lashed you for ") + damageDone + " damage."))), hero.ui.combatLog.leaperTexture, null, null);
                    }
                }
            }
            else if (s1 == "Shield")
            {
                hero.stats.shieldBlocks = hero.stats.shieldBlocks+1;
                FloatingText.CreateFloatingText(cast.point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
                hero.shield.HitShield(cast.point);
                combatLog.AddEntryWithTextures((("Your <color=" + Shield.fontColor) + ">Shield</color> blocked <color=" + Leaper.fontColor + ">Leaper's Blades</color>."), (Texture) combatLog.shieldTexture, (Texture) combatLog.shieldTexture, (Texture) combatLog.leaperTexture);
            }
            // The Leaper is pushed away from the hero, 250–350 sideways and 200–300 up. The hero
            // gets a quarter of that sideways push in the opposite direction plus 100–200 up: a
            // Leaper on the left receiving -300 gives the hero +75.
            float xPush = leaper.transform.position.x < hero.transform.position.x ? Random.Range(-250f, -350f) : Random.Range(250f, 350f);
            leaper.rigidbody2D.AddForce(new Vector2(xPush, Random.Range(200f, 300f)));
            xPush = xPush * -0.25f;
            hero.rigidbody2D.AddForce(new Vector2(xPush, Random.Range(100f, 200f)));
            ((LeaperBlade) this.GetComponent(typeof(LeaperBlade))).enabled = false;
        }
    }

    public virtual void Main()
    {
    }
    public LeaperBlade() {
    }
}
