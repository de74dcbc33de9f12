using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clips are read by index: 0 is win, 1 is loss, 2 is click, so the array needs at least 3 entries.
/// </summary>
public class AudioResult : GalradorBehavior
{
    public AudioClip[] audioClips;
    public void Win()
    {
        // Each call adds a new AudioSource, so repeated calls stack sources on the object.
        AudioSource audior = gameObject.AddComponent<AudioSource>();
        audior.clip = audioClips[0];
        audior.loop = true;
        audior.Play();
    }
    public void Loss()
    {
        AudioSource audior = gameObject.AddComponent<AudioSource>();
        audior.clip = audioClips[1];
        audior.loop = true;
        audior.Play();
    }
    public void Click()
    {
        AudioSource audior = gameObject.AddComponent<AudioSource>();
        audior.clip = audioClips[2];
        audior.loop = false;
        audior.Play();
    }
}
