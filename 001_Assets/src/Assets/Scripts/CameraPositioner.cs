/*
 * When a hero enters this trigger, target is moved to the hero's height and the camera target is
 * parented under it, so the camera follows that point; on exit the camera target is parented back
 * under the hero.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CameraPositioner : UnityEngine.MonoBehaviour
{
	public UnityEngine.BoxCollider2D box;
	public UnityEngine.GameObject target;
	public CameraPositioner()
	{
		return;
	}

	public virtual void OnTriggerEnter2D( UnityEngine.Collider2D coll )
	{
		Hero hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
		var position = target.transform.position;
		position.y = hero.transform.position.y;
		target.transform.position = position;
		hero.ui.cameraContainer.target.transform.parent = target.transform;
		// Zeroing the local position after reparenting snaps the camera target exactly onto its
		// new parent.
		hero.ui.cameraContainer.target.transform.localPosition = UnityEngine.Vector3.zero;
		return;
	}

	public virtual void OnTriggerExit2D( UnityEngine.Collider2D coll )
	{
		Hero hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
		hero.ui.cameraContainer.target.transform.parent = hero.transform;
		hero.ui.cameraContainer.target.transform.localPosition = UnityEngine.Vector3.zero;
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
