/*
 * Gives a Rigidbody2D one upward push of 125 to 135 force units as soon as it is assigned. Both
 * methods first cancel any pending Invoke calls on this component.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneRigidbodyJumper : MonoBehaviour {
	
	public Rigidbody2D rigidbodyToJump;
	
	public virtual void SetRigidbody(Rigidbody2D r)	{
		CancelInvoke();
		
		rigidbodyToJump = r;
		if(rigidbodyToJump)
			MakeRigidbodyJump();
	}
	
	public virtual void MakeRigidbodyJump()	{
		CancelInvoke();
		if(rigidbodyToJump)	{
			rigidbodyToJump.rigidbody2D.AddForce(new Vector2(0, Random.Range(125f, 135f)));
		}
	}
}
