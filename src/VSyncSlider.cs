/*
 * Binds a UI slider to SettingsManager's VSync: Start copies the stored value into the slider, and
 * SetVSyncCount floors it and sends it back.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSyncSlider : MonoBehaviour {

    public Slider slider;
    public SettingsManager settingsManager;
	// Use this for initialization
	void Start () {
        slider = GetComponent<Slider>();
        settingsManager = FindObjectOfType<SettingsManager>();
        slider.value = settingsManager.VSync;
	}
	
	public void SetVSyncCount() {
        settingsManager.SetVSync(Mathf.FloorToInt(slider.value));
    }
}
