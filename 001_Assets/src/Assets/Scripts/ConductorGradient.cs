/*
 * Fades the Conductor's circle glow in and then out over two equal windows of duration seconds,
 * then disables itself until BeginLightingUp runs again. The peak alpha is alphaPercentage, or 0.4
 * once Conductor.ShootLightning sets justShotLightning, which brightens the fade-out into a flash.
 */
using UnityEngine;

[System.Serializable]
public class ConductorGradient : MonoBehaviour
{
    public SpriteRenderer circleGradient;
    public float startTime;
    public float endTime;
    public float duration;
    public bool fadingIn;
    
    public float alphaPercentage;
    public bool justShotLightning;

    public virtual void Awake () 
    {
        duration = 0.5f;
        alphaPercentage = 0.0784f;
        justShotLightning = false;
    }

    /// <summary>
    /// Enabling the component here is what starts Update. Ear sparks turn on with the glow and are
    /// turned off by Conductor.IsSafeToShoot.
    /// </summary>
    public virtual void BeginLightingUp ()
    {
        startTime = Time.time;
        endTime = startTime + duration;
        fadingIn = true;
        justShotLightning = false;
        (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).enabled = true;

        (gameObject.GetComponent(typeof(Conductor)) as Conductor).earSparks.enableEmission = true;
    }
    
    public virtual void Update () 
    {
		float a = !justShotLightning ? alphaPercentage : 0.4f;
        // Off camera the component disables at once, leaving the alpha as it was;
        // Conductor.OnBecameVisible zeroes it later.
        if (circleGradient.renderer.isVisible == true)
		{
            // SmoothStep clamps t to 0..1; e.g. 0.25 s into a 0.5 s window gives t = 0.5 and alpha
            // 0.0392 for a peak of 0.0784.
            float t = (Time.time - startTime) / duration;
            if (fadingIn == true)
            {
                float num = Mathf.SmoothStep (0, a, t);
                Color color = circleGradient.color;
                color.a = num;
                circleGradient.color = color;
                
                if (Time.time >= endTime)
                {
                    // Restarting the window at the switch makes the fade-out begin from the peak
                    // and last a full duration.
                    startTime = Time.time;
                    endTime = startTime + duration;
                    fadingIn = false;
                } 
            }
            else
            {
                float num2 = Mathf.SmoothStep (a, 0, t);
                Color color2 = circleGradient.color;
                color2.a = num2;
                circleGradient.color = color2;
                
                if (Time.time >= endTime)
                {
                    float num3 = 0;
                    Color color3 = circleGradient.color;
                    color3.a = num3;
                    circleGradient.color = color3;
                    
                    (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).enabled = false;
                }
            }
        }
        else
            (gameObject.GetComponent(typeof(ConductorGradient)) as ConductorGradient).enabled = false;
    }
}
