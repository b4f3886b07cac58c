/*
 * Plays the coin's hitBlockSound on a block hit, then destroys itself and has the coin re-add a
 * fresh handler after 0.3 seconds, so this sound plays at most once in that window.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CoinCollisionHandler : UnityEngine.MonoBehaviour
{
	public Coin coin;
	public CoinCollisionHandler()
	{
		return;
	}

	public virtual void OnCollisionEnter2D( UnityEngine.Collision2D coll )
	{
		if ( coin && coin.canPlaySound && coll.gameObject.tag == "Block" && coin.spriteRenderer.isVisible && ! coin.hasBeenPickedUp )
		{
			coin.hero.ui.vm.PlaySoundEffect(coin.hitBlockSound);
			coin.Invoke("AddCollisionHandler", 0.3f);
			UnityEngine.Object.Destroy(this.GetComponent(typeof(CoinCollisionHandler)));
		}
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
