/*
 * Stops simulating the rigidbody when it is off screen and asleep, and resumes simulation once it
 * is visible again.
 */
using UnityEngine;
using System;

[Serializable]
public class RigidbodySimulationHelper : MonoBehaviour {
	
	public Rigidbody2D theRigidbody;

	public virtual void OnBecameInvisible () {
		if(theRigidbody.IsSleeping() && theRigidbody.simulated) theRigidbody.simulated = false;
	}
	
	public virtual void OnBecameVisible () {
		if(!theRigidbody.simulated) theRigidbody.simulated = true;
	}
	
}
