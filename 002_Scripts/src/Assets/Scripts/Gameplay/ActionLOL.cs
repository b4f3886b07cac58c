/*
 * Component whose virtual Execute does nothing unless a subclass overrides it.
 */
using UnityEngine;
using System;

[Serializable]
public class ActionLOL : MonoBehaviour {
	
	public virtual void Execute () {
	}
}
