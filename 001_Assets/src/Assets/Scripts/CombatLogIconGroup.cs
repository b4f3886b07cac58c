/*
 * Unity component holding three GUITexture references, each assignable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class CombatLogIconGroup : MonoBehaviour
{
    public GUITexture icon1;
    public GUITexture icon2;
    public GUITexture icon3;
}
