/*
 * Moves the camera rig toward the hero and, in co-op, sets the zoom of every camera in the list.
 * With one hero the rig eases toward a target object parented to that hero. With two or more, it
 * eases toward the heroes' average position, lowered to make room for the HUD. It then finds, in
 * steps of one unit, the smallest orthographic size that keeps every hero inside the central 70%
 * of the screen, and eases toward that size. SetSize writes every size change to all cameras and
 * to targetSize, so Update saves and restores targetSize around its search.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CameraContainer : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject target;
	public Hero hero;
	public System.Collections.Generic.List<UnityEngine.Camera> cameras;
	public StealthKillZoom stealthKillZoom;
	public float targetSize;
	public float coopTargetSize;
	public CameraContainer()
	{
		cameras = new System.Collections.Generic.List<UnityEngine.Camera>();
		return;
	}

	/// <summary>
	/// Needs target to be assigned; the target is pinned to the hero's origin and the rig starts
	/// there with no easing.
	/// </summary>
	public virtual void Awake()
	{
		if ( ! hero )
		{
			hero = Hero.GetHero();
		}
		target.transform.parent = hero.transform;
		target.transform.localPosition = UnityEngine.Vector3.zero;
		transform.position = target.transform.position;
		return;
	}

	public virtual void Update()
	{
		if ( hero.ui.gameInfo.heroes.Count < 2 )
		{
			transform.position = UnityEngine.Vector3.Lerp(transform.position, target.transform.position, UnityEngine.Time.deltaTime * 2.5f);
		}
		else
		{
			UnityEngine.Vector2 average = default(UnityEngine.Vector2);
			Hero h = default(Hero);
			var value_ = hero.ui.gameInfo.heroes.GetEnumerator();
			while ( value_.MoveNext() )
			{
				object item_ = value_.Current;
				if ( ! (item_ is Hero) )
				{
					item_ = Boo.Lang.Runtime.RuntimeServices.Coerce(item_, typeof(Hero));
				}
				h = (Hero)item_;
				average = average + (UnityEngine.Vector2)h.transform.position;
				UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
			}
			// This branch runs only with at least two heroes, so the division is never by zero.
			average = average / hero.ui.gameInfo.heroes.Count;
			// The HUD height in pixels, plus 10, is turned into world units through camera 0.
			// Lowering the centre by half of it places the heroes that much higher on screen.
			var menuHeight = hero.ui.playerHudManager.huds[ 0 ].background.pixelInset.height + 10;
			var yMin = cameras[ 0 ].ScreenToWorldPoint(new UnityEngine.Vector2(0, 0)).y;
			var yMax = cameras[ 0 ].ScreenToWorldPoint(new UnityEngine.Vector2(0, menuHeight)).y;
			var yDif = yMax - yMin;
			average.y = average.y - (yDif * 0.5f);
			transform.position = UnityEngine.Vector3.Lerp(transform.position, average, UnityEngine.Time.deltaTime * 2.5f);
			var done = true;
			var lastSize = cameras[ 0 ].orthographicSize;
			var desiredSize = targetSize;
			SetSize(targetSize);
			while ( done )
			{
				var allValid = true;
				var value__ = hero.ui.gameInfo.heroes.GetEnumerator();
				while ( value__.MoveNext() )
				{
					object item__ = value__.Current;
					if ( ! (item__ is Hero) )
					{
						item__ = Boo.Lang.Runtime.RuntimeServices.Coerce(item__, typeof(Hero));
					}
					h = (Hero)item__;
					var heroScreenPos = cameras[ 0 ].WorldToScreenPoint(h.transform.position);
					UnityScript.Lang.UnityRuntimeServices.Update(value__, (Hero)item__);
					// A hero is in bounds only between 15% and 85% of the screen width and height.
					if ( heroScreenPos.x < (UnityEngine.Screen.width * 0.15f) || heroScreenPos.x > (UnityEngine.Screen.width * 0.85f) || heroScreenPos.y > (UnityEngine.Screen.height * 0.85f) || heroScreenPos.y < (UnityEngine.Screen.height * 0.15f) )
					{
						allValid = false;
						break;
					}
				}
				if ( allValid )
				{
					done = false;
					coopTargetSize = cameras[ 0 ].orthographicSize;
					SetSize(lastSize);
					continue;
				}
				// Grows by one unit and tests again. For example, from a start size of 5 where the
				// heroes first fit at 7, coopTargetSize ends at 7.
				coopTargetSize = cameras[ 0 ].orthographicSize + 1;
				SetSize(coopTargetSize);
			}
			// Eases from the size of the last frame, not from the size tested in the search.
			SetSize(UnityEngine.Mathf.Lerp(lastSize, coopTargetSize, UnityEngine.Time.deltaTime * 0.75f));
			targetSize = desiredSize;
		}
		return;
	}

	public virtual void SetSize( float size )
	{
		targetSize = size;
		UnityEngine.Camera c = default(UnityEngine.Camera);
		var value_ = cameras.GetEnumerator();
		while ( value_.MoveNext() )
		{
			object item_ = value_.Current;
			if ( ! (item_ is UnityEngine.Camera) )
			{
				item_ = Boo.Lang.Runtime.RuntimeServices.Coerce(item_, typeof(UnityEngine.Camera));
			}
			c = (UnityEngine.Camera)item_;
			// Skips entries that are null or whose cameras have been destroyed.
			if ( c )
			{
				c.orthographicSize = size;
				UnityScript.Lang.UnityRuntimeServices.Update(value_, (UnityEngine.Camera)item_);
			}
		}
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
