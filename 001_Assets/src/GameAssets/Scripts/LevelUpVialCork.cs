/*
 * Plays the cork's own AudioSource through the hero's sound player on every 2D collision, so Init
 * must run before the cork can land.
 */
using UnityEngine;

[System.Serializable]
public class LevelUpVialCork : MonoBehaviour 
{
  public Hero hero;
  
  public LevelUpVialCork()
  {
  }
  
  public virtual void Init(Hero newHero)
  {
    hero = newHero;
  }
  
  public virtual void OnCollisionEnter2D(Collision2D coll)
  {
    hero.ui.vm.PlaySoundEffect(audio);
  }
}
