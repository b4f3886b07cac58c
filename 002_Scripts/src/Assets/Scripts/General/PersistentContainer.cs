/*
 * Keeps its game object alive across scene loads, from Awake onward.
 */
using UnityEngine;
using System;

[Serializable]
public class PersistentContainer : MonoBehaviour {

	public virtual void Awake (){
		DontDestroyOnLoad(gameObject);
	}
}
