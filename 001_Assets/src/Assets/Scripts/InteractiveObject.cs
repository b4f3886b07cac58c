using UnityEngine;

[System.Serializable]
public class InteractiveObject : MonoBehaviour
{
	public GameObject interactiveTextPoint;
}
