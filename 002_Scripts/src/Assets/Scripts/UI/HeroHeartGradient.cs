/*
 * Fades the sprite from alpha 69/255 to 0 over one second each time the object is enabled, then
 * deactivates it, so reactivating the object replays the fade.
 */
using UnityEngine;

[System.Serializable]
///<summary>
///Controls the floating heart that you get when you complete a Dungeon.
///</summary>
public class HeroHeartGradient : MonoBehaviour {
	
	public float startTime;
	public float endTime;
	public float duration;
	public float maxAlpha;
	public SpriteRenderer spriteRenderer;
	
	public virtual void Awake()	{
		duration = 1;
		maxAlpha = 69/255f;
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
	}
	
	/// <summary>
	/// Awake runs before the first OnEnable, so duration is set before endTime is computed.
	/// </summary>
	public virtual void OnEnable()	{
		startTime = Time.time;
		endTime = startTime + duration;
	}
	
	public virtual void Update()	{
		float lerper = ((Time.time - startTime) / duration);
		
		float resultA = Mathf.SmoothStep(maxAlpha, 0, lerper);	
		Color newSpriteColor = spriteRenderer.color;
		newSpriteColor.a = resultA;
		spriteRenderer.color = newSpriteColor;
		
		if(Time.time >= endTime)	{
			gameObject.SetActive(false);
		}
	}
}
