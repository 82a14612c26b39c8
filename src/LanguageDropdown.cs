/*
 * Keeps the language dropdown in step with a stored choice. At start it shows the saved index, or
 * one derived from the system language. A user change updates the localization service, and the
 * index is saved on quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageDropdown : MonoBehaviour {
    Dropdown dropdown;
    int value;

    // Use this for initialization
    void Start () {
        dropdown = GetComponent<Dropdown>();
        // A saved index always wins. The system language is used only when nothing has been stored
        // yet.
        value = PlayerPrefs.GetInt("LanguageValue", GetLanguageIndex());
        dropdown.value = value;
    }

    void OnApplicationQuit() {
        PlayerPrefs.SetInt("LanguageValue", value);
    }

    int GetLanguageIndex () {

        int i = 0;
        SystemLanguage sl = Application.systemLanguage;

        // These indices must match the dropdown option order and the names in ChangeLanguage. Any
        // language not listed falls back to English at 0.
        switch (sl.ToString()) {
            case "English":
                i = 0;
                break;
            case "Russian":
                i =  1;
                break;
            case "French":
                i =  2;
                break;
            case "German":
                i =  3;
                break;
            case "Chinese":
            case "ChineseSimplified":
            case "ChineseTraditional":
                i =  4;
                break;
            default:
                i = 0;
                break;
        }

        return i;
    }

    public void ChangeLanguage() {
        int i = dropdown.value;
        string s = string.Empty;
        value = i;

        switch (i) {
            case 0:
                s = "English";
                break;
            case 1:
                s = "Russian";
                break;
            case 2:
                s = "French";
                break;
            case 3:
                s = "German";
                break;
            case 4:
                s = "Chinese";
                break;
        }
        FindObjectOfType<LocalizationService>().Localization = s;
    }
}
