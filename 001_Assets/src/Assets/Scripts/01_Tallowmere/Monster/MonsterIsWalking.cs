using UnityEngine;
using System;

// Walks the monster the way it faces at its move speed (half speed under icicles); patrolling and cutscenes switch it on and off.
[Serializable]
public class MonsterIsWalking : MonoBehaviour
{
	public Monster monster;

	public virtual void FixedUpdate()
	{
		if (!monster)
		{
			monster = (Monster)GetComponent(typeof(Monster));
		}
		if (!monster.isFlinching)
		{
			float speed = monster.iciclesAreActive ? monster.baseMoveSpeed * 0.5f : monster.baseMoveSpeed;
			Vector2 velocity = rigidbody2D.velocity;
			velocity.x = transform.localScale.x < 0 ? -speed : speed;
			rigidbody2D.velocity = velocity;
		}
	}

	public virtual void OnDisable()
	{
		if (rigidbody2D)
		{
			Vector2 velocity = rigidbody2D.velocity;
			velocity.x = 0;
			rigidbody2D.velocity = velocity;
		}
	}
}
