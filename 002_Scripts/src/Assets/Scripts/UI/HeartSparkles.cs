/*
 * Spins the object about its local y axis at 180 degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class HeartSparkles : MonoBehaviour {
	
	public virtual void Update()	{
		float newY = transform.localEulerAngles.y + 180 * Time.deltaTime;	
		Vector3 newR = transform.localEulerAngles;
		newR.y = newY;
		transform.localEulerAngles = newR;
	}
}
