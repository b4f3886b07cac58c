using UnityEngine;

[System.Serializable]
///<summary>
///Fades all text and background in a GUI display form GetComponentInChildren, to
///ready it for removal. It is looking for the first instance of GUIText, then the first instance of GUITexture,
///and it will set both to fade out at the rate determined by the SmoothStepHelper.
///</summary>
public class FadeOutTextAndBackground : MonoBehaviour {
	
	public GUIText text;
	public GUITexture bg;
	
	public SmoothStepHelper ssh;
	public float textOrigAlpha;
	public float bgOrigAlpha;
	
	public virtual void Start()	{
		text = (transform.GetComponentInChildren(typeof(GUIText)) as GUIText).GetComponent(typeof(GUIText)) as GUIText;
		bg = (transform.GetComponentInChildren(typeof(GUITexture)) as GUITexture).GetComponent(typeof(GUITexture)) as GUITexture;
		
		textOrigAlpha = text.color.a;
		bgOrigAlpha = bg.color.a;
		
		ssh = SmoothStepHelper.CreateWithDuration(1f);
	}
	
	public virtual void Update()	{
		float per = ssh.GetPercentage();
		
		float resultTextA = Mathf.SmoothStep(textOrigAlpha, 0, per);	
		Color newTextColor = text.color;
		newTextColor.a = resultTextA;
		text.color = newTextColor;
		
		float resultBgA = Mathf.SmoothStep(bgOrigAlpha, 0, per);	
		Color newBgColor = bg.color;
		newBgColor.a = resultBgA;
		bg.color = newBgColor;
		
		if(ssh.IsDone())	{
			
			//This component will not be reused, so let's just disable it.
			(GetComponent(typeof(FadeOutTextAndBackground)) as FadeOutTextAndBackground).enabled = false;
			
			Destroy(GetComponent(typeof(FadeOutTextAndBackground)));
			
			//hide the display
			gameObject.SetActive(false);
		}
	}
	
	public static void ApplyToGameObject(GameObject go, GameObject commandingObject)	{
		FadeOutTextAndBackground comp = go.GetComponent(typeof(FadeOutTextAndBackground)) as FadeOutTextAndBackground;
		if(comp)	{
			Destroy(comp);	
		}
		if(go.activeSelf)	{
			go.AddComponent(typeof(FadeOutTextAndBackground));	
		}	
	}
}
