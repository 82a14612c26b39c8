// Small working replacement for the SunCubeStudio localization plugin, written from its callers:
// the current language's name, and texts that show their key's translation from the table
// src/Resources/Localization.csv (read with the game's CSVReader), re-rendered when it changes.
// LanguageDropdown names LocalizationService without the plugin's namespace, so it stands outside it.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationService : MonoBehaviour
{
    static string language = "English";
    static string[,] table;
    internal static event Action Changed;

    /// <summary>The current language: English, Russian, French, German or Chinese.</summary>
    public string Localization
    {
        get => language;
        set
        {
            language = value;
            Changed?.Invoke();
        }
    }

    /// <summary>The key's text in the current language, or the key where the table has none.</summary>
    public static string Translate(string key)
    {
        if (table == null)
            using (var reader = new StreamReader(typeof(LocalizationService).Assembly.GetManifestResourceStream("Localization.csv")))
                table = CSVReader.SplitCsvGrid(reader.ReadToEnd());
        for (int col = 1; col < table.GetLength(0); col++)
            if (table[col, 0] == language)
                for (int row = 1; row < table.GetLength(1); row++)
                    if (table[0, row] == key && !string.IsNullOrEmpty(table[col, row]))
                        return table[col, row];
        return key;
    }
}

namespace SunCubeStudio.Localization
{
    public class UILocalization : MonoBehaviour
    {
        string key;

        /// <summary>Sets this object's Text to the key's translation in the current language.</summary>
        public string Key
        {
            get => key;
            set
            {
                key = value;
                Render();
            }
        }

        void Awake() => LocalizationService.Changed += Render;

        void OnDestroy() => LocalizationService.Changed -= Render;

        void Render()
        {
            if (key != null) GetComponent<Text>().text = LocalizationService.Translate(key);
        }
    }
}
