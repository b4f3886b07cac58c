/*
 * Fades a full-screen black cover in or out, drawn by both a SpriteRenderer and a UI Image, and
 * fades the global listener volume along with it. ShowOverlay and HideOverlay start a timed fade
 * and activate the object. Update applies the fade each frame, and the hiding fade deactivates the
 * object when it ends. With the shorter cutscene duration, Update changes no volume at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigBlackScreenOverlay : MonoBehaviour {
	
	public static float duration = 0.7f;
	public static float quickCutsceneDuration = 0.528f;
	public SmoothStepHelper ssh;
	public BigBlackScreenOverlayState state;
	public SpriteRenderer spriteRenderer;
	public Image canvasOverlay;
	public bool useCutsceneDuration;
	public Hero hero;

	public void Awake () {
		// The canvas cover starts fully opaque, so the scene stays hidden until a hiding fade
		// runs.
		Color tempC = canvasOverlay.color;
		tempC.a = 1;
		canvasOverlay.color = tempC;
	}
	
	public void HideOverlay (Hero newHero) {
		// Do not hide overlay if using Quick Restart.
		if (GameObject.FindWithTag("QUICK_RESTART")) {
			Debug.Log ("Not hiding black overlay because we just initiated a quick restart");
			return;
		}
	
		ssh = SmoothStepHelper.CreateWithDuration (useCutsceneDuration ? quickCutsceneDuration : duration);
		state = BigBlackScreenOverlayState.HidingOverlay;
		
		Hero tempHero = null;
		hero = newHero;
		SoulGroup sg;
		// While the screen is still black, every hero's ice-wand sparkles are cleared and its soul
		// groups are snapped to its soul group point.
		foreach (Hero tempHero_loopVar in hero.ui.gameInfo.heroes) {
			tempHero = tempHero_loopVar;
			if (tempHero.iceWandFloatySparkles) {
				tempHero.iceWandFloatySparkles.Clear();
			}
			
			foreach (SoulGroup soulGroup_loopVar in tempHero.soulGroups) {
				sg = soulGroup_loopVar;
				sg.transform.position = tempHero.soulGroupPoint.transform.position;
			}
		}
		
		gameObject.SetActive (true);
	}
	
	public void Update () {
		float percentage = ssh.GetPercentage();

		switch (state) {
			case BigBlackScreenOverlayState.HidingOverlay:
				float percentageSprite = Mathf.SmoothStep(1, 0, percentage);
				Color tempA = spriteRenderer.color;
				tempA.a = percentageSprite;
				spriteRenderer.color = tempA;

				// The canvas copies the sprite's alpha so the two layers always match.
				float percentageCS = spriteRenderer.color.a;
				Color tempB = canvasOverlay.color;
				tempB.a = percentageCS;
				canvasOverlay.color = tempB;

				// Volume is restored only when sound effects are enabled, the fade is the longer
				// 0.7 s one, and the level creator's audio is not playing.
				if (PlayerPrefs.GetInt("enableSoundEffects") == 1 && !(ssh.duration <= quickCutsceneDuration) && !hero.levelCreator.audio.isPlaying)
					AudioListener.volume = 1;

				if (ssh.IsDone()) gameObject.SetActive(false);
				break;
			case BigBlackScreenOverlayState.ShowingOverlay:
				percentageSprite = Mathf.SmoothStep(0, 1, percentage);
				tempA = spriteRenderer.color;
				tempA.a = percentageSprite;
				spriteRenderer.color = tempA;

				percentageCS = spriteRenderer.color.a;
				tempB = canvasOverlay.color;
				tempB.a = percentageCS;
				canvasOverlay.color = tempB;

				if (PlayerPrefs.GetInt("enableSoundEffects") == 1 && !(ssh.duration <= quickCutsceneDuration))
					AudioListener.volume = Mathf.SmoothStep(1, 0, percentage);
				break;
		}
	}
	
	public void ShowOverlay () {
		ssh = SmoothStepHelper.CreateWithDuration(useCutsceneDuration ? quickCutsceneDuration : duration);
		state = BigBlackScreenOverlayState.ShowingOverlay;
		gameObject.SetActive(true);
	}
}
