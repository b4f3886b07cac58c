/*
 * Slides the object right at speed until it is 3 units past its start, then snaps it back, so the
 * motion loops. While it moves, the first child sprite grows and the last one shrinks, so the ends
 * of the sprite row stay butted against their neighbours.
 */
using UnityEngine;

[System.Serializable]
public class HydraWaterContainer : MonoBehaviour {
	
	public float speed;
	public Component[] sprites;
	public float spriteOrigScale;
	public Vector3 origPosition;
	
	public virtual void Start()	{
		origPosition = transform.position;
		spriteOrigScale = 0.75f;
		sprites = transform.GetComponentsInChildren(typeof(SpriteRenderer));
	}
	
	public virtual void Update()	{
		//Move
		
		transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);
		
		float xDiff = transform.position.x - origPosition.x;
		// Subtracting a positive xDiff puts x back exactly at the start, so xDiff becomes 0.
		if(transform.position.x >= origPosition.x + 3)	{
			transform.position = new Vector3(transform.position.x - Mathf.Abs(xDiff), transform.position.y, transform.position.z);	
			xDiff = transform.position.x - origPosition.x;
		}
		 
		//Scale out
		//Max scale is 3
		float nxDiff = xDiff / 3f;
		// At xDiff 1.5, nxDiff is 0.5 and both end sprites get scale 0.375. At 0 the first sprite
		// is flat and the last is at the full 0.75.
		float firstScaleX = nxDiff * spriteOrigScale;
		sprites[0].transform.localScale = new Vector3(firstScaleX, sprites[0].transform.localScale.y, sprites[0].transform.localScale.z);
		// The first sprite's right edge is placed on the second sprite's left edge, and the last
		// sprite's left edge meets the one before it. This needs at least two SpriteRenderers.
		float firstPosX = (sprites[1].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).bounds.min.x - (sprites[0].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).bounds.extents.x;
		sprites[0].transform.position = new Vector3(firstPosX, sprites[0].transform.position.y, sprites[0].transform.position.z);
		
		float lastScaleX = (1 - nxDiff) * spriteOrigScale;
		sprites[sprites.Length-1].transform.localScale = new Vector3(lastScaleX, sprites[sprites.Length-1].transform.localScale.y, sprites[sprites.Length-1].transform.localScale.z);
		float lastPosX = (sprites[sprites.Length - 2].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).bounds.max.x + (sprites[sprites.Length -1].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).bounds.extents.x;
		sprites[sprites.Length-1].transform.position = new Vector3(lastPosX, sprites[sprites.Length-1].transform.position.y, sprites[sprites.Length-1].transform.position.z);
		
	}
	
}
