using UnityEngine;
using System;

// Jazza's body, the parent of the swapper orbs he casts.
[Serializable]
public class JazzaBody : MonoBehaviour
{
}
