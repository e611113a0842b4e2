using UnityEngine;

/// <summary>
/// Plays the music on one AudioSource and the sounds on another. Volumes are given from 0 to 100,
/// as xGameVar.Music and xGameVar.Son hold them.
/// </summary>
public class VSAudio : MonoBehaviour
{
    static VSAudio _instance;
    public static VSAudio instance
    {
        get
        {
            return _instance;
        }
    }

    private AudioSource _music;
    private AudioSource _sounds;
    private float _soundsVolume;

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        _instance = this;

        _music = gameObject.AddComponent<AudioSource>();
        _sounds = gameObject.AddComponent<AudioSource>();
        _soundsVolume = xGameVar.Son / 100f;
    }

    public void NorriliaLoadMusic(string name)
    {
        _music.clip = (AudioClip)Resources.Load("Music/" + name, typeof(AudioClip));
    }

    public void NorriliaVolumeMusic(int volume)
    {
        _music.volume = volume / 100f;
    }

    public void NorriliaPlayMusic(bool loop)
    {
        _music.loop = loop;
        _music.Play();
    }

    public void NorriliaVolumeSounds(int volume)
    {
        _soundsVolume = volume / 100f;
    }

    /// <summary>
    /// x and y are where the sound comes from on screen; every sound is heard alike here.
    /// </summary>
    public void NorriliaPlaySound(int id, float x, float y, int volume)
    {
        _sounds.PlayOneShot((AudioClip)Resources.Load("Sounds/" + id, typeof(AudioClip)), volume / 100f * _soundsVolume);
    }
}
