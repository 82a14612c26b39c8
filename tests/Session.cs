using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as example/ does and acts as the player would.</summary>
public static class Session
{
    /// <summary>A first start, with only the given prefs saved.</summary>
    public static void Start(params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        Billing.BillingService.answerPaid = false;
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Restart();
        Find<LocalizationService>().Localization = "English";
    }

    /// <summary>The next start of the game: what was saved stays.</summary>
    public static void Restart()
    {
        Engine.Reset();
        CarPrefabs.isCars = false;
        Random.InitState(7);
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Frame();
    }

    /// <summary>Plays the car at this garage page, which the player owns.</summary>
    public static Car Drive(int page = 0)
    {
        Tap(Page(page), "Play");
        Engine.Frame();
        return Car;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    public static Car Car => Find<Car>();
    public static MoneySystem Money => Find<MoneySystem>();
    public static GameObject Obj(string name) => Program.Find(name);
    public static Transform Page(int index) => Find<Carscreens>().transform.GetChild(index);

    public static Transform Child(this Transform t, string path)
    {
        foreach (string name in path.Split('/'))
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == name);
        return t;
    }

    public static string Text(this Transform t, string path) => t.Child(path).GetComponent<Text>().text;
    public static float Fill(this Transform t, string path) => t.Child(path).GetComponent<Image>().fillAmount;
    public static bool Shown(this Transform t, string path) => t.Child(path).gameObject.activeInHierarchy;
    public static bool CanTap(this Transform t, string path) => t.Child(path).GetComponent<Button>().interactable;

    /// <summary>Clicks the button at this path, then runs a frame.</summary>
    public static void Tap(this Transform t, string path)
    {
        Engine.Click(t.Child(path).GetComponent<Button>());
        Engine.Frame();
    }
}
