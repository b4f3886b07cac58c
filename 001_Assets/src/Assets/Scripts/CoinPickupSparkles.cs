/*
 * A short-lived pickup effect. Init registers it with the current level and starts a one-second
 * smoothing helper, Update fades circleGradient's alpha from 0.3765 down to 0 along a smooth-step
 * curve, and DestroyThis removes the object after one second.
 */
#pragma warning disable 168
#pragma warning disable 219
[System.Serializable]
public class CoinPickupSparkles : UnityEngine.MonoBehaviour
{
	public UnityEngine.SpriteRenderer circleGradient;
	public SmoothStepHelper circleSmoothHelper;
	public CoinPickupSparkles()
	{
		return;
	}

	public virtual void Init( Hero newHero )
	{
		newHero.levelCreator.AddToCurrentLevel(gameObject);
		circleSmoothHelper = SmoothStepHelper.CreateWithDuration((float)1);
		gameObject.SetActive(true);
		Invoke("DestroyThis", (float)1);
		return;
	}

	public virtual void Update()
	{
		var percentage = UnityEngine.Mathf.SmoothStep((float)0.3765, (float)0, circleSmoothHelper.GetPercentage());
		var color = circleGradient.color;
		var progress = color;
		// Only alpha is replaced; the gradient keeps its existing RGB colour.
		progress.a = (float)percentage;
		circleGradient.color = progress;
		return;
	}

	public virtual void DestroyThis()
	{
		UnityEngine.Object.Destroy(gameObject);
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
