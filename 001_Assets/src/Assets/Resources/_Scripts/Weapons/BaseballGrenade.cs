using UnityEngine;
using System;

// The grenades weapon; its sum is used by everything that is thrown or leaps in an arc.
[Serializable]
public class BaseballGrenade : Weapon2
{
	[NonSerialized]
	public static string fontColor = "#e0e0e0";

	// The launch velocity that carries a body (gravityScale 1) from `from` to `to` in `time` seconds.
	public static Vector3 GetDesiredVelocity(Vector3 from, Vector3 to, float time)
	{
		Vector3 gravity = Physics2D.gravity;
		return (to - from) / time - gravity * (0.5f * time);
	}
}
