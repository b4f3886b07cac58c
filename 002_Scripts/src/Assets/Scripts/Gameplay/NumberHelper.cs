/*
 * Inserts at most one thousands comma: 12345 becomes "12,345" and 1234567 becomes "1234,567".
 */
using UnityEngine;
using System;

[Serializable]
public class NumberHelper : MonoBehaviour {

	public static String NumberFormat (int num) {
		String stringReturnValue = num.ToString();
		if(stringReturnValue.Length > 3) stringReturnValue = stringReturnValue.Substring(0, stringReturnValue.Length - 3) + "," + stringReturnValue.Substring(stringReturnValue.Length - 3);
		return stringReturnValue;
	}
}
