/*
 * Stores a level number and a starting hero health as inspector-set data.
 */
using UnityEngine;

[System.Serializable]
public class LevelModifier : MonoBehaviour
{
	public int levelNumber;
	public int heroStartingHealth;
}
