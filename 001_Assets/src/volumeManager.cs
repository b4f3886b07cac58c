/*
 * Keeps music and sound-effect volume levels from 0 to 10, loads them from and saves them to
 * player prefs, and scales audio sources by level * 0.1. Music sources are registered on their
 * first PlayMusic call with their starting volume, so later level changes rescale from that
 * original. Sound effects get a per-clip multiplier at play time, and two noisy clips are
 * throttled by counters that Update lowers every tenth of a second.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class VolumeManager : MonoBehaviour
{
	public int musicLevel;
	public int sfxLevel;
	public List<AudioSource> musicAudioSources;
	public List<AudioSource> soundEffectAudioSources;
	/// <summary>
	/// Parallel to musicAudioSources: the entry at each index is the volume that source had when
	/// first played.
	/// </summary>
	public List<float> origMusicVolumes;
	public List<float> origSoundEffectVolumes;
	
	public MyUI ui;
	
	public AudioClip clip_crit;
	public AudioClip clip_coinHitBlock;
	public AudioClip clip_corkLanding;
	public AudioClip clip_elevatorFootstep;
	public AudioClip clip_gibLand;
	public AudioClip clip_iceWandBoltSpawn;
	public AudioClip clip_rocketLauncherExplosion;
	public AudioClip clip_heroFootstep2;
	public AudioClip clip_pinwheelAboutFace;
	public AudioClip clip_pinwheelHit;
	public AudioClip clip_shieldUp;
	public AudioClip clip_shieldDown;
	public AudioClip clip_weaponWheelSlotSelect;
	public AudioClip clip_zaerieBounce;
	public AudioClip clip_zaerieBuzz;
	/// <summary>
	/// Counts recent plays of the clip; PlaySoundEffect skips the clip once it reaches 5 and Update
	/// takes one off every 0.1 s, the same for the gib counter below.
	/// </summary>
	public int coinHitSoundsPlaying;
	public int gibLandingSoundsPlaying;
	public float nextDecreaseTime;
	
	public VolumeManager()
	{
		musicAudioSources = new List<AudioSource>();
		soundEffectAudioSources = new List<AudioSource>();
		origMusicVolumes = new List<float>();
		origSoundEffectVolumes = new List<float>();
	}
	
	public virtual void Update()
	{
		if (Time.time >= nextDecreaseTime)
		{
			nextDecreaseTime = Time.time + 0.1f;
			if (coinHitSoundsPlaying > 0)
			{
				coinHitSoundsPlaying--;
			}
			if (gibLandingSoundsPlaying > 0)
			{
				gibLandingSoundsPlaying--;
			}
		}
	}

	public virtual void  Start()
	{
		// Defaults used when no saved level exists.
		musicLevel = 7;
		sfxLevel = 10;
		if (PlayerPrefs.HasKey("MusicVolumeLevel"))
		{
			musicLevel = PlayerPrefs.GetInt("MusicVolumeLevel");
		}
		if (PlayerPrefs.HasKey("SfxVolumeLevel"))
		{
			sfxLevel = PlayerPrefs.GetInt("SfxVolumeLevel");
		}
	}

	public virtual void  UpdateMusicAudioSourceVolumes()
	{
		float multiplier = musicLevel * 0.1f;
		foreach (AudioSource aSource in musicAudioSources)
		{
			if (aSource)
			{
				// Looks up the source's slot in the parallel list; destroyed sources fail the
				// check above and keep their slot. E.g. original 0.8 at level 5 gives 0.4.
				int index = musicAudioSources.IndexOf(aSource);
				aSource.volume = origMusicVolumes[index] * multiplier;
			}
		}
	}

	public virtual void  UpdateSoundEffectAudioSourceVolumes()
	{
		float multiplier = sfxLevel * 0.1f;
		LevelCreator lc = LevelCreator.GetLevelCreator();
		// Effect volumes are recomputed from each helper's stored original volume rather than the
		// current one, so repeated changes don't compound.
		foreach (Component component in lc.gameObject.GetComponentsInChildren(typeof(AudioSourceHelper)))
		{
			AudioSourceHelper ash = (AudioSourceHelper) component.gameObject.GetComponent(typeof(AudioSourceHelper));
			if (ash.type == AudioSourceType.Effect)
			{
				ash.source.volume = ash.origVolume * multiplier;
			}
		}
	}

	public virtual void  PlayMusic(AudioSource aSource)
	{
		if (!musicAudioSources.Contains(aSource))
		{
			musicAudioSources.Add(aSource);
			origMusicVolumes.Add(aSource.volume);
			// Scales only on first registration; a source already in the list keeps its current
			// volume.
			aSource.volume *= musicLevel * 0.1f;
		}
		aSource.Play();
	}

	public virtual void  DecreaseCoinHitSoundsPlaying()
	{
		coinHitSoundsPlaying--;
	}

	public virtual void  DecreaseGibLandingSoundsPlaying()
	{
		gibLandingSoundsPlaying--;
	}

	public virtual void  PlaySoundEffect(AudioSource aSource)
	{
		float multiplier = 0;
		bool shouldPlay = true;
			
		// Inactive sources (by activeSelf) are ignored entirely, so the throttling counters aren't
		// raised for them.
		if (aSource.gameObject.activeSelf)
		{
			if (aSource.clip == clip_crit)
			{
				multiplier = 0.5f;
			}
			else if (aSource.clip == clip_corkLanding)
			{
				multiplier = 0.8f;
			}
			else if (aSource.clip == clip_coinHitBlock)
			{
				// E.g. five coin hits in one frame fill the counter; a sixth is skipped until
				// Update drops it to 4 after 0.1 s.
				if (coinHitSoundsPlaying < 5)
				{
					multiplier = 0.15f;
					coinHitSoundsPlaying++;
				}
				else
				{
					shouldPlay = false;
				}
			}
			else if (aSource.clip == clip_elevatorFootstep)
			{
				multiplier = 0.33f;
			}
			else if (aSource.clip == clip_gibLand)
			{
				if (gibLandingSoundsPlaying < 5)
				{
					multiplier = 0.4f;
					gibLandingSoundsPlaying++;
				}
				else
				{
					shouldPlay = false;
				}
			}
			else if (aSource.clip == clip_heroFootstep2)
			{
				multiplier = 0.5f;
			}
			else if (aSource.clip == clip_iceWandBoltSpawn)
			{
				multiplier = 0.3f;
			}
			else if (aSource.clip == clip_pinwheelAboutFace)
			{
				multiplier = 0.8f;
			}
			else if (aSource.clip == clip_pinwheelHit)
			{
				multiplier = 0.8f;
			}
			else if (aSource.clip == clip_rocketLauncherExplosion)
			{
				multiplier = 0.65f;
			}
			else if (aSource.clip == clip_shieldDown)
			{
				multiplier = 0.25f;
			}
			else if (aSource.clip == clip_shieldUp)
			{
				multiplier = 0.25f;
			}
			else if (aSource.clip == clip_weaponWheelSlotSelect)
			{
				multiplier = 0.5f;
			}
			else if (aSource.clip == clip_zaerieBounce)
			{
				multiplier = 0.25f;
			}
			else if (aSource.clip == clip_zaerieBuzz)
			{
				multiplier = 0.3f;
			}
			else
			{
				// Other sounds, don't adjust the multiplier.
				multiplier = 1;
			}
	
			if (shouldPlay)
			{
				// Volume is set from scratch, not from the source's own volume: sfx level 6 with
				// the crit clip gives 0.6 * 0.5 = 0.3.
				aSource.volume = sfxLevel * 0.1f * multiplier;
				aSource.Play();
			}
		}
	}

	public virtual void  RaiseMusicLevel()
	{
		musicLevel++;
		// Clamp keeps the level in 0–10 so the multiplier stays within 0–1.
		if (musicLevel > 10)
		{
			musicLevel = 10;
		}
		UpdateMusicAudioSourceVolumes();
		SavePrefs();
	}

	public virtual void  LowerMusicLevel()
	{
		musicLevel--;
		if (musicLevel < 0)
		{
			musicLevel = 0;
		}
		UpdateMusicAudioSourceVolumes();
		SavePrefs();
	}

	public virtual void  RaiseSfxLevel()
	{
		sfxLevel++;
		if (sfxLevel > 10)
		{
			sfxLevel = 10;
		}
		UpdateSoundEffectAudioSourceVolumes();
		SavePrefs();
		// Plays a feedback sound at the newly chosen level; needs ui, its vm and its hero to be
		// set.
		ui.vm.PlaySoundEffect(ui.hero.keyPickupSound);
	}

	public virtual void  LowerSfxLevel()
	{
		sfxLevel--;
		if (sfxLevel < 0)
		{
			sfxLevel = 0;
		}
		UpdateSoundEffectAudioSourceVolumes();
		SavePrefs();
		ui.vm.PlaySoundEffect(ui.hero.keyPickupSound);
	}

	public virtual void  SavePrefs()
	{
		PlayerPrefs.SetInt("MusicVolumeLevel", musicLevel);
		PlayerPrefs.SetInt("SfxVolumeLevel", sfxLevel);
		PlayerPrefs.Save();
	}

}
