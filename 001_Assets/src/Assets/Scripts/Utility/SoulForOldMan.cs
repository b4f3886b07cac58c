using UnityEngine;
using System;

// A soul Old Man Mazaar draws from the hero into his stick, or from his stick into the door's keyhole:
// it flies to its target, faster and faster, and is gone when it gets there.
[Serializable]
public class SoulForOldMan : MonoBehaviour
{
	public GameObject target;
	public float speed = 2;

	public virtual void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
		speed += 5 * Time.deltaTime;
		if (Vector3.Distance(transform.position, target.transform.position) <= 0.1f)
		{
			Destroy(gameObject);
		}
	}
}
