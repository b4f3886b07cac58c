/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

[System.Serializable]
public class Dwarf : MonoBehaviour {
	
}
