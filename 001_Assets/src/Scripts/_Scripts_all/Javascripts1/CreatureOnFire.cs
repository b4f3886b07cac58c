/*
 * Animates a burning effect on a creature and damages it while the flames show. FlameOn and
 * FlameOff each start a smoothstep ramp of the particle emission rate, and Update deals fire
 * damage every frame that emission is above zero. When a ramp-up ends, FlameOff is scheduled 3 to
 * 5 seconds later. When a ramp-down ends, the component disables itself and destroys its object
 * 0.7 seconds later, clearing the creature's onFire link.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CreatureOnFire : MonoBehaviour
{
    public SmoothStepHelper ssh;
    public ParticleSystem ps;
    public bool flamesOn;
    public Creature creature;
    public int damage;
    public Hero hero;

    public virtual void FlameOn(Hero newHero)
    {
        // Only the first hero passed in is kept, so later calls do not change who gets the damage
        // credit.
        if (!hero) hero = newHero;
        // Cancelling pending invokes stops an already scheduled FlameOff or destroy from ending a
        // fire that was just relit.
        CancelInvoke();
        ssh = SmoothStepHelper.CreateWithDuration(0.25f);
        flamesOn = true;
        ((CreatureOnFire) GetComponent<CreatureOnFire>()).enabled = true;
    }
    public virtual void FlameOff()
    {
        ssh = SmoothStepHelper.CreateWithDuration(0.5f);
        flamesOn = false;
        ((CreatureOnFire) GetComponent<CreatureOnFire>()).enabled = true;
    }

    public virtual void Update()
    {
        float num = ssh.GetPercentage();
        if (flamesOn)
        {
            // At percentage 0.5, SmoothStep(0, 120, 0.5) gives an emission rate of 60.
            ps.emissionRate = Mathf.RoundToInt(Mathf.SmoothStep(0f, 120f, num));
        }
        else
        {
            ps.emissionRate = Mathf.RoundToInt(Mathf.SmoothStep(120f, 0f, num));
        }
        // Damage is dealt once per frame while this holds, so the total depends on frame rate.
        if (ps.emissionRate > 0 && creature)
        {
            Monster monster = (Monster) creature.GetComponent<Monster>();
            if (monster && monster.CanTakeFireDamage())
            {
                hero.stats.damageDealt += damage;
                monster.DealDamage(damage, DamageImpactType.Ranged, gameObject, false, hero);
                hero.passives.GiveHealthOnHit();
                Vector3 floatingTextPosition = monster.floatingTextSpawnPoint
                    ? monster.floatingTextSpawnPoint.transform.position
                    : monster.transform.position;
                FloatingText.CreateFloatingText(floatingTextPosition,
                    FloatingText.FormatDamageForText(damage), Color.white,
                    FloatingText.DamageDealtFontSize, hero);
                monster.timeLastHitByFire = Time.time;
                string nameWithTag = CombatLog.FormatStringWithColorTag(monster.gameObject.name);
                hero.ui.combatLog.AddEntryWithTextures(
                    nameWithTag + " was burnt for " + damage + " damage.",
                    hero.ui.combatLog.creatureFlameTexture, null, null);
            }
        }
        if (Time.time >= ssh.endTime)
        {
            if (flamesOn)
            {
                // The IsInvoking check stops every later frame from restarting the 3–5 second
                // delay.
                if (!IsInvoking("FlameOff")) InvokeFlameOff();
            }
            else
            {
                // Disabling the component stops Update from scheduling the destroy again on later
                // frames.
                Invoke("DestroyGameObject", 0.7f);
                ((CreatureOnFire) GetComponent<CreatureOnFire>()).enabled = false;
            }
        }
    }

    public virtual void DestroyGameObject()
    {
        creature.onFire = null;
        creature.timeLastHitByFire = -2;
        Destroy(gameObject);
    }
    public virtual void InvokeFlameOff()
    {
        CancelInvoke();
        Invoke("FlameOff", UnityEngine.Random.Range(3f, 5f));
    }
    public virtual void InvokeDestroy()
    {
        Invoke("DestroyGameObject", 0.7f);
    }
}
