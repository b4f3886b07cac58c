/*
 * Destroys its own GameObject the first time Update runs on it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DestroyGameObject : MonoBehaviour
{
	public DestroyGameObject()
	{
	}

	public virtual void Update()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
