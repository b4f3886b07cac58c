/*
 * Empty component type; RedBandit keeps a reference to one.
 */
using System;
using UnityEngine;

[Serializable]
public class RedBanditSpear : MonoBehaviour
{
	public virtual void Main ()
	{
	}
}
