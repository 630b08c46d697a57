/*
 * Drives a headless game through button clicks, joystick drives and engine frames, then checks
 * popup text, PlayerPrefs values and the saved prefs file. Each test creates its own Game in a
 * using block and steps the engine with EngineHost.Frame or Run before asserting.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>The rules and error paths that the jobs rest on, and the typed commands.</summary>
public class RuleTests
{
    [Fact]
    public void BuyingWithTooFewCoinsKeepsTheDogLockedAndTheBalance()
    {
        using var game = new Game();
        game.Click("Play");
        // Three Next clicks from the first dog reach dog 3, whose lock key is checked below.
        for (var i = 0; i < 3; i++)
            game.Click("Next");
        game.Click("Select");
        game.Click("Buy");
        Assert.StartsWith("Sorry.....! You've not enough cash", Find<Text>("PopupText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("dog3Lock"));
        Assert.Equal(100, PlayerPrefs.GetInt("PlayerBalance"));
        Assert.False(game.Shown("Buy"));
    }

    [Fact]
    public void APolicemanOffersNothingWhileAMissionIsAssigned()
    {
        using var game = new Game();
        var ui = game.Mission(2);
        // Backing off past 1.5 units and then driving back inside 0.9 makes this a fresh arrival
        // at the policeman, yet with mission 2 assigned no Yes prompt appears.
        game.Drive(0, -1, () => game.DistanceTo(ui.policeMan[0]) > 1.5f);
        game.Drive(0, 1, () => game.DistanceTo(ui.policeMan[0]) < 0.9f);
        EngineHost.Frame();
        Assert.False(game.Shown("Yes"));
        Assert.True(ui.joystick.activeSelf);
    }

    [Fact]
    public void ThePenaltyNeedsARunningCountdownAndTheBalanceStopsAtZero()
    {
        using var game = new Game();
        var ui = game.Mission(2);
        // Time runs out before ObjectiveOK is clicked, so TimesUp shows but currency stays 100.
        ui.time = 1;
        EngineHost.Frame();
        Assert.StartsWith("Sorry....! TimesUp", Find<Text>("PopupText").text);
        Assert.Equal(100, ui.currency);

        game.Restart();
        ui = game.Mission(2);
        game.Click("ObjectiveOK");
        ui.currency = 5;
        // Running just past Seconds(78) applies penalties larger than the 5 coins left, so the
        // balance stops at 0 and is saved as 0.
        EngineHost.Run(Seconds(80 - 2) + 0.1f);
        Assert.Equal(0, ui.currency);
        Assert.Contains("PlayerBalance=0", File.ReadAllText(game.prefs));
    }

    [Fact]
    public void ResumeRestartsTheBriefcaseCountdownOnlyWhileItIsCarried()
    {
        using var game = new Game();
        var ui = game.Mission(0);
        game.Click("ObjectiveOK");
        game.Click("Pause");
        game.Click("Resume");
        Assert.False(ui.timer);
        game.Drive(0, 1, () => game.Shown("PickUp"));
        game.Click("PickUp");
        game.Click("Pause");
        game.Click("Resume");
        Assert.True(ui.timer);
    }

    [Fact]
    public void TheCommandLoopPlaysTypedCommandsAndRefusesWhatIsNotOnScreen()
    {
        using var game = new Game();
        // Buy and the first stick fail because neither is on screen before Select, and the output
        // must also include the command list.
        Program.Run(new StringReader("click Play\nclick Buy\nstick 0 1\nclick Select\nwait 0.1\nstick 0 1\nwait 1\nfly\n"), game.prefs);
        var output = game.Output.ToString();
        Assert.Contains("Dog 0: Wolf 2", output);
        Assert.Contains("No button Buy on screen.", output);
        Assert.Contains("The joystick is not on screen.", output);
        Assert.Contains("Dog Wolf 2 at (0.00, 130.08, 5.17) heading 0, Run; joystick shown", output);
        Assert.Contains("Commands: click NAME", output);
    }
}
