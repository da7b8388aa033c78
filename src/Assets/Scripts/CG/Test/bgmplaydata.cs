/*
 * Plays background music through one shared AudioSource, found by the bgmplayer tag and held in a
 * static field, so the static PlayBGM and StopBGM can be called from anywhere once that object
 * exists. Before playing, CheckListener makes sure an active AudioListener exists, adding one to a
 * camera if none is found.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class bgmplaydata : MonoBehaviour
{
    #region Static Methods 背景音乐播放

    static AudioListener mListener;
    static AudioSource AudioPlayer;
    void Start()
    {
        AudioPlayer = GameObject.FindGameObjectWithTag("bgmplayer").GetComponent<AudioSource>();
        CheckListener();
    }
    static public void PlayBGM(AudioClip us, bool loop, float volume)
    {
        // The player is looked up lazily, so PlayBGM works before any Start here has run. Without
        // a tagged player the call does nothing.
        if (AudioPlayer == null)
        {
            GameObject bgmplayer  = GameObject.FindGameObjectWithTag("bgmplayer");
            if (bgmplayer != null)
            {
                AudioPlayer = bgmplayer.GetComponent<AudioSource>();
            }
            else
            {
                return;
            }
        }
        if (us != null)
        {
            CheckListener();
            AudioPlayer.audio.clip = us;
            AudioPlayer.audio.loop = loop;
            AudioPlayer.audio.volume = volume;
            AudioPlayer.Play(); 
        }
    }

    static public void StopBGM(AudioClip us)
    {
        // Stops only when the given clip is the one currently assigned, so a caller cannot stop
        // music started with a different clip.
        if (AudioPlayer != null && us != null && AudioPlayer.audio.clip == us)
        {
            AudioPlayer.Stop();
        }
    }

    static void CheckListener()
    {
        if (mListener == null || !NGUITools.GetActive(mListener))
        {
            AudioListener[] listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];

            if (listeners != null)
                for (int i = 0; i < listeners.Length; ++i)
                    if (NGUITools.GetActive(listeners[i]))
                    { mListener = listeners[i]; break; }

            // Falls back to the main camera, then to any camera; with no camera at all, no
            // listener is added.
            if (mListener == null)
            {
                Camera cam = Camera.main;
                if (cam == null) cam = FindObjectOfType(typeof(Camera)) as Camera;
                if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
            }
        }
    }
    #endregion

}
