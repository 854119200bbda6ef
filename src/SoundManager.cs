/*
 * Plays named sound effects and music through one AudioSource per Sound, all on a single object
 * that survives scene loads. Awake keeps only the first manager. Start builds the sources and
 * starts the background music. Each scene load reapplies volume, pitch and looping and swaps music
 * by scene name. oldScene records which music group last played, so moving between menu scenes
 * does not restart the background track.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Custom Class for Sound, it's abstract from AudioSource and added its own.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip audio;
    [Range(0f, 1f)]
    public float volume;
    [Range(-3f, 3f)]
    public float speed = 1f;
    public bool loop;
    [HideInInspector]
    public AudioSource source;
}

public class SoundManager : MonoBehaviour
{
    public Sound[] sounds;

    public static SoundManager instance;

    /// <summary>
    /// Set to 1 when the first instance wakes and then to the saved volume by initializeOptions;
    /// volumes are recalculated from it on each scene load, so changes take effect after the next load.
    /// </summary>
    public float volumeMultiplier;

    private string oldScene;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            volumeMultiplier = 1f;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Play(string name)
    {
        // Linear search by name; with duplicate names only the first Sound is used.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " could not be found!");
            return;
        }

        // A looping sound uses the source's own playback, so playing it again restarts it; others
        // use PlayOneShot, which lets repeats overlap.
        if (s.loop)
        {
            s.source.Play();
        }
        else
        {
            s.source.PlayOneShot(s.source.clip);
        }
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " could not be found!");
            return;
        }

        if (s.source.isPlaying)
        {
            s.source.Stop();
        }
    }

    void Start()
    {
        foreach (Sound s in sounds)
        {
            // Every Sound gets its own AudioSource on this object, so each can be stopped
            // separately.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.audio;
            s.source.volume = s.volume * volumeMultiplier;
            s.source.pitch = s.speed;
            s.source.loop = s.loop;
        }
        Play("BackgroundWalpaper");

        // Marks the background music as already playing, so loading Main or MainMenu does not
        // restart it.
        oldScene = "main";
        OptionScripts.initializeOptions();
    }

    void OnLevelWasLoaded(int level)
    {
        // A duplicate still waiting to be destroyed gets this too, but never made its sources.
        if (instance != this)
        {
            return;
        }
        // Scene names are matched exactly; any scene not listed below keeps whatever music is
        // playing and only gets its settings reapplied.
        bool isWinScene = SceneManager.GetActiveScene().name.Equals("WinScreen");
        bool isGameOverScene = SceneManager.GetActiveScene().name.Equals("LoseScreen");
        foreach (Sound s in sounds)
        {
            s.source.clip = s.audio;
            s.source.volume = s.volume * volumeMultiplier;
            s.source.pitch = s.speed;
            s.source.loop = s.loop;
        }

        if (SceneManager.GetActiveScene().name.Equals("FinalBossFight"))
        {
            oldScene = "boss";
            Stop("BackgroundWalpaper");
            Play("BossFightMusic");
            Stop("Shield");
        }
        else if (isWinScene || isGameOverScene)
        {
            oldScene = "winLoose";
            Stop("BackgroundWalpaper");
            Stop("BossFightMusic");
            Stop("Shield");
            if (isWinScene)
            {
                Play("Yay");
            }
            if (isGameOverScene)
            {
                Play("Sad");
            }

        }
        else if (SceneManager.GetActiveScene().name.Equals("Main")
            || SceneManager.GetActiveScene().name.Equals("MainMenu"))
        {
            // Only coming back from the boss or end screens restarts the background track; going
            // from Main to MainMenu keeps it playing uninterrupted.
            if (!oldScene.Equals("main"))
            {
                oldScene = "main";
                Stop("BossFightMusic");
                Stop("Yay");
                Stop("Sad");
                Play("BackgroundWalpaper");
            }
        }
    }
}
