/*
 * Plays the explosion sound at a random pitch, shrinks the gradient sprite from full size to zero
 * over 1.5 seconds, and removes the object after 2 seconds, both through the scheduled DestroyThis
 * and through sshFinal's timer in Update.
 */
using UnityEngine;

public class OgreBottleExplosion : MonoBehaviour {
	public SpriteRenderer gradient;
	public SmoothStepHelper ssh;
	public SmoothStepHelper sshFinal;

	public void Init (Hero newHero) {
	  Invoke("DestroyThis", 2F);
	  audio.pitch = Random.Range(0.7F, 1.3F);
	  newHero.ui.vm.PlaySoundEffect(audio);
		ssh = SmoothStepHelper.CreateWithDuration(1.5F);
		newHero.levelCreator.AddToCurrentLevel(this.gameObject);
    sshFinal = SmoothStepHelper.CreateWithDuration(2F);
	}

	public void DestroyThis () {
		Destroy(this.gameObject);
	}

/// <summary>
/// Update is called every frame, if the MonoBehaviour is enabled.
/// </summary>
	public void Update () {
		var value = Mathf.SmoothStep(1F, 0F, ssh.GetPercentage());
		gradient.transform.localScale = new Vector3(value, value, value);
		
		if (sshFinal.IsDone()) {
			Destroy(this.gameObject);
		}
	}
}
