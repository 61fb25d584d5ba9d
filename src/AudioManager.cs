/*
 * Loads three named sound clips from Resources at startup and plays them by name through the
 * object's single AudioSource, so each new clip replaces whatever was playing. Callers must pass
 * the exact name strings set in LoadClips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public List<Clip> audioClips;
    private AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        LoadClips();
        audio = GetComponent<AudioSource>();
        audio.loop = false;
    }

    public void PlayClip(string clipName)
    {
        foreach (Clip clip in audioClips)
        {
            if (clip.Name == clipName)
            {
                // Volume is picked at random between 0.2 and the clip's Volume, so with Volume 1
                // each play lands somewhere from 0.2 to 1.
                PlayAudioClip(clip.MyClip, Random.Range(0.2f, clip.Volume));
            }
        }
    }

    private void PlayAudioClip(AudioClip clip, float volume = 1f)
    {
        audio.clip = clip;
        audio.volume = volume;
        // Pitch also varies slightly on each play.
        audio.pitch = Random.Range(0.85f, 1f);
        audio.Play();
    }

    private void LoadClips()
    {
        audioClips = new List<Clip>();
        Clip c;

        c = new Clip();
        c.Name = "Glass Ping";
        c.Volume = 1f;
        c.MyClip = Resources.Load("glassPing") as AudioClip;
        audioClips.Add(c);

        c = new Clip();
        c.Name = "Swoop";
        c.Volume = 1f;
        c.MyClip = Resources.Load("swoop") as AudioClip;
        audioClips.Add(c);

        c = new Clip();
        c.Name = "Jar Glass Break";
        c.Volume = 1f;
        c.MyClip = Resources.Load("jarGlassBreak") as AudioClip;
        audioClips.Add(c);
    }
}
