/*
 * Covers the wheel-driven truck scene and the sign-in plugin. The truck's controller sets motor
 * and brake torque on wheel colliders, and the physics step turns that torque into movement, which
 * the tests read after timed runs. The plugin test checks its version constants and an app-state
 * client that rejects saving.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.Native;
using UnityEngine;
using Xunit;

public class OtherTests : Play
{
    static TruckController Controller { get { return Script<TruckController>(); } }

    [Fact]
    public void WheelTruckDrivesBrakesAndReturnsToTheResetPoint()
    {
        Open("WheelTruck");
        string wheel = Get<Transform>("FL").up.ToString();
        Do("touchDownForword");
        Engine.Run(2);
        // Holding forward gives the rear wheels 140 torque and no brake, and two seconds bring the
        // speed along z to between 10 and 12.
        Assert.Equal(new[] { 140f, 0f }, new[] { Controller.RearLeftWheel.motorTorque, Controller.RearLeftWheel.brakeTorque });
        float speed = Truck.velocity.magnitude;
        Assert.InRange(Truck.velocity.z, 10, 12);
        Assert.True(Controller.RearLeftWheel.rpm > 0);
        // The wheel meshes spin and follow the colliders: FL's up vector turns, RR stays at height
        // 0.5, and the move object tracks the truck.
        Assert.NotEqual(wheel, Get<Transform>("FL").up.ToString());
        Assert.Equal(0.5f, Get<Transform>("RR").position.y, 3);
        Assert.Equal(Truck.position.ToString(), Get<Transform>("move").position.ToString());
        Do("touchUpForword");
        Engine.Run(1);
        // Releasing applies a brake of 30, which takes between 1 and 1.25 off the speed in one
        // second.
        Assert.Equal(30, Controller.RearLeftWheel.brakeTorque);
        Assert.InRange(Truck.velocity.magnitude, speed - 1.25f, speed - 1);
        Input.Press("down");
        Engine.Frame();
        Assert.Equal(-100, Controller.RearRightWheel.motorTorque);
        // A position of (3, -1, 40) is sent back to the reset point at (0, 1, 0) on the next
        // frame.
        Truck.position = new Vector3(3, -1, 40);
        Engine.Frame();
        Assert.Equal(new Vector3(0, 1, 0).ToString(), Truck.position.ToString());
    }

    [Fact]
    public void WheelTruckStopsDrivingAboveTopSpeed()
    {
        Open("WheelTruck");
        // topSpeed is compared in km/h, speed times 3.6, so the truck should level off near 10 and
        // switch from motor torque to a brake of 30.
        Controller.topSpeed = 10;
        Input.Press("up");
        Engine.Run(1);
        Assert.InRange(Truck.velocity.magnitude * 3.6f, 10, 11);
        Assert.Equal(new[] { 0f, 30f }, new[] { Controller.RearLeftWheel.motorTorque, Controller.RearLeftWheel.brakeTorque });
    }

    [Fact]
    public void PluginVersionAndUnsupportedAppState()
    {
        Assert.Equal("plugin 0.9.20 (2336)\napp state: saved state is not supported", Host.Do("plugin"));
        Assert.Equal(new[] { "00911", "00915", "00920" }, new[] { PluginVersion.VersionKeyCPP, PluginVersion.VersionKeyU5, PluginVersion.VersionKey });
        Assert.Equal(0, PluginVersion.MinGmsCoreVersionCode);
        // The client keeps the given message for UpdateState's NotImplementedException and refuses
        // a null message.
        var client = new UnsupportedAppStateClient("no saved games");
        Assert.Equal("no saved games", Assert.Throws<NotImplementedException>(() => client.UpdateState(1, new byte[0], null)).Message);
        Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
    }
}
