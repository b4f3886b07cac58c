/*
 * Shows a short-lived text that rises from a world position and fades out. CreateFloatingText
 * takes an instance from the hero's pool manager, puts its physics anchor at the position, sets
 * the text, colour and target size, and calls Float. Float pushes the anchor upward with a random
 * force that depends on the font size, and schedules FadeOutText after duration. Each frame,
 * Update pins the text to the anchor's screen position and grows the font from 1 to
 * properFontSize. Once fading, Update lowers the alpha to zero and then returns the object to its
 * pool.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class FloatingText : MonoBehaviour {
	public GameObject rigidbodyPrefab;
	public GameObject anchor;
	public SmoothStepHelper ssh;
	
	public float duration;
	public SmoothStepHelper sshFontSize;
	public int properFontSize;
	
	public GUIText text;
	public bool fadingOut = false;
	
	public static Color HeartColor = new Color( 36/255f, 236/255f, 46/255f, 0.9f );
	public static Color KeyColor = new Color( 240/255f, 229/255f, 41/255f, 0.9f );
	public static Color CoinColor = new Color( 255/255f, 239/255f, 88/255f, 0.9f );
	public static Color OgreBottleColor = new Color( 179/255f, 114/255f, 218/255f, 0.9f );
	public static Color SoulColor = new Color( 0/255f, 178/255f, 214/255f, 0.9f );
	public Color greenColor;
	public Color goldColor;
	public Color xpColor;
	public Color heartColor;
	public Color keyColor;
	public Color coinColor;
	public Color ogreBottleColor;
	public Color soulColor;
	
	public static int DefaultFontSize = 15;
	public static int CoinFontSize = 14;
	public static int EnemySlainFontSize = 18;
	public static int BlockedFontSize = 14;
	public static int DamageDealtFontSize = 14;	
	public static int HealthReceivedFontSize = 17;
	public static int TreasureChestLootFontSize = 17;
	public static int StunnedFontSize = 19;
	public static int SmallKeyFontSize = 18;
	public static int SoulFontSize = 18;
	public static int WarningFontSize = 19;
	public static int HeroTookDamageFontSize = 17;
	public static int PotionConsumptionFontSize = 15;
	public static int MaxFontSize = 19;
	
	public static void CreateFloatingText( Vector3 pos, string text, Color color, int fontSize, Hero hero ) {
		FloatingText ft;
		ft = hero.ui.poolManager.PutFloatingTextAtPosition( pos );
		// The anchor is created only the first time a pooled instance is used; on later uses the
		// existing anchor is just moved.
		if( !ft.anchor ) ft.anchor = (GameObject)Instantiate( ft.rigidbodyPrefab, pos, Quaternion.identity );
		else ft.anchor.transform.position = pos;
		ft.text.text = text;
		ft.text.color = color;
		// Starts at size 1 so that Update can grow it up to properFontSize.
		ft.text.fontSize = 1;
		ft.properFontSize = fontSize;
		ft.Float();
	}
	
	
	/// <summary>
	/// Negates the amount, so 12 gives "-12 Health".
	/// </summary>
	public static string FormatDamageForText( int damageAmount ) {
		return ( -damageAmount ).ToString() + " Health";
	}
	
	public virtual void Float() {
		fadingOut = false;
		
		
		// The text is reset to the origin because its on-screen place comes from pixelOffset,
		// which Update computes from the anchor.
		anchor.transform.parent = transform.parent;
		transform.position = Vector3.zero;
		float yForce = UnityEngine.Random.Range(500f,600f);
		// Texts of size 18 or more rise 30% harder and last 0.8 s, so a force of 550 becomes 715.
		// Texts of size 14 or less rise 30% softer and last 0.5 s. Sizes 15 to 17 keep the force
		// and last 0.6 s.
		if( properFontSize >= 18 ) {
			yForce *= 1.3f;
			duration = 0.8f;
		} else if( properFontSize <= 14 ) {
			yForce *= 0.7f;
			duration = 0.5f;
		} else {
			duration = 0.6f;
		}
			
		// The growth takes a quarter of the duration, for example 0.2 s for a 0.8 s text.
		sshFontSize = SmoothStepHelper.CreateWithDuration( duration / 4  );
		
		// Clearing the velocity keeps a reused anchor from carrying its last motion into the new
		// push.
		anchor.rigidbody2D.velocity = Vector2.zero;
		anchor.rigidbody2D.AddForce( new Vector2( UnityEngine.Random.Range(-125f,125f), yForce ) );
		Invoke( "FadeOutText", duration );
	}
	
	public virtual void Update() {
		const bool _ = true;
		Vector3 screenPos = Camera.main.WorldToScreenPoint( anchor.transform.position );
		guiText.pixelOffset = new Vector2( screenPos.x, screenPos.y );
		
		text.fontSize = (int)Mathf.SmoothStep( 1, properFontSize, sshFontSize.GetPercentage() );
		
		if( fadingOut == _ ) {
			float a = Mathf.SmoothStep( 1f, 0f, ssh.GetPercentage() );
			Color c = guiText.color;
			c.a = a;
			guiText.color = c;
			
			if( ssh.IsDone() ) DestroyTextAndAnchor();
		}
	}
	
	public virtual void DestroyTextAndAnchor() {
		( (PooledObject)GetComponent( typeof( PooledObject ) ) ).AddToPool();
	}
	
	/// <summary>
	/// The fade lasts 0.6 of the duration, so a 0.8 s text fades over 0.48 s and lives 1.28 s in
	/// all.
	/// </summary>
	public virtual void FadeOutText() {
		fadingOut = true;
		ssh = SmoothStepHelper.CreateWithDuration( duration * 0.6f );	
	}
}
