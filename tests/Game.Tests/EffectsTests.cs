/*
 * Builds single effect scripts, advances simulated time with Host.Run or Host.Step, and checks
 * positions and rotations against values that follow from a rate multiplied by elapsed time. Near
 * compares within a tolerance because float sums drift when time is stepped frame by frame. Turns
 * about z are checked through the quaternion's z component, which equals sin(angle / 2).
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
    public EffectsTests() { Scene.Fresh(); }

    static void Near(float expected, float actual, float tolerance = 0.01f) { Assert.InRange(actual, expected - tolerance, expected + tolerance); }

    [Fact]
    public void SceneEffectsMoveAndTurnTheirObjects()
    {
        // Over one second in 0.1 s steps, the mover is expected to travel 5 units along x, and the
        // 90°/s spinner to end up facing +x.
        MoveForward mover = Scene.Build<MoveForward>();
        Rotation spinner = Scene.Build<Rotation>(r => r.rotSpeed = 90f);
        Rotation1 wheel = Scene.Build<Rotation1>();
        TireRotation tire = Scene.Build<TireRotation>();
        // With smoothing off, the looker snaps to face the target straight down -z.
        LookAtTargetController looker = Scene.Build<LookAtTargetController>(l => l.smooth = false);
        looker.Target.position = new Vector3(0f, 0f, -10f);
        Host.Run(1f, 0.1f);

        Near(5f, mover.transform.position.x);
        Near(1f, spinner.transform.forward.x);
        // A z component of sin(5°) means a 10° turn about z, and sin(10°) means a 20° turn.
        Near(Mathf.Sin(5f * Mathf.PI / 180f), wheel.transform.rotation.z);
        Near(Mathf.Sin(10f * Mathf.PI / 180f), tire.transform.rotation.z);
        Near(-1f, looker.transform.forward.z);

        // With smoothing on, a single 0.05 s frame turns the looker only part of the way toward
        // +x.
        looker.smooth = true;
        looker.Target.position = new Vector3(10f, 0f, 0f);
        Host.Step(0.05f);
        Assert.InRange(looker.transform.forward.x, 0.05f, 0.9f);
    }

    [Fact]
    public void FlightRollsUpThenDownEveryThreeSeconds()
    {
        // The roll's sign flips every three seconds: positive before 3 s, negative by 5.9 s and
        // positive again by 8.9 s.
        Flight flight = Scene.Build<Flight>(f => f.i = 1);
        Host.Run(2.9f, 0.1f);
        Assert.True(flight.transform.rotation.z > 0f);
        Host.Run(3f, 0.1f);
        Assert.True(flight.transform.rotation.z < 0f);
        Host.Run(3f, 0.1f);
        Assert.True(flight.transform.rotation.z > 0f);
    }

    [Fact]
    public void TweensMoveBandsInAndBobForever()
    {
        MoveIn bands = Scene.Build<MoveIn>(m =>
        {
            m.upperBand.SetActive(true);
            m.lowerBand.SetActive(true);
        });
        MoveLeftRight bobber = Scene.Build<MoveLeftRight>();
        // Times add up across calls: the bands are still moving at 0.3 s and rest at -39 by 1.1 s;
        // the bobber is at -1 at 2.55 s, at 0 at 5.05 s, halfway at 6.3 s and at -1 again at 7.55
        // s.
        Host.Run(0.3f);
        Assert.True(bands.upperBand.transform.position.y < -30f);
        Host.Run(0.8f);
        Near(-39f, bands.upperBand.transform.position.y);
        Near(-39f, bands.lowerBand.transform.position.y);

        Host.Run(1.45f);
        Near(-1f, bobber.transform.position.y, 0.05f);
        Host.Run(2.5f);
        Near(0f, bobber.transform.position.y, 0.05f);
        Host.Run(1.25f);
        Near(-0.5f, bobber.transform.position.y, 0.05f);
        Host.Run(1.25f);
        Near(-1f, bobber.transform.position.y, 0.05f);
    }

    [Fact]
    public void ShowroomPartsSwitchOffAndSparksBurnOut()
    {
        GameObject player = new GameObject("myplayer");
        GameObject showroom = new GameObject("Car_3");
        // The Wheel child is added before activation; only the copy under the object named Car_3,
        // not the one under myplayer, is expected to switch it off.
        NetwheelFix playing = Scene.Build<NetwheelFix>(n => new GameObject("Wheel").transform.parent = n.transform);
        NetwheelFix shown = Scene.Build<NetwheelFix>(n => new GameObject("Wheel").transform.parent = n.transform);
        playing.transform.parent = player.transform;
        shown.transform.parent = showroom.transform;
        // The loose spark is expected gone between 0.9 s and 1.1 s, while the one under myplayer
        // stays.
        SparkSelfDestory stuck = Scene.Build<SparkSelfDestory>();
        SparkSelfDestory loose = Scene.Build<SparkSelfDestory>();
        stuck.transform.parent = player.transform;
        ParticleCamera particles = Scene.Build<ParticleCamera>(p => p.gameObject.AddComponent<ParticleSystemRenderer>());
        Host.Run(0.9f);
        Assert.True(playing.transform.Find("Wheel").gameObject.activeSelf);
        Assert.False(shown.transform.Find("Wheel").gameObject.activeSelf);
        Assert.Equal("Particles", particles.GetComponent<ParticleSystemRenderer>().sortingLayerName);
        Assert.False(loose == null);
        Host.Run(0.2f);
        Assert.True(loose == null);
        Assert.False(stuck == null);
    }

    [Fact]
    public void ShadowFollowsTheSunAndTheCameraShakesThenReturns()
    {
        GameObject sun = new GameObject("Sun");
        sun.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        GameObject car = Scene.Car("Car_1");
        // Scene.Car parks cars under an inactive parent, so moving this one to the root makes it
        // active.
        car.transform.parent = null;
        Customizations shadow = car.GetComponent<Customizations>();
        shadow.sunObject = sun;
        shadow.startShad = true;
        // Made directly rather than as a Build placeholder, so the shake starts enabled; by 1.1 s
        // it is back at its start position and disabled.
        CameraShake shake = Scene.Make<CameraShake>("Main Camera");
        shake.transform.position = new Vector3(0f, 5f, -10f);
        Host.Step();
        // A sun turned 90° about y puts the projector at local x -1 and local z 0.
        Near(-1f, shadow.projector.transform.localPosition.x);
        Near(0f, shadow.projector.transform.localPosition.z);

        Host.Run(0.5f);
        Assert.NotEqual(-10f, shake.transform.position.z);
        Assert.True(shake.enabled);
        Host.Run(0.6f);
        Assert.Equal(new Vector3(0f, 5f, -10f), shake.transform.position);
        Assert.False(shake.enabled);
    }
}
