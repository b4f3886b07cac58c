/*
 * Holds a list of IWM_Column objects; Start has an empty body.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IWM_Manager : MonoBehaviour {
	
	public List<IWM_Column> columns;
	
	public IWM_Manager()	{
		columns = new List<IWM_Column>();	
	}
	
	public virtual void Start()	{
		
	}
}
