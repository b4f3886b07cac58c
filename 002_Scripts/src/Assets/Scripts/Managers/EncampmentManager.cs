/*
 * Plays the greetingsHero clip through the attached AudioSource when the scene starts.
 */
using UnityEngine;

[System.Serializable]
public class EncampmentManager : MonoBehaviour {
	
	public AudioClip greetingsHero;
	
	public virtual void Start()	{
		audio.clip = greetingsHero;
		audio.Play();
	}
}
