/*
 * When an object tagged Hero enters this 2D trigger, it logs the event and sets a fixed tooltip
 * text on this object; leaving only logs.
 */
using System;

[System.Serializable]
public class DroppedLootTrigger : UnityEngine.MonoBehaviour {
	public virtual void OnTriggerEnter2D(UnityEngine.Collider2D coll) {
		if (coll.gameObject.tag == "Hero") {
			UnityEngine.Debug.Log("Hero is near loot");
			Tooltip.UpdateTooltipText("Hello!", "Best weapon ever¸+99 awesomeness", gameObject);
		}
	}
	
	public virtual void OnTriggerExit2D(UnityEngine.Collider2D coll) {
		UnityEngine.Debug.Log("Hero has moved away");
		if (coll.gameObject.tag == "Hero") {
		}
	}
}
