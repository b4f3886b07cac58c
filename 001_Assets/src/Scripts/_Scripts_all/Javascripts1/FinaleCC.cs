/*
 * Scripts the finale conversation between ladyT, oldMan and the hero as fourteen numbered steps.
 * Each call to BeginNextSequence advances the inherited sequence counter and sets where the anchor
 * is, the camera pan and zoom, the subtitle, the speaker and which body the rigidbody jumper uses,
 * then calls UpdateCutscene. Advancing past the last step calls EndScene. Finish clears the hero's
 * conversation and asks the FinaleManager, found by tag, to spawn the next wave.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FinaleCC : CutsceneController
{
    public QuestGiver ladyT;
    public OldMan1 oldMan;

    public override int GetTotalSequences()
    {
        // Fourteen matches the branches 0 through 13 below.
        return 14;
    }

    public override void BeginNextSequence()
    {
        // The counter increments before the branch, so step 0 plays only if sequence was -1
        // beforehand.
        sequence++;
        // With 14 steps, the call that raises sequence to 14 ends the scene instead of playing a
        // line.
        if (sequence > totalSequences - 1)
        {
            EndScene();
        }
        else
        {
            int num;
            if ((num = sequence) == 0)
            {
                // PanToTarget parents the camera target to the anchor, so moving the anchor
                // changes the shot, while steps that leave it alone only change the zoom.
                anchor.transform.position = oldMan.transform.position;
                cutscene.PanToTarget(anchor, 7, 1.5f);
                cutscene.SetTalkingPoint(oldMan.talkingPoint);
                subtitle = "Lady Tallowmere, you must reconsider...";
                ((ObjectIsFlipping) oldMan.GetComponent<ObjectIsFlipping>()).FlipTowardsX(ladyT.transform.position.x);
                // The jumper is handed the speaker's body on every step, even when the speaker has
                // not changed.
                cutscene.rigidbodyJumper.SetRigidbody(oldMan.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 1)
            {
                anchor.transform.position = ladyT.transform.position;
                cutscene.PanToTarget(anchor, 5, 0.5f);
                subtitle = "Silence, fool. It's over.";
                cutscene.SetTalkingPoint(ladyT.talkingPoint);
                ((ObjectIsFlipping) ladyT.GetComponent<ObjectIsFlipping>()).FlipTowardsX(oldMan.transform.position.x);
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 2)
            {
                // Steps 2 to 4 keep the camera on ladyT and widen the view from 5.5 to 6 to 7 as
                // her line runs on.
                cutscene.PanToTarget(anchor, 5.5f, 1);
                subtitle = "My hydra is dead, Mr Bigguns is gone...";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 3)
            {
                cutscene.PanToTarget(anchor, 6, 1);
                subtitle = "Jazza is no more, my flag is worthless...";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 4)
            {
                cutscene.PanToTarget(anchor, 7, 1);
                subtitle = "At this rate, Room 1,000 isn't far off.";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 5)
            {
                // The camera moves to the hero but the talking point stays with ladyT, so her
                // voice continues while she turns toward the hero.
                anchor.transform.position = hero.transform.position;
                cutscene.PanToTarget(anchor, 5, 1);
                subtitle = "The hero must be stopped.";
                ((ObjectIsFlipping) ladyT.GetComponent<ObjectIsFlipping>()).FlipTowardsX(hero.transform.position.x);
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 6)
            {
                anchor.transform.position = oldMan.transform.position;
                // The short 0.5 s pan to a tight size of 4 gives the interruption a fast, close
                // cut. Step 8 repeats this when ladyT cuts in.
                cutscene.PanToTarget(anchor, 4, 0.5f);
                subtitle = "No!";
                // Switching the talking point disables ladyT's, which ends her voice loop before
                // oldMan's starts.
                cutscene.SetTalkingPoint(oldMan.talkingPoint);
                cutscene.rigidbodyJumper.SetRigidbody(oldMan.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 7)
            {
                cutscene.PanToTarget(anchor, 7, 1);
                subtitle = "You must not interfere with the original dungeon design...";
                cutscene.rigidbodyJumper.SetRigidbody(oldMan.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 8)
            {
                anchor.transform.position = ladyT.transform.position;
                cutscene.PanToTarget(anchor, 4, 0.5f);
                subtitle = "ENOUGH!";
                cutscene.SetTalkingPoint(ladyT.talkingPoint);
                ((ObjectIsFlipping) ladyT.GetComponent<ObjectIsFlipping>()).FlipTowardsX(oldMan.transform.position.x);
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 9)
            {
                cutscene.PanToTarget(anchor, 6, 1);
                subtitle = "I will do as I please.";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 10)
            {
                // Step 10 repeats step 9's framing, so only the subtitle changes.
                cutscene.PanToTarget(anchor, 6, 1);
                subtitle = "Away with you!";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 11)
            {
                // The anchor goes to the midpoint of ladyT and the hero; with ladyT at x 10 and
                // the hero at x 2 it lands at x 6.
                anchor.transform.position = (ladyT.transform.position + hero.transform.position)/2f;
                cutscene.PanToTarget(anchor, 5.5f, 1);
                subtitle = "This is it, hero; the final stand.";
                ((ObjectIsFlipping) ladyT.GetComponent<ObjectIsFlipping>()).FlipTowardsX(hero.transform.position.x);
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 12)
            {
                cutscene.PanToTarget(anchor, 5, 1);
                subtitle = "Your run ends here.";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
            else if (num == 13)
            {
                cutscene.PanToTarget(anchor, 4.5f, 1);
                subtitle = "Enjoy your last breath.";
                cutscene.rigidbodyJumper.SetRigidbody(ladyT.rigidbody2D);
                UpdateCutscene();
            }
        }
    }

    public override void Finish()
    {
        // Clearing the conversation also lets CreatureNeck swings resume, since they pause while
        // hero.currentConversation is set. The wave spawn needs an object tagged FinaleManager
        // that carries that component.
        hero.currentConversation = null;
        ((FinaleManager) GameObject.FindWithTag("FinaleManager").GetComponent<FinaleManager>()).SpawnNextWave();
    }
}
