/*
 * An empty component with no fields, and its constructor does nothing.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class StarGoingToPosition : MonoBehaviour
{
	public StarGoingToPosition()
	{
	}
}
