/*
 * Plays named sounds and keeps one background song going per scene through a single persistent
 * AudioManager that other scripts find by tag. Awake gives each Sound its own AudioSource, Update
 * picks the song from the active scene's build index, and Play finds sounds by name.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{

    public AudioMixer audioMixer;
    public Sound[] sounds;
    public static AudioManager instance;
   
    Scene currentScene;

    GameManager gamemgr;
    void Awake()
    {
        // Only the first instance survives: later copies destroy themselves and return before
        // adding sources, so reloading a scene never duplicates audio.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        currentScene = SceneManager.GetActiveScene();

        // && binds tighter than ||, so this reads as scene 0 or 1 with slot 9 silent; a song
        // restarts only after its slot falls silent, and the slots of the other songs are stopped
        // first.
        if (currentScene.buildIndex == 0 && sounds[9].source.isPlaying == false || currentScene.buildIndex == 1 && sounds[9].source.isPlaying == false)
        {
            sounds[10].source.Stop();
            sounds[11].source.Stop();

            Play("Song 1");
        }else if(currentScene.buildIndex == 2 && sounds[10].source.isPlaying == false)
        {
            sounds[9].source.Stop();

            Play("Song 2");
        }else if (currentScene.buildIndex == 3 && sounds[11].source.isPlaying == false)
        {
            sounds[9].source.Stop();

            // insane song
            Play("Song 3");
        }
    }

    public void SetVolume(float volume)
    {
        audioMixer.SetFloat("Volume", volume);
    }

    public void Play(string name)
    {
        if (name == "Pop")
        {
            // Array.Find returns null for an unknown name, so the next line then throws; the
            // random pitch stays on the source after the shot.
            Sound s = Array.Find(sounds, sound => sound.name == name);
            s.source.pitch = UnityEngine.Random.Range(.7f, 2);
            s.source.PlayOneShot(s.clip);
        }
        else
        {
            Sound s = Array.Find(sounds, sound => sound.name == name);
            s.source.PlayOneShot(s.clip);
        }

    }
}
