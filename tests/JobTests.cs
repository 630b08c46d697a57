using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One short test for each thing the game does.</summary>
public class JobTests
{
    /// <summary>
    /// Compares directions, not positions. The vector to the target is scaled to length 1 and
    /// compared with the arrow's local forward (0,0,1) turned by its rotation. For example, an
    /// arrow at the origin with identity rotation and a target at (0,0,5) gives (0,0,1) both ways,
    /// distance 0. A target at the arrow's own position gives a zero length, so the division yields
    /// NaN and the assertion fails.
    /// </summary>
    static void AssertPointsAt(GameObject arrow, GameObject target)
    {
        var toward = target.transform.position - arrow.transform.position;
        var forward = arrow.transform.rotation * Vector3.forward;
        Assert.True(Vector3.Distance(forward, toward * (1 / toward.magnitude)) < 0.01f);
    }

    [Fact]
    public void FirstLaunchWritesTheDefaultsOnceAndARestartReadsThemBack()
    {
        using var game = new Game();
        // Range(0, 6) reads the lock flags of dogs 0 to 5. Only dogs 0 and 1 start unlocked (0).
        // Prices are kept only for the locked dogs, which is why the next line uses Range(2, 4)
        // for dogs 2 to 5.
        Assert.Equal(new[] { 0, 0, 1, 1, 1, 1 }, Enumerable.Range(0, 6).Select(i => PlayerPrefs.GetInt("dog" + i + "Lock")));
        Assert.Equal(new[] { 150, 200, 270, 355 }, Enumerable.Range(2, 4).Select(i => PlayerPrefs.GetInt("dog" + i + "Price")));
        Assert.Contains("PlayerBalance=100", File.ReadAllText(game.prefs));
        PlayerPrefs.SetInt("PlayerBalance", 7);
        PlayerPrefs.SetInt("dog2Lock", 0);
        // Saved before the restart so the new session reads these values from the file. The checks
        // then show the defaults are not written again: balance 7 and dog2Lock 0 survive, and
        // untouched dog5Price keeps its default 355.
        PlayerPrefs.Save();
        game.Restart();
        Assert.Equal(7, PlayerPrefs.GetInt("PlayerBalance"));
        Assert.Equal(0, PlayerPrefs.GetInt("dog2Lock"));
        Assert.Equal(355, PlayerPrefs.GetInt("dog5Price"));
    }

    [Fact]
    public void TheMenuOpensWithMusicBannerAndIconAndKeepsSingleManagers()
    {
        using var game = new Game();
        Assert.True(game.Shown("Play"));
        Assert.True(game.Shown("CrossPromotionIcon"));
        Assert.Contains("banner banner-unit shown", game.Output.ToString());
        // The menu-to-city-and-back round trip is made twice, so any manager that survives scene
        // loads would show up as a duplicate in the single-instance checks below.
        for (var i = 0; i < 2; i++)
        {
            game.City();
            game.Click("Pause");
            game.Click("MainMenu");
        }
        EngineHost.Frame();
        Assert.Equal(0, EngineHost.scene);
        Assert.Equal("menu song", Find<AudioSource>("MusicManager").clip.name);
        Assert.True(Find<AudioSource>("MusicManager").isPlaying);
        Assert.Single(Object.FindObjectsOfType<GlobalGameObject>());
        Assert.Single(Object.FindObjectsOfType<MusicManager>());
        Assert.Single(Object.FindObjectsOfType<SoundManager>());
        Assert.Single(Object.FindObjectsOfType<AdsInappManager>());
        Assert.Single(Object.FindObjectsOfType<CrossPromotion>());
    }

    [Fact]
    public void MenuLinksOpenTheirUrlsAndAppOfTheDayShowsTheCrossPromotion()
    {
        using var game = new Game();
        var sound = Find<AudioSource>("SoundManager");
        foreach (var button in new[] { "MoreGames", "PrivacyPolicy", "RateUs", "AppOfTheDay" })
        {
            // Stopped before each click, so isPlaying afterwards proves this click played the
            // click sound rather than the previous one.
            sound.Stop();
            game.Click(button);
            Assert.True(sound.isPlaying && sound.clip.name == "click", button);
        }
        // Output collects the whole test's printing, so each page is searched in the text written
        // by all four clicks.
        foreach (var page in new[] { "more-games", "privacy-policy", "rate-us" })
            Assert.Contains("Opened URL: https://example.com/" + page, game.Output.ToString());
        Assert.True(game.Shown("CloseCrossPromotion"));
    }

    [Fact]
    public void EscapeShowsTheQuitPopupWhereNoClosesAndYesQuits()
    {
        using var game = new Game();
        // The held key is read during the following frame, which is what opens the quit popup.
        EngineHost.HoldKey(KeyCode.Escape);
        EngineHost.Frame();
        game.Click("No");
        Assert.False(game.Shown("Yes"));
        EngineHost.HoldKey(KeyCode.Escape);
        EngineHost.Frame();
        game.Click("Yes");
        Assert.True(EngineHost.quit);
    }

    [Fact]
    public void BrowsingTheDogsFollowsTheirLocksAndHidesTheArrowsAtEitherEnd()
    {
        using var game = new Game();
        game.Click("Play");
        Assert.False(game.Shown("CrossPromotionIcon"));
        Assert.False(game.Shown("Previous"));
        // Each Next moves to the next dog, 1 through 5. GameObject.Find sees active objects only,
        // so the lock icon is found exactly for dogs 2 to 5, the ones locked by default.
        for (var dog = 1; dog < 6; dog++)
        {
            game.Click("Next");
            Assert.NotNull(GameObject.Find("Dog " + dog));
            Assert.Equal(dog >= 2, GameObject.Find("LockIcon") != null);
        }
        Assert.False(game.Shown("Next"));
        // The loop runs five times (4 down to 0), taking the browser from dog 5 back to dog 0.
        for (var dog = 4; dog >= 0; dog--)
            game.Click("Previous");
        Assert.NotNull(GameObject.Find("Dog 0"));
        Assert.Null(GameObject.Find("LockIcon"));
        Assert.False(game.Shown("Previous"));
        game.Click("Back");
        Assert.True(game.Shown("Play"));
        Assert.True(game.Shown("CrossPromotionIcon"));
    }

    [Fact]
    public void ChoosingAnUnlockedDogSavesItAndLoadsWithAnAd()
    {
        using var game = new Game();
        game.Click("Play");
        game.Click("Next");
        game.Click("Select");
        Assert.Equal(1, EngineHost.scene);
        Assert.Contains("player=1", File.ReadAllText(game.prefs));
        // Carriage returns are removed so the check works with either newline style. It requires
        // the banner to be hidden on the line just before the interstitial is shown.
        Assert.Contains("banner banner-unit hidden\nAd: interstitial interstitial-unit shown", game.Output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void BuyingALockedDogUnlocksItAndTakesThePrice()
    {
        using var game = new Game();
        // A balance of 200 against dog 2's price of 150 should leave 50 after buying.
        PlayerPrefs.SetInt("PlayerBalance", 200);
        game.Click("Play");
        game.Click("Next");
        game.Click("Next");
        game.Click("Select");
        Assert.Contains("pay 150 $", Find<Text>("PopupText").text);
        game.Click("Buy");
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerBalance"));
        Assert.Contains("dog2Lock=0", File.ReadAllText(game.prefs));
        Assert.StartsWith("Congratulations", Find<Text>("PopupText").text);
        Assert.False(game.Shown("Buy"));
        game.Click("OK");
        Assert.False(game.Shown("OK"));
    }

    [Fact]
    public void TheLoadingScenePausesTheMusicAndOpensTheCityAtNormalTime()
    {
        using var game = new Game();
        game.Click("Play");
        game.Click("Select");
        // Time is frozen before the loading scene's frame runs, so a timeScale of 1 afterwards
        // shows the loading scene resets it.
        Time.timeScale = 0;
        EngineHost.Frame();
        Assert.False(Find<AudioSource>("MusicManager").isPlaying);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, EngineHost.scene);
    }

    [Fact]
    public void TheCityShowsTheChosenDogFollowedByTheCameraAndTheBalance()
    {
        using var game = new Game();
        game.Click("Play");
        game.Click("Next");
        game.Click("Select");
        // A tenth of a second lets the city scene set up its UI before the texts are read.
        EngineHost.Run(0.1f);
        // Dog 1 was chosen with one Next, so of the six dogs only index 1 is active.
        Assert.Equal(new[] { false, true, false, false, false, false }, game.Ui.player.Select(p => p.activeSelf));
        Assert.Equal("100 $", Find<Text>("Balance").text);
        Assert.Equal("Go to the nearest policeman to get missions!", Find<Text>("PopupText").text);
        game.Click("OK");
        game.Drive(0, 1, () => false, 1);
        var camera = GameObject.Find("Main Camera").transform;
        // The camera must sit 10 units behind the dog on z to one decimal. The next check requires
        // it to face the dog to two decimals.
        Assert.Equal(game.Dog.transform.position.z - 10, camera.position.z, 1);
        Assert.Equal(0, Vector3.Distance(camera.rotation * Vector3.forward, Quaternion.LookRotation(game.Dog.transform.position - camera.position) * Vector3.forward), 2);
    }

    [Fact]
    public void TheJoystickTurnsWalksRunsAndBacksTheDog()
    {
        using var game = new Game();
        game.City();
        var dog = game.Dog.transform;
        var animation = game.Dog.GetComponent<Animation>();
        // Each Drive below lasts one second, so the distances are speeds. Full forward moves 0 to
        // 5 (Run). Half forward moves 5 to 7.5 (Walk, 2.5 a second). Full back moves 7.5 to 5.5 (2
        // a second).
        game.Drive(0, 1, () => false, 1);
        Assert.Equal(5, dog.position.z, 1);
        Assert.Equal("Run", animation.clipPlaying);
        game.Drive(0, 0.5f, () => false, 1);
        Assert.Equal(7.5f, dog.position.z, 1);
        Assert.Equal("Walk", animation.clipPlaying);
        game.Drive(0, -1, () => false, 1);
        Assert.Equal(5.5f, dog.position.z, 1);
        game.Drive(1, 0, () => false, 1);
        // Full right for one second ends at 340 degrees, since a turn of -20 is wrapped into 0 to
        // 360 by eulerAngles.
        Assert.Equal(340, dog.eulerAngles.y, 0);
        Assert.Equal("Walk", animation.clipPlaying);
        // One frame with the joystick released is enough to switch to the idle clip.
        EngineHost.Frame();
        Assert.Equal("Idled", animation.clipPlaying);
    }

    [Fact]
    public void JumpBarksAndHoldsTheDogFor1Point3Seconds()
    {
        using var game = new Game();
        game.City();
        game.Click("Jump");
        Assert.Equal("bark", Find<AudioSource>("SoundManager").clip.name);
        Assert.Equal("Jump High", game.Dog.GetComponent<Animation>().clipPlaying);
        // With forward held for 1.2 s (72 frames), the dog stays at z 0. Another 0.2 s takes it
        // past the 1.3 s hold, and it moves.
        game.Drive(0, 1, () => false, 1.2f);
        Assert.Equal(0, game.Dog.transform.position.z);
        game.Drive(0, 1, () => false, 0.2f);
        Assert.True(game.Dog.transform.position.z > 0);
    }

    [Fact]
    public void APolicemanOffersAMissionThatYesStartsAndNoDeclines()
    {
        using var game = new Game();
        var ui = game.City();
        // Driving stops as soon as the offer's Yes button appears. The joystick is hidden for as
        // long as the offer is open.
        game.Drive(0, 1, () => game.Shown("Yes"));
        Assert.False(ui.joystick.activeSelf);
        game.Click("No");
        Assert.False(game.Shown("Yes"));
        Assert.True(ui.joystick.activeSelf);
        // The dog backs off more than 1.5 units from the first policeman before driving to him
        // again, so the offer comes a second time.
        game.Drive(0, -1, () => game.DistanceTo(ui.policeMan[0]) > 1.5f);
        game.Drive(0, 1, () => game.Shown("Yes"));
        game.Click("Yes");
        Assert.True(ui.taskAssign);
        // The mission is placed exactly on one of the active destination markers.
        Assert.Contains(ui.destinationFolder, d => d.activeSelf && Vector3.Distance(d.transform.position, ui.MissionInstentiate.transform.position) == 0);
        Assert.True(ui.missionObjectives[ui.missionObjectNumber].activeSelf);
        game.Click("ObjectiveOK");
        Assert.False(ui.missionObjectives[ui.missionObjectNumber].activeSelf);
        // After the objective popup closes, the countdown runs for every mission except 0. Mission
        // 0 starts it at pickup.
        Assert.Equal(ui.missionObjectNumber != 0, ui.timer);
    }

    [Fact]
    public void TheGuideArrowPointsAtTheDestinationTheDropMarkerOrTheThief()
    {
        using var game = new Game();
        var ui = game.Mission(0);
        var arrow = game.Dog.GetComponent<playerControl>().TargetArrow;
        Assert.True(arrow.activeSelf);
        // The arrow first points at the mission's destination. After the pickup it turns to the
        // drop marker.
        AssertPointsAt(arrow, ui.destinationFolder[ui.taskDestination]);
        game.Click("ObjectiveOK");
        game.Drive(0, 1, () => game.Shown("PickUp"));
        game.Click("PickUp");
        AssertPointsAt(arrow, ui.cubeDestroy);

        game.Restart();
        ui = game.Mission(1);
        // In mission 1, two seconds of driving give the thief time to move before the arrow is
        // checked against him.
        game.Drive(0, 1, () => false, 2);
        AssertPointsAt(game.Dog.GetComponent<playerControl>().TargetArrow, Object.FindObjectOfType<SampleAgentScript>().gameObject);
    }

    [Fact]
    public void TheBriefcaseIsCarriedToTheMarkedPolicemanForACoin()
    {
        using var game = new Game();
        var ui = game.Mission(0);
        game.Click("ObjectiveOK");
        Assert.False(ui.timer);
        game.Drive(0, 1, () => game.Shown("PickUp"));
        game.Click("PickUp");
        // Picking up parents the briefcase to the first jaw object. The 60-second countdown starts
        // only then.
        Assert.Same(ui.dogJaw[0].transform, ui.briefcase.transform.parent);
        Assert.Equal(60, ui.time, 1);
        Assert.True(ui.timer);
        // The drop marker sits exactly on one of the policemen.
        Assert.Contains(ui.policeMan, p => Vector3.Distance(p.transform.position, ui.cubeDestroy.transform.position) == 0);
        var marker = ui.cubeDestroy.transform.position;
        // The dog is driven along z in whichever direction the marker lies.
        game.Drive(0, marker.z > game.Dog.transform.position.z ? 1 : -1, () => game.Shown("Drop"));
        // Output is cleared so the ad check below sees only what the drop printed.
        game.Output.GetStringBuilder().Clear();
        game.Click("Drop");
        Assert.False(ui.timer);
        Assert.Equal("Go to the nearest policeman to get missions!", Find<Text>("PopupText").text);
        Assert.Contains("interstitial interstitial-unit shown", game.Output.ToString());
        Assert.True(game.Shown("CloseCrossPromotion"));
        // Up to one second at half speed must raise the balance from 100 to 110, the 10 that one
        // coin adds.
        game.Drive(0, 0.5f, () => ui.currency == 110, 1);
        Assert.Equal(110, ui.currency);
        Assert.True(ui.taskAssign);
        // The task stays assigned until about 5 seconds after the drop.
        EngineHost.Run(5.1f);
        Assert.False(ui.taskAssign);
    }

    [Fact]
    public void DefusingTheBombTakes12Point4SecondsThenPaysACoin()
    {
        using var game = new Game();
        var ui = game.Mission(2);
        game.Click("ObjectiveOK");
        game.Drive(0, 1, () => game.Shown("Defuse"));
        var bombAt = ui.bomb.transform.position;
        game.Click("Defuse");
        Assert.False(ui.timer);
        Assert.Equal("Please wait, Dog is diffusing bomb", Find<Text>("PopupText").text);
        EngineHost.HoldKey(KeyCode.Escape);
        EngineHost.Frame();
        game.Click("Resume");
        var z = game.Dog.transform.position.z;
        // The defuse, including the Escape pause and Resume above, holds the dog in place and pays
        // nothing for the first 12.2 s of driving.
        game.Drive(0, 1, () => false, 12.2f);
        Assert.Equal(z, game.Dog.transform.position.z);
        Assert.Equal(100, ui.currency);
        Assert.Null(Object.FindObjectOfType<currencyManager>());
        game.Output.GetStringBuilder().Clear();
        // At 12.5 s, past the 12.4 s defuse, control returns and a coin appears exactly where the
        // bomb was. The bomb is gone half a second later.
        EngineHost.Run(0.3f);
        Assert.True(ui.normalControl);
        Assert.Equal(0, Vector3.Distance(bombAt, Object.FindObjectOfType<currencyManager>().transform.position));
        Assert.Equal("Go to the nearest policeman to get missions!", Find<Text>("PopupText").text);
        Assert.Contains("interstitial interstitial-unit shown", game.Output.ToString());
        EngineHost.Run(0.5f);
        Assert.True(ui.bomb == null);
        Assert.False(ui.taskAssign);
    }

    [Fact]
    public void TheThiefRunsForTheTargetAndIsCaughtWithinReach()
    {
        using var game = new Game();
        var ui = game.Mission(1);
        game.Click("ObjectiveOK");
        var thief = Object.FindObjectOfType<SampleAgentScript>().gameObject;
        var start = thief.transform.position.z;
        game.Drive(0, 1, () => !ui.timer);
        // The dog is caught within 1.6 to 1.7 units of the thief, after the thief has run more
        // than one unit forward.
        Assert.InRange(game.DistanceTo(thief), 1.6f, 1.7f);
        Assert.True(thief.transform.position.z > start + 1);
        Assert.Equal("fall", thief.GetComponent<Animation>().clipPlaying);
        Assert.NotNull(Object.FindObjectOfType<currencyManager>());
        Assert.False(ui.taskAssign);
        EngineHost.Run(1.2f);
        Assert.StartsWith("Good Work", Find<Text>("PopupText").text);
        // GameObject.Find returns null for a stopwatch that is hidden or gone.
        Assert.Null(GameObject.Find("StopWatch"));
        EngineHost.Run(0.4f);
        Assert.True(thief == null);
    }

    [Fact]
    public void TheCountdownRunningOutFailsTheMissionFor13Coins()
    {
        using var game = new Game();
        var ui = game.Mission(2);
        var bombObject = ui.MissionInstentiate;
        game.Click("ObjectiveOK");
        game.Output.GetStringBuilder().Clear();
        // Seconds(78) is 78 / 1.2 = 65 s, plus 0.1 s margin. Running out drops the balance from
        // 100 to 87, and the new balance is saved.
        EngineHost.Run(Seconds(80 - 2) + 0.1f);
        Assert.Equal(87, ui.currency);
        Assert.Contains("PlayerBalance=87", File.ReadAllText(game.prefs));
        Assert.StartsWith("Sorry....! TimesUp", Find<Text>("PopupText").text);
        Assert.Contains("interstitial interstitial-unit shown", game.Output.ToString());
        Assert.False(ui.timer);
        EngineHost.Run(3);
        Assert.True(bombObject == null);
    }

    [Fact]
    public void ACoinWalkedIntoAddsTenAndCoinsAndMenuDogsSpin()
    {
        using var game = new Game();
        var ui = game.City();
        // The coin is spawned 3 units ahead of the dog. One frame later it has already turned
        // about x.
        var coin = Object.Instantiate(ui.currenyPrefab, game.Dog.transform.position + Vector3.forward * 3, Quaternion.identity);
        EngineHost.Frame();
        Assert.True(coin.transform.eulerAngles.x > 0);
        // Up to two seconds forward reach the coin. It adds exactly 10 and is destroyed within 1.1
        // s.
        game.Drive(0, 1, () => ui.currency != 100, 2);
        Assert.Equal(110, ui.currency);
        Assert.Contains("PlayerBalance=110", File.ReadAllText(game.prefs));
        EngineHost.Run(1.1f);
        Assert.True(coin == null);

        game.Restart();
        game.Click("Play");
        // On the menu's dog screen, the shown dog turns about y.
        Assert.True(GameObject.Find("Dog 0").transform.eulerAngles.y > 0);
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumeRestartOrMainMenu()
    {
        using var game = new Game();
        var ui = game.Mission(2);
        game.Click("ObjectiveOK");
        game.Output.GetStringBuilder().Clear();
        game.Click("Pause");
        Assert.Contains("interstitial interstitial-unit shown", game.Output.ToString());
        var time = ui.time;
        EngineHost.Run(1);
        // While paused, the countdown does not advance over a full second and timeScale stays 0.
        Assert.Equal(time, ui.time);
        Assert.Equal(0, Time.timeScale);
        game.Click("Resume");
        Assert.True(ui.timer);
        Assert.Equal(1, Time.timeScale);
        EngineHost.HoldKey(KeyCode.Escape);
        EngineHost.Frame();
        // Escape pauses again, stopping the countdown, before Restart reloads scene 2 with a new
        // manager and no task.
        Assert.False(ui.timer);
        game.Click("Restart");
        EngineHost.Frame();
        Assert.Equal(2, EngineHost.scene);
        Assert.True(game.Ui != ui && !game.Ui.taskAssign);
        game.Output.GetStringBuilder().Clear();
        game.Click("Pause");
        game.Click("MainMenu");
        Assert.Equal(0, EngineHost.scene);
        Assert.Contains("banner banner-unit shown", game.Output.ToString());
    }

    [Fact]
    public void MusicLoopsCyclesPicksItsSlotsAndPauses()
    {
        using var game = new Game();
        var music = Find<MusicManager>("MusicManager");
        var source = music.GetComponent<AudioSource>();
        // After 31 seconds, music is still playing.
        EngineHost.Run(31);
        Assert.True(source.isPlaying);
        // changeMusic alternates the two songs. StopWatchSound and backgroundSound pick one of
        // them directly.
        music.changeMusic();
        Assert.Equal("stopwatch song", source.clip.name);
        music.changeMusic();
        Assert.Equal("menu song", source.clip.name);
        music.StopWatchSound();
        Assert.Equal("stopwatch song", source.clip.name);
        music.backgroundSound();
        Assert.Equal("menu song", source.clip.name);
        EngineHost.Run(20);
        music.pauseMusic();
        EngineHost.Run(1);
        Assert.False(source.isPlaying);
        // Resuming takes effect by the next frame.
        music.resumeMusic();
        EngineHost.Frame();
        Assert.True(source.isPlaying);
        music.currentSong = 1;
        EngineHost.Run(10.5f);
        Assert.Equal("stopwatch song", source.clip.name);
        Find<SoundManager>("SoundManager").BarkSound();
        Assert.Equal("bark", Find<AudioSource>("SoundManager").clip.name);
    }
}
