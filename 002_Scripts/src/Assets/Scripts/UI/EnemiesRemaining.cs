/*
 * Shows how many objects are tagged Monster and sizes the background to the text width plus 20
 * pixels, stored as a negative width. The count refreshes only when UpdateCount is called.
 */
using UnityEngine;

[System.Serializable]
public class EnemiesRemaining : MonoBehaviour {

	public GUITexture background;
	
	public virtual void Start()	{
		UpdateCount();	
	}
	
	public virtual void UpdateCount()	{
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
		guiText.text = "Enemies Remaining:  " + monsters.Length;
		
		float widthInPixels = -(guiText.GetScreenRect().width + 20);		
		Rect temp = background.pixelInset;
		temp.width = widthInPixels;
		background.pixelInset = temp;	
	}
}
