/*
 * Each frame while its sprite is on screen, turns this object towards targetObject by asking the
 * sibling ObjectIsFlipping component to start a flip. Optionally, it only turns when a line cast
 * finds nothing in between. Once the target is gone, it removes itself. FaceObject and
 * FaceAwayFromObject make the same turn on demand, without the visibility or sight checks.
 */
using UnityEngine;
using System;

[Serializable]
public class ObjectAlwaysFacesObject : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	
	public bool requireLineOfSight;
	
	public GameObject targetObject;
	
	public virtual void Update (){
		
		// destroy the component when the targeted object is gone
		if(!targetObject) Destroy(GetComponent(typeof(ObjectAlwaysFacesObject)));
		
		// face the target if it's onscreen
		else if(spriteRenderer.isVisible){
			
			ObjectIsFlipping flipping = (ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping));
			
			if(targetObject.transform.position.x < transform.position.x){
				// A flip is requested only when none is running or the running one goes the other
				// way, so calling this every frame never restarts an active flip.
				if(flipping.enabled == false || flipping.flippingToPositive == true) if(CanFlip()) flipping.FlipToNegative();
			}
			else{
				if(flipping.enabled == false || flipping.flippingToPositive == false) if(CanFlip()) flipping.FlipToPositive();
			}
		}
	}
	
	public virtual bool CanFlip (){
		
		bool boolReturnValue;
		
		if(requireLineOfSight){
			
			// Triggers are excluded just for this cast, and the global setting is set to true
			// afterwards, so trigger volumes never block sight.
			Physics2D.raycastsHitTriggers = false;
			
			// Layer mask 1 limits the cast to the Default layer, and any hit there counts as
			// blocked sight.
			RaycastHit2D hit = Physics2D.Linecast(transform.position, targetObject.transform.position, 1);
			
			Physics2D.raycastsHitTriggers = true;
			
			if(hit) boolReturnValue = false;
			
			else boolReturnValue = true;
			
		}
		else boolReturnValue = true;
		
		return boolReturnValue;
		
	}
	
	public virtual void FaceObject () {
		ObjectIsFlipping flipping = (ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping));
		
		if(targetObject.transform.position.x < transform.position.x){
			if(flipping.enabled == false || flipping.flippingToPositive == true) flipping.FlipToNegative();
		}
		else{
			if(flipping.enabled == false || flipping.flippingToPositive == false) flipping.FlipToPositive();
		}
	}
	
	public virtual void FaceAwayFromObject () {
		ObjectIsFlipping flipping = (ObjectIsFlipping)GetComponent(typeof(ObjectIsFlipping));
		
		// The comparison is the reverse of FaceObject's, so a target on the right leads to a flip
		// to negative scale.
		if(targetObject.transform.position.x > transform.position.x){
			if(flipping.enabled == false || flipping.flippingToPositive == true) flipping.FlipToNegative();
		}
		else{
			if(flipping.enabled == false || flipping.flippingToPositive == false) flipping.FlipToPositive();
		}
	}
}
