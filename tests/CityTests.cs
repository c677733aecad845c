/*
 * Plays the City driving scene through Play's helpers and checks what the player should see:
 * lighting and weather for each location, how wheel torque and steering move the truck, coin
 * pickups, overtakes and scoring, where traffic is placed, crashes, the pause menu and the road
 * pieces. Each test starts with Open, then drives the scene with Do commands, Input presses and
 * Engine frames or timed runs, and reads objects back by name or tag. Drive and Truck look things
 * up afresh on each use, so they stay valid after a test reopens the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CityTests : Play
{
    /// <summary>
    /// Looked up through Script on every access, which throws unless the scene holds exactly one
    /// driving script.
    /// </summary>
    static City_Truck_Controller Drive { get { return Script<City_Truck_Controller>(); } }
    /// <summary>
    /// True while the named particle system plays; the weather checks use this rather than whether
    /// the object is enabled.
    /// </summary>
    static bool Weather(string name) { return Get<ParticleSystem>(name).isPlaying; }

    [Fact]
    public void StartSetsDayWeatherOrNight()
    {
        // Location 1 is expected to be daytime: sun and light button on, no headlights, no
        // weather, and with soundImage unset the volume shows its on icon.
        Open("City", "PlayerLocation", 1);
        Assert.True(On("SunLight") && On("LightBT") && On("ScreenMenu"));
        Assert.False(On("CarFocusLight") || On("leftheadlight1") || Weather("SnowFall") || Weather("RainFall") || On("GameOverMenu") || On("pushMenu"));
        Assert.Equal("volOnIcon", Image("volIcon"));
        Open("City", "PlayerLocation", 2);
        // Location 2 starts exactly one of the two weathers; the loop then waits up to six
        // 20-second runs for snow to give way to rain, and the next assert fails if it never does.
        Assert.True(Weather("SnowFall") ^ Weather("RainFall"));
        for (int i = 0; i < 6 && Weather("SnowFall"); i++) Engine.Run(20);
        Assert.True(Weather("RainFall") && !Weather("SnowFall"));
        // soundImage 1 switches the volume icon to off, checked below alongside location 3's night
        // lighting.
        Open("City", "PlayerLocation", 3, "soundImage", 1);
        Assert.True(On("CarFocusLight") && On("leftheadlight1") && On("leftheadlight2"));
        Assert.False(On("SunLight") || On("LightBT"));
        Assert.Equal("volOffIcon", Image("volIcon"));
    }

    [Fact]
    public void WheelsDriveTheTruckAndSteeringShrinksWithSpeed()
    {
        Open("City");
        // Steering takes effect on the next frame, so the angle is read only after Engine.Frame.
        Do("RightMove");
        Engine.Frame();
        Assert.Equal(10, Drive.l1.steerAngle);
        Do("OnGasDown");
        Engine.Run(0.5f);
        Do("RightMoveUP");
        // Heading is taken after the steer button is released; the physics step turns a body only
        // while some wheel has a nonzero steer angle, so its x part should not change over the
        // next 1.5 s.
        Vector3 heading = Truck.transform.rotation * Vector3.forward;
        Engine.Run(1.5f);
        Assert.Equal(new[] { 0f, heading.x }, new[] { Drive.rw1.steerAngle, (Truck.transform.rotation * Vector3.forward).x });
        Assert.Equal(10, Drive.rw3.motorTorque);
        // About two seconds of motor torque bring the speed near 40, and the speed label is
        // expected to show the same value as a whole number.
        Assert.InRange(Truck.velocity.magnitude, 39.9f, 41);
        Assert.InRange(int.Parse(Text("speed_txtobj")), 39, 41);
        // A positive steer angle turns the body to the right, so the half second of steering
        // carries the truck toward larger x.
        Assert.True(Truck.position.x > 118.5f);
        Assert.Equal("0.0 KM", Text("dist_txtobj"));
        Do("leftMove");
        Engine.Frame();
        // The steer limit shrinks with speed: at 40 it is -10 + 8 * 40 / 120, about -7.33, so the
        // range allows a speed between 40 and 41 plus a little rounding.
        Assert.InRange(Drive.l1.steerAngle, -10 + 8 * 40 / 120f - 0.1f, -10 + 8 * 41 / 120f);
        Do("leftMoveUP", "OnGasUp");
        float coasting = Truck.velocity.magnitude;
        Engine.Run(1);
        // With no torque on the wheels the physics step adds no force and has no drag, so the
        // speed should hold to three decimals.
        Assert.Equal(coasting, Truck.velocity.magnitude, 3);
        Input.Press("up");
        Engine.Run(2);
        // Three more seconds of driving lift the one-decimal distance label from 0.0 to 0.1 KM.
        Assert.Equal("0.1 KM", Text("dist_txtobj"));
        Input.Release("up");
        Input.Press("down");
        Engine.Frame();
        // Holding down removes motor torque on the next frame; the step's brake clamps speed at
        // zero, so one second of braking is expected to stop the truck exactly.
        Assert.Equal(0, Drive.rw3.motorTorque);
        Engine.Run(1);
        Assert.Equal(0, Truck.velocity.magnitude);
        // control123 1 selects tilt steering: a tilt of -0.5 gives a steer angle of -5, the truck
        // heads toward smaller x, and the left and right buttons are hidden.
        Open("City", "control123", 1);
        Do("tilt -0.5", "OnGasDown");
        Engine.Run(2);
        Assert.Equal(-5, Drive.l1.steerAngle);
        Assert.True(Truck.position.x < 117.5f);
        Assert.False(On("LeftBT") || On("RightBT"));
    }

    [Fact]
    public void TrafficCoinsOvertakesAndScore()
    {
        Open("City", "PlayerMode", 2);
        Engine.Run(1);
        // With the random draws seeded, the first coin lands at a lateral position between 107 and
        // 129 and 200 ahead of the truck.
        GameObject coin = GameObject.FindGameObjectWithTag("Coin");
        Assert.InRange(coin.transform.position.x, 107, 129);
        Assert.Equal(200, coin.transform.position.z - Truck.position.z, 0);
        // Moving the truck onto the coin and stepping one frame makes their boxes overlap, which
        // collects it; a destroyed object tests false.
        Truck.position = coin.transform.position;
        Engine.Frame();
        Assert.Equal("$ 1", Text("coin_txtobj"));
        Assert.False(coin);
        GameObject car = GameObject.FindGameObjectWithTag("Enemy_car1");
        // A car placed 1.5 to the side counts as one overtake within 0.1 s, and the resulting
        // score of 18 is saved as the high score.
        car.transform.position = Truck.position + new Vector3(1.5f, 0, 0);
        Engine.Run(0.1f);
        Assert.Equal(1, Drive.overTake);
        Assert.Equal("18", Text("score_txtobj"));
        Assert.Equal(18, PlayerPrefs.GetFloat("highScore"));
        // Jumping 1300 ahead makes the traffic respawn relative to the truck and leaves no coins
        // behind.
        Truck.position = Truck.position + new Vector3(0, 0, 1300);
        Engine.Frame();
        Assert.Equal(new Vector3(122.15f, 1.06f, Truck.position.z + 250).ToString(), GameObject.FindGameObjectWithTag("Enemy").transform.position.ToString());
        Assert.Equal(Truck.position.z + 225, GameObject.FindGameObjectWithTag("Enemy_bus").transform.position.z, 1);
        Assert.Equal(0, Count("Coin"));
        Truck.velocity = new Vector3(0, 0, 110);
        Engine.Run(0.1f);
        // The expected total is 11 + 5 + 15 + 4 = 35, the last two terms being (int)(0.75 * 20)
        // and (int)(5 * 0.1 * 8).
        Assert.Equal(11 + 5 + (int)(1500 / 2000f * 20) + (int)(5 * 0.1f * 8), Drive.MyTotalScore);
    }

    [Fact]
    public void OneWayTrafficIsPlacedBesideTheTruck()
    {
        Open("City", "PlayerMode", 1);
        Truck.position = Truck.position + new Vector3(0, 0, 1300);
        Engine.Frame();
        // In mode 1, after the same jump, the lead car sits at x 121 and 300 ahead, Enemy_car3
        // sits 4 to the right of the truck, and Rev_car1 keeps z 220.
        Assert.Equal(new Vector3(121, 1.22f, Truck.position.z + 300).ToString(), GameObject.FindGameObjectWithTag("Enemy").transform.position.ToString());
        Assert.Equal(Truck.position.x + 4, GameObject.FindGameObjectWithTag("Enemy_car3").transform.position.x, 2);
        Assert.Equal(220, GameObject.FindGameObjectWithTag("Rev_car1").transform.position.z);
    }

    [Fact]
    public void CrashStopsTimeAndPaysTheRun()
    {
        // Starting money of 10 lets the check below show that the run's final score of 55 is
        // added: 10 + 55 = 65.
        Open("City", "PlayerMode", 1, "TotalMoney", 10f);
        Transform main = GameObject.Find("Main Camera").transform;
        float mainZ = main.position.z;
        // A coin 1.5 ahead and a car beside the truck give one pickup and one overtake before the
        // crash.
        Place(Drive.Coin_Prefab, 0, 1.5f);
        GameObject.FindGameObjectWithTag("Enemy_car1").transform.position = Truck.position + new Vector3(1.5f, 0, 0);
        Engine.Frame();
        // Two cars 3.5 ahead should end the run within 1.1 s: time stops, the game-over menu
        // replaces the driving screen, and the main camera ends 5 further along z.
        GameObject.FindGameObjectWithTag("Enemy_car2").transform.position = Truck.position + new Vector3(0, 0, 3.5f);
        GameObject.FindGameObjectWithTag("Enemy_car3").transform.position = Truck.position + new Vector3(0, 0, 3.5f);
        Engine.Run(1.1f);
        Assert.Equal(mainZ + 5, main.position.z, 3);
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("GameOverMenu") && !On("ScreenMenu"));
        Assert.Equal(new[] { "1", "5", "50", "55" }, new[] { "coisT4", "TotalcoisT4", "TotalOvertakeT2", "Finalscore" }.Select(Text));
        Assert.Equal(65, Money, 1);
        // Mode 3 ends the same way but leaves the final score empty and the money at 10.
        Open("City", "PlayerMode", 3, "TotalMoney", 10f);
        GameObject.FindGameObjectWithTag("Enemy_car2").transform.position = Truck.position + new Vector3(0, 0, 3.5f);
        Engine.Run(1.1f);
        Assert.True(On("GameOverMenu"));
        Assert.Equal(new[] { "", "10" }, new[] { Text("Finalscore"), Money.ToString() });
    }

    [Fact]
    public void PauseResumeMenusVolumeAndHeadlights()
    {
        Open("City");
        // pushAlert pauses with timeScale 0, and resume restores it to 1.
        Do("pushAlert");
        Assert.True(On("pushMenu") && !On("ScreenMenu") && Time.timeScale == 0);
        Do("resume");
        Assert.True(!On("pushMenu") && On("ScreenMenu") && Time.timeScale == 1);
        // The volume button toggles the icon and saves soundImage as 1 while sound is off.
        Do("volumeTexture");
        Assert.Equal("volOffIcon", Image("volIcon"));
        Assert.Equal(1, PlayerPrefs.GetInt("soundImage"));
        Do("volumeTexture");
        Assert.Equal("volOnIcon", Image("volIcon"));
        Do("OnHeadLightDown");
        Assert.True(On("leftheadlight1") && On("leftheadlight2"));
        Do("OnHeadLightUp");
        Assert.False(On("leftheadlight1"));
        // Each exit button, pressed from the pause menu, must set timeScale back to 1 itself; the
        // new scene is reported only after the following frame.
        foreach (string[] exit in new[] { new[] { "ReloadScene", "WaterTrack" }, new[] { "mainMenu", "SplashScreen" }, new[] { "OnGarageClick", "Choose_Truck" } })
        {
            Open("City");
            Do("pushAlert", exit[0]);
            Assert.Equal(1, Time.timeScale);
            Engine.Frame();
            Assert.Equal(exit[1], Engine.scene);
        }
    }

    [Fact]
    public void RoadPiecesFollowTheSelectedTruck()
    {
        // carSelected111 2 spawns the player named 12 and places road piece RoadObj1 at z 4666.
        Open("City", "carSelected111", 2);
        Assert.Equal("12", Host.player.name);
        Transform road = GameObject.Find("RoadObj1(Clone)").transform;
        Assert.Equal(4666, road.position.z);
        // The road piece stays put with the truck at z 510 and moves on at 511, here by 501 + 12.8
        // + 1002, to about 6181.8.
        Truck.position = new Vector3(118, 1.06f, 510);
        Engine.Frame();
        Assert.Equal(4666, road.position.z);
        Truck.position = new Vector3(118, 1.06f, 511);
        Engine.Frame();
        Assert.Equal(4666 + 501 + 12.8f + 1002, road.position.z, 1);
        // At z 1012 the second piece moves, to 4666 + 1002 + 5 - 711 + 1002 = 5964.
        Truck.position = new Vector3(118, 1.06f, 1012);
        Engine.Frame();
        Assert.Equal(4666 + 1002 + 5 - 711 + 1002, GameObject.Find("RoadObj2(Clone)").transform.position.z, 1);
        // carSelected111 7 spawns the player named 4 with three road pieces.
        Open("City", "carSelected111", 7);
        Assert.Equal("4", Host.player.name);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("RoadObj")));
    }
}
