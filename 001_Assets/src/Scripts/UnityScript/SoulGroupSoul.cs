using UnityEngine;
using System;

// One soul of a SoulGroup: remembers where it sits in the group so the group can keep it there while it spins.
[Serializable]
public class SoulGroupSoul : MonoBehaviour
{
	public Vector3 origLocalPosition;

	public virtual void Awake()
	{
		origLocalPosition = transform.localPosition;
	}
}
