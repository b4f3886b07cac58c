/*
 * A kitten whose Update runs a state machine keyed on phase. Init sets phase -1: the kitten bobs
 * by easing its y toward origY plus up to 0.1 and picks a new target each time ssh finishes.
 * Sacrifice sets phase 0: the kitten rises 0.8 to 1.2 units over one second. Phase 1 then shakes
 * it in place for 0.75 s while Squeal repeats. At the end of phase 1, every hero in gameInfo gets
 * the reward, gibs and blood spawn, and the object destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class PixelKitten : MonoBehaviour {
    public int phase;
    public Hero hero;
    
    public float startY;
    public float endY;
    public Vector3 floatingPosition;
    
    public SmoothStepHelper ssh;
    
    public SpriteRenderer bodySprite;
    public SpriteRenderer headSprite;
    public SpriteRenderer tailSprite;

    public SpriteRenderer bodyShadowSprite;
    public SpriteRenderer headShadowSprite;
    public SpriteRenderer tailShadowSprite;

    public GameObject gibsPrefab;
    public AudioSource mewSound;
    public AudioSource mewShakeSound;
    public AudioClip deathClip;

    /// <summary>
    /// Base height for bobbing, captured in Init. Each bob aims at origY plus 0.0 to 0.1, so the
    /// kitten does not drift away from where it started.
    /// </summary>
    public float origY;
    
    public virtual void Init(Hero newHero)
    {
        hero = newHero;
        phase = -1;
        origY = this.transform.position.y;
        // There is a one-in-two chance of flipping the kitten horizontally by negating scale x.
        if (Random.Range(0, 2) == 0)
        {            
           float newX = this.transform.localScale.x * -1;
           var localScale = this.transform.localScale;
           localScale.x = newX;
           this.transform.localScale = localScale;
        }
        
        Bob();

        ((PixelKitten)GetComponent(typeof(PixelKitten))).enabled = true;
    }

    public virtual void Sacrifice()
    {
        phase = 0;
        startY = this.transform.position.y;
        // The rise is measured from the current height, which may be partway through a bob.
        endY = startY + Random.Range(0.8f, 1.2f);
        ssh = SmoothStepHelper.CreateWithDuration(1);
        ((PixelKitten)GetComponent(typeof(PixelKitten))).enabled = true;
        
        mewSound.pitch = Random.Range(0.9f, 1.1f);
        hero.ui.vm.PlaySoundEffect(this.mewSound);
    }

    public virtual void DecreaseSortingOrders(int amount)
    {
        // Abs makes a negative argument lower the order too. All six renderers shift by the same
        // amount, so their layering relative to each other stays the same.
        amount = Mathf.Abs(amount);
        bodySprite.sortingOrder = bodySprite.sortingOrder - amount;        
        headSprite.sortingOrder = headSprite.sortingOrder - amount;    
        tailSprite.sortingOrder = tailSprite.sortingOrder - amount;    

        bodyShadowSprite.sortingOrder = bodyShadowSprite.sortingOrder - amount;        
        headShadowSprite.sortingOrder = headShadowSprite.sortingOrder - amount;    
        tailShadowSprite.sortingOrder = tailShadowSprite.sortingOrder - amount;    
    }
    
    public virtual void Bob()
    {
        startY = this.transform.position.y;
        // Starts from the current y but aims at origY, so a new bob picks up wherever the last one
        // ended.
        endY = origY + Random.Range(0.0f, 0.1f);
        ssh = SmoothStepHelper.CreateWithDuration(Random.Range(0.7f, 1.0f));
    }
	
    public virtual void Update()
    {
        int switchVariable = (phase);
        if (switchVariable == -1)
        {
            float newY = Mathf.SmoothStep(startY, endY, ssh.GetPercentage());
            Vector3 newPosition = transform.position;
            newPosition.y = newY;
            transform.position = newPosition;

            if (ssh.IsDone())
            {
                Bob();
            }
        }
        else if (switchVariable == 0)
        {
            float newY = Mathf.SmoothStep(startY, endY, ssh.GetPercentage());
            Vector3 newPosition = transform.position;
            newPosition.y = newY;
            transform.position = newPosition;

            if (ssh.IsDone())
            {
                phase = 1;
                // Stores the top of the rise so the shaking stays centered on it.
                floatingPosition = this.transform.position;
                ssh = SmoothStepHelper.CreateWithDuration(0.75f);
                // Starting pitch is 1.0 to 1.1; each Squeal call raises it by 0.03.
                mewShakeSound.pitch = Random.Range(1.0f, 1.1f);
                Squeal();
            }
        }
        else if (switchVariable == 1)
        {
            // Each frame places the kitten at a new random offset of up to 0.1 in x and y from
            // floatingPosition, so the offsets do not add up over time.
            transform.position = floatingPosition + (Vector3)(new Vector2(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f)));

            if (ssh.IsDone())
            {
                Hero loopHero = null;
                foreach (Hero loopVariable in hero.ui.gameInfo.heroes)
                {
                    loopHero = loopVariable;
                    // Each hero gains 10 max health and 10 health, then takes 1 damage of type
                    // SacrificialKittens; the extra 1 health added afterwards puts back the 1
                    // passed to DealDamage.
                    loopHero.maxHealth += 10;
                    loopHero.health += 10;
                    loopHero.DealDamage(1, ElementType.SacrificialKittens);
                    loopHero.health += 1;
                    loopHero.kittensSacrificed ++;
                    loopHero.ui.bloodSplashEffect.transform.position = this.transform.position;
                    loopHero.ui.bloodSplashEffect.Emit(20);

                    // The achievement is sent only when a mobile button area or steam manager
                    // exists, and only when the count is exactly 9.
                    if (loopHero.mobileButtonArea || loopHero.ui.steamManager)
                    {
                        if ((loopHero.kittensSacrificed) == 9)
                        {
                            loopHero.ui.achievementHelper.SendMessage("MmmTasty");
                        }
                    }
                }
                GameObject bloodSplat = hero.ui.prefabMaster.CreateBloodSplat(this.transform.position);
                bloodSplat.transform.position = this.transform.position - (Vector3)(new Vector2(0, 0.25f));
                GameObject gibsInstantiation = (GameObject)Object.Instantiate(this.gibsPrefab, this.transform.position, Quaternion.identity);
                hero.levelCreator.AddToCurrentLevel(gibsInstantiation);
                // Volume is 0.25 times sfxLevel divided by 10; for example, sfxLevel 8 gives 0.2.
                AudioSource.PlayClipAtPoint(this.deathClip, this.transform.position, 0.25f * (hero.ui.vm.sfxLevel * 0.1f));

                for (int i = 1; i <= 5; i++)
                {
                    hero.ui.EmitMaxHealthIncreasedSparkles();
                }
                // The floating text, sparkles and sound use this kitten's hero, not each hero in
                // the loop.
                FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+10 Max Health", Color.white, FloatingText.HealthReceivedFontSize, hero);
                hero.ui.vm.PlaySoundEffect(hero.maxHealthIncreaseSound);

                int j = 0;
                Component[] rigidbody2DComponents = gibsInstantiation.GetComponentsInChildren(typeof(Rigidbody2D));
                // Each gib Rigidbody2D gets its own random push: -50 to 50 sideways and 50 to 100
                // upward.
                for (int k = rigidbody2DComponents.Length; j < k; j++)
                {
                    Vector2 perGibForce = new Vector2(Random.Range(-50f, 50f), Random.Range(50f, 100f));
                    ((Rigidbody2D)rigidbody2DComponents[j]).gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(perGibForce, ((Rigidbody2D)rigidbody2DComponents[j]).transform.position);
                }

                hero.ui.combatLog.AddEntry("You sacrificed a kitten and gained +10 maximum health.");

                // Destroying the object ends the pending Squeal invokes along with it.
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
    
    public virtual void Squeal()
    {
        mewShakeSound.pitch = mewShakeSound.pitch + 0.03f;
        hero.ui.vm.PlaySoundEffect(mewShakeSound);
        // Schedules itself again every 0.11 s, so the squeal keeps rising in pitch until the
        // kitten is destroyed.
        Invoke("Squeal", 0.11f);
    }
}
