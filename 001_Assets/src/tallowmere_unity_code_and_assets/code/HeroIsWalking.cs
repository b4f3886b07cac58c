/*
 * Drives the hero's walking sway, footstep sounds and feet dust from a timer that reschedules
 * itself. OnEnable cancels any pending timer and calls Tilt. Tilt probes a circle at the feet,
 * records whether the hero stands on a "Block", swings the body's z angle between 358.6 and 1.4
 * degrees, and schedules its next call. Update reads the flag Tilt leaves to switch the dust on or
 * off. OnDisable stops the timer, levels the body and stops the dust.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HeroIsWalking : MonoBehaviour
{
	public CircleCollider2D feetFloorCollider;

	public Hero hero;

	public bool isStandingOnFloor;

	public virtual void Awake()
	{
		hero = (Hero)GetComponent(typeof(Hero));
	}

	public virtual void OnEnable()
	{
		// Cancelling first means that enabling the component again never leaves two Tilt chains
		// running.
		CancelInvoke();
		hero.feetDust.enableEmission = true;
		Tilt();
	}

	public virtual void OnDisable()
	{
		CancelInvoke();
		int num = 0;
		Vector3 vector = transform.localEulerAngles;
		object obj = (vector.z = num);
		Vector3 vector2;
		transform.localEulerAngles = vector2 = vector;
		hero.feetDust.enableEmission = false;
	}

	public virtual void Update()
	{
		// Dust shows only while grounded and while the hero has no parent transform.
		if (isStandingOnFloor && hero.transform.parent == null)
		{
			hero.feetDust.enableEmission = true;
		}
		else
		{
			hero.feetDust.enableEmission = false;
		}
	}

	public virtual void Tilt()
	{
		// Layer mask 1 limits the probe to layer 0. Only the first "Block" hit is used, and its
		// name decides whether the elevator footstep plays.
		Collider2D[] array = Physics2D.OverlapCircleAll(feetFloorCollider.transform.position, feetFloorCollider.radius, 1);
		isStandingOnFloor = false;
		bool flag = false;
		Collider2D[] array2;
		int num;
		int j;
		if (((Array)array).Length > 0)
		{
			num = 0;
			array2 = array;
			for (j = ((Array)array2).Length; num < j; num++)
			{
				if (array2[num].gameObject.tag == "Block")
				{
					isStandingOnFloor = true;
					if (array2[num].gameObject.name == "ElevatorPlatformBottom")
					{
						flag = true;
					}
					break;
				}
			}
		}
		if (isStandingOnFloor)
		{
			// An angle above 340 means the last swing went to 358.6, so this swing goes to 1.4
			// with no sound. From 0 or 1.4 the body swings to 358.6 with a footstep, so a step
			// plays on every second tick.
			if (!(transform.localEulerAngles.z <= 340f))
			{
				float num2 = 1.4f;
				Vector3 vector = transform.localEulerAngles;
				object obj = (vector.z = num2);
				Vector3 vector2;
				transform.localEulerAngles = vector2 = vector;
			}
			else
			{
				float num3 = 358.6f;
				Vector3 vector3 = transform.localEulerAngles;
				object obj2 = (vector3.z = num3);
				Vector3 vector4;
				transform.localEulerAngles = vector4 = vector3;
				if (flag)
				{
					hero.elevatorFootstepSound.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
					// sfxLevel scales the volume in tenths: at sfxLevel 10 an unstealthed elevator
					// step plays at 0.33 and a stealthed one at 0.165.
					hero.elevatorFootstepSound.volume = ((!hero.isStealthed) ? 0.33f : 0.165f) * (hero.ui.vm.sfxLevel * 0.1f);
					hero.ui.vm.PlaySoundEffect(hero.elevatorFootstepSound);
				}
				else
				{
					hero.footstepSound.pitch = UnityEngine.Random.Range(0.8f, 1f);
					hero.footstepSound.volume = ((!hero.isStealthed) ? 0.5f : 0.25f) * (hero.ui.vm.sfxLevel * 0.1f);
					hero.ui.vm.PlaySoundEffect(hero.footstepSound);
				}
			}
		}
		else
		{
			int num4 = 0;
			Vector3 vector5 = transform.localEulerAngles;
			object obj3 = (vector5.z = num4);
			Vector3 vector6;
			transform.localEulerAngles = vector6 = vector5;
		}
		// At 0.1 s a tick, footsteps come every 0.2 s. With the shield raised or the flamethrower
		// in use, ticks are 0.15 s and steps come every 0.3 s.
		Invoke("Tilt", (!hero.shield.IsRaised() && !hero.isUsingFlamethrower) ? 0.1f : 0.15f);
	}

	public virtual void Main()
	{
	}
}
