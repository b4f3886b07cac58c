/*
 * Rocks a transform between its identity rotation and a small z tilt, easing each swing with
 * SmoothStep and reversing direction every time the SmoothStepHelper timer finishes. The swing
 * freezes while the creature flinches or the hero is in a conversation, but the timer keeps
 * running.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CreatureNeck : MonoBehaviour
{
    public SmoothStepHelper ssh;
    public bool movingUp;
    public float duration;
    public Quaternion q;
    public Creature creature;
    public Hero hero;

    public virtual void Start()
    {
        // The 1.5 degree tilt is captured as q and the rotation is then reset to identity, so any
        // authored z rotation is discarded.
        Vector3 localEulerAngles = transform.localEulerAngles;
        localEulerAngles.z = 1.5f;
        transform.localEulerAngles = localEulerAngles;
        q = transform.localRotation;
        transform.localRotation = Quaternion.identity;
        BeginMoving();
    }
    public virtual void BeginMoving()
    {
        ssh = SmoothStepHelper.CreateWithDuration(duration);
    }

    public virtual void LateUpdate()
    {
        // A missing creature or hero counts as not blocking the swing.
        if (!creature || !creature.isFlinching)
            if (!hero || !hero.currentConversation)
            {
                float percentage = ssh.GetPercentage();
                if (movingUp)
                {
                    transform.localRotation = Quaternion.Lerp(Quaternion.identity, q,
                        Mathf.SmoothStep(0f, 1f, percentage));
                }
                else
                {
                    transform.localRotation = Quaternion.Lerp(q, Quaternion.identity,
                        Mathf.SmoothStep(0f, 1f, percentage));
                }
            }
        // This check sits outside the pause, so the direction still flips on schedule while the
        // swing is frozen.
        if (ssh.IsDone())
        {
            movingUp = movingUp ? false : true;
            BeginMoving();
        }
    }
}
