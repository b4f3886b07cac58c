/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Explosion : MonoBehaviour
{
}
