/// <summary>
/// Stuns the hero for a set time. Stun shortens the duration by the hero's passives, enables this
/// component, turns on particles and a tinted overlay, and schedules TurnOffStun. While the
/// component is enabled, LateUpdate forces a fixed stunned pose every frame and fades the overlay
/// out over the stun. TurnOffStun clears the flag, resets the head, hides the overlay and re-equips
/// the held item.
/// </summary>
[System.Serializable]
public class HeroIsStunned : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Taken from the hero's UI on the first Stun if it was not assigned.
    /// </summary>
    public UnityEngine.GUITexture overlay;
    public SmoothStepHelper ssh;
    
    public virtual void Stun(float duration)
    {
        Hero _hero = (Hero)GetComponent(typeof(Hero));
        if(!overlay)
        {
            overlay = _hero.ui.stunOverlay;
        }
        duration = _hero.passives.GetReducedStunDuration(duration);
        // An enabled component means a stun is already running, so a new stun during it is ignored
        // rather than extended; heroes that cannot take damage are not stunned.
        if(!((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled && _hero.CanTakeDamage())
        {
            if(!_hero.ui.bigBlackScreenOverlay.gameObject.activeSelf)
            {
                // Unless the black-screen overlay is showing, a hero holding a flag banner
                // switches to the first inventory item.
                FlagBanner flagBanner = (FlagBanner)((UnityEngine.Component)_hero.inventory.equippedItem).GetComponent(typeof(FlagBanner));
                if(flagBanner)
                {
                    _hero.inventory.Equip(((UnityEngine.Component)_hero.inventory.items[0]).gameObject, true);
                }
            }
            // The timer uses the reduced duration, the same value the overlay fade uses, so the
            // fade reaches 0 as the stun ends.
            Invoke("TurnOffStun", duration);
            ((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled = true;
            _hero.isStunned = true;
            _hero.ogreStunParticles.enableEmission = true;
            _hero.ogreStunParticles.Play();
            ssh = SmoothStepHelper.CreateWithDuration(duration);
            // Starting alpha of the overlay; LateUpdate fades it from this value to 0.
            float alpha1 = 0.1608f;
            UnityEngine.Color color1 = overlay.color;
            color1.a = alpha1;
            overlay.color = color1;
            overlay.gameObject.SetActive(true);
            _hero.ui.combatLog.AddEntry("You became stunned!");
        }
    }
    
    public virtual void TurnOffStun()
    {
        Hero _hero = (Hero)GetComponent(typeof(Hero));
        _hero.isStunned = false;
        ((HeroIsStunned)GetComponent(typeof(HeroIsStunned))).enabled = false;
        int newHeadRotationZ = 0;
        UnityEngine.Vector3 euler = _hero.neck.transform.localEulerAngles;
        euler.z = newHeadRotationZ;
        _hero.neck.transform.localEulerAngles = euler;
        _hero.ogreStunParticles.enableEmission = false;
        overlay.gameObject.SetActive(false);
        // After logging, the currently equipped item is equipped again with false, where the
        // banner swap in Stun passed true.
        _hero.ui.combatLog.AddEntry("Your stun wore off.");
        ((Inventory)_hero.GetComponent(typeof(Inventory))).Equip(((UnityEngine.Component)((Inventory)_hero.GetComponent(typeof(Inventory))).equippedItem).gameObject, false);
    }
    
    public virtual void LateUpdate()
    {
        Hero _hero = (Hero)GetComponent(typeof(Hero));
        // LateUpdate runs after the frame's animation, so these fixed values override the animated
        // pose for the whole stun: head -22.29, right arm 355.67 and left arm -355.67 around Z,
        // and left arm Y scale 1.
        float originalStunHeadZRoation = -22.29f;
        UnityEngine.Vector3 euler = _hero.neck.transform.localEulerAngles;
        euler.z = originalStunHeadZRoation;
        _hero.neck.transform.localEulerAngles = euler;
        float originalStunRightArmZRotation = 355.67f;
        UnityEngine.Vector3 euler1 = _hero.rightArm.transform.localEulerAngles;
        euler1.z = originalStunRightArmZRotation;
        _hero.rightArm.transform.localEulerAngles = euler1;
        float originalStunRightArmYRotation = -355.67f;
        UnityEngine.Vector3 euler2 = _hero.leftArm.transform.localEulerAngles;
        euler2.z = originalStunRightArmYRotation;
        _hero.leftArm.transform.localEulerAngles = euler2;
        int originalStunLeftArmYScale = 1;
        UnityEngine.Vector3 scale = _hero.leftArm.transform.localScale;
        scale.y = originalStunLeftArmYScale;
        _hero.leftArm.transform.localScale = scale;
        // For example, halfway through the stun the overlay alpha is about 0.080.
        float alpha1 = UnityEngine.Mathf.SmoothStep(0.1608f, 0, ssh.GetPercentage());
        UnityEngine.Color color1 = overlay.color;
        color1.a = alpha1;
        overlay.color = color1;
    }
    
}
