/*
 * Coin is a pooled pickup. Init readies it for the current level with a value and scale, Update
 * spins the sprite while it is visible, and OnTriggerEnter2D pays every living hero when a hero
 * touches it and then returns it to the pool. Block impact sounds come from two paths: a throttled
 * one in OnCollisionEnter2D and a CoinCollisionHandler that removes itself and is re-added 0.3
 * seconds later. canPlaySound turns false on disable and true again one second after a later
 * enable, or at once through Init.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class Coin : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioSource spawnSound;
	public UnityEngine.AudioClip pickupSound;
	public float spinSpeed;
	public UnityEngine.SpriteRenderer spriteRenderer;
	public UnityEngine.GameObject pickupSparklesPrefab;
	public bool hasBeenPickedUp;
	public UnityEngine.AudioSource hitBlockSound;
	public float timeLastPlayedHitBlockSound;
	public bool canPlaySound;
	public Hero hero;
	public int value;
	[System.NonSerializedAttribute]
	public static string fontColor = "#fbd85a";
	public Coin()
	{
		return;
	}

	/// <summary>
	/// Adds extraCoins and gear_extraCoins for each hero in gameInfo.heroes; two heroes with 1+0
	/// and 2+1 give 4.
	/// </summary>
	public static int GetExtraCoinsFromAllHeroPassives( Hero hero )
	{
		int amount = 0;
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
			amount = amount + h.passives.extraCoins + h.passives.gear_extraCoins;
			UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
		}
		return amount;
	}

	public virtual void Init( Hero newHero, int newValue )
	{
		hero = newHero;
		value = newValue;
		// A value of 1 keeps the base scale (0.5, 0.6, 1); any other value doubles it to (1, 1.2,
		// 2).
		transform.localScale = newValue != 1 ? (new UnityEngine.Vector3(0.5f, 0.6f, 1) * 2f) : (new UnityEngine.Vector3(0.5f, 0.6f, 1));
		canPlaySound = true;
		hero.levelCreator.AddToCurrentLevel(gameObject);
		hasBeenPickedUp = false;
		spinSpeed = UnityEngine.Random.Range(180f, 270f);
		// Starting at -2 lets the first block hit pass the 0.3 second throttle right away, because
		// Time.time is never negative.
		timeLastPlayedHitBlockSound = - 2;
		AddCollisionHandler();
		gameObject.SetActive(true);
		return;
	}

	public virtual void Update()
	{
		if ( spriteRenderer.isVisible )
		{
			spriteRenderer.transform.Rotate(0, spinSpeed * UnityEngine.Time.deltaTime, 0);
		}
		return;
	}

	public virtual void OnTriggerEnter2D( UnityEngine.Collider2D coll )
	{
		Hero h = null;
		// hasBeenPickedUp stops a second trigger from paying out while the coin is still active.
		if ( coll.gameObject.tag == "Hero" && ! hasBeenPickedUp )
		{
			hero = (Hero)coll.gameObject.GetComponent(typeof(Hero));
			var value_ = hero.ui.gameInfo.heroes.GetEnumerator();
			while ( value_.MoveNext() )
			{
				object item_ = value_.Current;
				if ( ! (item_ is Hero) )
				{
					item_ = Boo.Lang.Runtime.RuntimeServices.Coerce(item_, typeof(Hero));
				}
				h = (Hero)item_;
				// Every living hero receives value coins and a coin icon glow, but only the hero
				// who touched the coin gets the sound, sparkles, floating text and log entry.
				if ( h.isAlive )
				{
					spinSpeed = spinSpeed * 3;
					hasBeenPickedUp = true;
					h.GiveCoins(value);
					UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
					HeroCollectablesText.UpdateCoinText(h);
					UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
					if ( h == hero )
					{
						h.ui.vm.PlaySoundEffect(hero.coinSound);
						UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
						var coinPickupSparkles = (CoinPickupSparkles)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(pickupSparklesPrefab, transform.position, UnityEngine.Quaternion.identity)).GetComponent(typeof(CoinPickupSparkles));
						coinPickupSparkles.Init(h);
						UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
						FloatingText.CreateFloatingText(transform.position, "+" + value + " " + (value != 1 ? "Coins" : "Coin"), FloatingText.CoinColor, value != 1 ? FloatingText.CoinFontSize : FloatingText.MaxFontSize, h);
						UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
						var combatLog = h.ui.combatLog;
						UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
						// Pickups merge into one log line. After "1 Coin", a second 1-value coin
						// matches the first check and coinsObtained goes from 1 to 2 ("2 Coins").
						// A third matches the second check and goes to 3.
						var pickupMessageWithoutThisCoin = combatLog.GetLastEntry() == "You picked up <color=" + fontColor + ">" + value + " " + (value != 1 ? "Coins" : "Coin") + "</color>.";
						var pickupMessageWithThisCoin = combatLog.GetLastEntry() == "You picked up <color=" + fontColor + ">" + combatLog.coinsObtained + " Coins</color>.";
						if ( pickupMessageWithoutThisCoin || pickupMessageWithThisCoin )
						{
							combatLog.coinsObtained = combatLog.coinsObtained + value;
							combatLog.EditLastEntry("You picked up <color=" + fontColor + ">" + combatLog.coinsObtained + " Coins</color>.");
						}
						else
						{
							combatLog.coinsObtained = value;
							combatLog.AddEntryWithTextures("You picked up <color=" + fontColor + ">" + value + " " + (value != 1 ? "Coins" : "Coin") + "</color>.", combatLog.coinTexture, combatLog.plusTexture, combatLog.coinTexture);
						}
					}
					h.ui.coinIconGlow.Execute();
					UnityScript.Lang.UnityRuntimeServices.Update(value_, (Hero)item_);
				}
			}
			((PooledObject)this.GetComponent(typeof(PooledObject))).AddToPool();
		}
		return;
	}

	public virtual void OnCollisionEnter2D( UnityEngine.Collision2D coll )
	{
		// Block hit sounds are spaced at least 0.3 seconds apart and play only while the coin is
		// visible and not yet picked up.
		if ( UnityEngine.Time.time >= (timeLastPlayedHitBlockSound + 0.3f) && canPlaySound && coll.gameObject.tag == "Block" && spriteRenderer.isVisible && ! hasBeenPickedUp )
		{
			hero.ui.vm.PlaySoundEffect(hero.ui.soundHelper.coinHitBlockSound);
			timeLastPlayedHitBlockSound = UnityEngine.Time.time;
		}
		return;
	}

	public virtual void OnEnable()
	{
		if ( ! canPlaySound )
		{
			// A coin disabled and re-enabled, for example by the pool, stays silent for one
			// second.
			Invoke("EnableSound", (float)1);
		}
		return;
	}

	public virtual void EnableSound()
	{
		canPlaySound = true;
		return;
	}

	public virtual void OnDisable()
	{
		// Disabling puts the body to sleep and blocks sounds until EnableSound or Init runs.
		rigidbody2D.Sleep();
		canPlaySound = false;
		audio.playOnAwake = false;
		return;
	}

	public virtual void AddCollisionHandler()
	{
		// The handler is added only if none exists; CoinCollisionHandler destroys itself on a
		// block hit and invokes this method to come back.
		if ( ! (CoinCollisionHandler)this.GetComponent(typeof(CoinCollisionHandler)) )
		{
			var handler = (CoinCollisionHandler)gameObject.AddComponent(typeof(CoinCollisionHandler));
			handler.coin = (Coin)this.GetComponent(typeof(Coin));
		}
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
