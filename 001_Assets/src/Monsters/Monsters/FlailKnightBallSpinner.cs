/*
 * Drives the flail swing as a state machine that runs IdleIn, GoingOut, SpinningMax, GoingIn and
 * back to IdleIn. StartSpinning leaves IdleIn, enables this component, plays a sound and launches
 * the knight toward the target. Update rotates the spinner while it isn't idle and eases the
 * ball's local x out and back using SmoothStepHelper timers. It also spaces the links evenly
 * between the center and the ball, and times the woosh sound to the ball's height. On returning to
 * IdleIn the component disables itself; FlailKnight reads state to decide on its arm pose and on
 * patrolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FlailKnightBallSpinner : MonoBehaviour {
	public FlailKnight knight;
	public FlailKnightBall ball;
	public FlailKnightBallSpinnerState state;
	/// <summary>
	/// Degrees per second around z, applied in every state except IdleIn.
	/// </summary>
	public float rotationSpeed;
	/// <summary>
	/// Length of the outward ease; the inward ease uses 75% of it.
	/// </summary>
	public float duration;
	public float distance;
	public SmoothStepHelper ssh;

	/**
	 * start from inside center to outside
	 */
	public List<GameObject> links;

	/// <summary>
	/// Set while the ball is above the target height; the woosh plays when the ball next drops to
	/// or below that height.
	/// </summary>
	public bool waitingToWoosh;

	public AudioSource spinStartSound;

	public FlailKnightBallSpinner() {
		links = new List<GameObject>();
	}

	public virtual void StartSpinning() {
		if (state == FlailKnightBallSpinnerState.IdleIn) {
			ssh = SmoothStepHelper.CreateWithDuration(duration);
			state = FlailKnightBallSpinnerState.GoingOut;

			knight.hero.ui.vm.PlaySoundEffect(spinStartSound);

			((FlailKnightBallSpinner)GetComponent(typeof(FlailKnightBallSpinner))).enabled = true;

			// Jumps toward a point a quarter of the way to the hero, or an eighth when
			// iciclesAreActive is set. For example, knight at x 0 and hero at x 8 gives x 2 (or x
			// 1).
			var desiredPosition = Vector3.Lerp(
				knight.transform.position,
				knight.hero.transform.position,
				!knight.monster.iciclesAreActive ? 0.25f : 0.125f
			);
			// The velocity is chosen so the knight reaches desiredPosition in knight.airDuration
			// seconds.
			var desiredVelocity = BaseballGrenade.GetDesiredVelocity(
				knight.transform.position, desiredPosition, knight.airDuration
			);
			knight.gameObject.rigidbody2D.velocity = desiredVelocity;
		}
	}

	public virtual void Update() {
		if (state != FlailKnightBallSpinnerState.IdleIn) transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);

		switch(state) {
			case FlailKnightBallSpinnerState.IdleIn:
				break;

			case FlailKnightBallSpinnerState.GoingOut:
				var xPos = Mathf.SmoothStep(0, distance, ssh.GetPercentage());
				var v3 = ball.transform.localPosition;
				v3.x = xPos;
				ball.transform.localPosition = v3;

				if (ssh.IsDone()) {
					state = FlailKnightBallSpinnerState.SpinningMax;

					// Holds the flail at full extension for a random 0.5 to 1 s.
					ssh = SmoothStepHelper.CreateWithDuration(UnityEngine.Random.Range(0.5f, 1));
				}

				break;

			case FlailKnightBallSpinnerState.SpinningMax:
				if (ssh.IsDone()) {
					state = FlailKnightBallSpinnerState.GoingIn;
					ssh = SmoothStepHelper.CreateWithDuration(duration * 0.75f);
				}

				break;

			case FlailKnightBallSpinnerState.GoingIn:
				var otherXPos = Mathf.SmoothStep(distance, 0, ssh.GetPercentage());
				var otherV3 = ball.transform.localPosition;
				otherV3.x = otherXPos;
				ball.transform.localPosition = otherV3;

				if (ssh.IsDone()) {
					// Snaps the ball to exactly 0 so that the IdleIn state starts fully retracted.
					otherXPos = 0f;
					otherV3 = ball.transform.localPosition;
					otherV3.x = otherXPos;
					ball.transform.localPosition = otherV3;

					state = FlailKnightBallSpinnerState.IdleIn;
					((FlailKnightBallSpinner)GetComponent(typeof(FlailKnightBallSpinner))).enabled = false;
				}

				break;
		}

		int i = 0;
		// Each link sits at a fraction i/count of the ball's x. With 4 links the fractions are 0,
		// 0.25, 0.5 and 0.75, so the innermost link stays at the center and none reaches the ball.
		var lCount = 1f / links.Count;

		foreach (GameObject link in links) {
			var x = Mathf.Lerp(0, ball.transform.localPosition.x, lCount * i);
			var v3 = link.transform.localPosition;
			v3.x = x;
			link.transform.localPosition = v3;

			i++;
		}

		if (state != FlailKnightBallSpinnerState.IdleIn) {
			// Only the y of this point, a quarter of the way from the spinner to the hero, is used
			// as the woosh height.
			var target = Vector3.Lerp(transform.position, knight.hero.transform.position, 0.25f);

			// waiting for the ball to come down to ~ equal height with the hero until you're allowed to play
			// the woosh sound effect. This basically puts the effect in sync with the ball
			if (waitingToWoosh) {
				if (ball.transform.position.y <= target.y) {
					knight.hero.ui.vm.PlaySoundEffect(ball.wooshSound);
					waitingToWoosh = false;
				}
			} else {
				if (ball.transform.position.y > target.y) {
					waitingToWoosh = true;
				}
			}
		}
	}
}
