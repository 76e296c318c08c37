/*
 * Checks in-app purchase crediting, achievement reporting and leaderboard submission. The Billing
 * helper seeds 100 money and lets GoogleBilling run one frame. A purchase fails unless
 * AndroidInAppPurchaseManager.TestPaysNextPurchase was called first. Results are read from
 * PlayerPrefs, the consumed SKUs, the shown message and what the GooglePlayManager singleton
 * recorded.
 */
using System;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    public ServicesTests() { Scene.Fresh(); }

    static GoogleBilling Billing()
    {
        PlayerPrefs.SetInt("EarnedVDollar", 100);
        GoogleBilling billing = Scene.Build<GoogleBilling>();
        // One frame lets billing finish its start-up before any buy is tried.
        Host.Step();
        return billing;
    }

    [Fact]
    public void UnpaidPurchaseCreditsNothing()
    {
        GoogleBilling billing = Billing();
        // With no payment arranged, every buy button, the offer included, ends in the failure
        // message.
        foreach (Action buy in new Action[] { billing.Dollar_2, billing.Dollar_3, billing.Dollar_4, billing.Dollar_5, billing.BuyOffer })
        {
            buy();
            Assert.Equal("Product Purchase Failed", Scene.Message());
            Host.Step();
        }
        // Nothing is credited, no SKU is consumed and the cash label keeps 100.
        Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal(0, PlayerPrefs.GetInt("noAds"));
        Assert.Empty(SA_Singleton<AndroidInAppPurchaseManager>.Instance.consumed);
        Assert.Equal("100", billing.cashManager.VDTxt.text);
    }

    [Theory]
    [InlineData("Dollar_2", "2dollar", 50000, 0, 0, 0)]
    [InlineData("Dollar_3", "3dollar", 75000, 1, 0, 0)]
    [InlineData("Dollar_4", "4dollar", 100000, 1, 1, 0)]
    [InlineData("Dollar_5", "5dollar", 150000, 1, 0, 1)]
    [InlineData("BuyOffer", "buyoffer", 500000, 1, 1, 1)]
    public void PaidPurchaseCreditsItsSku(string button, string sku, int credit, int noAds, int unRepair, int unFuel)
    {
        GoogleBilling billing = Billing();
        // Arranges a successful payment for the next purchase; the button is invoked by name so
        // one theory covers all five.
        AndroidInAppPurchaseManager.TestPaysNextPurchase();
        typeof(GoogleBilling).GetMethod(button).Invoke(billing, null);

        // For example, Dollar_4 gives 100 + 100000 money, sets noAds and UnRepair to 1, leaves
        // UnFuel at 0 and consumes 4dollar once.
        Assert.Equal(100 + credit, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal(noAds, PlayerPrefs.GetInt("noAds"));
        Assert.Equal(unRepair, PlayerPrefs.GetInt("UnRepair"));
        Assert.Equal(unFuel, PlayerPrefs.GetInt("UnFuel"));
        Assert.Equal("Congratulations!", Scene.Message());
        Assert.Equal(new[] { sku }, SA_Singleton<AndroidInAppPurchaseManager>.Instance.consumed);
        // The cash label lags one frame: it reads 100 right after the purchase, shows the new
        // total after a Step and is not rewritten on later frames.
        Assert.Equal("100", billing.cashManager.VDTxt.text);
        Host.Step();
        Assert.Equal((100 + credit).ToString(), billing.cashManager.VDTxt.text);
        billing.cashManager.VDTxt.text = "unchanged";
        Host.Step();
        Assert.Equal("unchanged", billing.cashManager.VDTxt.text);
    }

    [Fact]
    public void AchievementsButtonConnectsAndShows()
    {
        Achievements achievements = Scene.Build<Achievements>();
        Host.Step();
        achievements.showAchievementsUI1();
        // The button plays its sound once, connects to Google Play and opens the achievements UI.
        Assert.Equal(new[] { achievements.sound }, achievements.GetComponent<AudioSource>().playedOneShots);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.True(SA_Singleton<GooglePlayManager>.Instance.achievementsUIShown);
    }

    [Theory]
    [InlineData("xP", 49, null)]
    [InlineData("xP", 50, "XP_50")]
    [InlineData("xP", 500, "XP_50 XP_500")]
    [InlineData("countStar", 5, null)]
    [InlineData("countStar", 6, "STARS_6")]
    [InlineData("countStar", 45, "STARS_6 STARS_30")]
    [InlineData("WinTotal", 19, null)]
    [InlineData("WinTotal", 20, "WINS_20")]
    [InlineData("LevelComp", 1, "LEVEL_1")]
    [InlineData("LevelComp", 5, "LEVEL_5")]
    [InlineData("LevelComp", 20, "LEVEL_20")]
    [InlineData("LevelComp", 21, null)]
    [InlineData("CarUnlockAchiv", 2, "CARS_2")]
    [InlineData("CarUnlockAchiv", 4, "CARS_4")]
    [InlineData("CarUnlockAchiv", 3, null)]
    public void AchievementsAreReportedWhereThePrefsReachThem(string key, int value, string achievements)
    {
        // Thresholds shown: xP 50 and 500, countStar 6 and 30, WinTotal 20, LevelComp exactly 1, 5
        // or 20, and CarUnlockAchiv exactly 2 or 4. Higher values report every threshold passed,
        // so countStar 45 reports STARS_6 and STARS_30.
        PlayerPrefs.SetInt(key, value);
        Scene.Build<AchievementsUnlock>();
        Host.Step();
        // Strips the common achievement-ID prefix so the expected values list only the suffixes.
        string reported = string.Join(" ", SA_Singleton<GooglePlayManager>.Instance.reportedAchievements).Replace("YOUR_ACHIEVEMENT_ID_", "");
        Assert.Equal(achievements ?? string.Empty, reported);
    }

    [Fact]
    public void LeaderboardShowsAndTakesTheXp()
    {
        PlayerPrefs.SetInt("xP", 321);
        LBGoogle leaderBoard = Scene.Build<LBGoogle>();
        Host.Step();
        GooglePlayManager play = SA_Singleton<GooglePlayManager>.Instance;

        // With no leaderboard registered, submitting still connects but shows nothing and sends no
        // score. Once the leaderboard is added it is shown and receives the stored xP of 321.
        leaderBoard.SubmitScoreToGoogleLB();
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
        Assert.Null(play.shownLeaderBoard);
        Assert.Empty(play.submittedScores);

        play.AddLeaderBoard("YOUR_LEADERBOARD_ID");
        leaderBoard.SubmitScoreToGoogleLB();
        Assert.Equal("YOUR_LEADERBOARD_ID", play.shownLeaderBoard);
        Assert.Equal(321, play.submittedScores["YOUR_LEADERBOARD_ID"]);
        Assert.Null(Scene.Message());
    }

    [Fact]
    public void LeaderboardLoadFailureShowsTheError()
    {
        LBGoogle leaderBoard = Scene.Build<LBGoogle>();
        Host.Step();
        GooglePlayManager play = SA_Singleton<GooglePlayManager>.Instance;
        play.AddLeaderBoard("YOUR_LEADERBOARD_ID");
        // A leaderboard load error appears as an AndroidMessage carrying the error text, and no
        // score is sent.
        play.leaderBoardsError = "network down";
        leaderBoard.SubmitScoreToGoogleLB();
        AndroidMessage message = UnityEngine.Object.FindObjectOfType<AndroidMessage>();
        Assert.Equal("Leader-Boards Loaded error: ", message.title);
        Assert.Equal("network down", message.message);
        Assert.Empty(play.submittedScores);
    }
}
