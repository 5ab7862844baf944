using UnityEngine;

/// <summary>
/// Plays the game's sound effects by clip name through one audio source; made on first use.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;

    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject("AudioManager").AddComponent<AudioManager>();
            return _instance;
        }
    }

    private AudioSource _source;

    void Awake()
    {
        _source = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// A looped effect replaces what the source plays, others play over it; stopCurrent stops the
    /// source first, onlyIfSilent skips the effect while the source plays.
    /// </summary>
    public void PlaySoundEffect(string clipName, bool stopCurrent = false, bool loop = false, bool onlyIfSilent = false)
    {
        if (onlyIfSilent && _source.isPlaying)
            return;
        if (stopCurrent)
            _source.Stop();

        AudioClip clip = Resources.Load<AudioClip>(clipName);
        if (loop)
        {
            _source.clip = clip;
            _source.loop = true;
            _source.Play();
        }
        else
        {
            _source.PlayOneShot(clip);
        }
    }
}
