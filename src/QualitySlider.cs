/*
 * Shows the settings manager's graphics level on a slider and writes slider changes back to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualitySlider : MonoBehaviour {
    public Slider slider;
    public SettingsManager settingsManager;

    // Use this for initialization
    void Start () {
        slider = GetComponent<Slider>();
        settingsManager = FindObjectOfType<SettingsManager>();

        slider.value = settingsManager.graphicsLevel;
    }

    public void SetGraphicsLevel() {
        // Fractional slider values are floored, so 2.7 becomes level 2.
        settingsManager.SetGraphicsLevel(Mathf.FloorToInt(slider.value));
    }
}
