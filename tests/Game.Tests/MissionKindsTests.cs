/*
 * Covers mission scripts with their own rules: races, chases, bomb and treasure objectives,
 * ambulance waypoints, a cop-car switch and a moving platform. Scene.Mission builds a level
 * together with the player car. Trigger scripts such as finish lines get their level through
 * Trigger, and Scene.Enter fires their collision handling with a chosen object. Host.Run advances
 * simulated time, so each timing assertion brackets the moment an event must happen between two
 * run lengths.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionKindsTests
{
    public MissionKindsTests() { Scene.Fresh(); }

    /// <summary>
    /// Builds a trigger of the given type and stores the level in the first field that GetFields
    /// returns. Every trigger type used here must therefore expose its level reference as that
    /// first public field.
    /// </summary>
    static MonoBehaviour Trigger(Type type, MonoBehaviour level)
    {
        return Scene.Build(type, t => t.GetType().GetFields()[0].SetValue(t, level));
    }

    [Theory]
    [InlineData(typeof(Level2), typeof(Level2WinLost))]
    [InlineData(typeof(Level6), typeof(Level6WinLost))]
    [InlineData(typeof(Level10), typeof(Level10WinLost))]
    [InlineData(typeof(Level14), typeof(Level14WinLost))]
    public void RaceCountsDownAndTheFirstCarHomeDecides(Type race, Type finish)
    {
        // dynamic lets one body drive Level2, 6, 10 and 14, which expose the same member names.
        dynamic level = Scene.Mission(race);
        GameObject player = Scene.Player();
        GameObject rival = GameObject.Find("aiplayer");
        // Before the countdown the rival is idle: its input is off and its projector hidden. It
        // also has its own projector and a body colour that differs from the player's white.
        Assert.False(rival.GetComponent<EVP.VehicleStandardInput>().enabled);
        Assert.False(rival.GetComponent<Customizations>().projector.gameObject.activeSelf);
        Assert.NotSame(player.GetComponent<Customizations>().projector, rival.GetComponent<Customizations>().projector);
        Color playerColor = player.transform.Find("CarBody").GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color");
        Assert.Equal(Color.white, playerColor);
        Assert.NotEqual(playerColor, rival.transform.Find("CarBody").GetComponent<MeshRenderer>().material.GetColor("_Color"));

        // Countdown: "3" at start, "2" after 1 s, "1" after 2 s, then "GO" after 3 s with random
        // AI input on. Within another 0.2 s the label clears and the car controls appear.
        Assert.Equal("3", level.Timer.text);
        Host.Run(1f);
        Assert.Equal("2", level.Timer.text);
        Host.Run(1f);
        Assert.Equal("1", level.Timer.text);
        Assert.False(rival.GetComponent<EVP.VehicleRandomInput>().enabled);
        Host.Run(1f);
        Assert.Equal("GO", level.Timer.text);
        Assert.True(rival.GetComponent<EVP.VehicleRandomInput>().enabled);
        Assert.False(level.CarControl.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(string.Empty, level.Timer.text);
        Assert.True(level.CarControl.activeSelf);

        // The rival's CarBody crosses first and the player second, so the level shows a loss. The
        // reversed order after the reset gives a win, so the first car across decides, and either
        // the rival's root or its CarBody counts.
        MonoBehaviour line = Trigger(finish, level);
        Scene.Enter(line, rival.transform.Find("CarBody").gameObject);
        Scene.Enter(line, player);
        Assert.True(level.lossUI.activeSelf);
        Assert.False(level.wonUI.activeSelf);

        Host.Reset();
        level = Scene.Mission(race);
        line = Trigger(finish, level);
        Scene.Enter(line, Scene.Player());
        Scene.Enter(line, GameObject.Find("aiplayer"));
        Assert.True(level.wonUI.activeSelf);
        Assert.False(level.lossUI.activeSelf);
    }

    [Theory]
    [InlineData(typeof(Level3), typeof(Level3Lost), "aiplayer", "myplayer")]
    [InlineData(typeof(Level8), typeof(Level8Lost), "aiplayer", "myplayer")]
    [InlineData(typeof(Level4), typeof(Level4Lost), "myplayer", "aiplayer")]
    public void ChaseIsLostWhenTheRightCarReachesTheLine(Type chase, Type lost, string loser, string other)
    {
        // A car named aiplayer is created here. In Levels 3 and 8 the rival reaching the line
        // loses; in Level4 the roles swap and the player reaching it loses.
        dynamic level = Scene.Mission(chase);
        GameObject rival = new GameObject("aiplayer");
        MonoBehaviour line = Trigger(lost, level);
        // The other car entering first must leave the loss panel hidden.
        Scene.Enter(line, GameObject.Find(other));
        Assert.False(level.lossUI.activeSelf);
        Scene.Enter(line, GameObject.Find(loser));
        Assert.True(level.lossUI.activeSelf);
        Assert.Equal("\"Mission Failed\"", level.LostTxt.text);
    }

    [Fact]
    public void Level4SpawnsAtBUntilResetClicked()
    {
        // level4Spawn 1 places the chosen car at spawnPointB (z 9) and shows the reset button.
        // resetClick sets the flag to 0 and shows no message.
        PlayerPrefs.SetInt("level4Spawn", 1);
        PlayerPrefs.SetString("carChoice", "Car_1");
        Level4 level = Scene.Build<Level4>(l =>
        {
            l._cars = new[] { Scene.Car("Car_1") };
            l.spawnPointB = new GameObject("B");
            l.spawnPointB.transform.position = new Vector3(5f, 0f, 9f);
        });
        Assert.True(level.resetBtn.activeSelf);
        Assert.Equal(9f, Scene.Player().transform.position.z);
        Application.LoadLevel("Level4");
        level.resetClick();
        Assert.Equal(0, PlayerPrefs.GetInt("level4Spawn"));
        Assert.Null(Scene.Message());
        Assert.Equal("Level4", Application.loadedLevelName);
    }

    [Fact]
    public void Level7BombPlantedInTimeWins()
    {
        Level7 level = Scene.Mission<Level7>();
        // The bomb timer counts down from 90 s: as the timeout test shows, it reaches "0" between
        // 89.9 s and 90.1 s.
        Assert.StartsWith("01 : 29 : ", level.Timer.text);
        // Holding shows the bar; releasing after 1 s hides it, and the progress is lost, since 4
        // more seconds bring no win.
        level.BombDownClick();
        Assert.True(level.BombBarObject.activeSelf);
        Host.Run(1f);
        level.BombUpClick();
        Assert.False(level.BombBarObject.activeSelf);
        Host.Run(4f);
        Assert.False(level.wonUI.activeSelf);

        // A new hold restarts the fill at 0, and an unbroken 4.2 s hold wins and hides the bomb
        // button.
        level.BombDownClick();
        Assert.Equal(0f, level.BombBar.fillAmount);
        Host.Run(4.2f);
        Assert.True(level.wonUI.activeSelf);
        Assert.False(level.BombBtn.activeSelf);
    }

    [Fact]
    public void Level7TimeOutShakesTheCameraThenLoses()
    {
        Level7 level = Scene.Mission<Level7>();
        // Once the timer hits 0 the camera shakes, and the loss appears between 92.9 s and 93.2 s,
        // at which point the shake component is destroyed.
        Host.Run(89.9f, 0.1f);
        Assert.False(level.cameraShake.enabled);
        Host.Run(0.2f, 0.1f);
        Assert.Equal("0", level.Timer.text);
        Assert.True(level.cameraShake.enabled);
        Host.Run(2.8f, 0.1f);
        Assert.False(level.lossUI.activeSelf);
        Host.Run(0.3f, 0.1f);
        Assert.True(level.lossUI.activeSelf);
        Assert.True(level.cameraShake == null);
    }

    [Fact]
    public void Level9TreasureThenBombStartsTheTimer()
    {
        Level9 level = Scene.Mission<Level9>();
        // TreasureClick removes the treasure and swaps its button for the bomb button; clicking
        // again once the treasure is gone must not bring the bomb button back.
        level.TreasureBtn.SetActive(true);
        level.TreasureClick();
        Host.Step();
        Assert.True(level.Treasure == null);
        Assert.False(level.TreasureBtn.activeSelf);
        Assert.True(level.BombBtn.activeSelf);
        level.BombBtn.SetActive(false);
        level.TreasureClick();
        Assert.False(level.BombBtn.activeSelf);

        // A 4.2 s hold plants the bomb and starts the timer. After release, shaking begins between
        // 89.5 s and 90.1 s, and the loss is shown by 93.2 s.
        level.BombDownClick();
        Host.Run(4.2f);
        Assert.True(level.Bomb.activeSelf);
        Assert.True(level.startTimer);
        Assert.True(level.Timer.gameObject.activeSelf);
        level.BombUpClick();
        Host.Run(89.5f, 0.1f);
        Assert.False(level.cameraShake.enabled);
        Host.Run(0.6f, 0.1f);
        Assert.True(level.cameraShake.enabled);
        Assert.Equal("0", level.Timer.text);
        Host.Run(3.1f, 0.1f);
        Assert.True(level.lossUI.activeSelf);
    }

    [Fact]
    public void Level15BombGoesOffFifteenSecondsAfterPlanting()
    {
        // Level15's countdown is 15 s: no shake at 14.5 s, and by 15.1 s the shake starts and
        // destory1, destory2 and Timer are destroyed. The bomb itself is destroyed by 16.2 s, with
        // no loss panel.
        Level15 level = Scene.Mission<Level15>();
        level.TreasureClick();
        Assert.True(level.BombBtn.activeSelf);
        level.BombDownClick();
        Host.Run(4.2f);
        Assert.True(level.Bomb.activeSelf);
        Assert.True(level.Timer.gameObject.activeSelf);
        level.BombUpClick();
        Host.Run(14.5f, 0.1f);
        Assert.False(level.cameraShake.enabled);
        Host.Run(0.6f, 0.1f);
        Assert.True(level.cameraShake.enabled);
        Assert.True(level.destory1 == null && level.destory2 == null && level.Timer == null);
        Assert.False(level.Bomb == null);
        Host.Run(1.1f, 0.1f);
        Assert.True(level.Bomb == null);
        Assert.False(level.lossUI.activeSelf);
    }

    [Fact]
    public void AmbulanceFollowsWaypointsAndReachingWp9LosesLevel11()
    {
        // The ambulance heads toward wp1 along +x and covers 10 to 12.01 units in 1 s.
        Level11 level = Scene.Mission<Level11>();
        Ambulance ambulance = Scene.Build<Ambulance>(a => a.MainScript = level);
        ambulance.gameObject.AddComponent<Collider>();
        ambulance.wp = 1;
        ambulance.wp1.position = new Vector3(50f, 0f, 0f);
        Host.Run(1f);
        Assert.True(ambulance.transform.forward.x > 0.1f);
        Assert.InRange(Vector3.Distance(ambulance.transform.position, Vector3.zero), 10f, 12.01f);

        // A waypoint tagged AMBTag moves wp from 1 to 2, and its collider is the first one passed
        // to collision ignoring. Touching WP9 then loses Level11.
        GameObject waypoint = new GameObject("wp1");
        waypoint.tag = "AMBTag";
        Scene.Enter(ambulance, waypoint);
        Assert.Equal(2, ambulance.wp);
        Assert.Same(waypoint.GetComponent<Collider>(), Host.ignoredCollisions[0].Key);
        Scene.Enter(ambulance, new GameObject("WP9"));
        Assert.True(level.lossUI.activeSelf);

        // Two immediate touches of the same waypoint leave Ambulance1 at wp 1; after 1 s, another
        // touch moves it to 2.
        Ambulance1 ambulance1 = Scene.Build<Ambulance1>();
        Scene.Enter(ambulance1, waypoint);
        Scene.Enter(ambulance1, waypoint);
        Assert.Equal(1, ambulance1.wp);
        Host.Run(1f);
        Scene.Enter(ambulance1, waypoint);
        Assert.Equal(2, ambulance1.wp);
    }

    [Fact]
    public void Level11CopSwitch()
    {
        Level11 level = Scene.Mission<Level11>();
        // CopCarIn and CopCarOut show and hide the switch button. After a frame, DestroyMyPlayer
        // has removed the player car, set switchedCar, shown the money bus and destroyed the
        // button and both listed objects.
        level.CopCarIn();
        Assert.True(level.SwitchCopBtn.activeSelf);
        level.CopCarOut();
        Assert.False(level.SwitchCopBtn.activeSelf);
        level.DestroyMyPlayer();
        Host.Step();
        Assert.True(level.switchedCar);
        Assert.True(level.MoneyBus.activeSelf);
        Assert.Null(Scene.Player());
        Assert.True(level.SwitchCopBtn == null && level.DestoryGameObject1 == null && level.DestoryGameObject2 == null);
    }

    [Fact]
    public void Level13CarRidesThePlatform()
    {
        PlayerPrefs.SetString("carChoice", "Car_1");
        Level13 level = Scene.Build<Level13>(l =>
        {
            l._cars = new[] { Scene.Car("Car_1") };
            l.TransformForCar = new GameObject("Platform");
            l.TransformForCar.transform.position = new Vector3(0f, 2f, 0f);
        });
        // The player starts with no parent. Within 0.1 s it is parented to TransformForCar and
        // made kinematic, so moving the platform to z 30 carries the car with it at height 2.
        GameObject player = Scene.Player();
        Host.Step();
        Assert.Null(player.transform.parent);
        Host.Run(0.1f);
        Assert.Same(level.TransformForCar.transform, player.transform.parent);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        level.TransformForCar.transform.position = new Vector3(0f, 2f, 30f);
        Assert.Equal(30f, player.transform.position.z);
        Assert.Equal(2f, player.transform.position.y);
    }
}
