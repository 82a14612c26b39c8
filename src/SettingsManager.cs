/*
 * Loads audio volumes and graphics options from PlayerPrefs, applies the graphics options to
 * QualitySettings, and writes all five values back when the application quits. The graphics
 * setters apply their change at once, while the volume setters only store the value.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour
{
    public float musicVolume;
    public float soundsVolume;
    public int graphicsLevel;
    public int antiAliasing;
    public int VSync;

    /// <summary>
    /// Awake runs before any Start, so SoundsSlider reads loaded values. The defaults are volumes
    /// 100, quality level 0, anti-aliasing 2 and VSync 0.
    /// </summary>
    private void Awake()
    {
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 100);
        soundsVolume = PlayerPrefs.GetFloat("soundsVolume", 100);
        graphicsLevel = PlayerPrefs.GetInt("graphicsLevel", 0);
        antiAliasing = PlayerPrefs.GetInt("antiAliasing", 2);
        VSync = PlayerPrefs.GetInt("VSync", 0);

        // The stored anti-aliasing and VSync are applied after the quality level, because each
        // Unity quality level carries its own values for them.
        QualitySettings.SetQualityLevel(graphicsLevel, true);
        QualitySettings.antiAliasing = antiAliasing;
        QualitySettings.vSyncCount = VSync;
    }

    public void SetMusicVolume(float value)
    {
        musicVolume = value;
    }

    public void SetSoundEffectsVolume(float value)
    {
        soundsVolume = value;
    }

    public void SetGraphicsLevel(int value)
    {
        graphicsLevel = value;

        // Changing the level resets anti-aliasing and VSync to that level's values, so the stored
        // values are applied again.
        QualitySettings.SetQualityLevel(graphicsLevel, true);
        QualitySettings.antiAliasing = antiAliasing;
        QualitySettings.vSyncCount = VSync;
    }

    public void SetAntiAliasingLevel (int value)
    {
        // Maps a dropdown index to a sample count: 0 gives 0, 1 gives 2, 2 gives 4 and 3 gives 8.
        if (value == 3)
        {
            antiAliasing = 8;
        }
        else
        {
            antiAliasing = (value * 2);
        }
        QualitySettings.antiAliasing = antiAliasing;
    }

    public void SetVSync(int value)
    {
        VSync = value;
        QualitySettings.vSyncCount = VSync;
    }

    /// <summary>
    /// Settings are written only here, so changes are lost if the application does not quit
    /// normally.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveData();
    }

    void SaveData()
    {
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.SetFloat("soundsVolume", soundsVolume);
        PlayerPrefs.SetInt("graphicsLevel", graphicsLevel);
        PlayerPrefs.SetInt("antiAliasing", antiAliasing);
        PlayerPrefs.SetInt("VSync", VSync);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
