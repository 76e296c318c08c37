// The start: plays a first-time player's first minutes on the Unity stand-in. It does only the
// host's part: it builds the objects the scenes would hold, wires their fields, runs frames and
// prints what the game's scripts computed. Art and sounds are blank placeholders.
using System;
using System.IO;
using System.Linq;
using FastShadowReceiver;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene helper below starts with Host.Reset and Application.LoadLevel, builds the scene's
/// objects with the script's object inactive, wires every field, then activates it and steps one
/// frame, so the script's Awake and Start already see a fully wired scene.
/// </summary>
static class Program
{
    /// <summary>
    /// The real console writer, kept so that Print still reaches the terminal after Console.Out is
    /// pointed at TextWriter.Null.
    /// </summary>
    static TextWriter screen;

    static int Main()
    {
        // The scripts' Debug.Log lines stay out of the way of the steps printed here.
        screen = Console.Out;
        Console.SetOut(TextWriter.Null);
        // Clearing every saved pref makes each run start as a first-time player, so the values
        // printed in step 1 are only what Scene0Init wrote starting from empty prefs.
        PlayerPrefs.DeleteAll();

        Host.Reset();
        Application.LoadLevel("Scene0Init");
        new GameObject("Init").AddComponent<Scene0Init>();
        // One frame gives the new script its Start and one Update before its saved prefs are read
        // back.
        Host.Step();
        Print("1. First start: V$ {0}, xP {1}, StarLevel {2}", PlayerPrefs.GetInt("EarnedVDollar"), PlayerPrefs.GetInt("xP"), PlayerPrefs.GetString("StarLevel"));

        // Host.Reset keeps PlayerPrefs, so the level select reads what Scene0Init saved in step 1.
        StarLevelManager levelSelect = LevelSelect();
        // The range 0..16 has to match the 17-entry arrays built in LevelSelect; a level whose
        // lock object is active prints "locked", and any other prints the text the manager put in
        // its star label.
        Print("2. Level select: {0} | {1}", string.Join(" | ", Enumerable.Range(0, 17).Select(i => levelSelect.Lock[i].activeSelf ? "locked" : levelSelect.starLevel[i].text)), levelSelect.StarCountAmount.text);
        levelSelect.OnClicked(new GameObject("0").AddComponent<Button>());
        levelSelect.BtnClick();
        // At the default step of 1/60 s, Run(0.1f) runs ceil(6 - 1e-4) = 6 frames, so anything
        // timed after BtnClick has frames to run before play is called.
        Host.Run(0.1f);
        levelSelect.play();
        Print("   Level \"0\" clicked and played: loads {0} with carChoice {1}", Application.loadedLevelName, PlayerPrefs.GetString("carChoice"));

        Level1 level = Level1Scene(out Star[] stars, out Text starCount);
        // None of the objects built here is named myplayer, so this finds an object that the
        // Level1 script created during the scene's first frame.
        GameObject player = GameObject.Find("myplayer");
        // 120 frames of 0.5 units each move the car 60 units along its own forward axis over 2
        // seconds of game time (120 × 1/60 s), and the fuel bar's Updates run on every frame.
        for (int frame = 0; frame < 120; frame++)
        {
            player.transform.Translate(Vector3.forward * 0.5f);
            Host.Step();
        }
        // No physics runs, so each pickup is delivered by sending OnTriggerEnter with the player's
        // collider, once per star; the Step after it lets the stars' frame and destroy work
        // finish.
        foreach (Star star in stars) star.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Host.Step();
        // The distance is measured from the world origin, not from the spawn point, and the fuel
        // left is the fill amount of VFB.verticle.
        Print("3. Level1: drove {0:F0} units, picked up the stars: {1}, fuel left {2:F2}", Vector3.Distance(player.transform.position, Vector3.zero), starCount.text, level.VFB.verticle.fillAmount);
        level.Won();
        // Won is called directly instead of by driving to a finish; Run(2.5f) is 150 frames,
        // enough for the result screen's timed work to finish before its texts are read.
        Host.Run(2.5f);
        Print("   Won: stars {0}, XP +{1}, collected V$ {2}, result screen {3}", level.starTxt.text, level.xpGainTxt.text, level.ColecVDTxt.text, level.wonUI.activeSelf ? "shown" : "hidden");
        Print("   Saved: StarLevel {0}, xP {1}, V$ {2}, WinTotal {3}, LevelComp {4}", PlayerPrefs.GetString("StarLevel"), PlayerPrefs.GetInt("xP"), PlayerPrefs.GetInt("EarnedVDollar"), PlayerPrefs.GetInt("WinTotal"), PlayerPrefs.GetInt("LevelComp"));

        // The scene is built again from nothing, and because PlayerPrefs survive Host.Reset, the
        // manager now reads what Level1 saved.
        levelSelect = LevelSelect();
        // Level 2 counts as open only if its lock object is inactive and its star label is
        // non-empty.
        bool open = !levelSelect.Lock[1].activeSelf && levelSelect.starLevel[1].text.Length > 0;
        Print("4. Level select again: level 2 is {0} ({1}), stars {2}", open ? "open" : "locked", levelSelect.starLevel[1].text, levelSelect.StarCountAmount.text);
        // The exit code is 0 only when level 2 opened, so the run can also serve as a pass/fail
        // check.
        return open ? 0 : 1;
    }

    static void Print(string format, params object[] args) { screen.WriteLine(format, args); }

    /// <summary>
    /// Objects are created inactive so that scripts added to them don't wake until their fields are
    /// set; a later SetActive(true) wakes them.
    /// </summary>
    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

    // Scene3Level: the level select with its 17 levels.
    static StarLevelManager LevelSelect()
    {
        Host.Reset();
        Application.LoadLevel("Scene3Level");
        GameObject manager = Inactive("StarLevelManager");
        StarLevelManager levelSelect = manager.AddComponent<StarLevelManager>();
        levelSelect.starLevel = Enumerable.Range(0, 17).Select(i => Make<Text>("Stars" + i)).ToArray();
        levelSelect.Lock = Enumerable.Range(0, 17).Select(i => Inactive("Lock" + i)).ToArray();
        levelSelect.LevelNo = Enumerable.Range(0, 17).Select(i => new GameObject("LevelNo" + i)).ToArray();
        levelSelect.MissionDetail = Enumerable.Range(0, 17).Select(i => new Sprite()).ToArray();
        levelSelect.MissionUI = Inactive("MissionUI");
        levelSelect.MissionUISprite = Make<Image>("MissionUISprite");
        levelSelect.LoadingTxt = Inactive("LoadingTxt");
        levelSelect.playBtn = Inactive("playBtn");
        levelSelect.StarCountAmount = Make<Text>("StarCountAmount");
        manager.SetActive(true);
        Host.Step();
        return levelSelect;
    }

    // Level1 as its scene holds it: the car prefab, spawn point, HUD, result panels and two stars.
    static Level1 Level1Scene(out Star[] stars, out Text starCount)
    {
        Host.Reset();
        Application.LoadLevel("Level1");
        // Car_1 sits under an inactive parent, so its scripts neither wake nor get frames; it
        // serves as the template handed to Level1 in _cars.
        GameObject prefabs = Inactive("Prefabs");
        GameObject car = new GameObject("Car_1");
        car.transform.parent = prefabs.transform;
        Customizations customizations = car.AddComponent<Customizations>();
        customizations.projector = new GameObject("Projector").AddComponent<Projector>();
        // The projector is parented to the car so that a deep copy of the car also copies the
        // projector, and customizations.projector then points at that copy.
        customizations.projector.transform.parent = car.transform;
        car.AddComponent<DisableOpponent>();
        car.AddComponent<EVP.VehicleStandardInput>();
        // Host starts and updates only enabled scripts, so only the standard input drives the car.
        car.AddComponent<EVP.VehicleRandomInput>().enabled = false;
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        new GameObject("CarBody").AddComponent<MeshRenderer>().transform.parent = car.transform;

        // MainCamera is the tag Unity's Camera.main looks for.
        Make<Camera>("Main Camera").tag = "MainCamera";
        GameObject canvas = new GameObject("Canvas");
        GameObject levelObject = Inactive("Level1");
        Level1 level = levelObject.AddComponent<Level1>();
        level._cars = new[] { car };
        level.spawnPoint = new GameObject("SpawnPoint");
        level.meshShadowReceiver = Make<MeshShadowReceiver>("ShadowReceiver");
        level.dirLight = new GameObject("Directional Light");
        level.canvasObj = canvas;
        level.VFB = Make<VehicleFuelBar>("FuelBar");
        level.VFB.verticle = Make<Image>("FuelFill");
        level.damageBar = Make<Image>("DamageFill");
        level.CarControl = new GameObject("CarControl");
        level.arrow = new GameObject("Arrow");
        level.fuelDamageObject = Inactive("FuelDamage");
        level.wonUI = Inactive("WonUI");
        level.lossUI = Inactive("LossUI");
        level.starparticle = new[] { Inactive("StarParticle1"), Inactive("StarParticle2"), Inactive("StarParticle3") };
        level.LostTxt = Make<Text>("LostTxt");
        level.xpGainTxt = Make<Text>("xpGainTxt");
        level.ColecVDTxt = Make<Text>("ColecVDTxt");
        level.ColecVDLostTxt = Make<Text>("ColecVDLostTxt");
        level.starTxt = Make<Text>("ResultStars");
        level.sound = new AudioClip();

        Text hudStars = Make<Text>("StarCount");
        GameObject starIcon = new GameObject("StarIcon");
        stars = new Star[2];
        // Both stars share one HUD Text and one star icon, so the starCount text read in step 3
        // reflects both pickups.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = Make<Star>("Star" + (i + 1));
            stars[i].particleManager = Make<ParticleSystem>("StarParticles").gameObject;
            stars[i].soundManager = Make<AudioSource>("StarSound").gameObject;
            stars[i].StarCount = hudStars;
            stars[i].starTxt = starIcon;
        }
        starCount = hudStars;
        levelObject.SetActive(true);
        Host.Step();
        return level;
    }
}
