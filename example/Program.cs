// The start: plays the game from typed commands, one a line, and after each prints what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed by every refused command, so a wrong word or a bad number shows the usage.
    /// </summary>
    const string Commands = "Commands: click NAME | stick X Y (each from -1 to 1) | key escape | wait SECONDS";

    public static void Main() => Run(Console.In, "PlayerPrefs.txt");

    /// <summary>Runs until the input ends or the game quits; PlayerPrefs live in prefsFile.</summary>
    public static void Run(TextReader input, string prefsFile)
    {
        // Scenes must be registered before Restart, which builds scene 0 from EngineHost.scenes;
        // the first Frame then runs Start before the first screen is printed.
        Scenes.Register();
        EngineHost.Restart(prefsFile);
        EngineHost.Frame();
        Print();
        // The loop stops at the end of input or once Application.Quit has set quit.
        for (var line = input.ReadLine(); line != null && !EngineHost.quit; line = input.ReadLine())
        {
            Console.WriteLine("> " + line);
            // The line splits into at most two parts, so "stick 0.5 -1" gives "stick" and "0.5
            // -1"; only an accepted command advances a frame and prints.
            if (Command(line.Split(' ', 2, StringSplitOptions.TrimEntries)))
            {
                EngineHost.Frame();
                Print();
            }
        }
    }

    static bool Command(string[] words)
    {
        var argument = words.ElementAtOrDefault(1) ?? "";
        // A piece that does not parse becomes NaN, and every comparison with NaN is false. So
        // "stick a 1" gives [NaN, 1], fails the range check and falls to the usage text.
        var numbers = argument.Split(' ').Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : float.NaN).ToArray();
        var ui = CityUi();
        switch (words[0])
        {
            case "click":
                var button = Scenes.Shown().FirstOrDefault(b => b.button.name == argument);
                // When no shown button has the name, FirstOrDefault yields the default tuple,
                // whose onClick is null.
                if (button.onClick == null)
                    return Refuse("No button " + argument + " on screen.");
                button.onClick();
                return true;
            case "stick" when numbers.Length == 2 && numbers.All(n => n >= -1 && n <= 1):
                if (ui == null || !ui.joystick.activeInHierarchy)
                    return Refuse("The joystick is not on screen.");
                var control = Dog(ui).GetComponent<playerControl>();
                (control.XAxis, control.YAxis) = (numbers[0], numbers[1]);
                return true;
            case "key" when argument == "escape":
                // The key is held for one frame only: the Frame that Run calls right after.
                EngineHost.HoldKey(KeyCode.Escape);
                return true;
            // Run plays Math.Round(seconds * 60) frames, and Run then adds one more, so "wait 0.5"
            // advances 31 frames.
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                EngineHost.Run(numbers[0]);
                return true;
            default:
                return Refuse(Commands);
        }
    }

    static bool Refuse(string message)
    {
        Console.WriteLine(message);
        return false;
    }

    /// <summary>The city's manager, or null outside the city.</summary>
    static mainGameUIManager CityUi() => GameObject.Find("ScriptManager")?.GetComponent<mainGameUIManager>();

    /// <summary>
    /// PlayerPrefs "player" reads 0 when unset, which picks the first dog.
    /// </summary>
    static GameObject Dog(mainGameUIManager ui) => ui.player[PlayerPrefs.GetInt("player")];

    static void Print()
    {
        Console.WriteLine("Scene " + EngineHost.scene);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine("  " + text.name + ": " + text.text);
        Console.WriteLine("  Buttons: " + string.Join(", ", Scenes.Shown().Select(b => b.button.name)));
        var ui = CityUi();
        if (ui != null)
        {
            var dog = Dog(ui);
            // Invariant formatting keeps '.' as the decimal point. The heading is the yaw rounded
            // to whole degrees.
            Console.WriteLine(FormattableString.Invariant($"  Dog {dog.name} at {dog.transform.position} heading {dog.transform.eulerAngles.y:F0}, {dog.GetComponent<Animation>().clipPlaying}; joystick {(ui.joystick.activeInHierarchy ? "shown" : "hidden")}"));
            var arrow = dog.GetComponent<playerControl>().TargetArrow;
            if (arrow.activeInHierarchy)
                Console.WriteLine(FormattableString.Invariant($"  Guide arrow heading {arrow.transform.eulerAngles.y:F0}"));
        }
        foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            Console.WriteLine("  " + source.name + " plays " + (source.isPlaying ? source.clip.name : "nothing"));
    }
}
