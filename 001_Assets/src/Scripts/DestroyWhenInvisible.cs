/*
 * Destroys this GameObject once Unity reports that its renderer is no longer seen by any camera.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class DestroyWhenInvisible : MonoBehaviour
{
    /// <summary>
    /// Unity sends this message only to objects that have a Renderer.
    /// </summary>
    public virtual void OnBecameInvisible() => UnityEngine.Object.Destroy(gameObject);

    public virtual void Main()
    {
    }
}
