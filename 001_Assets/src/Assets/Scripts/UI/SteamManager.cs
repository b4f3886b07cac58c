using UnityEngine;
using System;

// Present only in Steam builds; this build does not run on Steam, so MyUI.steamManager stays null.
[Serializable]
public class SteamManager : MonoBehaviour
{
}
