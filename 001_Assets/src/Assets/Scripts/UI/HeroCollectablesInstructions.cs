/*
 * Plays a short highlight on the instructions panel. ChangeBackgroundFromBlueToBlack snaps the
 * background to blue and the text to black, starts a 0.75 s helper and enables this component;
 * Update then eases the background to black and the text to white, and disables itself when done.
 */
using UnityEngine;

[System.Serializable]
public class HeroCollectablesInstructions : MonoBehaviour
{
	public Color blue;
	public Color black;
	public GUITexture background;
	public SmoothStepHelper ssh;
	public Hero hero;

	public HeroCollectablesInstructions() {
	}

	public virtual void ChangeBackgroundFromBlueToBlack() {
		background.color = blue;
		guiText.color = Color.black;
		ssh = SmoothStepHelper.CreateWithDuration(0.75f);
		((HeroCollectablesInstructions)GetComponent(typeof(HeroCollectablesInstructions))).enabled = true;
		hero.ui.vm.PlaySoundEffect(hero.ui.newObjectiveSound);
	}
	
	public virtual void Update() {
		// Relies on ssh being set by ChangeBackgroundFromBlueToBlack.
		var lerpPercentage = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
		background.color = Color.Lerp(blue, black, lerpPercentage);
		guiText.color = Color.Lerp(Color.black, Color.white, lerpPercentage);
		if(ssh.IsDone()) {
			((HeroCollectablesInstructions)GetComponent(typeof(HeroCollectablesInstructions))).enabled = false;
		}
	}
	
	public virtual void Main() {}
}
