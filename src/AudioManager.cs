/*
 * Builds the sound table on this object, then starts the background music.
 */
using UnityEngine;

public class AudioManager : GalradorBehavior
{
    public void OnStart()
    {
        GetComponent<AudioContainer>().AddAudio();
        AudioContainer.TurnAudio("mBGM");
        
    }
}
