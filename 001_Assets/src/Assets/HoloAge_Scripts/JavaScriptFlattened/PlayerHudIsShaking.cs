/*
 * Jitters a HUD and its player's indicator for 0.25 s. Shake saves the rest position only while
 * the component is disabled, so a shake that starts during another keeps the true rest position.
 * It then restarts the stop timer and enables the component. While enabled, LateUpdate offsets the
 * HUD within ±0.01 of that position. StopShaking restores the position, zeroes the indicator and
 * disables the component.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerHudIsShaking : MonoBehaviour
{
    public PlayerHud hud;
    public Vector3 origPosition;

    public virtual void Shake()
    {
        if (!((PlayerHudIsShaking)GetComponent(typeof(PlayerHudIsShaking))).enabled)
            origPosition = transform.position;
        // Dropping the pending StopShaking means each new Shake runs a full 0.25 s from now.
        CancelInvoke();
        Invoke("StopShaking", 0.25f);
        ((PlayerHudIsShaking)GetComponent(typeof(PlayerHudIsShaking))).enabled = true;
    }

    public virtual void StopShaking()
    {
        transform.position = origPosition;
        // The indicator index is player number minus 1.
        hud.hero.ui.playerIndicators[hud.hero.player.number - 1].transform.position = Vector2.zero;
        ((PlayerHudIsShaking)GetComponent(typeof(PlayerHudIsShaking))).enabled = false;
    }

    public virtual void LateUpdate()
    {
        float single = UnityEngine.Random.Range(-0.01f, 0.01f);
        float single1 = UnityEngine.Random.Range(-0.01f, 0.01f);
        float single2 = origPosition.x + single;
        Vector3 vector3 = transform.position;
        float single3 = single2;
        vector3.x = single3;
        transform.position = vector3;
        float single4 = origPosition.y + single1;
        Vector3 vector31 = transform.position;
        float single5 = single4;
        vector31.y = single5;
        transform.position = vector31;
        // The indicator's position is set to the raw random offsets around the origin, not offset
        // from its own position. StopShaking puts it back to zero.
        hud.hero.ui.playerIndicators[hud.hero.player.number - 1].transform.position = new Vector2(single, single1);
    }

    public virtual void Main()
    {
    }
}
