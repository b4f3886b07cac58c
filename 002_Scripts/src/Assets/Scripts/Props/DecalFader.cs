/*
 * Fades the sprite's alpha from its starting value to 0 over 5 seconds with SmoothStep, reading
 * progress from a SmoothStepHelper. Once the helper reports done, it destroys the whole
 * GameObject.
 */
using UnityEngine;

[System.Serializable]
public class DecalFader : MonoBehaviour {

	
	public SpriteRenderer spriteRenderer;
	public SmoothStepHelper ssh;
	
	public float startingA;
	
	public virtual void Start()	{
		spriteRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		startingA = spriteRenderer.color.a;
		ssh = SmoothStepHelper.CreateWithDuration(5);
	}
	
	public virtual void Update()	{
		float resultA = Mathf.SmoothStep(startingA, 0, ssh.GetPercentage());	
		Color newColor = spriteRenderer.color;
		newColor.a = resultA;
		spriteRenderer.color = newColor;
		
		if(ssh.IsDone())
			Destroy(gameObject);
	}
}
