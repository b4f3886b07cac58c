/*
 * BossBody holds a boss and its on-fire component; the two-argument DealDamage forwards to the
 * one-argument overload and drops the flinch flag.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class BossBody : UnityEngine.MonoBehaviour
{
	public Boss boss;
	public BossBodyOnFire onFire;
	public BossBody()
	{
		return;
	}

	public virtual void DealDamage( int amount )
	{
		return;
	}

	public virtual void DealDamage( int amount, bool flinch ) => DealDamage(amount);
	public virtual void Detach() {}

	public virtual void DealDamageAndStuff( int amount, UnityEngine.Vector3 positionHit, bool flinch, bool isCrit )
	{
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
