using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game at the menu, with its own PlayerPrefs file, printing into Output.</summary>
public class Game : IDisposable
{
    public readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    public readonly StringWriter Output = new StringWriter();

    public Game()
    {
        File.Delete(prefs);
        Console.SetOut(Output);
        Scenes.Register();
        Restart();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    public void Restart()
    {
        EngineHost.Restart(prefs);
        EngineHost.Frame();
    }

    public bool Shown(string button) => Scenes.Shown().Any(b => b.button.name == button);

    public void Click(string button)
    {
        Scenes.Shown().First(b => b.button.name == button).onClick();
        EngineHost.Frame();
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public mainGameUIManager Ui => Find<mainGameUIManager>("ScriptManager");
    public GameObject Dog => Ui.player[PlayerPrefs.GetInt("player")];

    /// <summary>From the menu into the city with dog 0, the opening popup closed.</summary>
    public mainGameUIManager City()
    {
        Click("Play");
        Click("Select");
        EngineHost.Run(0.1f);
        Click("OK");
        return Ui;
    }

    /// <summary>Holds the joystick until the condition holds, at most the given seconds.</summary>
    public void Drive(float x, float y, Func<bool> until, float seconds = 20)
    {
        var control = Dog.GetComponent<playerControl>();
        for (var frame = 0; frame < seconds * 60 && !until(); frame++)
        {
            (control.XAxis, control.YAxis) = (x, y);
            EngineHost.Frame();
        }
        (control.XAxis, control.YAxis) = (0, 0);
    }

    /// <summary>Takes missions from the first policeman, starting anew, until the wanted one comes.</summary>
    public mainGameUIManager Mission(int number)
    {
        while (true)
        {
            var ui = City();
            Drive(0, 1, () => Shown("Yes"));
            Click("Yes");
            if (ui.missionObjectNumber == number)
                return ui;
            Restart();
        }
    }

    /// <summary>How long the stopwatch takes to count down this much: 0.02 a frame.</summary>
    public static float Seconds(float countdown) => countdown / 1.2f;

    public float DistanceTo(GameObject target) => Vector3.Distance(Dog.transform.position, target.transform.position);
}
