/*
 * Plays a sound and runs a 1.6-second level-up burst of two sprite circles, then destroys itself.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class SoulLevelUpExplosion : MonoBehaviour
{	
	public SpriteRenderer circleA;
	public SpriteRenderer circleB;
	public SmoothStepHelper ssh;
	public GUITexture levelUpText;
		
	public virtual void Init(Hero newHero)
	{
		gameObject.SetActive(true);
		ssh = SmoothStepHelper.CreateWithDuration(1.6f);
		newHero.ui.vm.PlaySoundEffect(audio);
	}
	
	public virtual void Update()
	{
		float percentage = ssh.GetPercentage();
		// Across the run the outer circle grows from 0.4 to 1.1 and the inner one from 0.1 to 0.3,
		// while their alphas ease from 0.345 and 0.671 down to 0.
		float size = Mathf.SmoothStep(0.4f, 1.1f, percentage);
		float lineSize = Mathf.SmoothStep(0.1f, 0.3f, percentage);
		
		circleA.transform.localScale = new Vector3(size, size, 1);
		float a = Mathf.SmoothStep(0.345f, 0, percentage);
		var tempColor = circleA.color;
		tempColor.a = a;
		circleA.color = tempColor;

		circleB.transform.localScale = new Vector3(lineSize, lineSize, 1);
		float a2 = Mathf.SmoothStep(0.671f, 0, percentage);
		var tempColor2 = circleB.color;
		tempColor2.a = a2;
		circleB.color = tempColor2;
		
		// Ending when the helper is done keeps the sprites from being left at zero alpha.
		if (ssh.IsDone()) Destroy(gameObject);
	}
}
