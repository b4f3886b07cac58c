/*
 * MonoBehaviour holding spawn and throw AudioSource references; its Main method and constructor
 * have empty bodies.
 */
using System;
using UnityEngine;
using Boo.Lang;
 
[System.Serializable]
public class Laxative : MonoBehaviour
{
    public AudioSource spawnSound;
    public AudioSource throwSound;

    public virtual void Main()
    {
    }
    public Laxative() {
    }
}
