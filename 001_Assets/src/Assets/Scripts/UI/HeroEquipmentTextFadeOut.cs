/*
 * Fades a tooltip out over 0.75 s. FadeOut starts a SmoothStepHelperRealTime and enables this
 * component. Update eases the text alpha from 1, the background from 0.3922 and the icon from 0.5
 * down to zero, then disables itself and deactivates the GameObject. StopFading halts a fade and
 * restores the text and background alpha.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class HeroEquipmentTextFadeOut : MonoBehaviour
{
	public SmoothStepHelperRealTime ssh;
	public GUITexture bg;
	public List<GUIText> guiTexts;
	public GUITexture icon;
	
	public HeroEquipmentTextFadeOut() {
		guiTexts = new List<GUIText>();
	}
	
	public virtual void FadeOut() {
		// Cancels any pending Invoke calls on this behaviour.
		CancelInvoke();
		// A fade that is already running keeps its timing, so repeated calls don't restart it.
		if(ssh == null || ssh.IsDone()) {
			ssh = SmoothStepHelperRealTime.CreateWithDuration(0.75f);
			((HeroEquipmentTextFadeOut)GetComponent(typeof(HeroEquipmentTextFadeOut))).enabled = true;
		}
	}
	
	public virtual  void Update() {
		var t = ssh.GetPercentage();
		var guiTextAlpha = Mathf.SmoothStep(1f, 0, t);
		{
			var _enumerator = UnityRuntimeServices.GetEnumerator(guiTexts);
			while(_enumerator.MoveNext()) {
				var guiText = (GUIText)_enumerator.Current;
				var alpha = guiTextAlpha;
				var color = guiText.color;
				color.a = alpha;
				guiText.color = color;
			}
		}
		var bgAlpha = Mathf.SmoothStep(0.3922f, 0, t);
		var color_1 = bg.color;
		color_1.a = bgAlpha;
		bg.color = color_1;
		var iconAlpha = Mathf.SmoothStep(0.5f, 0, t);
		var color_2 = icon.color;
		color_2.a = iconAlpha;
		icon.color = color_2;
		// Ends by comparing Time.time with the helper's endTime rather than by checking its
		// percentage.
		if(Time.time >= ssh.endTime) {
			((HeroEquipmentTextFadeOut)GetComponent(typeof(HeroEquipmentTextFadeOut))).enabled = false;
			gameObject.SetActive(false);
		}
	}
	
	public virtual  void StopFading() {
		((HeroEquipmentTextFadeOut)GetComponent(typeof(HeroEquipmentTextFadeOut))).enabled = false;
		{
			var _enumerator = UnityRuntimeServices.GetEnumerator(guiTexts);
			while(_enumerator.MoveNext()) {
				var guiText = (GUIText)_enumerator.Current;
				var alpha = 1;
				var color = guiText.color;
				color.a = alpha;
				guiText.color = color;
			}
		}
		var alpha_1 = 0.3922f;
		var color_1 = bg.color;
		color_1.a = alpha_1;
		bg.color = color_1;
		gameObject.SetActive(true);
	}
	
	public virtual  void Main() {
	}
	
}
