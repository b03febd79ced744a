using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the music and the 2D sounds at the player's volumes, and lives on across scene loads.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum AudioChannel { Master, Music, Sfx };

    public static AudioManager instance;

    [Range(0, 1)] public float masterVolumePercent = 1f;
    [Range(0, 1)] public float musicVolumePercent = 1f;
    [Range(0, 1)] public float sfxVolumePercent = 1f;

    AudioSource musicSource;
    AudioSource sfx2DSource;
    SoundLibrary library;

    void Awake()
    {
        // Only the first AudioManager is kept; the one each menu load brings goes away.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
        library = GetComponent<SoundLibrary>();
        musicSource = gameObject.AddComponent<AudioSource>();
        sfx2DSource = gameObject.AddComponent<AudioSource>();
    }

    public void SetVolume(float volumePercent, AudioChannel channel)
    {
        switch (channel)
        {
            case AudioChannel.Master:
                masterVolumePercent = volumePercent;
                break;
            case AudioChannel.Music:
                musicVolumePercent = volumePercent;
                break;
            case AudioChannel.Sfx:
                sfxVolumePercent = volumePercent;
                break;
        }

        musicSource.volume = musicVolumePercent * masterVolumePercent;
    }

    public void PlayMusic(AudioClip clip, float fadeDuration)
    {
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
        StartCoroutine(FadeMusicIn(fadeDuration));
    }

    IEnumerator FadeMusicIn(float duration)
    {
        // A duration of 0 sets the full volume at once.
        float percent = 0;
        while (percent < 1)
        {
            percent = (duration > 0) ? percent + Time.deltaTime / duration : 1;
            musicSource.volume = Mathf.Lerp(0, musicVolumePercent * masterVolumePercent, percent);
            yield return null;
        }
    }

    public void PlaySound2D(string soundName)
    {
        // A name with no clip in the library plays nothing.
        AudioClip clip = library.GetClipFromName(soundName);
        if (clip != null)
        {
            sfx2DSource.PlayOneShot(clip, sfxVolumePercent * masterVolumePercent);
        }
    }
}
