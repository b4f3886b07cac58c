/*
 * Bobs the object up and down in local space without end, inside a 0.20-unit band centred 0.55
 * above where it spawned, and shows a child named Sparkles if there is one. Start sets up the band
 * and a timer. Update eases y between the band's ends and flips direction each time a pass ends.
 */
using UnityEngine;

[System.Serializable]
public class DroppedLootFloating : MonoBehaviour {
	
	public float topY;
	public float botY;
	public float startFloatTime;
	public float endFloatTime;
	public Direction direction;
	
	public float duration;
	
	public virtual void Start()	{
		direction = Direction.Up;
		duration = Random.Range(1.3f, 1.7f);
		float incPos = 0.55f;
		topY = transform.localPosition.y + 0.10f + incPos;
		botY = transform.localPosition.y - 0.10f + incPos;
		// Backdating the start by half a pass makes the first pass begin at its midpoint: with
		// duration 1.5 at time 10, start is 9.25, lerp is 0.5 and y is the band's centre.
		startFloatTime = Time.time - duration * 0.5f;
		endFloatTime = startFloatTime + duration;
		
		Transform sparkles = transform.Find("Sparkles");
		if(sparkles)
			sparkles.gameObject.SetActive(true);
	}
	
	public virtual void Update()	{	
		float lerp = ((Time.time - startFloatTime) / duration);	
		switch(direction)	{
		case Direction.Up:
			float yUp = Mathf.SmoothStep(botY, topY, lerp);
			Vector3 newPositionUp = transform.localPosition;
			newPositionUp.y = yUp;
			transform.localPosition = newPositionUp;
			break;
		case Direction.Down:
			float yDown = Mathf.SmoothStep(topY, botY, lerp);
			Vector3 newPositionDown = transform.localPosition;
			newPositionDown.y = yDown;
			transform.localPosition = newPositionDown;
			break;
		}
		
		if(Time.time >= endFloatTime)	{
			startFloatTime = Time.time;
			endFloatTime = startFloatTime + duration;
			
			direction = direction == Direction.Up ? Direction.Down : Direction.Up;
		}
	}
}
