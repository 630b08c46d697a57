// The host's part that the editor's scenes did: builds scenes 0 (menu), 1 (loading) and 2 (city) in code,
// with each object that a script finds by name and each public field that a script reads. Art is left out:
// a dog, a policeman or a bomb is a plain object, and a clip is a named placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when EngineHost loads that index, and records every button with its
/// handler so that Program can click by name.
/// </summary>
public static class Scenes
{
    /// <summary>The ground height that briefcaseDropButtonPressed drops at.</summary>
    const float Ground = 130.083f;

    /// <summary>The dogs by index of PlayerPrefs "player", named as the scripts compare them.</summary>
    static readonly string[] dogNames = { "Wolf 2", "Wolf", "SheepDog", "GermanShepherd 1", "GermanShepherd", "Dobermann" };

    /// <summary>
    /// This list is kept across scenes: an entry leaves it only when Shown finds its object no
    /// longer alive.
    /// </summary>
    static readonly List<(GameObject button, Action onClick)> buttons = new List<(GameObject, Action)>();

    public static void Register()
    {
        // Scene 1 holds only the LoadingManager object.
        EngineHost.scenes[0] = Menu;
        EngineHost.scenes[1] = () => Make("LoadingManager").AddComponent<LoadingManager>();
        EngineHost.scenes[2] = City;
    }

    /// <summary>The buttons on screen, by name, with their handlers.</summary>
    public static IEnumerable<(GameObject button, Action onClick)> Shown()
    {
        // Entries whose object tests false are dropped, as happens to a destroyed Unity object,
        // such as a button of an unloaded scene.
        buttons.RemoveAll(b => !b.button);
        // The snapshot lets a handler add buttons or change scenes while a caller still reads the
        // result.
        return buttons.Where(b => b.button.activeInHierarchy).ToArray();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        if (parent)
            obj.transform.parent = parent.transform;
        // An inactive object stays hidden until a script activates it. A child also counts as
        // inactive while its parent is inactive.
        obj.SetActive(active);
        return obj;
    }

    static GameObject Button(string name, GameObject parent, Action onClick, bool active = true)
    {
        var button = Make(name, parent, active);
        // Names need not be unique: click takes the first shown match. The five "ObjectiveOK"
        // buttons only work because at most one objective is expected to be active.
        buttons.Add((button, onClick));
        return button;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        var label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A city object on the ground, z units along the street from the dog's start.</summary>
    static GameObject Place(string name, float z, float radius = 0, GameObject parent = null)
    {
        var obj = Make(name, parent);
        // Every placed object sits at x 0 on the ground, so distances are differences in z.
        obj.transform.position = new Vector3(0, Ground, z);
        // With radius 0 there is no collider, so the object never triggers. Two colliders touch
        // when the distance between them is less than the sum of their radii: the dog (0.5) and
        // the first policeman (0.5) touch once the dog passes z 7.
        if (radius > 0)
            obj.AddComponent<CapsuleCollider>().radius = radius;
        return obj;
    }

    static void Menu()
    {
        Make("GlobalGameObject").AddComponent<GlobalGameObject>();

        var music = Make("MusicManager");
        music.AddComponent<AudioSource>();
        // A source plays for its clip's length × 60 frames, so these songs last 1800 frames each.
        music.AddComponent<MusicManager>().songs = new[] { new AudioClip("menu song", 30), new AudioClip("stopwatch song", 30) };

        var sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        var sounds = sound.AddComponent<SoundManager>();
        (sounds.soundToPlay, sounds.Jump, sounds.Achievement) = (new AudioClip("click", 0.2f), new AudioClip("bark", 0.5f), new AudioClip("achievement", 1));

        var ads = Make("AdsInappManager").AddComponent<AdsInappManager>();
        (ads.bannerAdUnitId, ads.interstitialAdUnitId) = ("banner-unit", "interstitial-unit");
        (ads.moreAppsURL, ads.privacyPolicyURL, ads.rateUsURL) = ("https://example.com/more-games", "https://example.com/privacy-policy", "https://example.com/rate-us");

        var crossPromotion = Make("CrossPromotion").AddComponent<CrossPromotion>();
        crossPromotion.CPIcon = Button("CrossPromotionIcon", crossPromotion.gameObject, crossPromotion.showCPInterstatial);
        var panel = crossPromotion.CPInterstatialPanel = Make("CrossPromotionInterstitial", crossPromotion.gameObject, false);
        Label("CrossPromotionText", panel, "App of the day");
        // The lambda captures panel, so Close hides this panel whichever scene object calls it.
        Button("CloseCrossPromotion", panel, () => panel.SetActive(false));

        var ui = Make("MainMenuUIManager").AddComponent<MainMenuUIManager>();
        ui.MainMenuPanel = Make("MainMenuPanel");
        Button("Play", ui.MainMenuPanel, ui.playButtonPressed);
        Button("MoreGames", ui.MainMenuPanel, ui.MoreGamesButtonPressed);
        Button("PrivacyPolicy", ui.MainMenuPanel, ui.PrivacyPolicyButtonPressed);
        Button("RateUs", ui.MainMenuPanel, ui.RateUsButtonPressed);
        Button("AppOfTheDay", ui.MainMenuPanel, ui.AppOfTheDayButtonPressed);

        ui.SelectDogPanel = Make("SelectDogPanel", null, false);
        // Label i carries dogNames[i], matching the index stored in PlayerPrefs "player". Only the
        // first starts visible.
        ui.Dogs = dogNames.Select((name, i) => Label("Dog " + i, ui.SelectDogPanel, name, i == 0).gameObject).ToArray();
        foreach (var dog in ui.Dogs)
        {
            dog.tag = "Player";
            dog.AddComponent<rotate>();
        }
        ui.LockIcon = Label("LockIcon", ui.SelectDogPanel, "Locked", false).gameObject;
        // Previous starts hidden and Next shown, matching a selection at the first dog.
        ui.previousArrow = Button("Previous", ui.SelectDogPanel, ui.PreviousDogButtonPressed, false);
        ui.nextArrow = Button("Next", ui.SelectDogPanel, ui.NextDogButtonPressed);
        Button("Select", ui.SelectDogPanel, ui.SelectDogButtonPressed);
        Button("Back", ui.SelectDogPanel, ui.BackToMainMenuButtonPressed);

        ui.PopupCanvas = Make("BuyPopup", null, false);
        ui.PopupText = Label("PopupText", ui.PopupCanvas, "");
        ui.buyButton = Button("Buy", ui.PopupCanvas, ui.popupBuyButtonPressed);
        Button("OK", ui.PopupCanvas, ui.popupOKButtonPressed);

        // The object is named "PopupCanvas" because a script finds the quit popup by that name.
        var quit = Make("PopupCanvas").AddComponent<PopUpManager>();
        quit.applicationQuitPanel = Make("QuitPanel", quit.gameObject, false);
        Label("QuitText", quit.applicationQuitPanel, "Do you want to quit?");
        Button("Yes", quit.applicationQuitPanel, quit.applicationQuitYesButtonPressed);
        Button("No", quit.applicationQuitPanel, () => quit.applicationQuitPanel.SetActive(false));
    }

    /// <summary>
    /// One street along z: the dog starts at 0 facing it, policemen stand at 8 and 40, missions appear
    /// at 20 or 28, and the thief runs for "Target" at 80.
    /// </summary>
    static void City()
    {
        var camera = Make("Main Camera");
        // The camera starts 10 units behind the dog and 5 above it.
        camera.transform.position = new Vector3(0, Ground + 5, -10);
        camera.AddComponent<SmoothFollow>();
        Place("Target", 80);

        var ui = Make("ScriptManager").AddComponent<mainGameUIManager>();
        // Dog i is placed with dogNames[i], so Program's Dog(ui) and the saved index pick the same
        // object. Every dog starts inactive.
        ui.player = dogNames.Select(name => Place(name, 0, 0.5f)).ToArray();
        ui.dogJaw = new GameObject[ui.player.Length];
        for (var i = 0; i < ui.player.Length; i++)
        {
            ui.player[i].SetActive(false);
            ui.player[i].AddComponent<Animation>();
            ui.dogJaw[i] = Make("Jaw", ui.player[i]);
            // The jaw sits 0.8 ahead of the dog and 0.5 up, where a carried object would hang.
            ui.dogJaw[i].transform.localPosition = new Vector3(0, 0.5f, 0.8f);
            // Each dog's guide arrow starts hidden, 2 units above it.
            var arrow = Make("GuideArrow", ui.player[i], false);
            arrow.transform.localPosition = new Vector3(0, 2, 0);
            arrow.AddComponent<lookAtArrow>();
            ui.player[i].AddComponent<playerControl>().TargetArrow = arrow;
        }

        ui.police = Make("Police");
        // Both policemen hang under one "Police" parent and carry the "police" tag, at z 8 and 40.
        ui.policeMan = new[] { 8f, 40f }.Select(z => Place("Policeman", z, 0.5f, ui.police)).ToArray();
        foreach (var policeman in ui.policeMan)
            policeman.tag = "police";
        ui.destinationFolder = new[] { 20f, 28f }.Select(z => Place("Destination", z)).ToArray();
        foreach (var destination in ui.destinationFolder)
            destination.SetActive(false);

        var briefcaseMission = Place("Briefcase", 0, 1.5f);
        var carried = Make("BriefcaseModel", briefcaseMission);
        Make("Handle", carried);
        Make("Highlight", carried);
        briefcaseMission.AddComponent<briefcase>().briefcas = carried;
        // The thief's radius of 8 reaches the dog from 8.5 units away.
        var thief = Place("Thief", 0, 8);
        thief.AddComponent<NavMeshAgent>();
        thief.AddComponent<Animation>();
        thief.AddComponent<SampleAgentScript>();
        var bombMission = Place("Bomb", 0, 2);
        bombMission.AddComponent<bomb>();
        ui.missionObjects = new[] { briefcaseMission, thief, bombMission, thief, bombMission };
        ui.briefcaseDestination = Place("DropMarker", 0, 1.5f);
        ui.briefcaseDestination.tag = "Cube";
        ui.currenyPrefab = Place("Coin", 0, 0.5f);
        ui.currenyPrefab.AddComponent<currencyManager>();
        ui.currenyPrefab.AddComponent<rotate>();
        // These objects and their children leave the scene's object list. Frames then run none of
        // their scripts, and a scene change does not destroy them.
        foreach (var prefab in new[] { briefcaseMission, thief, bombMission, ui.briefcaseDestination, ui.currenyPrefab })
            EngineHost.Prefab(prefab);

        ui.popupCanvas = Make("Popup", null, false);
        ui.popupText = Label("PopupText", ui.popupCanvas, "");
        // The Yes, No and OK buttons start hidden with their popup.
        ui.yesButton = Button("Yes", ui.popupCanvas, ui.taskPopupAccept, false);
        ui.NoButton = Button("No", ui.popupCanvas, ui.taskPopupReject, false);
        ui.OKButton = Button("OK", ui.popupCanvas, ui.OKButtonPressed, false);
        ui.joystick = Make("Joystick");
        ui.jumpButton = Button("Jump", null, ui.jumpButtonPressed);
        ui.pauseButton = Button("Pause", null, ui.pauseButtonPressed);
        ui.briefcaseDragButton = Button("PickUp", null, ui.briefcaseButtonPressed);
        ui.briefcaseDropButton = Button("Drop", null, ui.briefcaseDropButtonPressed);
        ui.bombDiffuseButton = Button("Defuse", null, ui.bombDiffuseButtonPressed);
        ui.bombSlider = Make("BombSlider").AddComponent<Slider>();
        // The slider's Animator starts disabled.
        ui.bombSlider.gameObject.AddComponent<Animator>().enabled = false;
        ui.glow = Make("Glow");
        ui.moneyContainer = Make("MoneyContainer");
        ui.currencyBox = Label("Balance", ui.moneyContainer, "");
        ui.stopWatch = Make("StopWatch", null, false);
        ui.stopWatchTimeText = Label("StopWatchTime", ui.stopWatch, "");

        var objectives = new[] { "Carry the briefcase to the marked policeman", "Catch the thief", "Defuse the bomb", "Catch the thief", "Defuse the bomb" };
        // Objective i belongs to mission slot i. All start hidden.
        ui.missionObjectives = objectives.Select(text => Label("Objective", null, text, false).gameObject).ToArray();
        foreach (var objective in ui.missionObjectives)
            Button("ObjectiveOK", objective, ui.taskPopupOKButtonPressed);

        ui.pauseContainer = Make("PausePanel", null, false);
        Button("Resume", ui.pauseContainer, ui.resumeGame);
        Button("Restart", ui.pauseContainer, ui.restartGame);
        Button("MainMenu", ui.pauseContainer, ui.GoToMainMenu);
    }
}
