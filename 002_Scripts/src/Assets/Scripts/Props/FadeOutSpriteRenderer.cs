/*
 * Fades the sprite's alpha to 0 over duration seconds, and duration must be set before Start runs.
 * Afterwards it removes only this component, so the object stays in place but invisible.
 */
using UnityEngine;

[System.Serializable]
public class FadeOutSpriteRenderer : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	public float origAlpha;
	
	public float duration;
	public SmoothStepHelper ssh;
	
	public virtual void Start()	{
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		origAlpha = spriteRenderer.color.a;
		
		ssh = SmoothStepHelper.CreateWithDuration(duration);
	}
	
	public virtual void Update()	{
		float result = Mathf.SmoothStep(origAlpha, 0, ssh.GetPercentage());	
		Color newColor = spriteRenderer.color;
		newColor.a = result;
		spriteRenderer.color = newColor;
		
		if(ssh.IsDone())
			Destroy(GetComponent(typeof(FadeOutSpriteRenderer)));
	}
}
