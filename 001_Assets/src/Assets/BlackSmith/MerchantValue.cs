/*
 * Unity component that stores a single integer coin count.
 */
using UnityEngine;

[System.Serializable]
public class MerchantValue : MonoBehaviour
{
	/// <summary>
	/// Public, so the Inspector and other scripts can change it.
	/// </summary>
	public int coins = 0;
}
