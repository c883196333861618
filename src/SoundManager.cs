/*
 * Keeps a scene-wide singleton that owns one looping AudioSource, used for background music and
 * for one-shot effects loaded by name from Resources/Audio. Effects are gated by a flag and share
 * the source's volume, which starts at 0.8.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance;
    public static SoundManager Instance { get { return _instance; } }
    private bool isOnMusic=true;
    private  bool isOnEffect = true;
    private float volume = 0.8f;
    AudioSource audioSource;
    private void Awake()
    {
        _instance = this;
        // Created in Awake, which runs before any Start, so GameLauch's Start can already play
        // music.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.loop = true;
        audioSource.volume = volume;
    }
    private void Start()
    {
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySound(string name)
    {
        if (!isOnEffect)
        {
            return;
        }
        // A missing clip loads as null and is skipped without an error.
        AudioClip clip=Resources.Load<AudioClip>("Audio/"+name);
        if (clip!=null)
        {
            // PlayOneShot layers the effect over the current clip without replacing it.
            audioSource.PlayOneShot(clip);
        }
    }
    /// <summary>
    /// 设置是否开启音效
    /// </summary>
    public void SetSoundOn(bool value)
    {
        isOnEffect = value;
    }
    /// <summary>
    /// 设置是否开启音乐
    /// </summary>
    public void SetMusicOn(bool value)
    {
        isOnMusic = value;
    }
    /// <summary>
    /// 设置音乐大小，0——1
    /// </summary>
    public void SetMusicVolume(float value)
    {
        volume = value;
        audioSource.volume = volume;
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBgMusic()
    {
        isOnMusic = true;
        AudioClip clip = Resources.Load<AudioClip>("Audio/bg");
        if (clip != null)
        {
            audioSource.clip = clip;
            // Each call reloads the clip and restarts it from the beginning, even if it is already
            // playing.
            audioSource.Play();
        }
    }
    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public void StopBgMusic()
    {
        isOnMusic = false;
        audioSource.Stop();
    }
}
