/*
 * Component storing only an npcName string, editable in the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class NPC : MonoBehaviour {
	
	public String npcName;

}
