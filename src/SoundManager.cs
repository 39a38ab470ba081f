/*
 * Plays background music, one looping effect and one-shot effects on audio sources added to this
 * object, and caches clips loaded from Resources by path. Every public call runs Prepare first, so
 * the listener and the two looping sources exist whichever method is called first. The effects
 * switch is applied as mute to the loop source and all one-shot sources, while the music switch
 * mutes only the background source.
 */
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Unity;

/// <summary>
/// 声音管理：背景音乐、循环音效、一次性音效，跟随设置里的音乐/音效开关
/// 挂在常驻对象上，带着 AudioListener
/// </summary>
public class SoundManager : GlobalSingletonScript<SoundManager>
{
    public const string BG_MUSIC = "sfx/bg_music";

    /// <summary>
    /// Caches each path's load result, a null included when nothing is found, so a missing clip is
    /// not looked up again.
    /// </summary>
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    private List<AudioSource> sfxSources = new List<AudioSource>();
    private AudioSource bgSource;
    private AudioSource loopSource;
    private AudioListener listener;
    private bool isSfxOn = true;

    private void Prepare()
    {
        // The listener marks that setup already ran, so later calls add no further components.
        if (listener != null)
        {
            return;
        }
        listener = gameObject.AddComponent<AudioListener>();
        bgSource = gameObject.AddComponent<AudioSource>();
        bgSource.loop = true;
        loopSource = gameObject.AddComponent<AudioSource>();
        loopSource.loop = true;
    }

    public AudioClip GetAudio(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            clip = Resources.Load<AudioClip>(name);
            clips[name] = clip;
        }
        return clip;
    }

    /// 播一次音效，音效关着就不播
    public void Play(string name)
    {
        Prepare();
        if (!isSfxOn)
        {
            return;
        }
        // Reuses the first idle source and adds one only when all are busy, so the pool grows to
        // the most effects ever heard at once and never shrinks.
        AudioSource source = sfxSources.Find(s => !s.isPlaying);
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            sfxSources.Add(source);
        }
        source.clip = GetAudio(name);
        source.Play();
    }

    /// 循环播一个音效（同时只有一个），直到 StopLoop
    public void PlayLoop(string name)
    {
        Prepare();
        loopSource.clip = GetAudio(name);
        // Unlike Play, the loop still starts while effects are off, only muted, so turning effects
        // back on makes it audible at once.
        loopSource.mute = !isSfxOn;
        loopSource.Play();
    }

    public void StopLoop()
    {
        Prepare();
        loopSource.Stop();
    }

    public void TurnBgMusic(bool on)
    {
        Prepare();
        if (!on)
        {
            bgSource.Stop();
        }
        else if (!bgSource.isPlaying)
        {
            bgSource.clip = GetAudio(BG_MUSIC);
            bgSource.Play();
        }
    }

    /// 音乐开关：关掉时背景音乐静音
    public void SettingBgm(bool on)
    {
        Prepare();
        bgSource.mute = !on;
    }

    /// 音效开关：关掉时正在响的音效也静音
    public void SettingSfx(bool on)
    {
        Prepare();
        isSfxOn = on;
        loopSource.mute = !on;
        foreach (AudioSource source in sfxSources)
        {
            source.mute = !on;
        }
    }

    public void EnableAudioListener()
    {
        Prepare();
        listener.enabled = true;
    }

    public void DisableAudioListener()
    {
        Prepare();
        listener.enabled = false;
    }
}
