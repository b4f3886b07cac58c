using UnityEngine;
using System;

// Sounds shared by many pooled objects, kept once on the UI.
[Serializable]
public class SoundHelper : MonoBehaviour
{
	/// <summary>
	/// One source serves every coin, so no coin needs its own AudioSource.
	/// </summary>
	public AudioSource coinHitBlockSound;
	public AudioSource soulSpawnSound;
}
