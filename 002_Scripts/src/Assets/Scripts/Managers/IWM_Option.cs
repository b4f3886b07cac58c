/*
 * Pairs a GUIText label and its box with an action and a target column.
 */
using UnityEngine;

[System.Serializable]
public class IWM_Option : MonoBehaviour {

	public GUIText text;
	public IWM_OptionBox box;
	
	public IWM_Action action;
	public IWM_Column columnToActivate;
	
}
