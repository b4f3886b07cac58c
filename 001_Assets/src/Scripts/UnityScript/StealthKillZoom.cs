/*
 * Eases every camera's orthographic size in over 1.5 seconds or out over 2.5 seconds, enabling
 * itself in Zoom and disabling itself once the helper finishes. Zooming in ends at
 * zoomedInCameraSize; zooming out always ends at 12.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class StealthKillZoom : MonoBehaviour
{
	public CameraContainer cameraContainer;
	public SmoothStepHelper ssh;
	public float startingSize;
	public bool zoomingIn;
	public MyUI ui;
	public float zoomedInCameraSize;
	public float justBackstabbedCameraSize;
	
	public virtual void Zoom(bool zoom) 
	{
		zoomingIn = zoom;
		ssh = SmoothStepHelper.CreateWithDuration(!zoomingIn ? 2.5f : 1.5f);
		if (zoomingIn) {
			// The starting size comes from the first camera only, and all cameras then ease from
			// that value.
			startingSize = cameraContainer.cameras[0].orthographicSize;
		} else {
			EmeraldDagger dagger = (EmeraldDagger)ui.hero.inventory.equippedItem.GetComponent(typeof(EmeraldDagger));
			
			// After a backstab with the equipped dagger, zooming out starts from
			// justBackstabbedCameraSize instead of the current size.
			if (dagger && dagger.justBackstabbed)
				startingSize = justBackstabbedCameraSize;
			else
				startingSize = cameraContainer.cameras[0].orthographicSize;
			
		}
		((StealthKillZoom)GetComponent(typeof(StealthKillZoom))).enabled = true;
	}
	
	public virtual void Update() 
	{
		foreach (Camera camera in cameraContainer.cameras)
		{
			// Destroyed cameras are skipped rather than throwing.
			if (camera) {
				if (zoomingIn) {
					camera.orthographicSize = Mathf.SmoothStep(startingSize, zoomedInCameraSize, ssh.GetPercentage());
				} else {
					camera.orthographicSize = Mathf.SmoothStep(startingSize, 12, ssh.GetPercentage());
				}
			}
		}
		
		if (ssh.IsDone())
			((StealthKillZoom)GetComponent(typeof(StealthKillZoom))).enabled = false;
	}
}
