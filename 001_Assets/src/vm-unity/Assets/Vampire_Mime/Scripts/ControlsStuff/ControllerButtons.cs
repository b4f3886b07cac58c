/*
 * Pops a set of button sprites out of a controller object when the hero comes near and folds them
 * back when the hero leaves. Init stores each sprite's world position and scale, then collapses it
 * to the controller's position at zero scale. Each frame, Update measures the distance between
 * hero and controller and starts an enlarge or shrink transition only when the state changes. It
 * then lerps every sprite between the collapsed state and its stored state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class ControllerButtons : MonoBehaviour {

	public List<SpriteRenderer> buttons = new List<SpriteRenderer>();
	/// <summary>
	/// Init fills this list and originalPositions in the same order as buttons, so index i of each
	/// refers to the same sprite.
	/// </summary>
	public List< Vector3 > originalScales = new List< Vector3 >();
	public List< Vector3 > originalPositions = new List< Vector3 >();
	public GameObject controller;
	public SmoothStepHelper ssh;
	public bool enlarging = false;
	public bool shrinking = false;
	public Hero hero;

	public virtual void  Init ( Hero newHero  ){
		for(var i = 0; i < this.buttons.Count; i++){
			var b = this.buttons[i];
			this.originalPositions.Add(b.transform.position);
			this.originalScales.Add(b.transform.localScale);
			b.transform.position = this.controller.transform.position;
			b.transform.localScale = Vector3.zero;
		}
		this.hero = newHero;
		GetComponent<ControllerButtons>().enabled = true;
	}

	public virtual void  Update (){
		float dist = Vector3.Distance(this.controller.transform.position, this.hero.transform.position);
		// At exactly 1 unit the hero counts as close.
		bool closeEnough = !(dist > 1);
		bool inView = !(dist > 9) && this.hero.IsInViewFromPosition(this.transform.position);
		// When the controller is out of view or more than 9 units away, the change takes 0.01
		// seconds and plays no sound, so it is effectively instant.
		var seconds = (inView ? 0.35f : 0.01f);
		// The flags make a new timer start only on a transition, not on every frame the hero stays
		// near or far.
		if(!this.enlarging && closeEnough){
			this.ssh = SmoothStepHelper.CreateWithDuration(seconds);
			this.enlarging = true;
			this.shrinking = false;
			if(inView){
				// Appearing plays at pitch 1 and disappearing at 0.9.
				audio.pitch = 1f;
				this.hero.ui.vm.PlaySoundEffect(audio);
			}
		}else if(!closeEnough && !this.shrinking){
			this.ssh = SmoothStepHelper.CreateWithDuration(seconds);
			this.enlarging = false;
			this.shrinking = true;
			if(inView){
				audio.pitch = .9f;
				this.hero.ui.vm.PlaySoundEffect(audio);
			}
		}
		// After the first transition, this lerp runs on every frame.
		if(this.shrinking || this.enlarging){
			SpriteRenderer but = null;
			var adjust = Mathf.SmoothStep(0f, 1f, this.ssh.GetPercentage());
			for(int i = 0; i < this.buttons.Count; i++){
				but = this.buttons[i];
				if(this.enlarging){
					but.transform.localScale = Vector3.Lerp(Vector3.zero, this.originalScales[i], adjust);
					// The lerp uses the controller's current position, so the animation follows
					// the controller if it moves.
					but.transform.position = Vector3.Lerp(this.controller.transform.position, this.originalPositions[i], adjust);
				}else if(this.shrinking){
					but.transform.localScale = Vector3.Lerp(this.originalScales[i], Vector3.zero, adjust);
					but.transform.position = Vector3.Lerp(this.originalPositions[i], this.controller.transform.position, adjust);
				}
			}
		}
	}
}
