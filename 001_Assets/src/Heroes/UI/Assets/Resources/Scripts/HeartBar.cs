/*
 * An empty component type with no fields or methods of its own.
 */
using UnityEngine;
using System;

[Serializable]
public class HeartBar : MonoBehaviour
{
}
