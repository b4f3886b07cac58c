/*
 * Removes detached flame-ball particles 0.6 seconds after DestroyInAMoment is called.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FireMageFlameBallParticles :  MonoBehaviour
{
	
	public virtual void  DestroyInAMoment (){
		this.Invoke("DestroyThis", 0.6F);
	}

	public virtual void  DestroyThis (){
		GameObject.Destroy(this.gameObject);
	}

}
