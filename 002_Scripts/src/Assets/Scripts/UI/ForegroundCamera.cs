/*
 * Only holds a reference to a red overlay GUITexture; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class ForegroundCamera : MonoBehaviour {
	

	public GUITexture redOverlay;
}
