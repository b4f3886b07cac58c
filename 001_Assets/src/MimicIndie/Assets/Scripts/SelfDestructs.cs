using UnityEngine;

[System.Serializable]
public class e : MonoBehaviour
{

  //I changed this to an alphabetic name in order to decrease the bytes used for each call
  //by PlayParticlesAndSelfDestruct.  It's an overall negligible amount but every little
  //optimization I do adds up to a smoother mobile experience.

  public virtual void SelfDestruct()
  {
    Object.Destroy(gameObject);
  }

  public virtual void OnDisable()
  {
    SelfDestruct();
  }
}
