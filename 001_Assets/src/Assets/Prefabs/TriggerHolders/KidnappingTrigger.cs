/*
 * Starts the cutscene for a Hero-tagged collider that enters this trigger while the controller
 * isn't running, then disables this object's CircleCollider2D so later entries don't restart it.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class KidnappingTrigger : MonoBehaviour
{
    public CutsceneController cutsceneController;

    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Hero" && !(bool) this.cutsceneController.isRunning)
        {
            this.cutsceneController.StartScene((Hero) coll.gameObject.GetComponent(typeof(Hero)));
            ((CircleCollider2D) this.GetComponent(typeof(CircleCollider2D))).enabled = false;
        }
    }

    public virtual void Main()
    {
    }
    public KidnappingTrigger() {
    }
}
