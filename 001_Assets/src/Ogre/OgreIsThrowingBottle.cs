/*
 * Performs one throw each time the component is enabled: the right arm winds back to 212 degrees
 * over 0.5 s times attackSpeed, then swings forward to 102 degrees over 0.3 s times attackSpeed.
 * Partway through the forward swing LetGo detaches and launches the held bottle. At the end of the
 * swing a new bottle is spawned, the holding swing is turned back on and this component disables
 * itself.
 */
using System;
using UnityEngine;

public class OgreIsThrowingBottle : MonoBehaviour {
 	public OgreThrowingState state;
 	public Quaternion startQ;
 	public Quaternion endQ;
	public SmoothStepHelper ssh;
	public Ogre ogre;

	public void Awake() {
		ogre = (Ogre)this.GetComponent(typeof(Ogre));
	}

	public void OnEnable() {
		WindUp();
	}

	/**
	 * Wind up.
	 */
	public void WindUp () {
		state = OgreThrowingState.WindingUp;
		ssh = SmoothStepHelper.CreateWithDuration(0.5F * ogre.attackSpeed);
		startQ = ogre.rightArm.transform.localRotation;
    // The target rotation is found by briefly setting the euler z, reading the resulting
    // quaternion and restoring startQ, so Update can interpolate from the arm's current pose.
    Vector3 currentPosition = ogre.rightArm.transform.localEulerAngles;
    currentPosition.z = 212F;
    ogre.rightArm.transform.localEulerAngles = currentPosition;
    endQ = ogre.rightArm.transform.localRotation;
    ogre.rightArm.transform.localRotation = startQ;
	}

	/**
	 * Once per frame, rotate quickly until we reach the limit of the angle.
	 */
	public void Update () {
		float value = Mathf.SmoothStep(0F, 1F, ssh.GetPercentage());
		ogre.rightArm.transform.localRotation = Quaternion.Lerp(startQ, endQ, value);

		switch (state) {
			case OgreThrowingState.WindingUp:
				if (Time.time >= ssh.endTime) {
					Release();
				}
				break;
			case OgreThrowingState.Releasing:
				if (Time.time >= ssh.endTime) {
					ogre.SpawnBottle();
					((OgreIsHoldingBottle)this.GetComponent(typeof(OgreIsHoldingBottle))).enabled = true;
					((OgreIsThrowingBottle)this.GetComponent(typeof(OgreIsThrowingBottle))).enabled = false;
				}
				break;
		}
	}

	/**
	 * Release the throw.
	 */
	public void Release () {
		state = OgreThrowingState.Releasing;
    ssh = SmoothStepHelper.CreateWithDuration(0.3F * ogre.attackSpeed);
	startQ = ogre.rightArm.transform.localRotation;
	Vector3 currentPosition = ogre.rightArm.transform.localEulerAngles;
    currentPosition.z = 102F;
    ogre.rightArm.transform.localEulerAngles = currentPosition;
    endQ = ogre.rightArm.transform.localRotation;
    // LetGo is scheduled at 0.15 s times attackSpeed, halfway through the 0.3 s times attackSpeed
    // forward swing.
    ogre.rightArm.transform.localRotation = startQ;
    
    // do the actual throw at the end of the motion, not the beginning
    Invoke("LetGo", 0.15F * ogre.attackSpeed);
	}
	
	public void LetGo () {
    // this lets the bottle prefab to be destructible by an explosion
    
    	OgreBottle bottle = ogre.bottle;
    	// Clearing the ogre's reference lets SpawnBottle create a fresh bottle when the swing
    	// ends.
    	ogre.bottle = null;
    	
    	if (bottle && bottle.gameObject) {
    	  bottle.hero = ogre.hero;
    	  ogre.hero.levelCreator.AddToCurrentLevel(bottle.gameObject);
    	  bottle.transform.localScale = new Vector3(0.2F, 0.2F, 0F);
    	  bottle.hasBeenThrown = true;
    	  ogre.lastBottleThrown = bottle;
          
          bottle.GetComponent<CircleCollider2D>().enabled = true;

    	  // The push direction follows the ogre's facing: a negative x scale sends the bottle left
    	  // with -250, otherwise right with 250, plus 125 upward.
    	  float horizontalVelocity = (transform.localScale.x < 0) ? -250F : 250F; 
    	  bottle.rigidbody2D.AddForce(new Vector2(horizontalVelocity, 125F));
    	  
    	  bottle.rigidbody2D.inertia = 0.02F;
    
    	  // Stamping the throw time starts the cooldown that Ogre.Update checks before the next
    	  // throw.
    	  ogre.timeLastBottleThrown = Time.time;
          ogre.bottleThrowSound.pitch = UnityEngine.Random.Range(0.85F, 1.15F);
      
    	  ogre.hero.ui.vm.PlaySoundEffect(ogre.bottleThrowSound);
      
          bottle.GetComponent<CircleCollider2D>().enabled = true;
    	} 
	}
	
	public void OnDisable() {
	  // Drops a pending LetGo if the component is disabled before it fires.
	  CancelInvoke();
	}
}
