/*
 * Controls a small key in the level. Init registers it with the hero's level creator and sets its
 * size. A collision plays a hit sound when the key is moving fast enough, and the first living
 * hero to enter its trigger collects it. Collecting raises the key count, plays pickup feedback,
 * and writes a combat-log line, then destroys the key.
 */
using UnityEngine;

[System.Serializable]
public class SmallKey : MonoBehaviour
{

  public AudioSource hitSound;
  public float timeLastPlayed;
  public bool hasBeenPickedUp;
  public GameObject pickupSparklesPrefab;
  [System.NonSerialized] public static string fontColor = "#f0e34e";
  public Hero hero;

  public virtual void Init(Hero newHero)
  {
    hero = newHero;
    hero.levelCreator.AddToCurrentLevel(gameObject);
    hasBeenPickedUp = false;
    timeLastPlayed = 0;
    transform.localScale = new Vector3(0.15f, 0.2f, 1);
  }

  //this is to make the sound effect for hitting the dirt:
  public virtual void OnCollisionEnter2D(Collision2D coll)
  {
    //ignore the collision in the event that the key has started another collision within the sound effect cutoff time:
    if (Time.time < timeLastPlayed + 0.1f)
    {
      // Hits within 0.1 s of the last sound are ignored, so a bouncing key does not stack the
      // sound.
      return;
    }
    //ignore the collision if the velocity is lower than the threshold:
    if (!VelocityIsWithinThreshold(rigidbody2D.velocity.x))
    {
      // Reaching this line means x is below 0.5 in size. The sound is skipped only when y is too,
      // so a velocity of (0.2, -0.7) still plays it.
      if (!VelocityIsWithinThreshold(rigidbody2D.velocity.y))
      {
        return;
      }
    }
    //play the collision sound
    hero.ui.vm.PlaySoundEffect(hitSound);
    timeLastPlayed = Time.time;
  }

  /// <summary>
  /// Returns true when the value lies outside the open range (-0.5, 0.5). Exactly 0.5 or -0.5
  /// counts as outside.
  /// </summary>
  public virtual bool VelocityIsWithinThreshold(float number)
  {
    float threshold = 0.5f;
    return !((number < threshold) && (number > -threshold));
  }

  public virtual void OnTriggerEnter2D(Collider2D coll)
  {
    if (coll.gameObject.tag == "Hero" && !hasBeenPickedUp)
    {
      Hero hero = (Hero) coll.gameObject.GetComponent(typeof(Hero));
      if (hero.isAlive)
      {
        // The flag is set first, so a second trigger contact before the deferred Destroy does not
        // count the key twice.
        hasBeenPickedUp = true;
        hero.smallKeys = hero.smallKeys + 1;
        hero.UpdateCollectablesText();
        hero.ui.vm.PlaySoundEffect(hero.keyPickupSound);
        //user interface work follows:
        SmallKeyPickupSparkles sparkles = (SmallKeyPickupSparkles) ((GameObject) Object.Instantiate(pickupSparklesPrefab, transform.position, Quaternion.identity)).GetComponent(typeof(SmallKeyPickupSparkles));
        sparkles.Init(hero);
        FloatingText.CreateFloatingText(transform.position, "+1 Key", FloatingText.KeyColor, FloatingText.SmallKeyFontSize, hero);
        hero.ui.keyIconGlow.Execute();
        CombatLog combatLog = hero.ui.combatLog;
        // The last log entry is compared with both the single-key text and the counted text built
        // from the current smallKeysObtained. A second pickup in a row turns "a Key" into "2
        // Keys", and a third into "3 Keys". Any other entry in between restarts the count at 1.
        bool keyMsgAlreadyExists = combatLog.GetLastEntry() == ("You picked up a <color="+fontColor+">Key</color>.");
        bool keysMsgAlreadyExists = combatLog.GetLastEntry() == ("You picked up "+combatLog.smallKeysObtained+" <color="+fontColor+">Keys</color>.");
        if (keyMsgAlreadyExists || keysMsgAlreadyExists)
        {
          combatLog.smallKeysObtained = combatLog.smallKeysObtained + 1;
          combatLog.EditLastEntry("You picked up "+combatLog.smallKeysObtained+" <color="+fontColor+">Keys</color>.");
        }
        else
        {
          combatLog.smallKeysObtained = 1;
          combatLog.AddEntryWithTextures("You picked up a <color="+fontColor+">Key</color>.", ((Texture) combatLog.smallKeyTexture), null, null);
        }
        Object.Destroy(gameObject);
      }
    }
  }
}
