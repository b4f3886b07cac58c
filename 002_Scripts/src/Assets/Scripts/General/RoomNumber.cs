/*
 * Component holding a single GUITexture reference in its background field.
 */
using UnityEngine;
using System;

[Serializable]
public class RoomNumber : MonoBehaviour {
	
	public GUITexture background;

}
