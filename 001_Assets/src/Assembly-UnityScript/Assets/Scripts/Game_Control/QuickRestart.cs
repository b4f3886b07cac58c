using UnityEngine;
using System;

// Left on the "QUICK_RESTART" object (kept through the scene load) by YouHaveDied: the next run starts past the
// home town's elevator with as many kittens sacrificed as the run that ended.
[Serializable]
public class QuickRestart : MonoBehaviour
{
	public int kittensToKill;
}
