/*
 * Plays result-screen sounds from audioClips: index 0 for a win and index 1 for a loss, both
 * looped, and index 2 for a one-shot click.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioResult : GalradorBehavior
{
    public AudioClip[] audioClips;
    public void Win()
    {
        // Each call adds a new AudioSource to this object, so repeated calls play at the same
        // time.
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClips[0];
        audioSource.loop = true;
        audioSource.Play();
    }
    public void Loss()
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClips[1];
        audioSource.loop = true;
        audioSource.Play();
    }
    public void Click()
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClips[2];
        audioSource.loop = false;
        audioSource.Play();
    }
}
