using UnityEngine;

/// <summary>
/// Plays the game's sounds on the AudioSource beside it.
/// </summary>
public class AudioManager : MonoInstance<AudioManager>
{
    public AudioClip buttonSound;

    public void PlayAttack(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void PlayButtonSound()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
    }
}
