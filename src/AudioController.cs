using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoSingleton<AudioController>
{
    public PlayState bgmState = PlayState.Stop;

    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
    private AudioSource bgmSource;

    /// <summary>
    /// Each source name keeps its own AudioSource, made on first use: one source restarts its
    /// sound, different sources overlap.
    /// </summary>
    public void AudioPlay(string sourceName, string clipName)
    {
        if (!sources.ContainsKey(sourceName))
        {
            sources[sourceName] = gameObject.AddComponent<AudioSource>();
        }
        sources[sourceName].clip = Resources.Load<AudioClip>("Audio/" + clipName);
        sources[sourceName].Play();
    }

    public void BGMPlay(string clipName)
    {
        if (bgmSource == null)
        {
            bgmSource = gameObject.AddComponent<AudioSource>();
            bgmSource.loop = true;
        }
        bgmSource.clip = Resources.Load<AudioClip>("Audio/" + clipName);
        bgmSource.Play();
        bgmState = PlayState.Play;
    }

    public void BGMPause()
    {
        bgmSource.Pause();
        bgmState = PlayState.Stop;
    }

    public void BGMReplay()
    {
        bgmSource.UnPause();
        bgmState = PlayState.Play;
    }
}
