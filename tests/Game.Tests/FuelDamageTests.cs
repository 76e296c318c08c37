/*
 * Runs a mission scene whose chosen car, Car_1 unless a test sets carChoice, is the player. The
 * tests then move that car and send it collisions, checking the fuel and damage bars, the keys
 * FuelPP1 and DamagePP1, and the loss screen. Keys belonging to the other car are expected to stay
 * as seeded.
 */
using UnityEngine;
using Xunit;

public class FuelDamageTests
{
    public FuelDamageTests() { Scene.Fresh(); }

    /// <summary>
    /// Spreads the distance over frames so each step sees only part of it: 100 units over 50 frames
    /// is 2 per frame.
    /// </summary>
    static void Drive(GameObject car, float units, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            car.transform.Translate(Vector3.forward * (units / frames));
            Host.Step();
        }
    }

    static void Hit(GameObject car, int times)
    {
        // Stands in for physics reporting a hit; no contact data is needed.
        for (int i = 0; i < times; i++) car.SendMessage("OnCollisionEnter", new Collision());
    }

    [Fact]
    public void DrivingUsesFuelAndHitsDamageTheChosenCar()
    {
        PlayerPrefs.SetFloat("FuelPP0", 0.3f);
        PlayerPrefs.SetFloat("DamagePP0", 0.3f);
        PlayerPrefs.SetFloat("DamagePP1", 0.5f);
        Level1 level = Scene.Mission<Level1>();
        GameObject car = Scene.Player();
        // FuelPP1 is unset, so the tank starts full; damage starts from the 0.5 stored for car 1.
        Assert.Equal(1f, level.VFB.verticle.fillAmount);
        Assert.Equal(0.5f, level.damageBar.fillAmount);

        // 100 units burn 0.1 of the tank; two hits take damage from 0.5 to 0.25, so each hit costs
        // 0.125.
        Drive(car, 100f, 50);
        Assert.Equal(0.9f, level.VFB.verticle.fillAmount, 4);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("FuelPP1"), 4);
        Hit(car, 2);
        Assert.Equal(0.25f, level.damageBar.fillAmount);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("DamagePP1"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("FuelPP0"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("DamagePP0"));

        // Two more hits bring damage to 0, and the loss screen shows the damage text.
        Hit(car, 2);
        Assert.Equal(0f, PlayerPrefs.GetFloat("DamagePP1"));
        Assert.Equal(0, PlayerPrefs.GetInt("FullyDamage"));
        Assert.Equal("\"Fully Damage. Please Repair from Garage\"", level.LostTxt.text);
        Assert.True(level.lossUI.activeSelf);
    }

    [Fact]
    public void EmptyTankEndsTheMissionWithTheFuelMessage()
    {
        PlayerPrefs.SetFloat("FuelPP1", 0.05f);
        Level1 level = Scene.Mission<Level1>();
        // 60 units at 0.1 per 100 would need 0.06, more than the 0.05 left; the stored value is
        // expected to stop at 0, and one more frame brings up the loss screen.
        Drive(Scene.Player(), 60f, 6);
        Host.Step();
        Assert.Equal(0f, PlayerPrefs.GetFloat("FuelPP1"));
        Assert.Equal(0, PlayerPrefs.GetInt("OutOfFuel"));
        Assert.Equal("\"Out of Fuel. Please Refill from Garage\"", level.LostTxt.text);
        Assert.True(level.lossUI.activeSelf);
    }

    [Fact]
    public void UnFuelAndUnRepairStopUseAndDamage()
    {
        // With both flags set, 2000 units of driving and ten hits leave both bars full.
        PlayerPrefs.SetInt("UnFuel", 1);
        PlayerPrefs.SetInt("UnRepair", 1);
        Level1 level = Scene.Mission<Level1>();
        Drive(Scene.Player(), 2000f, 20);
        Hit(Scene.Player(), 10);
        Assert.Equal(1f, level.VFB.verticle.fillAmount);
        Assert.Equal(1f, level.damageBar.fillAmount);
        Assert.False(level.lossUI.activeSelf);
    }

    [Fact]
    public void RaceRivalTakesNoDamage()
    {
        // Hits on the rival change nothing and never write DamagePP1; a single hit on the player
        // takes 0.125.
        Level2 level = Scene.Mission<Level2>();
        Hit(GameObject.Find("aiplayer"), 10);
        Assert.Equal(1f, level.damageBar.fillAmount);
        Assert.False(PlayerPrefs.HasKey("DamagePP1"));
        Hit(Scene.Player(), 1);
        Assert.Equal(0.875f, level.damageBar.fillAmount);
    }
}
