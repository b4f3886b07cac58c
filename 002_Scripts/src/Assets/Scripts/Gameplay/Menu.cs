/*
 * Empty Unity component with no fields or methods of its own.
 */
using UnityEngine;
using System;

[Serializable]
public class Menu : MonoBehaviour {

}
