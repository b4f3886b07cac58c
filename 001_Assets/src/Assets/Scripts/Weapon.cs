/*
 * A component with no behaviour beyond an empty Main method.
 */
using UnityEngine;

[System.Serializable]
public class Weapon : MonoBehaviour {

	void Main () {}
}
