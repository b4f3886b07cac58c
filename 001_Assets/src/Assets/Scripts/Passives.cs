/*
 * Holds the hero's passive bonuses in two layers: base values raised one random pick at a time by
 * UpgradeRandomPassive, and gear_ values rebuilt from worn equipment by UpdateGearAmounts.
 * GetReducedStunDuration, GetExtraHealthDropChance and GiveHealthOnHit add the two layers together
 * before using them. Every method except GetRandomRarityNumber reads or writes the hero reference,
 * so it must be assigned first. UpdateGearAmounts also writes the gear max-health bonus into
 * hero.maxHealth, so the hero's max health matches the current gear only after it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Passives
{
	public Hero hero;
	/// <summary>
	/// Set by UpgradeRandomPassive to the size of the last upgrade; each call overwrites it rather
	/// than adding to it.
	/// </summary>
	public int purpleSoulsToSpawn = 0;
	/// <summary>
	/// Pool that UpgradeRandomPassive picks from uniformly by index, so a type listed twice is
	/// twice as likely.
	/// </summary>
	public List<PassiveType> passiveTypes = new List<PassiveType>();
	public int critChance = 0;
	public int extraCoins = 0;
	public int extraHealthDropChance = 0;
	public int extraSouls = 0;
	public int reducedStunDuration = 0;
	public int acidResistance = 0;
	public int fireResistance = 0;
	public int lightningResistance = 0;
	public int physicalResistance = 0;
	public int resistAll = 0;
	public int healthOnHit = 0;
	public int healthRegen = 0;
	public int healthOnKill = 0;
	
	/// <summary>
	/// Chance, from 0 to 1, that each step after the first in GetRandomRarityNumber succeeds.
	/// </summary>
	public float rarityChance;
	
	
	/// <summary>
	/// Returns 1 to 7. The first step always counts, each further step succeeds with rarityChance,
	/// and the first failure stops the count. With rarityChance 0.5, a result of at least 3 needs
	/// two successes in a row, about 1 in 4.
	/// </summary>
	public virtual int GetRandomRarityNumber()
	{
		int rarityNumber = 0;
		for( int i = 0; i < 7; i++ ){
			if( i == 0 || UnityEngine.Random.Range( 0f, 1f ) <= rarityChance ){
				rarityNumber++;
			} else {
				 // didn't succeed, so lets break and return the final number
				break;				
			}
		}
		
		return rarityNumber;
	}
	
	
	/// <summary>
	/// Sums of attributes on the items worn now, rebuilt from zero by UpdateGearAmounts and kept
	/// apart from the base fields above, which gear changes never touch.
	/// </summary>
	public int gear_baseDamage = 0;
	public int gear_maxHealth = 0;
	public int gear_movementSpeed = 0;
	public int gear_explosionDamage = 0;
	public int gear_meleeDamage = 0;
	public int gear_axeDamage = 0;
	public int gear_emeraldDaggerDamage = 0;
	public int gear_flamethrowerDamage = 0;
	public int gear_grenadeDamage = 0;
	public int gear_iceWandDamage = 0;
	public int gear_katanaDamage = 0;
	public int gear_rocketLauncherDamage = 0;
	public int gear_spikedClubDamage = 0;
	
	public int gear_critChance = 0;
	public int gear_extraCoins = 0;
	public int gear_extraHealthDropChance = 0;
	public int gear_extraSouls = 0;
	public int gear_reducedStunDuration = 0;
	public int gear_acidResistance = 0;
	public int gear_fireResistance = 0;
	public int gear_lightningResistance = 0;
	public int gear_physicalResistance = 0;
	public int gear_resistAll = 0;
	
	public int gear_healthOnHit = 0;
	public int gear_healthRegen = 0;
	public int gear_healthOnKill = 0;
	
	
	/// <summary>
	/// Recomputes every gear_ total from the shield, equipped item, outfit and hat. Each item
	/// counts only when it is present and has an EquipmentAttributes component. Attributes whose
	/// type has no branch below are ignored.
	/// </summary>
	public virtual void UpdateGearAmounts()
	{
		// Takes the old gear bonus out of maxHealth before the totals are zeroed; without this
		// order, each call would stack the bonus. Example: maxHealth 110 with gear_maxHealth 10
		// drops to 100, then a new gear total of 15 makes it 115.
		hero.maxHealth -= gear_maxHealth;
		
		gear_baseDamage = 0;
		gear_maxHealth = 0;
		gear_movementSpeed = 0;
		gear_explosionDamage = 0;
		gear_meleeDamage = 0;
		
		gear_axeDamage = 0;
		gear_emeraldDaggerDamage = 0;
		gear_flamethrowerDamage = 0;
		gear_grenadeDamage = 0;
		gear_iceWandDamage = 0;
		gear_katanaDamage = 0;
		gear_rocketLauncherDamage = 0;
		gear_spikedClubDamage = 0;
		
		gear_critChance = 0;
		gear_extraCoins = 0;
		gear_extraHealthDropChance = 0;
		gear_extraSouls = 0;
		gear_reducedStunDuration = 0;
		gear_acidResistance = 0;
		gear_fireResistance = 0;
		gear_lightningResistance = 0;
		gear_physicalResistance = 0;
		gear_resistAll = 0;
		gear_healthOnHit = 0;
		gear_healthRegen = 0;
		gear_healthOnKill = 0;
		
		
		// The order items are added in doesn't change the result, since every attribute is simply
		// summed.
		List<EquipmentAttributes> gear = new List<EquipmentAttributes>();
		EquipmentAttributes shieldAttributes = null;
		// Unity's implicit bool test treats an unassigned or destroyed object as false, so empty
		// slots are skipped.
		if( hero.shield ){
			shieldAttributes = ((EquipmentAttributes)hero.shield.GetComponent(typeof(EquipmentAttributes)));
			if( shieldAttributes ){
				gear.Add( shieldAttributes );	
			}
		}
		
		EquipmentAttributes toolAttributes;
		if( hero.inventory.equippedItem ){
			toolAttributes = ((EquipmentAttributes)hero.inventory.equippedItem.GetComponent(typeof(EquipmentAttributes)));
			if( toolAttributes ){
				gear.Add( toolAttributes );	
			}
		}
		EquipmentAttributes outfitAttributes = null;
		if( hero.outfit ){
			outfitAttributes = ((EquipmentAttributes)hero.outfit.GetComponent(typeof(EquipmentAttributes)));
			if( outfitAttributes ){
				gear.Add( outfitAttributes );	
			}
		}
		
		EquipmentAttributes hatAttributes = null;
		if( hero.hat ){
			hatAttributes = ((EquipmentAttributes)hero.hat.GetComponent(typeof(EquipmentAttributes)));
			if( hatAttributes ){
				gear.Add( hatAttributes );	
			}
		}
		
		EquipmentAttributeType attributeType;
		foreach( EquipmentAttributes gearAttributes in gear ){
		    foreach( EquipmentAttribute attribute in gearAttributes.attributes ){
		        attributeType = attribute.attributeType;
		        if ( attributeType == EquipmentAttributeType.BaseDamage ){
		            gear_baseDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.CritChance ){
		            gear_critChance += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.MaxHealth ){
		            gear_maxHealth += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.MovementSpeed ){
		            gear_movementSpeed += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.AllResistances ){
		            gear_resistAll += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.AcidResistance ){
		            gear_acidResistance += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.FireResistance ){
		            gear_fireResistance += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.LightningResistance ){
		            gear_lightningResistance += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.PhysicalResistance ){
		            gear_physicalResistance += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.ExplosionDamage ){
		            gear_explosionDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.MeleeDamage ){
		            gear_meleeDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.HealthRegen ){
		            gear_healthRegen += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.ExtraCoins ){
		            gear_extraCoins += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.ExtraHealthDropChance ){
		            gear_extraHealthDropChance += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.ExtraSouls ){
		            gear_extraSouls += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.ReducedStunDuration ){
		            gear_reducedStunDuration += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.HealthOnHit ){
		            gear_healthOnHit += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.HealthOnKill ){
		            gear_healthOnKill += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.AxeDamage ){
		            gear_axeDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.EmeraldDaggerDamage ){
		            gear_emeraldDaggerDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.FlamethrowerDamage ){
		            gear_flamethrowerDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.GrenadeDamage ){
		            gear_grenadeDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.IceWandDamage ){
		            gear_iceWandDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.KatanaDamage ){
		            gear_katanaDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.RocketLauncherDamage ){
		            gear_rocketLauncherDamage += attribute.amount;
		        }
		        else if ( attributeType == EquipmentAttributeType.SpikedClubDamage ){
		            gear_spikedClubDamage += attribute.amount;
		        }
		    }
		}
		
		// Applies the fresh bonus; hero.health itself is not adjusted here.
		hero.maxHealth += gear_maxHealth;
	}
	
	
	/// <summary>
	/// Shortens a stun by the combined percent: with 20 from passives and 10 from gear, a 2 second
	/// stun becomes 2 * (1 - 0.30) = 1.4 seconds.
	/// </summary>
	public virtual float GetReducedStunDuration( float duration  )
	{
		return duration * ((1f-(reducedStunDuration+gear_reducedStunDuration)*0.01f));
	}
	
	/// <summary>
	/// Converts the combined percent to a 0-1 fraction, so 15 from passives plus 5 from gear gives
	/// 0.2.
	/// </summary>
	public virtual float GetExtraHealthDropChance()
	{
		return ((extraHealthDropChance+gear_extraHealthDropChance)*1f / 100f);
	}
	
	/// <summary>
	/// Heals by passive plus gear health-on-hit and plays the effects; when the total is zero or
	/// less, nothing happens. Health is raised here with no cap.
	/// </summary>
	public virtual void GiveHealthOnHit()
	{
		int amountHealed = healthOnHit+gear_healthOnHit;
		if (amountHealed > 0) {
		    hero.stats.healthRecovered += amountHealed;
		    hero.health += amountHealed;
		    hero.heartSparkles.Emit(20);
		    // Turning the gradient object off and then on re-enables it even when it is already
		    // active, restarting whatever it runs on enable.
		    hero.heartGradient.gameObject.SetActive(false);
		    hero.heartGradient.gameObject.SetActive(true);
		    FloatingText.CreateFloatingText(hero.floatingTextSpawnPoint.transform.position, "+" + amountHealed + " Health", FloatingText.HeartColor, FloatingText.HealthReceivedFontSize - 2, hero);
		    hero.ui.combatLog.AddEntryWithTextures("You recovered <color=" + Heart.healingFontColor + ">" + amountHealed + " health</color> for hitting an enemy.", hero.ui.combatLog.heartTexture, null, null);
		}
	}
	
	
	/// <summary>
	/// Raises one random passive and returns its texts: info[0] is a short gain label, info[1] a
	/// full sentence and info[2] a one-point label. No branch sets info[3], so it stays null.
	/// passiveTypes must not be empty, since Random.Range(0, 0) yields 0 and the indexer then
	/// throws. A type with no branch below leaves every entry null and purpleSoulsToSpawn
	/// unchanged.
	/// </summary>
	public virtual string[] UpgradeRandomPassive()
	{
		var info = new string[4];
		
		PassiveType randomType = ((PassiveType)passiveTypes[UnityEngine.Random.Range( 0, passiveTypes.Count )]);	
		if( randomType == PassiveType.CritChance ){
			int previousAmount = critChance;
			// Random.Range with ints excludes the upper bound, so the roll is 1 to 5; a multiplier
			// of 2 gives 2 to 10.
			int amount = UnityEngine.Random.Range(1,6) * hero.mysteryVialMultiplier;
			critChance += amount;
			// Capped at 100, but amount stays as rolled: starting at 98 with a roll of 5, the
			// texts read +5% and 98% to 100%, and five souls spawn.
			if( critChance > 100 ){
				critChance = 100;	
			}
			info[0] = "+"+amount+"% Crit Chance";
			info[1] = "Your critical strike chance increased from "+previousAmount+"% to "+critChance+"%!";
			info[2] = "+1% Crit Chance";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.ExtraCoins ){
			extraCoins += (1 * hero.mysteryVialMultiplier);
			info[0] = "+"+(1 * hero.mysteryVialMultiplier)+" Coin Find";
			// Uses singular wording only when the total is exactly 1.
			if( extraCoins == 1 ){
				info[1] = "Enemies will now drop an extra coin!";
			}else {
				info[1] = "Enemies now drop "+extraCoins+" extra coins!";	
			}
			info[2] = "+1 Coin Find";
			
			purpleSoulsToSpawn = 1 * hero.mysteryVialMultiplier;
		}
		else if( randomType == PassiveType.ExtraHealthDropChance ){
			int previousAmount = extraHealthDropChance;
			int amount = 5 * hero.mysteryVialMultiplier;
			extraHealthDropChance += amount;
			// Same 100 cap as crit chance; each pick adds a fixed 5 times the multiplier.
			if( extraHealthDropChance > 100 ){
				extraHealthDropChance = 100;
			}
			info[0] = "+"+amount+"% Health Find";
			info[1] = "Enemies now have an extra "+extraHealthDropChance+"% chance to drop a heart or health globe!";
			info[2] = "+1% Health Find";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.ExtraSouls ){
			extraSouls += (1 * hero.mysteryVialMultiplier);
			info[0] = "+"+(1 * hero.mysteryVialMultiplier)+" Soul Find";
			if( extraSouls == 1 ){
				info[1] = "Enemies now possess an extra soul!";
			}else {
				info[1] = "Enemies now possess "+extraSouls+" extra souls!";	
			}
			info[2] = "+1 Soul Find";
			
			purpleSoulsToSpawn = 1 * hero.mysteryVialMultiplier;
		}
		else if( randomType == PassiveType.ReducedStunDuration ){
			int amount = 5 * hero.mysteryVialMultiplier;
			reducedStunDuration += amount;
			// Capped at 100, the point where GetReducedStunDuration's factor reaches zero for the
			// passive part alone.
			if( reducedStunDuration > 100 ){
				reducedStunDuration = 100;
			}
			info[0] = "-"+amount+"% Stun Duration";
			info[1] = "Stun and flinch durations against you are now "+reducedStunDuration+"% shorter!";
			info[2] = "+1% Reduced Stun Duration";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.FireResistance ){
			// Resistances have no cap here, unlike the percent-based passives above.
			int amount = UnityEngine.Random.Range(1,6) * hero.mysteryVialMultiplier;
			fireResistance += amount;
			info[0] = "+"+amount+" Fire Resistance";
			info[1] = "Your fire resistance increased by "+amount+"!";
			info[2] = "+1 Fire Resistance";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.LightningResistance ){
			int amount = UnityEngine.Random.Range(1,6) * hero.mysteryVialMultiplier;
			lightningResistance += amount;
			info[0] = "+"+amount+" Lightning Resistance";
			info[1] = "Your lightning resistance increased by "+amount+"!";
			info[2] = "+1 Lightning Resistance";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.PhysicalResistance ){
			int amount = UnityEngine.Random.Range(1,6) * hero.mysteryVialMultiplier;
			physicalResistance += amount;
			info[0] = "+"+amount+" Physical Resistance";
			info[1] = "Your physical resistance increased by "+amount+"!";
			info[2] = "+1 Physical Resistance";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.HealthOnHit ){
			healthOnHit += (1 * hero.mysteryVialMultiplier);
			info[0] = "+"+(1 * hero.mysteryVialMultiplier)+" Health Steal";
			info[1] = "Hitting an enemy now gives you +"+healthOnHit+" health!";
			info[2] = "+1 Health Steal";
			
			purpleSoulsToSpawn = 1 * hero.mysteryVialMultiplier;
		}
		else if( randomType == PassiveType.HealthRegen ){
			healthRegen += (1 * hero.mysteryVialMultiplier);
			info[0] = "+"+(1 * hero.mysteryVialMultiplier)+" Health Regen";
			info[1] = "Your health rengeneration is now "+healthRegen+"!";
			info[2] = "+1 Health Regen";
			
			purpleSoulsToSpawn = 1 * hero.mysteryVialMultiplier;
		}
		else if( randomType == PassiveType.HealthOnKill ){
			healthOnKill += (1 * hero.mysteryVialMultiplier);
			info[0] = "+"+(1 * hero.mysteryVialMultiplier)+" Health on Kill";
			info[1] = "Your health on kill is now "+healthOnKill+"!";
			info[2] = "+1 Health on Kill";
			
			purpleSoulsToSpawn = 1 * hero.mysteryVialMultiplier;
		}
		else if( randomType == PassiveType.ResistAll ){
			int amount = UnityEngine.Random.Range(1,6) * hero.mysteryVialMultiplier;
			resistAll += amount;
			info[0] = "+"+amount+" Resist All";
			info[1] = "All your resistances increased by "+amount+"!";
			info[2] = "+1 Resist All";
			
			purpleSoulsToSpawn = amount;
		}
		else if( randomType == PassiveType.AcidResistance ){
			int amount = UnityEngine.Random.Range(1,6) * hero.mysteryVialMultiplier;
			acidResistance += amount;
			info[0] = "+"+amount+" Acid Resistance";
			info[1] = "Your acid resistance increased by "+amount+"!";
			info[2] = "+1 Acid Resistance";
			
			purpleSoulsToSpawn = amount;
		}
		
		return info;
	}
}
