/*
 * Holds an ordered, serialized list of rooms set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelCreatorRoomSequence : MonoBehaviour
{
	public List<LevelCreatorRoom> rooms = new List<LevelCreatorRoom>();
}
