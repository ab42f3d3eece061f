/*
 * Loads the saved master volume into a slider. Through setLevel, it writes the value to the mixer
 * in decibels and saves it; for example, 0.75 gives about −2.5 dB.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SetVolume : MonoBehaviour
{
    public AudioMixer mixer;
    public Slider slider;

    private void Start()
    {
        slider.value = PlayerPrefs.GetFloat("MasterVol",.75f);
    }

    public void setLevel(float sliderVal)
    {
        // converts linear to decibles
        mixer.SetFloat("MasterVol", Mathf.Log10(sliderVal)*20);
        PlayerPrefs.SetFloat("MasterVol", sliderVal);
    }
}
