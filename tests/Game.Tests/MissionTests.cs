/*
 * Checks the win and loss flow that the numbered missions Level1 to Level16 share. The Mission
 * helper resets the host, marks LevelN as the loaded level and builds that script by name. It
 * returns it as dynamic, so one body can call Won, Loss, Restart and the navigation buttons on any
 * level. Progress lives in PlayerPrefs: StarLevel keeps one digit per level at index n - 1, and
 * starHit carries the stars collected in the run. Money, XP, win and completion counters
 * accumulate across runs, because only the host is reset between them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    public MissionTests() { Scene.Fresh(); }

    /// <summary>
    /// Supplies 1 through 16 as theory data.
    /// </summary>
    public static IEnumerable<object[]> Levels() { return Enumerable.Range(1, 16).Select(n => new object[] { n }); }

    static dynamic Mission(int n)
    {
        Host.Reset();
        Application.LoadLevel("Level" + n);
        // Finds the LevelN type in the game assembly by its name.
        return Scene.Mission(typeof(Level1).Assembly.GetType("Level" + n));
    }

    [Fact]
    public void MissionSpawnsTheCarCountsStarsAndPaysAWin()
    {
        // Level 1's digit starts at 0 and the rest at 9. The leftover starHit of 2 must be reset
        // to 0 when the level starts.
        PlayerPrefs.SetString("StarLevel", "09999999999999999");
        PlayerPrefs.SetInt("starHit", 2);
        PlayerPrefs.SetInt("EarnedVDollar", 100);
        Level1 level = Scene.Mission<Level1>();
        GameObject player = Scene.Player();
        // Starting Level1 writes FuelPP1 and DamagePP1 into FuelPP and DamagePP.
        Assert.Equal("FuelPP1", PlayerPrefs.GetString("FuelPP"));
        Assert.Equal("DamagePP1", PlayerPrefs.GetString("DamagePP"));
        Assert.Equal(0, PlayerPrefs.GetInt("starHit"));
        Assert.False(player.GetComponent<DisableOpponent>().enabled);
        Assert.Same(player.GetComponent<Customizations>().projector, level.meshShadowReceiver.unityProjector);

        GameObject starText = Scene.Inactive("StarIcon");
        Star[] stars = Enumerable.Range(0, 4).Select(i => Scene.Build<Star>(s =>
        {
            s.particleManager = Scene.Make<ParticleSystem>("Particles").gameObject;
            s.soundManager = Scene.Make<AudioSource>("Sound").gameObject;
            s.starTxt = starText;
            s.StarCount = level.starTxt;
        })).ToArray();
        // Stars ignore non-player cars. Each player pickup adds one filled star and plays its
        // particles, and picked stars are destroyed after a frame while the untouched one stays.
        Scene.Enter(stars[3], new GameObject("aiplayer"));
        Assert.Equal("☆ ☆ ☆", level.starTxt.text);
        Scene.Enter(stars[0], player);
        Assert.Equal("★ ☆ ☆", level.starTxt.text);
        Assert.True(stars[0].particleManager.GetComponent<ParticleSystem>().isPlaying);
        Scene.Enter(stars[1], player);
        Scene.Enter(stars[2], player);
        Assert.Equal("★ ★ ★", level.starTxt.text);
        Host.Step();
        Assert.True(stars[0] == null && stars[2] == null);
        Assert.False(stars[3] == null);

        // With three stars collected, Won writes 3 into level 1's digit and 0 into the next. It
        // also gives 10 XP and 500 money (100 to 600) and counts one win and one completion.
        level.starTxt.text = string.Empty;
        level.Won();
        Host.Step();
        Assert.Null(Scene.Player());
        Assert.True(level.wonUI.activeSelf);
        // Won also destroys the player and moves the main camera to x 1000.
        Assert.Equal(1000f, Camera.main.transform.position.x);
        Assert.Equal("30999999999999999", PlayerPrefs.GetString("StarLevel"));
        Assert.Equal("10", level.xpGainTxt.text);
        Assert.Equal(10, PlayerPrefs.GetInt("xP"));
        Assert.Equal(600, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal(1, PlayerPrefs.GetInt("WinTotal"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComp"));
        // The win replays the stars on the cleared label: none at 0.95 s, the first by 1.05 s,
        // then one more every 0.5 s, and the third star's particle object is active at the end.
        Host.Run(0.95f);
        Assert.Equal(string.Empty, level.starTxt.text);
        Host.Run(0.1f);
        Assert.Equal("★ ☆ ☆", level.starTxt.text);
        Host.Run(0.5f);
        Assert.Equal("★ ★ ☆", level.starTxt.text);
        Host.Run(0.5f);
        Assert.Equal("★ ★ ★", level.starTxt.text);
        Assert.True(level.starparticle[2].activeSelf);
        // next after a win preloads an interstitial before returning to level select.
        level.next();
        Assert.True(AppLovin.HasPreloadedInterstitial());
        Assert.Equal("Scene3Level", Application.loadedLevelName);
    }

    [Theory]
    [MemberData(nameof(Levels))]
    public void WinsKeepTheBestStarsOpenTheNextLevelAndPayOnce(int n)
    {
        // slot is the level's index in StarLevel. The seed has zeros before it, then 0 for this
        // level, 9 for the next and nines up to 17 characters; for example, n = 3 gives "00" +
        // "09" + 13 nines.
        int slot = n - 1;
        PlayerPrefs.SetString("StarLevel", new string('0', slot) + "09" + new string('9', 15 - slot));
        // Four runs with 2, 3, 1 and 0 stars: the level's digit goes to 2, then 3, and stays at 3,
        // while the next digit becomes 0 on the first win. XP paid per run is 6, 10, 3 and 1.
        int[] runs = { 2, 3, 1, 0 };
        int[] xp = { 6, 10, 3, 1 };
        string[] digits = { "20", "30", "30", "30" };
        bool stepsLevelComp = n == 1 || n == 5 || n == 16;
        for (int run = 0; run < runs.Length; run++)
        {
            dynamic level = Mission(n);
            PlayerPrefs.SetInt("starHit", runs[run]);
            int money = PlayerPrefs.GetInt("EarnedVDollar");
            int experience = PlayerPrefs.GetInt("xP");
            // Won, then Loss, then Won in one run must still pay 500 once, count one win and keep
            // the win panel, so only the first end call counts.
            level.Won();
            level.Loss();
            level.Won();
            Assert.Equal(digits[run], PlayerPrefs.GetString("StarLevel").Substring(slot, 2));
            Assert.Equal(xp[run].ToString(), level.xpGainTxt.text);
            Assert.Equal(experience + xp[run], PlayerPrefs.GetInt("xP"));
            Assert.Equal(money + 500, PlayerPrefs.GetInt("EarnedVDollar"));
            Assert.Equal(run + 1, PlayerPrefs.GetInt("WinTotal"));
            // Only levels 1, 5 and 16 move LevelComp, to 1, 5, 20 and 20 over the four runs; the
            // others leave it at 0.
            Assert.Equal(stepsLevelComp ? new[] { 1, 5, 20, 20 }[run] : 0, PlayerPrefs.GetInt("LevelComp"));
            Assert.True(level.wonUI.activeSelf);
            Assert.False(level.lossUI.activeSelf);
        }
    }

    [Theory]
    [InlineData(1, "Try again")]
    [InlineData(2, "You can't Beat Zak")]
    [InlineData(3, "Mission Failed")]
    [InlineData(4, "Mission Failed")]
    [InlineData(5, "Mission Failed")]
    [InlineData(6, "You can't Beat Zak")]
    [InlineData(7, "Mission Failed")]
    [InlineData(8, "Mission Failed")]
    [InlineData(9, "Mission Failed")]
    [InlineData(10, "You can't Beat Zak")]
    [InlineData(11, "Mission Failed")]
    [InlineData(12, "Mission Failed")]
    [InlineData(13, "Mission Failed")]
    [InlineData(14, "Mission Failed")]
    [InlineData(15, "They Spotted You")]
    [InlineData(16, "Mission Failed")]
    public void LossesSayWhyPayFiftyAndRefuseRestartOnEmptyBars(int n, string own)
    {
        // OutOfFuel 0 gives the fuel message. With OutOfFuel 1, FullyDamage 0 gives the damage
        // message, and both set to 1 give the level's own text. Every loss pays 50, counts no win,
        // ignores a later Won and removes the player after a frame.
        string[] messages = { "Out of Fuel. Please Refill from Garage", "Fully Damage. Please Repair from Garage", own };
        for (int cause = 0; cause < messages.Length; cause++)
        {
            dynamic level = Mission(n);
            PlayerPrefs.SetInt("OutOfFuel", cause == 0 ? 0 : 1);
            PlayerPrefs.SetInt("FullyDamage", cause == 2 ? 1 : 0);
            int money = PlayerPrefs.GetInt("EarnedVDollar");
            level.Loss();
            level.Won();
            Assert.Equal("\"" + messages[cause] + "\"", level.LostTxt.text);
            Assert.Equal(money + 50, PlayerPrefs.GetInt("EarnedVDollar"));
            Assert.Equal(0, PlayerPrefs.GetInt("WinTotal"));
            Assert.True(level.lossUI.activeSelf);
            Assert.False(level.wonUI.activeSelf);
            Host.Step();
            Assert.Null(Scene.Player());
        }

        // Restart refuses with a message while the fuel bar or the damage bar is empty, checking
        // fuel first, and reloads the level once both are filled.
        Assert.Null(Scene.Message());
        dynamic mission = Mission(n);
        mission.VFB.verticle.fillAmount = 0f;
        mission.Restart();
        Assert.Equal("Out of fuel", Scene.Message());
        mission.VFB.verticle.fillAmount = 1f;
        mission.damageBar.fillAmount = 0f;
        mission.Restart();
        Assert.Equal("Car has damaged", Scene.Message());
        mission.damageBar.fillAmount = 1f;
        mission.Restart();
        Assert.Null(Scene.Message());
        Assert.Equal("Level" + n, Application.loadedLevelName);
        mission.Garage();
        Assert.Equal("Scene4CarShop", Application.loadedLevelName);
        mission.menu();
        Assert.Equal("Scene2Main", Application.loadedLevelName);
        mission.Garage();
        // HomeBtn returns to the main menu as menu does.
        mission.HomeBtn();
        Assert.Equal("Scene2Main", Application.loadedLevelName);
        // After a loss, next skips the interstitial preload and goes to level select; Escape in a
        // level does the same.
        mission.Loss();
        mission.next();
        Assert.False(AppLovin.HasPreloadedInterstitial());
        Assert.Equal("Scene3Level", Application.loadedLevelName);
        Application.LoadLevel("Level" + n);
        Host.HoldKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal("Scene3Level", Application.loadedLevelName);
    }

    [Fact]
    public void BustedIsLevelOnesMessageAfterFuelAndDamage()
    {
        Level1 level = Scene.Mission<Level1>();
        // copBusted makes Level1's loss text read Busted.
        level.copBusted = true;
        level.Loss();
        Assert.Equal("\"Busted\"", level.LostTxt.text);
    }

    [Fact]
    public void Level1LostInSlowMotionRestoresNormalTime()
    {
        Level1 level = Scene.Mission<Level1>();
        // A loss during slow motion at 1/30 speed restores time scale 1, a fixed step of 0.02 s
        // and a maximum delta of 1/3 s.
        Scene.Player().GetComponent<HitAndRun>().slowMotionON = true;
        Time.timeScale = 1f / 30;
        Time.fixedDeltaTime = 0.02f / 30;
        Time.maximumDeltaTime = 1f / 3f / 30;
        level.Loss();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
        Assert.Equal(1f / 3f, Time.maximumDeltaTime, 5);
    }
}
