/*
 * Drives a potion that the hero holds and drinks. Init attaches it in a holding pose on the right
 * arm. In Update, an attack press drinks one potion: it plays a sound, reduces quantity, shows the
 * empty sprite, poses the arms, neck and potion, and starts the anti-stun particles and buff.
 * Releasing attack gives the neck back to its script. The inventory then either handles the
 * depleted item, or the full sprite and holding pose return.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AntiStunPotion : Consumable {
	public AudioSource consumeSound;
	public Sprite defaultSprite;
	public Sprite emptySprite;
	[NonSerialized]
	public static string fontColor = "#21a370";

	public virtual void  Awake (){
		// Init sets the same name again when it first assigns a hero.
		this.gameObject.name = "Anti-stun Potion";
	}

	public virtual void  Update (){
		// While time is stopped, input is ignored, so no potion can be drunk during a pause.
		if(Time.timeScale <= 0){return;}

		// Attack fires only on the frame the button goes down, while block is checked as held, so
		// holding block suppresses drinking.
		bool attacking = HeroInput.GetActionDown(MimAction.Attack, hero); 
		bool blocking = HeroInput.GetAction(MimAction.ShieldBlock, hero); 

		//Attack
		if(attacking && !blocking && this.hero.CanDoStuff()
			&& !this.hero.ui.weaponWheel.IsActive()
			&& this.quantity > 0){
			this.consumeSound.pitch = UnityEngine.Random.Range(.9f, 1.1f);
			this.hero.ui.vm.PlaySoundEffect(this.consumeSound);
			this.quantity -= 1;
			// This guard keeps quantity from going below zero.
			if(this.quantity < 0){this.quantity = 0;}
			this.hero.inventory.UpdateEquipmentText(false);

			//Set sprite
			GetComponent<SpriteRenderer>().sprite = this.emptySprite;

			//LEFT ARM
			this.hero.leftArm.transform.localScale = new Vector3(1f, 1f, 1f);
			//Raise left arm
			Vector3 leftArmEulers = this.hero.leftArm.transform.localEulerAngles;
			// These drinking angles hold until ResetPositions sets the arms back to 69 and
			// 64.24059.
			leftArmEulers.z = 127f;
			this.hero.leftArm.transform.localEulerAngles = leftArmEulers;

			//RIGHT ARM
			this.hero.rightArm.transform.localScale = new Vector3(1f, 1f, 1f);
			//Raise right arm
			Vector3 rightArmEulers = this.hero.rightArm.transform.localEulerAngles;
			rightArmEulers.z = 112f;
			this.hero.rightArm.transform.localEulerAngles = rightArmEulers;

			//NECK
			this.hero.neck.GetComponent<CreatureNeck>().enabled = false;
			Vector3 neckEulers = this.hero.neck.transform.localEulerAngles;
			neckEulers.z = 13.52539f;
			this.hero.neck.transform.localEulerAngles = neckEulers;
			this.transform.localPosition = new Vector3(0.1024722f, -0.6901571f, 0f);
			Vector3 potionEulers = this.transform.localEulerAngles;
			potionEulers.z = -14.5f;
			this.transform.localEulerAngles = potionEulers;
			// The negative x scale mirrors the potion while it is being drunk. ResetPositions
			// restores a positive 0.33.
			this.transform.localScale = new Vector3(-0.33f, 0.33f, 1f);

			//Activate effects
			this.hero.antiStunRings.enableEmission = true;
			this.hero.antiStunRingFlakes.enableEmission = true;
			this.hero.buffs.antiStunPotionEnabled = true;
			// The buff end time is an absolute Time.time value 300 seconds ahead, which matches
			// the five minutes named in Consumable's description.
			this.hero.buffs.antiStunPotionEndTime = Time.time + 300;
			FloatingText.CreateFloatingText(this.transform.position, "Unstunnable!", Color.white, FloatingText.PotionConsumptionFontSize, this.hero);

		//Attacking off
		}else if(HeroInput.GetActionUp(MimAction.Attack, hero)){
			//NECK
			this.hero.neck.GetComponent<CreatureNeck>().enabled = true;
			//See if out
			if(this.quantity <= 0){
				// When the last potion is gone, the inventory takes over and no holding pose is
				// restored.
				this.hero.inventory.ProcessDepletedConsumable();

			}else{
				GetComponent<SpriteRenderer>().sprite = this.defaultSprite;
				ResetPositions();
			}
		}
	}

	public override void  Init ( Hero newHero  ){
		// Only the first Init assigns a hero. Later calls keep that hero and only re-pose and
		// re-enable the potion.
		if(!this.hero){
			this.hero = newHero;
			this.gameObject.name = "Anti-stun Potion";
		}
		GetComponent<SpriteRenderer>().sortingLayerID = Layers.OverlayerID;
		ResetPositions();
		// Enabling the component lets Update start reading input.
		GetComponent<AntiStunPotion>().enabled = true;
	}

	public override void  ResetPositions (){
		Vector3 rightArmEulers = this.hero.rightArm.transform.localEulerAngles;
		rightArmEulers.z = 69f;
		this.hero.rightArm.transform.localEulerAngles = rightArmEulers;
		Vector3 rightArmScale = this.hero.rightArm.transform.localScale;
		rightArmScale.y = 1f;
		this.hero.rightArm.transform.localScale = rightArmScale;

		Vector3 leftArmEulers = this.hero.leftArm.transform.localEulerAngles;
		leftArmEulers.z = 64.24059f;
		this.hero.leftArm.transform.localEulerAngles = leftArmEulers;
		Vector3 leftArmScale = this.hero.leftArm.transform.localScale;
		leftArmScale.y = .75f;
		this.hero.leftArm.transform.localScale = leftArmScale;

		// Parenting to the right arm comes before the local position, scale and rotation, so those
		// values are relative to the arm.
		this.transform.parent = this.hero.rightArm.transform;
		this.transform.localScale = new Vector3(.33f, .33f, 1f);
		Vector3 potionEulers = this.transform.localEulerAngles;
		potionEulers.z = -69f;
		this.transform.localEulerAngles = potionEulers;
		this.transform.localPosition = new Vector3(0.1601632f, -0.5847154f, 0f);
	}

}
