/*
 * Keeps this point at a fixed offset from the hero each frame, mirroring the offset to the other
 * side when the hero is flipped.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class SoulGroupPoint : MonoBehaviour
{	
	public Hero hero;
	public Vector3 origLocalPos;
	public AudioSource goingToDoorSound;
		
	public virtual void Start()
	{
		origLocalPos = transform.localPosition;
	}
	
	public virtual void Update()
	{
		if (hero.transform.localScale.x >= 0)
		{
			transform.position = hero.transform.position + origLocalPos;
		} else {
			// Forcing x positive when the hero faces left mirrors a negative offset; the Vector2
			// cast also drops z to 0.
			transform.position = hero.transform.position + (Vector3)new Vector2(Mathf.Abs(origLocalPos.x), origLocalPos.y);
		}
	}
}
