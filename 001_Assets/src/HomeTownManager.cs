/*
 * Holds references to two town characters and public flags for their visibility and story
 * progress. It has no logic, so other components read and write these.
 */
using UnityEngine;
using System;

[Serializable]
public class HomeTownManager : MonoBehaviour
{
	//-------------------------
	
	public QuestGiver ladyT;
	public RhinoCat mrBigguns;
	
	//------------------------
	
	public bool showLadyT;
	public bool showMrBigguns;
	
	//-------------------------
	
	public bool biggunsNeedsLaxative;
	public bool heroHasLaxativeForBigguns;
	public bool biggunsIsDead;

	//-------------------------
	
	public bool ladyTIsCaged;
	public bool ladyTHasEscapedFromCage;
	public bool ladyTHasReturnedHomeFromCage;

}
