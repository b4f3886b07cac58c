/*
 * Holds one GameObject reference; its Start and trigger handlers are empty.
 */
using UnityEngine;

[System.Serializable]
public class InteractiveObject : MonoBehaviour
{
	public GameObject interactiveTextPoint;

	public virtual void Start() {}
	public virtual void OnTriggerEnter2D(Collider2D coll) {}
}
