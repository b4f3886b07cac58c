/*
 * Jitters the camera container for a quarter second after BeginShaking, then disables this
 * component until the next call.
 */
using UnityEngine;

[System.Serializable]
public class ScreenIsShaking : MonoBehaviour
{

  public float endTime;
  public CameraContainer cameraContainer;

  public virtual void Start()
  {
    if (!cameraContainer)
    {
      cameraContainer = (CameraContainer) GameObject.FindGameObjectWithTag("CameraContainer").GetComponent(typeof(CameraContainer));
    }
  }

  public virtual void BeginShaking()
  {
    endTime = Time.time + 0.25f;
    ((ScreenIsShaking) GetComponent(typeof(ScreenIsShaking))).enabled = true;
  }

  public virtual void LateUpdate()
  {
    // While timeScale is 0, both the shake and the disable are skipped, so the component stays
    // enabled through a pause.
    if (Time.timeScale <= 0)
    {
      return;
    }
    if (Time.time <= endTime)
    {
      float adjustAmount = 0.05f;
      // Random offsets of up to 0.05 on x and y are added to the current position, not to a saved
      // origin.
      cameraContainer.transform.position = cameraContainer.transform.position + new Vector3(UnityEngine.Random.Range(-adjustAmount, adjustAmount), UnityEngine.Random.Range(-adjustAmount, adjustAmount));
    }
    else
    {
      //stop shaking.
      ((ScreenIsShaking) GetComponent(typeof(ScreenIsShaking))).enabled = false;
    }
  }
}
