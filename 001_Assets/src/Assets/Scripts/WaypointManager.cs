/*
 * Stores two Waypoint and LevelCreatorRoom pairs as public fields with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class WaypointManager : MonoBehaviour {

	public Waypoint waypointA;
	public LevelCreatorRoom roomA;
	public Waypoint waypointB;
	public LevelCreatorRoom roomB;

	void Main () {}
}
