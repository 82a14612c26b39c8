// The start of the game: loads the Menu scene, then plays on typed commands, one a line, until
// quit or the end of input, which quits through Application.Quit (so quitting saves).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed at start, for an unknown or empty command, and when a number or key name fails to
    /// parse.
    /// </summary>
    const string Help = "Commands: tap NAME [N], down NAME, up NAME, swipe X1 X2, key KEY, set NAME VALUE, wait SECONDS, show, quit";

    public static void Main()
    {
        // Register adds the "Menu" and "Game" builders, so it has to come before Load asks for
        // "Menu".
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Frame();
        Console.WriteLine("Menu loaded. " + Help);
        string line;
        // Engine.quit is tested before ReadLine, so no line is consumed after quitting; a null
        // line means the input has ended.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
        // End of input quits the same way the quit command does, unless that command already ran.
        if (!Engine.quit) Application.Quit();
    }

    /// <summary>
    /// n counts from 1 among on-screen matches in Engine.Live order, so "tap Close 2" skips the
    /// first visible Close; too few matches give null.
    /// </summary>
    public static GameObject Find(string name, int n = 1) =>
        Engine.Live.Where(g => g.name == name && OnScreen(g.transform)).Skip(n - 1).FirstOrDefault();

    // Active, and under a garage page only on the current car's page.
    static bool OnScreen(Transform t) => !t || t.gameObject.activeInHierarchy && OnScreen(t.parent) &&
        !(t.GetComponent<CarScreen>() && t.GetComponentInChildren<Play>().CarIndex != UnityEngine.Object.FindObjectOfType<CarIndex>().currentCarIndex);

    /// <summary>
    /// Prints a message and returns null when nothing on screen has the name or the object lacks a
    /// T.
    /// </summary>
    static T Find<T>(string name, int n = 1) where T : Component
    {
        T found = Find(name, n)?.GetComponent<T>();
        if (!found) Console.WriteLine($"No active {typeof(T).Name} named {name}");
        return found;
    }

    /// <summary>Runs one command and at least one frame.</summary>
    public static void Run(string line)
    {
        // Two empty words are appended so w[1] and w[2] always exist: "tap Play" becomes tap,
        // Play, "", "", and the empty w[2] picks the first match.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").Append("").ToArray();
        // Invariant culture parses "0.5" the same under any locale; a missing argument ("") throws
        // FormatException, which the catch turns into the help text.
        float Number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                case "tap":
                    Button button = Find<Button>(w[1], w[2] == "" ? 1 : (int)Number(2));
                    if (button && !Engine.Click(button)) Console.WriteLine(w[1] + " is not interactable");
                    break;
                case "down":
                    Find<PointerHandler>(w[1])?.onPointerDown.Invoke();
                    break;
                case "up":
                    Find<PointerHandler>(w[1])?.onPointerUp.Invoke();
                    break;
                case "swipe":
                    // A frame runs between press and release, so the two land in different frames.
                    PointerHandler area = Find<PointerHandler>("SwipeArea");
                    if (!area) break;
                    Input.mousePosition = new Vector3(Number(1), 0, 0);
                    area.onPointerDown.Invoke();
                    Engine.Frame();
                    Input.mousePosition = new Vector3(Number(2), 0, 0);
                    area.onPointerUp.Invoke();
                    break;
                case "key":
                    // Names match without case, so "escape" gives Escape; an unknown name throws
                    // ArgumentException and prints the help.
                    Engine.Press(Enum.Parse<KeyCode>(w[1], true));
                    break;
                case "set":
                    GameObject go = Find(w[1]);
                    if (go?.GetComponent<Slider>() is Slider slider && slider) slider.value = Number(2);
                    else if (go?.GetComponent<Dropdown>() is Dropdown dropdown && dropdown) dropdown.value = (int)Number(2);
                    else Console.WriteLine("No active slider or dropdown named " + w[1]);
                    break;
                case "wait":
                    // Counting starts at one step because Run's closing Frame adds one more: with
                    // a step of 0.5, "wait 2" runs frames at 0.5, 1 and 1.5, then that last one,
                    // four in all.
                    for (float t = Engine.step; t < Number(1) && !Engine.quit; t += Engine.step) Engine.Frame();
                    break;
                case "show":
                    // Returns to skip the closing Frame, so the printout shows the state the next
                    // command starts from.
                    Engine.Frame();
                    Show();
                    return;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException)
        {
            Console.WriteLine(Help);
        }
        // Every command but show and quit ends with this frame, even one that failed to parse.
        Engine.Frame();
    }

    static void Show()
    {
        StateManager state = UnityEngine.Object.FindObjectOfType<StateManager>();
        MoneySystem money = UnityEngine.Object.FindObjectOfType<MoneySystem>();
        Car car = UnityEngine.Object.FindObjectOfType<Car>();
        string status = $"[{Engine.scene}] state {state?.GameState} money {money?.money} diamonds {money?.diamonds}";
        // In Menu the found Car is reported by its title only.
        if (Engine.scene == "Menu") status += " preview " + car?.title;
        if (Engine.scene == "Game")
        {
            // A destroyed car fails the Unity bool test and prints "car destroyed".
            status += car ? $" car at {car.transform.position} speed {car.initialSpeed:0.##} health {car.healthText.text}" : " car destroyed";
            status += " score " + UnityEngine.Object.FindObjectOfType<Score>()?.score;
        }
        Console.WriteLine(status);
        // What lies on the road up to 60 units ahead of the car, nearest first.
        if (Engine.scene == "Game" && car)
            foreach (GameObject g in Engine.Live.Where(g => g.activeInHierarchy && (g.GetComponent<Obstacle>() || g.GetComponent<Door>() || g.GetComponent<Coin>()))
                .Where(g => g.transform.position.x >= car.transform.position.x && g.transform.position.x <= car.transform.position.x + 60).OrderBy(g => g.transform.position.x))
                Console.WriteLine($"ahead: {g.name} at {g.transform.position}");
        foreach (GameObject canvas in Engine.Live.Where(g => g.name == "Canvas")) Print(canvas.transform, 0);
    }

    // Each active UI object by name, with its text, fill, value and whether its button is interactable.
    static void Print(Transform t, int depth)
    {
        // OnScreen also checks every parent, so a hidden subtree stops at its root and its
        // children are never visited.
        if (!OnScreen(t)) return;
        string line = new string(' ', depth * 2) + t.name;
        if (t.GetComponent<Text>() is Text text && text) line += $" \"{text.text}\"";
        if (t.GetComponent<Image>() is Image image && image) line += $" fill {image.fillAmount:0.##}" + (image.color.a != 1 ? $" alpha {image.color.a:0.##}" : "");
        if (t.GetComponent<Slider>() is Slider slider && slider) line += $" slider {slider.value:0.##}";
        if (t.GetComponent<Dropdown>() is Dropdown dropdown && dropdown) line += $" dropdown {dropdown.value}";
        if (t.GetComponent<Button>() is Button button && button) line += button.interactable ? " [button]" : " [button off]";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
    }
}
