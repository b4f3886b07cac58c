/*
 * Runs the hero's shield: equipping it onto a hero, raising and lowering it from player input
 * every frame, and playing block feedback. Each shield owns a separately instantiated
 * ShieldCollider, created in Awake and destroyed in OnDestroy. That collider is active only while
 * the shield is raised and copies the shield's transform itself. Raise and lower switch the sprite
 * colour, sorting order, local pose and the hero's feet dust rate together, so the two methods
 * must stay mirror images.
 */
using UnityEngine;

[System.Serializable]
public class Shield : MonoBehaviour
{

  public Vector3 prefabLocalScale;

  //textID is saved when saving a game and matches with the equipmentAttributes.
  //Equipment attributes are created from text prefabs.  Basically it is how to 
  //recreate these game items from a save game file:
  public string textID;
  public Color color;
  public Color darkColor;
  public AudioSource raiseAudioSource;
  public AudioSource lowerAudioSource;
  public AudioSource blockAudioSource;
  public Vector3 loweredLocalPosition;
  public Vector3 loweredLocalEulers;
  public Vector3 raisedLocalPosition;
  public Vector3 raisedLocalEulers;
  public SpriteRenderer spriteRenderer;
  public GameObject shieldColliderPrefab;
  public ShieldCollider shieldCollider;
  public ShieldState state;
  [System.NonSerialized] public static string fontColor = "#a18000";
  public Hero hero;
  public SpriteRenderer shadow;
  public float chestXOffset;

  /// <summary>
  /// The collider is instantiated as a separate root object, not a child, so it would outlive the
  /// shield unless destroyed here.
  /// </summary>
  public virtual void OnDestroy()
  {
    if (shieldCollider)
    {
      Object.Destroy(shieldCollider.gameObject);
    }
  }

  public virtual void Equip(Hero newHero)
  {
    hero = newHero;
    //give this item to the player:
    EquipmentAttributes equipment = (EquipmentAttributes) GetComponent(typeof(EquipmentAttributes));
    // The GUI panel entry is only created when the shield is first parented to this hero, so
    // re-equipping a shield the hero already holds adds no duplicate entry.
    if (transform.parent != hero.transform)
    {
      transform.parent = hero.transform;
      // Without EquipmentAttributes the panel falls back to the object's name and a generic
      // description.
      string description = !equipment ? "It's a shield." : equipment.detailedDescription;
      MassiveGuiPanelItem item = hero.ui.massiveGui.leftPanel.CreateItem(!equipment ? gameObject.name : equipment.equipmentName, "#ffffff", description, gameObject, hero.ui.massiveGui.shieldsCat, hero);
      item.ResizeForEquipment();
    }
    Shield shield = (Shield) GetComponent(typeof(Shield));
    // The previous shield is deactivated, not destroyed, so it stays owned and can be equipped
    // again later.
    if (hero.shield)
    {
      hero.shield.gameObject.SetActive(false);
    }
    hero.shield = shield;
    if (!shield.gameObject.activeSelf)
    {
      shield.gameObject.SetActive(true);
    }
    // Passives are recalculated only after hero.shield points at the new shield.
    hero.passives.UpdateGearAmounts();
    // A newly equipped shield always starts lowered, silently.
    LowerShield(false);
    if (!hero.em.shields.Contains(shield))
    {
      hero.em.AcquireEquipment(gameObject);
    }
    // Assigning transform.parent keeps world scale and alters local scale, so the prefab's local
    // scale is restored afterwards.
    transform.localScale = prefabLocalScale;
    //trigger any applicable achievements:
    if (equipment && (hero.mobileButtonArea || hero.ui.steamManager) && !hero.ui.devConsole.cheatLines.gameObject.activeSelf && hero.kittensSacrificed == 0)
    {
      switch (equipment.rarity)
      {
        case ItemRarity.Legendary:
          hero.ui.achievementHelper.SendMessage("LegendaryShield");
          break;
        case ItemRarity.Mythical:
          hero.ui.achievementHelper.SendMessage("MythicalShield");
          break;
        case ItemRarity.Otherworldly:
          hero.ui.achievementHelper.SendMessage("OtherworldlyShield");
          break;
      }
    }
  }

  public virtual bool IsRaised()
  {
    return state == ShieldState.Raised ? true : false;
  }
  /// <summary>
  /// The block audio source is enabled before playback; a spark is spawned at the impact point and
  /// the screen shakes.
  /// </summary>
  public virtual void HitShield(Vector3 impactPoint)
  {
    blockAudioSource.enabled = true;
    hero.ui.vm.PlaySoundEffect(blockAudioSource);
    Object.Instantiate(hero.shieldBlockSparkPrefab, impactPoint, Quaternion.identity);
    hero.ShakeScreen();
  }

  public virtual void Awake()
  {
    // A zero scale only logs an error; Equip would still apply it and shrink the shield to
    // nothing.
    if (prefabLocalScale == Vector3.zero)
    {
      //this is an optimization so that we don't have to recompute the local scale all the time.
      Debug.LogError("WARNING: Shield "+gameObject.name+" has no prefabLocalScale set.");
    }
    hero = Hero.GetHero();
    spriteRenderer = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
    // A collider assigned in the inspector is kept; otherwise one is created and linked back
    // through its shield field, which its LateUpdate reads.
    if (!shieldCollider)
    {
      shieldCollider = (ShieldCollider) ((GameObject) Object.Instantiate(shieldColliderPrefab)).GetComponent(typeof(ShieldCollider));
      shieldCollider.shield = (Shield) GetComponent(typeof(Shield));
    }
    // LowerShield touches the sprite renderer, collider, shadow and hero, so it must run after
    // they are set.
    LowerShield(false);
  }

  public virtual void Update()
  {
    // When the hero cannot act, the state is left unchanged, so a raised shield stays raised.
    if (hero.CanDoStuff())
    {
      // Holding the block action raises; releasing it, or opening the weapon wheel, lowers.
      if (HeroInput.GetAction(MimAction.ShieldBlock, hero) && !hero.ui.weaponWheel.IsActive())
      {
        if (state == ShieldState.Lowered)
        {
          RaiseShield();
        }
      }
      else
      {
        if (state == ShieldState.Raised)
        {
          LowerShield(true);
        }
      }
    }
  }

  /// <summary>
  /// Raising draws the shield in front (sorting 6, shadow 5), halves feet dust to 10, enables the
  /// collider and plays a pitch between 0.8 and 1. An equipped FlagBanner is swapped for the first
  /// inventory item.
  /// </summary>
  public virtual void RaiseShield()
  {
    hero.stealthComponent.Unstealth();
    state = ShieldState.Raised;
    hero.feetDust.emissionRate = 10;
    spriteRenderer.color = color;
    spriteRenderer.sortingOrder = 6;
    shadow.sortingOrder = 5;
    transform.localPosition = raisedLocalPosition;
    transform.localEulerAngles = raisedLocalEulers;
    shieldCollider.gameObject.SetActive(true);
    raiseAudioSource.pitch = Random.Range(0.8f, 1f);
    hero.ui.vm.PlaySoundEffect(raiseAudioSource);
    if (hero.inventory.equippedItem.GetComponent(typeof(FlagBanner)))
    {
      hero.inventory.Equip(hero.inventory.items[0].gameObject, true);
    }
  }

  /// <summary>
  /// Lowering sends the shield behind the hero (sorting -2, shadow -3) and disables the collider;
  /// Equip and Awake pass false to stay silent.
  /// </summary>
  public virtual void LowerShield(bool playSound)
  {
    state = ShieldState.Lowered;
    hero.feetDust.emissionRate = 20;
    spriteRenderer.color = darkColor;
    spriteRenderer.sortingOrder = -2;
    shadow.sortingOrder = -3;
    transform.localPosition = loweredLocalPosition;
    transform.localEulerAngles = loweredLocalEulers;
    shieldCollider.gameObject.SetActive(false);
    if (playSound)
    {
      lowerAudioSource.pitch = Random.Range(0.8f, 1f);
      hero.ui.vm.PlaySoundEffect(lowerAudioSource);
    }
  }
}
