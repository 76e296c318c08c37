/*
 * Exercises the garage scene's manager by building it through a shared setup with five cars and
 * per-car price tables, then pressing its buttons and checking PlayerPrefs, bar fills, panels and
 * the loaded scene name. Per-car state lives in keys ending in the car index, such as FuelPP0,
 * DamagePP1 and CarUnlock2. Each test seeds those keys before calling Shop(), because the manager
 * reads them when it starts. Prices are compared as strings and parsed back to ints only where the
 * test needs arithmetic.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarShopTests
{
    /// <summary>
    /// Every test starts with no objects and empty prefs; Scene.cs turns off parallel runs because
    /// PlayerPrefs and the host's scene are shared.
    /// </summary>
    public CarShopTests() { Scene.Fresh(); }

    /// <summary>
    /// Builds the manager inactive, wires it, activates it and steps one frame so its start-up code
    /// reads the prefs the caller seeded.
    /// </summary>
    static Scene4LevelManager Shop()
    {
        Scene4LevelManager shop = Scene.Build<Scene4LevelManager>(s =>
        {
            // Replaces the 17 placeholders Build would give with five named cars; carChoice is
            // later expected to hold the chosen car's object name, e.g. Car_0.
            s.carSelect.cars = Enumerable.Range(0, 5).Select(i => Scene.Make<Customizations>("Car_" + i).gameObject).ToArray();
            // The car selector and the shop share one fuel bar and one damage bar, so a fill set
            // by either is what the asserts read.
            s.carSelect.fuelBar = s.fuelBar;
            s.carSelect.DamageBar = s.DamageBar;
            // Index i holds the price and the XP needed for car i; car 1, for example, costs 2000
            // and needs 100 XP.
            s.VDForCar = new[] { "0", "2000", "5000", "8000", "12000" };
            s.XPForCar = new[] { "0", "100", "300", "600", "1000" };
        });
        Host.Step();
        return shop;
    }

    [Fact]
    public void CarShopCyclesCarsAndStartsTheLevel()
    {
        PlayerPrefs.SetInt("CarInUse", 4);
        PlayerPrefs.SetFloat("FuelPP0", 0.5f);
        PlayerPrefs.SetFloat("DamagePP0", 0.75f);
        Scene4LevelManager shop = Shop();
        GameObject[] cars = shop.carSelect.cars;
        Assert.True(cars[4].activeSelf);

        // From the last car, next wraps to car 0, shows only it, stores index 0 and loads its
        // stored fuel 0.5 and damage 0.75 into the bars.
        shop.next();
        Assert.Equal(new[] { true, false, false, false, false }, cars.Select(c => c.activeSelf));
        Assert.Equal(0, PlayerPrefs.GetInt("CarInUse"));
        Assert.Equal("Car_0", PlayerPrefs.GetString("carChoice"));
        Assert.Equal(0.5f, shop.fuelBar.fillAmount);
        Assert.Equal(0.75f, shop.DamageBar.fillAmount);
        shop.previous();
        Assert.True(cars[4].activeSelf);
        // Car 4 has no FuelPP4 key, and its fuel bar is expected full.
        Assert.Equal(1f, shop.fuelBar.fillAmount);
        // Two steps from car 4 land on car 1 (4 → 0 → 1); previous then leaves car 0 chosen for
        // the Go below.
        shop.next();
        shop.next();
        Assert.Equal("Car_1", PlayerPrefs.GetString("carChoice"));
        shop.previous();

        // With full fuel and full bars, Go passes its checks and loads the level named by
        // LevelSeleced.
        PlayerPrefs.SetFloat("FuelPP0", 1f);
        shop.fuelBar.fillAmount = 1f;
        shop.DamageBar.fillAmount = 1f;
        PlayerPrefs.SetInt("LevelNo", 5);
        PlayerPrefs.SetString("LevelSeleced", "level5");
        shop.Go();
        Assert.True(shop.LoadingTxt.activeSelf);
        Assert.Equal("level5", Application.loadedLevelName);

        // ColorPicker toggles its panel, each other button loads a fixed scene, and Escape is
        // expected to act like the back button.
        shop.ColorPicker();
        Assert.True(shop.colorPicker.activeSelf);
        shop.ColorPicker();
        Assert.False(shop.colorPicker.activeSelf);
        shop.setting();
        Assert.Equal("Scene7Setting", Application.loadedLevelName);
        shop.shop();
        Assert.Equal("Scene6Buy", Application.loadedLevelName);
        shop.FreeVD();
        Assert.Equal("Scene5FreeVD", Application.loadedLevelName);
        shop.BuyVD();
        Assert.Equal("Scene6Buy", Application.loadedLevelName);
        shop.backBtn();
        Assert.Equal("Scene3Level", Application.loadedLevelName);
        Application.LoadLevel("Scene4CarShop");
        Host.HoldKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal("Scene3Level", Application.loadedLevelName);
    }

    [Fact]
    public void GoChecksUnlockTierFuelAndDamageInThatOrder()
    {
        // Car 1 needs 100 XP, so with 70 the buy panel shows the 2000 price and 100 − 70 = 30 XP
        // still missing.
        PlayerPrefs.SetInt("CarInUse", 1);
        PlayerPrefs.SetInt("xP", 70);
        PlayerPrefs.SetInt("LevelNo", 12);
        PlayerPrefs.SetFloat("FuelPP1", 0.05f);
        PlayerPrefs.SetFloat("DamagePP1", 0.03f);
        Scene4LevelManager shop = Shop();

        shop.Go();
        Assert.True(shop.buyCar.activeSelf);
        Assert.Equal("2000", shop.VDReq.text);
        Assert.Equal("30", shop.XPRem.text);
        shop.closeBuyCarUI();
        Assert.False(shop.buyCar.activeSelf);

        // At 100 XP, Go unlocks car 1, stores CarUnlock1, hides the buy panel and raises the
        // message that Scene.Message reads back.
        PlayerPrefs.SetInt("xP", 100);
        shop.Go();
        Assert.Equal(1, PlayerPrefs.GetInt("CarUnlock1"));
        Assert.False(shop.buyCar.activeSelf);
        Assert.Equal("Unlock New Car", Scene.Message());

        // With LevelNo at 11 and the car now unlocked, Go stops at the fuel check: a 0.05 tank
        // gives a 237 refill price, and the repair popup stays shut.
        PlayerPrefs.SetInt("LevelNo", 11);
        shop.Go();
        Assert.True(shop.RefillPopUp.activeSelf);
        Assert.False(shop.RepairPopUp.activeSelf);
        Assert.Equal("237 V$:", shop.FuelAmount.text);
        shop.RefillUIClose();
        Assert.False(shop.RefillPopUp.activeSelf);

        // Raising only the bar, not FuelPP1, moves Go past the fuel check to the damage check,
        // which prices repairing 0.03 damage at 485.
        shop.fuelBar.fillAmount = 0.11f;
        shop.Go();
        Assert.True(shop.RepairPopUp.activeSelf);
        Assert.Equal("485 V$:", shop.DamageAmount.text);
        shop.RepairUIClose();
        Assert.False(shop.RepairPopUp.activeSelf);
        Assert.NotEqual("level12", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 2)]
    [InlineData(3, 0)]
    [InlineData(4, 4)]
    public void BuyingACarChargesItAndMarksCarsTwoAndFour(int car, int achievement)
    {
        // A balance of 12500 covers the dearest car at 12000, leaving 500 for car 4. Only cars 2
        // and 4 write their own index to CarUnlockAchiv; cars 1 and 3 leave it at the default 0.
        PlayerPrefs.SetInt("CarInUse", car);
        PlayerPrefs.SetInt("EarnedVDollar", 12500);
        Scene4LevelManager shop = Shop();
        shop.buyCar.SetActive(true);
        int price = int.Parse(shop.VDForCar[car]);

        shop.BuyCar();
        Assert.Equal(12500 - price, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal((12500 - price).ToString(), shop.cashManager.VDTxt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("CarUnlock" + car));
        Assert.Equal(achievement, PlayerPrefs.GetInt("CarUnlockAchiv"));
        Assert.False(shop.buyCar.activeSelf);

        // A balance one short of the price (1999 for car 1) shows the insufficient panel and
        // leaves both the balance and the unlock flag untouched.
        PlayerPrefs.SetInt("EarnedVDollar", price - 1);
        PlayerPrefs.SetInt("CarUnlock" + car, 0);
        shop.BuyCar();
        Assert.True(shop.InsufficientVD.activeSelf);
        Assert.Equal(price - 1, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal(0, PlayerPrefs.GetInt("CarUnlock" + car));
        shop.closeInsufficient();
        Assert.False(shop.InsufficientVD.activeSelf);
    }

    [Fact]
    public void RefillAndRepairChargeTruncatedPricesOrComeFreeWithAds()
    {
        // Car 2 at 0.05 fuel and 0.03 damage costs 237 to refill and 485 to repair, the same
        // prices the Go test expects.
        PlayerPrefs.SetInt("CarInUse", 2);
        PlayerPrefs.SetFloat("FuelPP2", 0.05f);
        PlayerPrefs.SetFloat("DamagePP2", 0.03f);
        PlayerPrefs.SetInt("EarnedVDollar", 236);
        Scene4LevelManager shop = Shop();

        // At 236, one short, nothing changes; at 237 the refill spends the whole balance, fills
        // both the pref and the bar, and closes the popup.
        shop.RefillUI();
        shop.RefillUsingVD();
        Assert.True(shop.InsufficientVD.activeSelf);
        Assert.Equal(0.05f, PlayerPrefs.GetFloat("FuelPP2"));
        PlayerPrefs.SetInt("EarnedVDollar", 237);
        shop.RefillUsingVD();
        Assert.Equal(0, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal("0", shop.cashManager.VDTxt.text);
        Assert.Equal(1f, PlayerPrefs.GetFloat("FuelPP2"));
        Assert.Equal(1f, shop.fuelBar.fillAmount);
        Assert.False(shop.RefillPopUp.activeSelf);

        shop.RepairUI();
        // With the balance now 0 the repair fails; at 500 it succeeds and leaves 500 − 485 = 15.
        shop.RepairUsingVD();
        Assert.Equal(0.03f, PlayerPrefs.GetFloat("DamagePP2"));
        PlayerPrefs.SetInt("EarnedVDollar", 500);
        shop.RepairUsingVD();
        Assert.Equal(15, PlayerPrefs.GetInt("EarnedVDollar"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("DamagePP2"));

        PlayerPrefs.SetFloat("FuelPP2", 0.2f);
        PlayerPrefs.SetFloat("DamagePP2", 0.2f);
        // Stepping away and back reloads car 2's bars from the 0.2 values; both ad paths then fill
        // fuel and damage without touching the 15 balance.
        shop.next();
        shop.previous();
        shop.RefillUsingADs();
        shop.RepairUsingAds();
        Assert.Equal(1f, PlayerPrefs.GetFloat("FuelPP2"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("DamagePP2"));
        Assert.Equal(15, PlayerPrefs.GetInt("EarnedVDollar"));
    }
}
