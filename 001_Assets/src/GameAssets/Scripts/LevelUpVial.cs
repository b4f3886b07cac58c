/*
 * Runs the drinking sequence for a level-up potion and then grants its reward. Consume records the
 * starting positions, links the vial to the hero through hero.drinkingVial, and enables this
 * component. Update then steps through a state machine: pop the cork, swing the straw to the vial
 * while sliding the hero beside it, push the straw down, and drain the liquid in three sips. When
 * the liquid is empty, the vial type picks a reward that is delivered by delayed Invoke chains.
 * Each chain clears hero.drinkingVial and, except when the hero has died, calls RespawnMobs.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpVial : MonoBehaviour 
{
  public GameObject cork;
  public GameObject liquid;
  public GameObject straw;
  public GameObject strawTopPoint;
  public GameObject strawTop;
  public ParticleSystem bubbles;
  public GameObject strawInsertionPoint;
  public LevelUpVialType vialType;
  public ParticleSystem heartBubbles;
  public ParticleSystem attackPowerBubbles;
  public ParticleSystem mysteryBubbles;
  public GameObject liquidHearts;
  public GameObject liquidAttackPower;
  public GameObject liquidMystery;
  public AudioSource corkPopSound;
  public AudioSource sippingSound;
  public LevelUpVialState state;
  public SmoothStepHelper ssh;
  public Vector3 corkOrigPosition;
  public Vector3 corkTargetPosition;
  public Hero hero;
  public Vector3 strawOrigPosition;
  public float liquidOrigScale;
  public float heroOrigX;
  public float heroTargetX;
  public int healthPointsToAdd = 0;
  public int healthPointsAdded = 0;
  public OldMan1 oldMan;
  public int heroOrigMaxHealth;
  public int heroNewMaxHealth;
  public int damageToAdd = 0;
  public int heroOrigBaseDamage;
  public int heroNewBaseDamage;
  public bool hasBeenConsumed = false;
  public AudioSource attackPowerIncreasedSound;
  public string[] mysteryMessages;
  public AudioSource mysteryUpgradeSound;
  public GameObject redSoulPrefab;
  public GameObject greenSoulPrefab;
  public GameObject purpleSoulPrefab;
  public int heroOrigMysteryVialMultiplier;
  
  public LevelUpVial()
  {
  }
  
  /// <summary>
  /// Selects which liquid and bubble objects belong to the type and shows them. For a value outside
  /// the three handled types, the inspector-assigned liquid and bubbles stay in place and are
  /// shown.
  /// </summary>
  public virtual void SetVialType(LevelUpVialType newVialType)
  {
    vialType = newVialType;
    LevelUpVialType enumSwitchVar0 = newVialType;
    if(enumSwitchVar0 == LevelUpVialType.MaxHealth)
    {
      liquid = liquidHearts;
      bubbles = heartBubbles;
    }
    else if(enumSwitchVar0 == LevelUpVialType.AttackPower)
    {
      liquid = liquidAttackPower;
      bubbles = attackPowerBubbles;
    }
    else if(enumSwitchVar0 == LevelUpVialType.Mystery)
    {
      liquid = liquidMystery;
      bubbles = mysteryBubbles;
    }

    liquid.SetActive(true);
    bubbles.gameObject.SetActive(true);
  }
  
  public virtual void Start()
  {
    SetVialType(vialType);
  }
  
  public virtual void Consume(Hero newHero)
  {
    // Turning the collider off keeps the vial from being triggered again while it is being drunk,
    // and setting the body kinematic stops physics from moving it mid-animation.
    GetComponent<BoxCollider2D>().enabled = false;
    state = LevelUpVialState.Uncorking;
    corkOrigPosition = cork.transform.position;
    corkTargetPosition = corkOrigPosition + new Vector3(0, 0.4f, 0);
    ssh = SmoothStepHelper.CreateWithDuration(1);
    hero = newHero;
    hero.drinkingVial = GetComponent(typeof(LevelUpVial)) as LevelUpVial;
    rigidbody2D.isKinematic = true;
    strawOrigPosition = straw.transform.position;
    liquidOrigScale = liquid.transform.localScale.y;
    heroOrigX = hero.transform.position.x;
    // The hero ends up 0.610821 units from the vial on the side he approached from. For example, a
    // vial at x=5 and a hero at x=3 gives a target of 4.389179.
    heroTargetX = transform.position.x + (hero.transform.position.x < transform.position.x ? -0.610821f : 0.610821f);
    // A hero right of or level with the vial is flipped to a negative x scale, and a hero to its
    // left is flipped to a positive x scale, so his scale sign follows his side of the vial.
    if(!(hero.transform.position.x < transform.position.x))
      if(!(hero.transform.localScale.x < 0))
      (hero.GetComponent(typeof(ObjectIsFlipping))as ObjectIsFlipping).FlipToNegative();

    if(!(hero.transform.position.x >= transform.position.x))
      if(!(hero.transform.localScale.x >= 0))
      (hero.GetComponent(typeof(ObjectIsFlipping))as ObjectIsFlipping).FlipToPositive();

    GetComponent<LevelUpVial>().enabled = true;
  }
  
  public virtual void  Update()
  {
    LevelUpVialState enumSwitchVar1 = state;
    if(enumSwitchVar1 == LevelUpVialState.Uncorking)
    {
      // Uncorking lasts a single frame. The cork gets a Rigidbody2D at runtime and is launched
      // with a velocity that BaseballGrenade.GetDesiredVelocity computes toward a point 0.6 up and
      // up to 0.5 to either side.
      Vector3 velocity = BaseballGrenade.GetDesiredVelocity(cork.transform.position, cork.transform.position + new Vector3 (Random.Range(-0.5f, 0.5f), 0.6f, 0), 0.6f);
      cork.GetComponent<LevelUpVialCork>().Init(hero);
      cork.AddComponent(typeof(Rigidbody2D));
      cork.rigidbody2D.angularDrag = 0.25f;
      cork.rigidbody2D.inertia = 0.1f;
      cork.rigidbody2D.velocity = velocity;
      cork.rigidbody2D.angularVelocity = Random.Range(-180f, 180f);
      (cork.GetComponent(typeof(SpriteRenderer))as SpriteRenderer).sortingLayerID = 18;
      (cork.GetComponent(typeof(SpriteRenderer))as SpriteRenderer).sortingOrder = 10;
      hero.ui.vm.PlaySoundEffect(corkPopSound);
      ssh = SmoothStepHelper.CreateWithDuration(0.666f);
      // The straw starts at the hero and travels to the vial during LiningUpStraw.
      straw.transform.position = hero.transform.position;
      
      // When the hero is on the right, the straw and its top are mirrored by negating their z
      // angles.
      if(!(hero.transform.position.x < transform.position.x)){
        Vector3 temp1 = straw.transform.localEulerAngles;
        temp1.z = straw.transform.localEulerAngles.z * -1;
        straw.transform.localEulerAngles = temp1;
        Vector3 temp2 = strawTop.transform.localEulerAngles;
        temp2.z = strawTop.transform.localEulerAngles.z * -1;
        strawTop.transform.localEulerAngles = temp2;
      }
      PositionStrawTop();
      straw.SetActive(true);
      strawTop.SetActive(true);
      state = LevelUpVialState.LiningUpStraw;
    }
    else if(enumSwitchVar1 == LevelUpVialState.LiningUpStraw)
    {
      straw.transform.position = Vector3.Lerp(hero.transform.position, strawInsertionPoint.transform.position, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
      PositionStrawTop();
      // The hero only slides while he is still linked to this vial. PositionStrawTop keeps the
      // straw top glued to its anchor in every moving state.
      if(hero.drinkingVial){
        float num = Mathf.SmoothStep(heroOrigX, heroTargetX, ssh.GetPercentage());
        Vector3 temp3 = hero.transform.position;
        temp3.x = num;
        hero.transform.position = temp3;
      }
      
      if(ssh.IsDone())
      {
        ssh = SmoothStepHelper.CreateWithDuration(0.666f);
        (strawTop.GetComponent(typeof(SpriteRenderer))as SpriteRenderer).sortingLayerID = 11;
        state = LevelUpVialState.InsertingStraw;
      }
    }
    else if(enumSwitchVar1 == LevelUpVialState.InsertingStraw)
    {
      // This moves the straw from the insertion point back to the height recorded in Consume,
      // which reads as pushing it into the liquid.
      float num = Mathf.SmoothStep(strawInsertionPoint.transform.position.y, strawOrigPosition.y, ssh.GetPercentage());
      Vector3 temp = straw.transform.position;
      temp.y = num;
      straw.transform.position = temp;
      PositionStrawTop();
      if(ssh.IsDone())
      {
        bubbles.enableEmission = false;
        ssh = SmoothStepHelper.CreateWithDuration(0.666f);
        hero.ui.vm.PlaySoundEffect(sippingSound);
        state = LevelUpVialState.Drinking1;
      }
    }
    else if(enumSwitchVar1 == LevelUpVialState.Drinking1)
    {
      // The three sips scale the liquid height from 1 to 0.66, then 0.33, then 0 of its original
      // height, at 0.666 s each. For example, an original scale of 1.5 goes to 0.99, then 0.495,
      // then 0.
      float num = Mathf.SmoothStep(liquidOrigScale, liquidOrigScale * 0.66f, ssh.GetPercentage());
      Vector3 temp = liquid.transform.localScale;
      temp.y = num;
      liquid.transform.localScale = temp;
      if(ssh.IsDone())
      {
        ssh = SmoothStepHelper.CreateWithDuration(0.666f);
        hero.ui.vm.PlaySoundEffect(sippingSound);
        state = LevelUpVialState.Drinking2;
      }
    }
    else if(enumSwitchVar1 == LevelUpVialState.Drinking2)
    {
      float num = Mathf.SmoothStep(liquidOrigScale * 0.66f, liquidOrigScale * 0.33f, ssh.GetPercentage());
      Vector3 temp = liquid.transform.localScale;
      temp.y = num;
      liquid.transform.localScale = temp;
      if(ssh.IsDone())
      {
        ssh = SmoothStepHelper.CreateWithDuration(0.666f);
        hero.ui.vm.PlaySoundEffect(sippingSound);
        state = LevelUpVialState.Drinking3;
      }
    }
    else if(enumSwitchVar1 == LevelUpVialState.Drinking3)
    {
      float num = Mathf.SmoothStep(liquidOrigScale * 0.33f, 0, ssh.GetPercentage());
      Vector3 temp = liquid.transform.localScale;
      temp.y = num;
      liquid.transform.localScale = temp;
      if(ssh.IsDone())
      {
        (strawTop.GetComponent(typeof(SpriteRenderer))as SpriteRenderer).sortingLayerID = 11;
        switch(vialType)
        {
        case LevelUpVialType.MaxHealth:
          // Integer Random.Range excludes its maximum, so this adds 1 to 5 health. The attack case
          // adds 1 to 3 damage.
          healthPointsToAdd = Random.Range(1, 6);
          heroOrigMaxHealth = hero.maxHealth;
          heroNewMaxHealth = hero.maxHealth + healthPointsToAdd;
          Invoke("IncreaseMaxHealth", 0.3f);
          break;
        case LevelUpVialType.AttackPower:
          damageToAdd = Random.Range(1, 4);
          heroOrigBaseDamage = hero.baseDamage;
          heroNewBaseDamage = hero.baseDamage + damageToAdd;
          Invoke("IncreaseAttackPower", 0.3f);
          break;
        case LevelUpVialType.Mystery:
          heroOrigMysteryVialMultiplier = hero.mysteryVialMultiplier;
          // The multiplier is forced to 1 only for this upgrade and then restored. The returned
          // array needs at least two entries: index 0 becomes floating text and index 1 goes to
          // the combat log.
          hero.mysteryVialMultiplier = 1;
          mysteryMessages = hero.passives.UpgradeRandomPassive();
          hero.mysteryVialMultiplier = heroOrigMysteryVialMultiplier;
          Invoke("ShowMysteryMessages",0.3f);
          break;
        }
        hasBeenConsumed = true;
        // Disabling the component stops Update. The reward chains queued above still run, because
        // Invoke works on disabled behaviours.
        GetComponent<LevelUpVial>().enabled = false;
      }
    }
  }
  
  public virtual void ShowMysteryMessages()
  {
    FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, mysteryMessages[0], Color.white, FloatingText.HealthReceivedFontSize, hero);
    hero.ui.vm.PlaySoundEffect(mysteryUpgradeSound);
    // The combat log entry and the mob respawn both follow 1 s after the floating text.
    Invoke("HaveOldManTalkAboutMysteryUprade", 1);
    Invoke("RespawnMobs", 1.0f);
  }
  
  public virtual void HaveOldManTalkAboutMysteryUprade()
  {
    hero.drinkingVial = null;
    hero.ui.combatLog.AddEntry(mysteryMessages[1]);
  }
  
  public virtual void  PositionStrawTop()
  {
    strawTop.transform.position = strawTopPoint.transform.position;
  }
  
  public virtual void RespawnMobs()
  {
    FlagBanner.RespawnMobs(hero);
  }
  
  public virtual void IncreaseMaxHealth()
  {
    // Each call raises max health by 1, refills health to the new maximum, and adds the amount
    // refilled to healthRecovered. It repeats every 0.2 s until the rolled amount is used up. For
    // example, 3 points fire at 0.3, 0.5 and 0.7 s after the last sip.
    if(hero.isAlive){
      hero.maxHealth = hero.maxHealth + 1;
      hero.stats.healthRecovered = hero.stats.healthRecovered + (hero.maxHealth - hero.health);
      hero.health = hero.maxHealth;
      healthPointsAdded++;
      healthPointsToAdd--;
      hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);
      hero.ui.EmitMaxHealthIncreasedSparkles();
      FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 Max Health", Color.white, FloatingText.HealthReceivedFontSize, hero);
      if(healthPointsToAdd > 0){
        Invoke("IncreaseMaxHealth", 0.2f);
      }else{
        hero.drinkingVial = null;
        // The total is taken from the values planned at drinking time, not from how many steps
        // ran.
        int diff = heroNewMaxHealth- heroOrigMaxHealth;
        hero.ui.combatLog.AddEntry("You gained +" + diff + " maximum health!");
        Invoke("RespawnMobs", 1.0f);
      }
    }
    else
    {
      // If the hero has died, the chain stops without a log entry or a respawn. Only the link to
      // the vial is cleared.
      hero.drinkingVial = null;
    }
  }
  
  public virtual void IncreaseAttackPower()
  {
    if(hero.isAlive){
      hero.baseDamage = hero.baseDamage + 1;
      hero.ui.EmitAttackPowerIncreasedSparkles();
      hero.ui.vm.PlaySoundEffect(attackPowerIncreasedSound);
      FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+1 Attack Power", Color.white, FloatingText.HealthReceivedFontSize, hero);
      damageToAdd --;
      if(damageToAdd > 0){
        Invoke("IncreaseAttackPower", 0.2f);
      }else{
        // Unlike the health chain, the link to the vial is released here in
        // HaveOldManTalkAboutAttackPower, 0.333 s later.
        Invoke("HaveOldManTalkAboutAttackPower", 0.333f);
        Invoke("RespawnMobs", 1.0f);
      }
    }
    else
    {
      hero.drinkingVial = null;
    }
  }
  
  public virtual void HaveOldManTalkAboutAttackPower()
  {
    hero.drinkingVial = null;
    int diff = heroNewBaseDamage - heroOrigBaseDamage;
    hero.ui.combatLog.AddEntry("You gained +" + diff + " attack power!");
  }
}
