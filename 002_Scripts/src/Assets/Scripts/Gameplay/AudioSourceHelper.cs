/*
 * Component storing an AudioSource, an AudioSourceType value and a float origVolume.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioSourceHelper : MonoBehaviour {
	
	public AudioSource source;
	
	public AudioSourceType type;
	
	public float origVolume;
}
