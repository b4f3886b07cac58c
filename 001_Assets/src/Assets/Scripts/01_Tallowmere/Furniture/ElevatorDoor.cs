/*
 * Slides a door up and down between a closed height and an open height with eased motion, and
 * plays effects when a move ends. InitOpen or InitClosed set both heights and place the door with
 * the component disabled. Open or Close start a new SmoothStepHelper with duration 0.25 and turn
 * the component back on. Update then eases only the y coordinate each frame. When the helper is
 * done, Update flips isOpen and disables the component again.
 */
using System;
using UnityEngine;

[Serializable]
public class ElevatorDoor : MonoBehaviour
{
	public SmoothStepHelper ssh;
	public bool isOpening = false;
	public bool isOpen = false;
	public Vector3 closedPosition;
	public Vector3 openPosition;
	public AudioSource closedSound;
	public AudioSource openedSound;
	public ParticleSystem sparksOnClosed;
	public ParticleSystem sparksOnOpened;
	public Hero hero;
	public virtual void InitOpen()
	{
		// The closed height is one unit above the starting position and the open height is three
		// units above that: a door starting at y 0 gets closed y 1 and open y 4.
		closedPosition = transform.position + new Vector3(0, 1, 0);
		openPosition = closedPosition + new Vector3(0, 3, 0);
		isOpen = true;
		transform.position = openPosition;
		((ElevatorDoor)GetComponent(typeof(ElevatorDoor))).enabled = false;
	}

	public virtual void InitClosed()
	{
		closedPosition = transform.position + new Vector3(0, 1, 0);
		openPosition = closedPosition + new Vector3(0, 3, 0);
		isOpen = false;
		transform.position = closedPosition;
		((ElevatorDoor)GetComponent(typeof(ElevatorDoor))).enabled = false;
	}

	public virtual void Open()
	{
		isOpening = true;
		ssh = SmoothStepHelper.CreateWithDuration(0.25f);
		((ElevatorDoor)GetComponent(typeof(ElevatorDoor))).enabled = true;
		if (!hero) hero = Hero.GetHero();
		if (playSound) hero.ui.vm.PlaySoundEffect(openedSound);
	}

	public bool playSound = false;
	public virtual void Close()
	{
		isOpening = false;
		ssh = SmoothStepHelper.CreateWithDuration(0.25f);
		((ElevatorDoor)GetComponent(typeof(ElevatorDoor))).enabled = true;
	}

	public virtual void Update()
	{
		// Only y is changed, so x and z keep whatever the transform already holds.
		if (isOpening)
		{
			float y;
			Vector3 position;
			y = Mathf.SmoothStep(closedPosition.y, openPosition.y, ssh.GetPercentage());
			position = transform.position;
			position.y = y;
			transform.position = position;
		}
		else
		{
			float y;
			Vector3 position;
			y = Mathf.SmoothStep(openPosition.y, closedPosition.y, ssh.GetPercentage());
			position = transform.position;
			position.y = y;
			transform.position = position;
		}
		if (ssh.IsDone())
		{
			// Update tells which move just ended from isOpen, the state from before the move, not
			// from isOpening. So a door marked open is treated as having just closed.
			if (isOpen)
			{
				if (!hero) hero = Hero.GetHero();
				if (playSound) hero.ui.vm.PlaySoundEffect(closedSound);
				sparksOnClosed.Emit(20);
				isOpen = false;
			}
			else
			{
				sparksOnOpened.Emit(20);
				isOpen = true;
			}
			((ElevatorDoor)GetComponent(typeof(ElevatorDoor))).enabled = false;
		}
	}
}
