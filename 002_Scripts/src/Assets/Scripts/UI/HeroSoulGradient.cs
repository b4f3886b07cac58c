/*
 * Fades the sprite from alpha 70/255 to 0 over 0.95 seconds each time the object is enabled, then
 * deactivates it.
 */
using UnityEngine;

[System.Serializable]
public class HeroSoulGradient : MonoBehaviour {
	
	public float startTime;
	public float endTime;
	public float duration;
	public float maxAlpha;
	public SpriteRenderer spriteRenderer;
	
	public virtual void Awake()	{
		duration = 0.95f;
		maxAlpha = 70f/255f;
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
	}
	
	public virtual void OnEnable()	{
		startTime = Time.time;
		endTime = startTime + duration;
	}
	
	public virtual void Update()	{
		float lerper = ((Time.time - startTime) / duration);
		
		// SmoothStep clamps lerper to 0..1, so alpha stays at 0 on any frame past endTime. Halfway
		// through, at about 0.475 s, it is 35/255.
		float resultA = Mathf.SmoothStep(maxAlpha, 0, lerper);	
		Color newSpriteColor = spriteRenderer.color;
		newSpriteColor.a = resultA;
		spriteRenderer.color = newSpriteColor;
		
		if(Time.time >= endTime)	{
			gameObject.SetActive(false);
		}
	}
}
