/*
 * Puts the hero into an item-pickup pose with a light effect, and later undoes it. DoGetPose stops
 * the neck component so it keeps the fixed angle set here, hides the equipped item, sets fixed
 * neck and arm angles, plays the pickup sound, starts the rays and shows the backdrops. It then
 * enables this component so Update spins the sunburst. ReturnToNormal restores the neck and item,
 * removes the effects and disables this component, which stops the spin.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HeroItemGet : MonoBehaviour
{
	public Hero hero;

	public CreatureNeck neck;

	public GameObject rightArm;

	public GameObject leftArm;

	public AudioSource getSound;

	public ParticleSystem rays;

	public SpriteRenderer sunburst;

	public float sunburstRotatationSpeed;

	public SpriteRenderer circleGradient;

	public virtual void DoGetPose()
	{
		neck.enabled = false;
		hero.inventory.equippedItem.gameObject.SetActive(false);
		float num = 9.24f;
		Vector3 vector = neck.transform.localEulerAngles;
		object obj = (vector.z = num);
		Vector3 vector2;
		neck.transform.localEulerAngles = vector2 = vector;
		float num2 = 190.7f;
		Vector3 vector3 = rightArm.transform.localEulerAngles;
		object obj2 = (vector3.z = num2);
		Vector3 vector4;
		rightArm.transform.localEulerAngles = vector4 = vector3;
		float num3 = 165.1f;
		Vector3 vector5 = leftArm.transform.localEulerAngles;
		object obj3 = (vector5.z = num3);
		Vector3 vector6;
		leftArm.transform.localEulerAngles = vector6 = vector5;
		// Forcing the arms' y scale to 1 keeps the arm sprites unflipped in the pose.
		int num4 = 1;
		Vector3 vector7 = rightArm.transform.localScale;
		object obj4 = (vector7.y = num4);
		Vector3 vector8;
		rightArm.transform.localScale = vector8 = vector7;
		int num5 = 1;
		Vector3 vector9 = leftArm.transform.localScale;
		object obj5 = (vector9.y = num5);
		Vector3 vector10;
		leftArm.transform.localScale = vector10 = vector9;
		hero.ui.vm.PlaySoundEffect(getSound);
		rays.enableEmission = true;
		circleGradient.gameObject.SetActive(true);
		sunburst.gameObject.SetActive(true);
		((HeroItemGet)GetComponent(typeof(HeroItemGet))).enabled = true;
	}

	public virtual void Update()
	{
		// The speed is in degrees per second, independent of frame rate: at 90 the sunburst makes
		// a quarter turn each second.
		sunburst.transform.Rotate(0f, 0f, sunburstRotatationSpeed * Time.deltaTime);
	}

	public virtual void ReturnToNormal()
	{
		neck.enabled = true;
		hero.inventory.equippedItem.gameObject.SetActive(true);
		rays.enableEmission = false;
		// Clear removes particles already emitted, so the rays vanish at once instead of dying
		// out.
		rays.Clear();
		circleGradient.gameObject.SetActive(false);
		sunburst.gameObject.SetActive(false);
		((HeroItemGet)GetComponent(typeof(HeroItemGet))).enabled = false;
	}

	public virtual void Main()
	{
	}
}
