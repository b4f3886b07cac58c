using System;
using UnityEngine;

[Serializable]
public class GameModeInitialiser : MonoBehaviour {
}
