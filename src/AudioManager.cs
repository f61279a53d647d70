/*
 * Central sound player reached through the static Instance: short effects such as gun shots, gun
 * and skill voices, hurt and click are layered with PlayOneShot on characterSound, while the three
 * background tracks take turns on mainMusic. Instance stays null until an AudioManager has run
 * Awake, so callers such as GameManager.Awake depend on that having happened first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    //playersound
    public AudioSource characterSound;
    public AudioSource mainMusic;
    public List<AudioClip> gunSoundList;
    public List<AudioClip> gunSoundVoiceList;
    public List<AudioClip> skillVoiceList;
    //player other sound
    public AudioClip hurt;
    public AudioClip click;
    //background sound
    public AudioClip mainMusicMfx;
    public AudioClip homeMfx;
    public AudioClip bossMfx;

    private static AudioManager instance;

    public static AudioManager Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Awake () {
       
        // Only the first AudioManager to wake claims the shared instance and is kept alive across
        // scene loads; a later one leaves instance pointing at the first.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
	}
    #region player sound
    /// <summary>
    /// The index picks a clip from the list, so an index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException instead of playing.
    /// </summary>
    public void PlayGun(int _index)
    {
        characterSound.PlayOneShot(gunSoundList[_index]);
    }

    public void PlayGunVoice(int _index)
    {
        characterSound.PlayOneShot(gunSoundVoiceList[_index]);
    }
    #endregion
    #region background music
    public void PlayMainMusic()
    {
        // Stopping before the clip is swapped makes the new track start from its beginning, and it
        // replaces any track already playing.
        mainMusic.Stop();
        mainMusic.clip = mainMusicMfx;
        mainMusic.Play();
    }

    public void PlayHomeMfx()
    {
        mainMusic.Stop();
        mainMusic.clip = homeMfx;
        mainMusic.Play();
    }

    public void PlayBossMfx()
    {
        mainMusic.Stop();
        mainMusic.clip = bossMfx;
        mainMusic.Play();
    }
    #endregion

    #region player other sound
    public void PlayerHurt()
    {
        characterSound.PlayOneShot(hurt);
    }

    public void PlayerClick()
    {
        characterSound.PlayOneShot(click);
    }

    public void PlayerSkillVoice(int _index)
    {
        characterSound.PlayOneShot(skillVoiceList[_index]);
    }
    #endregion
}
