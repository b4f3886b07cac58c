/*
 * An empty component with no fields or methods.
 */
using UnityEngine;
using System;

[Serializable]
public class KeybindHelper : MonoBehaviour
{
}
