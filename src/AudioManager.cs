using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds; a UI sound's clip is the Resources asset "Sounds/&lt;type&gt;" (no art here, so
/// nothing plays).
/// </summary>
public class AudioManager : MonoSingleton<AudioManager>
{
    private readonly Dictionary<AudioClipType, AudioClip> _clips = new Dictionary<AudioClipType, AudioClip>();
    private AudioSource _uiSource;

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
        _uiSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayDefaultUISound(AudioClipType type)
    {
        AudioClip clip;
        if (!_clips.TryGetValue(type, out clip))
        {
            _clips[type] = clip = Resources.Load<AudioClip>("Sounds/" + type);
        }
        if (clip != null)
        {
            _uiSource.PlayOneShot(clip);
        }
    }
}
