/*
 * Binds a UI Slider to the sound effects volume in SettingsManager. It starts from the stored
 * value and passes the slider value back whenever SetVolume is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundsSlider : MonoBehaviour
{
    public Slider slider;
    public SettingsManager settingsManager;

    // Start is called before the first frame update
    void Start()
    {
        // Both fields are looked up here, replacing anything assigned in the inspector.
        slider = GetComponent<Slider>();
        settingsManager = FindObjectOfType<SettingsManager>();
        slider.value = settingsManager.soundsVolume;
    }

    public void SetVolume()
    {
        settingsManager.SetSoundEffectsVolume(slider.value);
    }
}
