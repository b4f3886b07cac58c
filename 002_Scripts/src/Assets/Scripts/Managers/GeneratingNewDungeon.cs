/*
 * Keeps its object alive across scene loads. Its static calls find the object tagged
 * GeneratingNewDungeon and show or hide that object's GUIText. If no object has the tag, both
 * calls do nothing.
 */
using UnityEngine;

[System.Serializable]
public class GeneratingNewDungeon : MonoBehaviour {
	
	public virtual void Awake()	{
		DontDestroyOnLoad(gameObject);	
	}
	
	public static void ShowText()	{
		GameObject genNewDungeonGO = GameObject.FindWithTag("GeneratingNewDungeon");
		if(genNewDungeonGO)	{
			(genNewDungeonGO.GetComponent(typeof(GUIText)) as GUIText).enabled = true;	
		}
	}
	
	public static void HideText()	{
		GameObject genNewDungeonGO = GameObject.FindWithTag("GeneratingNewDungeon");
		if(genNewDungeonGO)	{
			(genNewDungeonGO.GetComponent(typeof(GUIText)) as GUIText).enabled = false;	
		}
	}
}
