using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects, and is kept across scene loads. Music and
/// sound are switched separately; an effect played while sound is off goes unheard.
/// </summary>
public class SoundsManager : MonoBehaviour
{
    public static SoundsManager instance;
    public AudioSource musicSource, soundSource;
    public AudioClip uiButtonClickClip, toggleClickClip, diceThrowClip, cheerClip;

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void MusicOn()
    {
        if (!musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }

    public void MusicOff()
    {
        musicSource.Stop();
    }

    public void SoundOn()
    {
        soundSource.mute = false;
    }

    public void SoundOff()
    {
        soundSource.mute = true;
    }

    public void PlayUIButtonClickSound()
    {
        soundSource.PlayOneShot(uiButtonClickClip);
    }

    public void PlayToggleClickSound()
    {
        soundSource.PlayOneShot(toggleClickClip);
    }

    public void PlayDiceThrowSounds()
    {
        soundSource.PlayOneShot(diceThrowClip);
    }

    public void PlayCheerSound()
    {
        soundSource.PlayOneShot(cheerClip);
    }
}
