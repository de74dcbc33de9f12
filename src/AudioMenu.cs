/*
 * Start adds an AudioSource that loops audioClips[0] as music; each Click adds another AudioSource
 * that plays audioClips[1] once.
 */
using UnityEngine;

public class AudioMenu : GalradorBehavior {
    public AudioClip[] audioClips;
    protected override void Start()
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClips[0];
        audioSource.loop = true;
        audioSource.Play();
    }

    public void Click()
    {
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClips[1];
        audioSource.loop = false;
        audioSource.Play();
    }
}
