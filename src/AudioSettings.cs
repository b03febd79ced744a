/*
 * Binds three menu sliders to the AudioManager singleton's master, music and sfx channels, and
 * shows or hides the options panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSettings : MonoBehaviour
{
    public Transform optionCanvas;
    public MainMenuScript mms;
    public Slider[] volumeSliders;

    /// <summary>
    /// Indices 0, 1 and 2 must be the master, music and sfx sliders, so the array needs at least
    /// three entries; copying current levels makes the sliders open at the stored values.
    /// </summary>
    private void Start()
    {
        volumeSliders[0].value = AudioManager.instance.masterVolumePercent;
        volumeSliders[1].value = AudioManager.instance.musicVolumePercent;
        volumeSliders[2].value = AudioManager.instance.sfxVolumePercent;
    }

    public void SetMasterVolume(float value)
    {
        AudioManager.instance.SetVolume(value, AudioManager.AudioChannel.Master);
    }

    public void SetMusicVolume(float value)
    {
        AudioManager.instance.SetVolume(value, AudioManager.AudioChannel.Music);
    }

    public void SetSfxVolume(float value)
    {
        AudioManager.instance.SetVolume(value, AudioManager.AudioChannel.Sfx);
    }

    private void Update()
    {
    }

    public void HandleOptionCanvas(bool open)
    {
        optionCanvas.gameObject.SetActive(open);
    }
}
