/*
 * Holds a list of IWM_Option entries and a link to a parent column.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class IWM_Column : MonoBehaviour {

	public IWM_Column parentColumn;
	public List<IWM_Option> options;
	
	public IWM_Column()	{
		options = new List<IWM_Option>();
	}
}
