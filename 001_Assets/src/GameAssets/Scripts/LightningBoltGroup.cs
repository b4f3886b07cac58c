using UnityEngine;

[System.Serializable]
public class LightningBoltGroup : MonoBehaviour 
{
  public GameObject boltPrefab;
  public Vector3 startPosition;
  public GameObject carrot;
  public Conductor conductor;
  public int boltsCreated = 0;
  public Vector3 nextSpawnPosition;
  public AudioSource lightningAudioSource;
  public int damage;
  public Hero hero;
  
  public LightningBoltGroup()
  {
  }
  
  public virtual void Init(Hero newHero)
  {
    hero = newHero;
    boltsCreated = 0;
    hero.ui.vm.PlaySoundEffect(audio);
  }
  
  public virtual void LookAtCarrot()
  {
    transform.LookAt(carrot.transform.position);
    
    // Rotate along the z axis so you can have a straight shot back (because you don't rotate the bolt
    // in a circle around the x axis; you only rotate them to the sides.
    // This is where I take care of rotation to left or right.
    int num1 = conductor.transform.localScale.x >= 0 ? 0 : 180;
    Vector3 temp1 = transform.localEulerAngles;
    temp1.y = num1;
    transform.localEulerAngles = temp1;
    
    float num2 = -transform.localEulerAngles.x;
    Vector3 temp2 = transform.localEulerAngles;
    temp2.z = num2;
    transform.localEulerAngles = temp2;
    
    int num3 = 0;
    Vector3 temp3 = transform.localEulerAngles;
    temp3.x = num3;
    transform.localEulerAngles = temp3;

  }
  
  public virtual void  CreateBolts()
  {
    nextSpawnPosition = startPosition;
    
    CreateBolt();
  }
  
  public virtual void CreateBolt()
  {
    LightningBolt bolt = (Instantiate(boltPrefab, nextSpawnPosition, transform.rotation) as GameObject).GetComponent(typeof(LightningBolt)) as LightningBolt;
    boltsCreated++;
    bolt.transform.parent = transform;
    // Don't rotate them.
    bolt.transform.localEulerAngles = Vector3.zero;
    
    if(Random.Range(0, 2) == 0){
      int num1 = -1;
      Vector3 temp1 = bolt.transform.localScale;
      temp1.y = num1;
      bolt.transform.localScale = temp1;
    }
    
    if((bolt.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).OverlapPoint(carrot.transform.position)){
      hero.ui.prefabMaster.CreateScorchMark(carrot.transform.position);
      Collider2D[] hitColliders = Physics2D.OverlapCircleAll(carrot.transform.position, 2, 4335360);
      PrefabMaster.PushRigidbodiesFromExplosion(hitColliders, gameObject, damage, hero, false);
      if(conductor)
        conductor.LowerArmsInAMoment();
      
      // We want the collider to stay on just a bit longer with the lightning.
      Invoke("DestroyGameObject", 5.1f);
    }
    // Cap bolts created at 12 just so it will exit eventually.
    else if(boltsCreated < 12) {
      nextSpawnPosition = bolt.middle.transform.position;
      Invoke("CreateBolt", 0.01f);
    }
    else 
    {
      Invoke("DestroyGameObject", 5.1f);
      if(conductor)
        conductor.EnableLoweringArms();
    }
  }
  
  public virtual void DestroyGameObject()
  {
    Destroy(gameObject);
  }
}
