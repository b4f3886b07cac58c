using UnityEngine;
using System;

// One body part of a GibContainer, with its blood particles.
[Serializable]
public class Gib : MonoBehaviour
{
	// For gibs placed as scenery: no blood trails.
	public virtual void DestroyParticleSystems()
	{
		foreach (Component ps in GetComponentsInChildren(typeof(ParticleSystem), true))
		{
			Destroy(ps.gameObject == gameObject ? (UnityEngine.Object)ps : ps.gameObject);
		}
	}
}
