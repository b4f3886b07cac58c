/*
 * Presents cutscenes in four parts: letterbox bars and camera handover, camera pans and zooms per
 * step, typewriter dialogue with looping voice blips, and an ending split around a black overlay.
 * A controller drives it through SetTalkingPoint and PanToTarget and by setting the rigidbody
 * jumper. PanToTarget enables the component so Update animates the pan, and Update disables it
 * again when the timer ends. talkingPoint.enabled doubles as the speaking flag that stops the
 * voice Invoke loop.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Cutscene : MonoBehaviour
{
    public MyUI ui;
    public SmoothStepHelper ssh;
    public float origCameraSize;
    public float targetCameraSize;
    public Vector3 ccOrigPosition;
    public GUITexture blackBarTop;
    public GUITexture blackBarBottom;
    public GUIText dialogue;
    public string textToDisplay;
    public int substringPosition;
    public bool isWritingDialogue;
    public bool isPlayingEvent;
    public TalkingPoint talkingPoint;
    public CutsceneRigidbodyJumper rigidbodyJumper;
    public bool hurryUp;

    public virtual void Awake()
    {
        ui = MyUI.GetUI();
    }

    public virtual void SetTalkingPoint(TalkingPoint newTalkingPoint)
    {
        // Disabling the outgoing speaker ends its voice loop, because PlayVocalSource stops
        // rescheduling once enabled is false.
        if (talkingPoint) talkingPoint.enabled = false;
        talkingPoint = newTalkingPoint;
    }

    public virtual void PlayVocalSource()
    {
        if (talkingPoint && talkingPoint.vocalSource && talkingPoint.enabled)
        {
            // Every blip gets a random pitch between 0.9 and 1.1 and repeats every 0.095 s until
            // the talking point is disabled.
            talkingPoint.vocalSource.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
            ui.vm.PlaySoundEffect(talkingPoint.vocalSource);
            Invoke("PlayVocalSource", 0.095f);
        }
    }

    public virtual void DisplayNextDialogueCharacter()
    {
        // Once substringPosition passes the text length the call does nothing, so the Invoke chain
        // simply stops.
        if (substringPosition <= textToDisplay.Length)
        {
            string text = textToDisplay.Substring(0, substringPosition);
            string text2 = textToDisplay.Substring(text.Length);
            // The unrevealed rest is still laid out but coloured black, so words keep their places
            // as they appear; "Hi!" at position 1 gives "H<color=black>i!</color>".
            dialogue.text = text + "<color=black>" + text2 + "</color>";
            substringPosition++;
            // An empty remainder means the whole line is shown, so typing ends and the speaker is
            // disabled, which stops the voice.
            if (text2.Length == 0)
            {
                isWritingDialogue = false;
                hurryUp = false;
                if (talkingPoint && talkingPoint.enabled) talkingPoint.enabled = false;
            }
            else
            {
                // The voice loop starts only when the speaker is not already enabled, so
                // overlapping blip chains are never started.
                if (talkingPoint && !talkingPoint.enabled)
                {
                    talkingPoint.enabled = true;
                    PlayVocalSource();
                }
                if (hurryUp)
                {
                    // Hurrying recurses synchronously through the remaining characters, so the
                    // whole line appears within this call.
                    DisplayNextDialogueCharacter();
                }
                else
                {
                    Invoke("DisplayNextDialogueCharacter", 0.025f);
                }
            }
        }
    }

    public virtual void StartCutscene()
    {
        ui.bigRoomText.gameObject.SetActive(false);
        ((CameraContainer) ui.cameraContainer).enabled = false;
        Rect pixelInset = blackBarTop.pixelInset;
        pixelInset.width = Screen.width;
        blackBarTop.pixelInset = pixelInset;
        pixelInset = blackBarTop.pixelInset;
        // The top bar has a negative height so it extends downward from its inset origin; on a
        // 1080-pixel screen each bar is 270 pixels.
        pixelInset.height = -(Screen.height/4f);
        blackBarTop.pixelInset = pixelInset;
        pixelInset = blackBarBottom.pixelInset;
        pixelInset.width = Screen.width;
        blackBarBottom.pixelInset = pixelInset;
        pixelInset = blackBarBottom.pixelInset;
        pixelInset.height = Screen.height/4f;
        blackBarBottom.pixelInset = pixelInset;
        Vector2 pixelOffset = dialogue.pixelOffset;
        // The dialogue sits 50 pixels below the top edge of the bottom bar.
        pixelOffset.y = blackBarBottom.pixelInset.height - 50;
        dialogue.pixelOffset = pixelOffset;
        ui.cutsceneBlackBars.SetActive(true);
    }

    public virtual void PanToTarget(GameObject target, float cameraSize, float zoomDuration)
    {
        // Parenting the camera target to the given object at zero offset makes the pan end on that
        // object. The container's current position is saved as the lerp start.
        ui.cameraContainer.target.transform.parent = target.transform;
        ui.cameraContainer.target.transform.localPosition = Vector3.zero;
        ccOrigPosition = ui.cameraContainer.transform.position;
        ssh = SmoothStepHelper.CreateWithDuration(zoomDuration);
        origCameraSize = Camera.main.orthographicSize;
        targetCameraSize = cameraSize;
        ((Cutscene) GetComponent<Cutscene>()).enabled = true;
    }
    public virtual void EndCutscene()
    {
        dialogue.text = string.Empty;
        ui.bigBlackScreenOverlay.useCutsceneDuration = true;
        ui.bigBlackScreenOverlay.ShowOverlay();
        // The 0.1 s margin schedules part two after the overlay's quick cutscene duration has
        // passed.
        Invoke("EndCutscenePart2", BigBlackScreenOverlay.quickCutsceneDuration + 0.1f);
    }

    public virtual void EndCutscenePart2()
    {
        Hero hero = Hero.GetHero();
        if (hero.cutsceneController) hero.cutsceneController.Finish();
        ui.cutsceneBlackBars.SetActive(false);
        // The camera target goes back to the hero, every camera directly under the container
        // resets to size 12, and the container snaps to the target before it is re-enabled.
        ui.cameraContainer.target.transform.parent = ui.cameraContainer.hero.transform;
        ui.cameraContainer.target.transform.localPosition = Vector3.zero;
        Camera[] allCameras = Camera.allCameras;
        for (int i = 0; i < allCameras.Length; i++)
            if (allCameras[i].transform.parent == ui.cameraContainer.transform)
                allCameras[i].orthographicSize = 12;
        ui.cameraContainer.transform.position = ui.cameraContainer.target.transform.position;
        ui.cameraContainer.enabled = true;
        ui.bigBlackScreenOverlay.HideOverlay(hero);
        ui.bigBlackScreenOverlay.useCutsceneDuration = false;
        // The controller reference is cleared on every hero after Finish, not just the one that
        // ran the cutscene.
        foreach (Hero heroes in hero.ui.gameInfo.heroes)
        {
            heroes.cutsceneController = null;
        }
    }

    public virtual void Update()
    {
        // The target position is read live each frame, so a moving anchor is tracked. The zoom
        // uses the same eased progress; from size 12 to 7, halfway through gives 9.5.
        float num = ssh.GetPercentage();
        ui.cameraContainer.transform.position = Vector3.Lerp(ccOrigPosition, ui.cameraContainer.target.transform.position,
            Mathf.SmoothStep(0f, 1f, num));
        Camera[] allCameras = Camera.allCameras;
        for (int i = 0; i < allCameras.Length; i++)
            if (allCameras[i].transform.parent == ui.cameraContainer.transform)
                allCameras[i].orthographicSize = Mathf.SmoothStep(origCameraSize, targetCameraSize, num);
        if (ssh.IsDone()) ((Cutscene) GetComponent<Cutscene>()).enabled = false;
    }
}
