/*
 * Registers an explosion with the level, plays its sound at a random pitch, then fades its glow
 * out over 1.1 seconds.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class RocketLauncherExplosion : MonoBehaviour
{
	public SpriteRenderer circleGradient;
	public float startTime;
	public float endTime;
	public float duration;
	public virtual void Init(Hero newHero)
	{
		newHero.levelCreator.AddToCurrentLevel(this.gameObject);
		duration = 1.1f;
		startTime = Time.time;
		endTime = startTime + duration;
		this.audio.pitch = UnityEngine.Random.Range(0.8f, 1f);
		newHero.ui.vm.PlaySoundEffect(this.audio);
	}
	
	public virtual void Update()
	{
		float t;
		t = (Time.time - startTime) / duration;
		float circleGradientAlpha;
		// Alpha eases from 0.5608 to 0 and stays at 0 once t passes 1. For example, at 0.55
		// seconds t is 0.5 and alpha is 0.2804.
		circleGradientAlpha = Mathf.SmoothStep(0.5608f, 0, t);
		Color circleGradientColor = circleGradient.color;
		circleGradientColor.a = circleGradientAlpha;
		circleGradient.color = circleGradientColor;
	}
}
