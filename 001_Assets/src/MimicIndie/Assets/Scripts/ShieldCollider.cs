using UnityEngine;

[System.Serializable]
public class ShieldCollider : MonoBehaviour
{

  public Shield shield;

  public virtual void LateUpdate()
  {
    //update its position:
    transform.position = shield.transform.position;
    //handle the facing direction:
    int facingDirection = shield.hero.transform.localScale.x < 0 ? (-1) : (1);
    Vector3 scale = transform.localScale;
    scale.x = facingDirection;
    transform.localScale = scale;
    //adjust the rotation of the shield (so that when the player turns the shield is still up, for example):
    transform.localEulerAngles = shield.hero.transform.localScale.x < 0 ? -shield.transform.localEulerAngles : shield.transform.localEulerAngles;
  }
}
