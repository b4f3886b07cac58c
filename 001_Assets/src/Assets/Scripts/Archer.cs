using UnityEngine;
using System;

// The archer has no script of its own in this build; the combat log colours its name.
[Serializable]
public class Archer : MonoBehaviour
{
	[NonSerialized]
	public static string fontColor = "#b8a27a";
}
