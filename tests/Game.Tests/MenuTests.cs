/*
 * Drives the menu-side components through a simulated host. Each test starts from a cleared scene
 * via Scene.Fresh, builds the component with Scene.Build, then advances frames with Host.Step or
 * Host.Run. It then checks PlayerPrefs, which objects are active, the loaded level name and the
 * URL and quit flags recorded by Host. xUnit makes a new instance per test, so the constructor's
 * Scene.Fresh runs before every test and keeps prefs and singletons from carrying over. Where a
 * message is delivered before a component is built, the component must pick it up when it starts,
 * so that order matters.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    public MenuTests() { Scene.Fresh(); }

    [Fact]
    public void FirstStartSetsDefaultsAndKeepsExistingKeys()
    {
        // Seeded before the init scene runs, to show that first-start defaults leave an existing
        // key alone: 40 must survive while missing keys get their defaults.
        PlayerPrefs.SetInt("xP", 40);
        Scene.Build<Scene0Init>();
        Scene.Build<ScreenAlwaysOn>();
        // One frame lets the built components run their start logic, so defaults and the sleep
        // timeout are set before the assertions.
        Host.Step();

        Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal(40, PlayerPrefs.GetInt("xP"));
        Assert.Equal("09999999999999999", PlayerPrefs.GetString("StarLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("rated"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundON"));
        // Each of these keys must exist with value 0; reading with a -1 fallback tells a stored 0
        // apart from a missing key.
        foreach (string key in new[] { "CarUnlock0", "CarUnlock11", "rateUs", "countStar", "WinTotal", "LevelComp", "CarUnlockAchiv", "noAds", "UnRepair", "UnFuel" })
        {
            Assert.True(PlayerPrefs.HasKey(key), key);
            Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
        }
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void SplashFadesOutConnectsAndLoadsTheStore()
    {
        InitBillingGPlay splash = Scene.Build<InitBillingGPlay>();
        // The overlay is captured before stepping because the fade later deactivates its
        // GameObject.
        Image overlay = splash.fadeOut.overlay;
        Host.Step();
        // After the first frame the overlay is still nearly opaque and Google Play is already
        // connected.
        Assert.True(overlay.color.a > 0.9f);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        // The billing-setup handler is a private static field read by reflection; after the first
        // frame it must be null, so no setup callback stays registered.
        FieldInfo setupHandlers = typeof(AndroidInAppPurchaseManager).GetField("ActionBillingSetupFinished", BindingFlags.Static | BindingFlags.NonPublic);
        Assert.Null(setupHandlers.GetValue(null));

        // At 0.5 s the alpha is midway (0.3 to 0.7) and the overlay is still active; by 1.1 s it
        // is fully transparent and switched off.
        Host.Run(0.5f);
        Assert.InRange(overlay.color.a, 0.3f, 0.7f);
        Assert.True(overlay.gameObject.activeSelf);
        Host.Run(0.6f);
        Assert.Equal(0f, overlay.color.a);
        Assert.False(overlay.gameObject.activeSelf);
    }

    [Fact]
    public void MainMenuCountsStartsAndAnswersItsButtons()
    {
        GameObject offer = null;
        // Simulates three app starts. Host.Reset clears frame state but PlayerPrefs persist, so
        // the MoreGame counter reads 1, 2, 3.
        for (int start = 1; start <= 3; start++)
        {
            Host.Reset();
            Application.LoadLevel("Scene2Main");
            // The build callback grabs btnOffer so the test can activate it before the first frame
            // runs.
            Scene2Main menu = Scene.Build<Scene2Main>(m => offer = m.btnOffer);
            offer.SetActive(true);
            Host.Step();
            Assert.Equal(start, PlayerPrefs.GetInt("MoreGame"));
            // The more-games panel appears only on the third start.
            Assert.Equal(start == 3, menu.MoreGame.activeSelf);
            // Opening the main menu records it as the level to come back to.
            Assert.Equal("Scene2Main", PlayerPrefs.GetString("BackLevel"));
            if (start < 3) continue;

            Host.Run(0.1f);
            // After 0.1 s the offer button's scale has moved off 1, so it animates while active.
            Assert.NotEqual(1f, offer.transform.localScale.x);
            menu.HowToPlay();
            Assert.True(menu.howToPlay.activeSelf);
            menu.CloseHowToPlay();
            Assert.False(menu.howToPlay.activeSelf);
            menu.DailyReward.SetActive(true);
            menu.CloseDailyReward();
            Assert.False(menu.DailyReward.activeSelf);
            menu.share();
            // Sharing goes through AndroidSocialGate, and the recorded text must mention the game
            // title.
            Assert.Contains("Car Simulator", AndroidSocialGate.sharedText);
            menu.OpenPreRegister();
            // The pre-register and page buttons each hand Host an external link with the expected
            // prefix.
            Assert.StartsWith("https://docs.google.com/forms/", Host.openedURL);
            menu.OpenFbPage();
            Assert.StartsWith("https://www.facebook.com/", Host.openedURL);
            menu.rateUs();
            Assert.Equal("Scene8RateUs", Application.loadedLevelName);
            // play shows the loading text and loads the level-select scene.
            menu.play();
            Assert.True(menu.LoadingTxt.activeSelf);
            Assert.Equal("Scene3Level", Application.loadedLevelName);
            menu.exit();
            Assert.True(Host.quitCalled);
        }
        // The flag is cleared first, so only Escape held during a main-menu frame can set it
        // again.
        Host.quitCalled = false;
        Host.HoldKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.quitCalled);
    }

    [Fact]
    public void TodaysRewardMessageCreditsWholeHundreds()
    {
        PlayerPrefs.SetInt("EarnedVDollar", 100);
        // Delivered before InitOneSig exists; the component must find the pending message when it
        // is built.
        GoogleCloudMessageService.DeliverMessage("Your todays reward is ready");
        InitOneSig oneSig = Scene.Build<InitOneSig>();

        // The reward is a whole hundred from 500 to 1400. For example, 800 makes both the stored
        // balance and the cash label 100 + 800 = 900.
        int reward = int.Parse(oneSig.DailyBonusAmount.text);
        Assert.InRange(reward, 500, 1400);
        Assert.Equal(0, reward % 100);
        Assert.Equal(100 + reward, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal((100 + reward).ToString(), oneSig.cashManager.VDTxt.text);
        // OppoMsg becomes 1, and a rebuilt InitOneSig neither pays again nor opens the bonus
        // panel.
        Assert.Equal(1, PlayerPrefs.GetInt("OppoMsg"));
        Assert.True(oneSig.dailyBonus.activeSelf);

        // Unity's Destroy takes effect at the end of the frame, hence the Step before rebuilding.
        UnityEngine.Object.Destroy(oneSig.gameObject);
        Host.Step();
        InitOneSig reloaded = Scene.Build<InitOneSig>();
        Assert.Equal(100 + reward, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.False(reloaded.dailyBonus.activeSelf);
    }

    [Fact]
    public void RewardLoadedAfterASceneReloadIsGivenOnceByTheNewScene()
    {
        PlayerPrefs.SetInt("EarnedVDollar", 100);
        InitOneSig first = Scene.Build<InitOneSig>();
        UnityEngine.Object.Destroy(first.gameObject);
        Host.Step();
        // The message arrives only after the first InitOneSig is gone; the newly built one must
        // show the bonus and credit it exactly once.
        GoogleCloudMessageService.DeliverMessage("Your todays reward is ready");
        InitOneSig reloaded = Scene.Build<InitOneSig>();
        Assert.True(reloaded.dailyBonus.activeSelf);
        Assert.Equal(100 + int.Parse(reloaded.DailyBonusAmount.text), PlayerPrefs.GetInt("EarnedVDollar"));
    }

    [Fact]
    public void OtherMessageGivesNoReward()
    {
        // The trailing exclamation mark makes the text differ, so nothing is paid and neither key
        // is created.
        GoogleCloudMessageService.DeliverMessage("Your todays reward is ready!");
        InitOneSig oneSig = Scene.Build<InitOneSig>();
        Assert.False(oneSig.dailyBonus.activeSelf);
        Assert.False(PlayerPrefs.HasKey("EarnedVDollar"));
        Assert.False(PlayerPrefs.HasKey("OppoMsg"));
    }

    [Fact]
    public void SettingsStoreControlsAndToggleSound()
    {
        // SoundON 1 must select the first SoundOnOff sprite; further down, SoundON 0 selects the
        // second.
        PlayerPrefs.SetInt("SoundON", 1);
        Scene7LevelManager settings = Scene.Build<Scene7LevelManager>();
        Host.Step();
        Assert.Same(settings.SoundOnOff[0], settings.soundBtn.sprite);

        settings.steer();
        Assert.Equal("steer", PlayerPrefs.GetString("control"));
        settings.slider();
        Assert.Equal("slider", PlayerPrefs.GetString("control"));
        settings.tilt();
        Assert.Equal("tilt", PlayerPrefs.GetString("control"));
        // Toggling flips SoundON and reloads the settings scene; a second toggle flips it back.
        settings.bgSoundOnOff();
        Assert.Equal(0, PlayerPrefs.GetInt("SoundON"));
        Assert.Equal("Scene7Setting", Application.loadedLevelName);
        settings.bgSoundOnOff();
        Assert.Equal(1, PlayerPrefs.GetInt("SoundON"));

        // Rebuilt so the sprite choice is read again with sound stored off.
        Host.Reset();
        PlayerPrefs.SetInt("SoundON", 0);
        settings = Scene.Build<Scene7LevelManager>();
        Host.Step();
        Assert.Same(settings.SoundOnOff[1], settings.soundBtn.sprite);
        settings.CreditsUiOn();
        Assert.True(settings.CreditsUi.activeSelf);
        settings.CreditsUiOf();
        Assert.False(settings.CreditsUi.activeSelf);
        settings.PP();
        Assert.StartsWith("http://www.oneaudience.com/privacy/", Host.openedURL);
        settings.menu();
        Assert.True(settings.LoadingTxt.activeSelf);
        Assert.Equal("Scene2Main", Application.loadedLevelName);
        // Escape on the settings screen goes to level select, not to the main menu.
        Host.HoldKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal("Scene3Level", Application.loadedLevelName);
    }
}
