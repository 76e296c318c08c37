/*
 * Opens the level-select screen with a seeded StarLevel string holding one digit per level: 0 to 3
 * are stars earned and 9 marks a locked level. The tests then click level buttons and check the
 * mission panel, the stored choice, the loaded scene and the rate-us prompts. Open resets the
 * scene but not PlayerPrefs, so counters kept in prefs build up across repeated opens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests
{
    public LevelSelectTests() { Scene.Fresh(); }

    static StarLevelManager Open(string starLevel)
    {
        // Clears objects only, so rateUs and rated survive from one open to the next.
        Host.Reset();
        PlayerPrefs.SetString("StarLevel", starLevel);
        StarLevelManager levelSelect = Scene.Build<StarLevelManager>(m =>
        {
            // Level number objects start inactive as placeholders; switching them on lets the test
            // see which ones the screen hides.
            foreach (GameObject number in m.LevelNo) number.SetActive(true);
        });
        Host.Step();
        return levelSelect;
    }

    static void Click(StarLevelManager levelSelect, string level)
    {
        // The button's name is the zero-based level index that the screen reads.
        levelSelect.OnClicked(Scene.Make<Button>(level));
        levelSelect.BtnClick();
        Host.Run(0.1f);
    }

    [Fact]
    public void LevelSelectShowsStarsAndOpensTheChosenLevel()
    {
        // Digits 3, 2, 1 and 0 fill the first four star rows, 3 + 2 + 1 = 6 stars in all; the 9 at
        // index 4 locks that level.
        StarLevelManager levelSelect = Open("32109999999999999");
        Assert.Equal("★  ★  ★", levelSelect.starLevel[0].text);
        Assert.Equal("★  ★  ☆", levelSelect.starLevel[1].text);
        Assert.Equal("★  ☆  ☆", levelSelect.starLevel[2].text);
        Assert.Equal("☆  ☆  ☆", levelSelect.starLevel[3].text);
        Assert.Equal(string.Empty, levelSelect.starLevel[4].text);
        Assert.True(levelSelect.Lock[4].activeSelf);
        Assert.False(levelSelect.LevelNo[4].activeSelf);
        Assert.False(levelSelect.Lock[3].activeSelf);
        Assert.True(levelSelect.LevelNo[3].activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("countStar"));
        Assert.Equal("6/45", levelSelect.StarCountAmount.text);
        Assert.Equal(1, PlayerPrefs.GetInt("rateUs"));

        // Index 2 is level 3: clicking it stores LevelNo 3 and level3 and shows MissionDetail[2],
        // and playing goes through the car shop.
        Click(levelSelect, "2");
        Assert.True(levelSelect.MissionUI.activeSelf);
        Assert.True(levelSelect.playBtn.activeSelf);
        Assert.Same(levelSelect.MissionDetail[2], levelSelect.MissionUISprite.sprite);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelNo"));
        Assert.Equal("level3", PlayerPrefs.GetString("LevelSeleced"));
        levelSelect.play();
        Assert.True(levelSelect.LoadingTxt.activeSelf);
        Assert.Equal("Scene4CarShop", Application.loadedLevelName);
        levelSelect.closeDetail();
        Assert.False(levelSelect.MissionUI.activeSelf);

        // Level index 0 skips the car shop and loads Level1 directly with Car_1 chosen.
        Click(levelSelect, "0");
        levelSelect.play();
        Assert.Equal("Car_1", PlayerPrefs.GetString("carChoice"));
        Assert.Equal("Level1", Application.loadedLevelName);
        levelSelect.back();
        Assert.Equal("Scene2Main", Application.loadedLevelName);
        Application.LoadLevel("Scene3Level");
        Host.HoldKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal("Scene2Main", Application.loadedLevelName);
    }

    [Fact]
    public void LockedLevelOpensNothingAndTheLastLevelHasNoPlayButton()
    {
        // Index 2 is locked and stores nothing; index 16, the last level, opens its detail without
        // a play button.
        StarLevelManager levelSelect = Open("00999999999999990");
        Click(levelSelect, "2");
        Assert.False(levelSelect.MissionUI.activeSelf);
        Assert.False(PlayerPrefs.HasKey("LevelSeleced"));

        Click(levelSelect, "16");
        Assert.True(levelSelect.MissionUI.activeSelf);
        Assert.False(levelSelect.playBtn.activeSelf);
        Assert.Same(levelSelect.MissionDetail[16], levelSelect.MissionUISprite.sprite);
        Assert.Equal("level17", PlayerPrefs.GetString("LevelSeleced"));
    }

    [Fact]
    public void RateDialogComesEveryFifthVisitWhileRatedIsTwo()
    {
        PlayerPrefs.SetInt("rated", 2);
        // Each open adds one visit; with rated at 2, the dialog is expected on visits 5 and 10
        // only.
        for (int visit = 1; visit <= 10; visit++)
        {
            Open("09999999999999999");
            Assert.Equal(visit % 5 == 0, Object.FindObjectOfType<AndroidDialog>() != null);
        }
        // With rated at 1, the dialog stays away even on visit 15.
        PlayerPrefs.SetInt("rated", 1);
        PlayerPrefs.SetInt("rateUs", 14);
        Open("09999999999999999");
        Assert.Null(Object.FindObjectOfType<AndroidDialog>());
    }

    [Theory]
    [InlineData(AndroidDialogResult.NO, null, 3)]
    [InlineData(AndroidDialogResult.YES, AndroidDialogResult.RATED, 1)]
    [InlineData(AndroidDialogResult.YES, AndroidDialogResult.REMIND, 2)]
    [InlineData(AndroidDialogResult.YES, AndroidDialogResult.DECLINED, 3)]
    public void RateDialogAnswersAreStored(AndroidDialogResult answer, AndroidDialogResult? rating, int rated)
    {
        PlayerPrefs.SetInt("rated", 2);
        // Setting rateUs to 4 makes this open the fifth visit, so the dialog appears.
        PlayerPrefs.SetInt("rateUs", 4);
        Open("09999999999999999");
        // NO stores 3 and opens no store link; YES opens a popup with a store url, and its answer
        // stores 1, 2 or 3.
        Object.FindObjectOfType<AndroidDialog>().Answer(answer);
        AndroidRateUsPopUp rateUs = Object.FindObjectOfType<AndroidRateUsPopUp>();
        Assert.Equal(rating != null, rateUs != null);
        if (rating != null)
        {
            Assert.Contains("details?id=", rateUs.url);
            rateUs.Answer(rating.Value);
        }
        Assert.Equal(rated, PlayerPrefs.GetInt("rated"));
    }
}
