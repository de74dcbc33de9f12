/*
 * Plays the game's sound effects and background music by name. AddAudio turns the inspector clip
 * list into one AudioSource per clip on this object and registers them in the static `audio` table
 * under fixed keys. After that, any code can call TurnAudio with a key. SetVolumn and
 * OffBackGround act on every AudioSource in the scene, not just the ones in the table. The last
 * volume set is kept in `vol`, so sounds played later use it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioContainer : GalradorBehavior
{
    public AudioClip[] audioList;
    AudioSource[] lstAudioSources;

    /// <summary>
    /// Volume on a 0–100 scale; TurnAudio divides it by 100, so the default 60 plays at 0.6.
    /// </summary>
    public static float vol = 60;
    /// <summary>
    /// Shared by every caller through the static TurnAudio. It stays empty until AddAudio has run,
    /// and AddAudio replaces it with a new dictionary each time.
    /// </summary>
    public static Dictionary<string, AudioSource> audio = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Unknown keys are ignored, so a call made before AddAudio plays nothing. The volume is
    /// reapplied on each call, so a change made by SetVolumn takes effect the next time a sound
    /// plays. Only "mBGM" loops; every other key plays once.
    /// </summary>
    public static void TurnAudio(string type)
    {
        if (!audio.ContainsKey(type)) return;
        audio[type].volume = vol / 100;
        if (type == "mBGM")
        {
            audio[type].loop = true;
            audio[type].Play();
        }
        else audio[type].loop = false;
        audio[type].Play();
    }

    public void AddAudio()
    {
        // Each clip gets its own AudioSource on this GameObject, so several effects can sound at
        // the same time.
        lstAudioSources = new AudioSource[audioList.Length];

        for (int i = 0; i < audioList.Length; i++)
        {
            lstAudioSources[i] = gameObject.AddComponent<AudioSource>();
            lstAudioSources[i].clip = audioList[i];

            lstAudioSources[i].playOnAwake = false;
            lstAudioSources[i].loop = false;
        }
        audio = new Dictionary<string, AudioSource>();

        // Keys are tied to clip positions 0–11, so audioList must hold at least 12 clips in this
        // order.
        audio.Add("mMove", lstAudioSources[0]);
        audio.Add("mKill", lstAudioSources[1]);
        audio.Add("mAttack", lstAudioSources[2]);
        audio.Add("mConvert", lstAudioSources[3]);
        audio.Add("mHeal", lstAudioSources[4]);
        audio.Add("mUpSkill", lstAudioSources[5]);
        audio.Add("mTrain", lstAudioSources[6]);
        audio.Add("mVillage", lstAudioSources[7]);
        audio.Add("mClick", lstAudioSources[8]);
        audio.Add("mClickSoldier", lstAudioSources[9]);
        audio.Add("mClickMap", lstAudioSources[10]);
        audio.Add("mBGM", lstAudioSources[11]);
        TurnAudio("mBGM");
    }
    /// <summary>
    /// Rescales every AudioSource in the scene at once. It also stores the value so that TurnAudio
    /// keeps using it afterwards.
    /// </summary>
    public static void SetVolumn(float volp)
    {
        foreach (AudioSource audio in GameObject.FindObjectsOfType<AudioSource>())
        {
            audio.volume = volp / 100;
        }
        vol = volp;
    }
    /// <summary>
    /// Stops every AudioSource found in the scene, sound effects as well as the music.
    /// </summary>
    public static void OffBackGround()
    {
        foreach (AudioSource audio in GameObject.FindObjectsOfType<AudioSource>())
        {
            audio.Stop();
        }
    }
}
