/*
 * Each frame, this turns the character to face the talking point's look-at target, using the
 * ObjectIsFlipping on the parent, or else on the grandparent.
 */
using UnityEngine;

public class TalkingPointCharacterIsLookingAtTarget : MonoBehaviour
{

	public TalkingPoint talkingPoint;
	
	public virtual void Update()
	{
		if (talkingPoint.character && talkingPoint.lookAtTarget) {
			var ef = transform.parent.GetComponent<ObjectIsFlipping>();
			if (!ef) ef = transform.parent.parent.GetComponent<ObjectIsFlipping>();
			if (talkingPoint.lookAtTarget.transform.position.x >= talkingPoint.character.transform.position.x) {
				// A target at the same x counts as positive; the flip is skipped while already
				// flipping toward that side.
				if (!ef.enabled || !ef.flippingToPositive) ef.FlipToPositive();
			} else if (!ef.enabled || ef.flippingToPositive) ef.FlipToNegative();
		}
	}
}
