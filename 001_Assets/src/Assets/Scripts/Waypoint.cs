/*
 * On start, the pattern gets a random rotation and flip, and the manager and level creator are
 * cached from the hero. When a hero enters, this waypoint and the current room are stored as the
 * manager's B side.
 */
using UnityEngine;

[System.Serializable]
public class Waypoint : InteractiveObject {

	
	public GameObject pattern;
	public WaypointManager waypointManager;
	public LevelCreator levelCreator;
	[System.NonSerialized]
	public static float swirlDuration = 1.3f;
	public Vector2 heroSpawnVector;
	public AudioSource arrivalSound;
	public AudioSource departureSound;

	public override void Start(){
	
		// Room start
		Hero hero = Hero.GetHero();
		
		// Rotate pattern randomly
		float randomRotation = Random.Range(0f, 360f);
		Vector3 currentRotation = pattern.transform.localEulerAngles;
		currentRotation.z = randomRotation;
		pattern.transform.localEulerAngles = currentRotation;

		// The integer Random.Range excludes its upper bound, so the result is 0 or 1, and 1
		// mirrors the pattern.
		int randomFlip = Random.Range(0,2) != 0 ? -1 : 1;
		Vector3 currentScale = pattern.transform.localScale;
		currentScale.x = randomFlip;
		pattern.transform.localScale = currentScale;

		waypointManager = (WaypointManager) hero.ui.GetComponent(typeof(WaypointManager));
		levelCreator = hero.levelCreator;

	}

	public override void OnTriggerEnter2D(Collider2D coll){

		if(coll.gameObject.tag == "Hero") {
		
			Waypoint thisWaypoint = (Waypoint) GetComponent(typeof(Waypoint));

			// A waypoint already stored as A or B is not stored again.
			if(waypointManager.waypointA != thisWaypoint && waypointManager.waypointB != thisWaypoint) {

				waypointManager.waypointB = thisWaypoint;
				waypointManager.roomB = (LevelCreatorRoom) levelCreator.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom));

			}

		}

	}

}
