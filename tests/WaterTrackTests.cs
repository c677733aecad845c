/*
 * Tests the WaterTrack scene, whose Truck_Drive script runs the player truck, traffic, coins,
 * scoring, crashes and menus. Road opens the scene with PlayerMode, carSelected111 and any extra
 * prefs, then clears traffic. Tests can then Place chosen prefabs at an x and z offset from the
 * truck and watch how they behave over frames. Modes 1, 2 and 3 differ in the traffic mix,
 * oncoming cars, coin spawning and which score texts are shown. Speeds, positions and texts are
 * checked within narrow ranges after fixed run times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaterTrackTests : Play
{
    /// <summary>
    /// The script is looked up again on every read, so after each Open it refers to the newly
    /// opened scene.
    /// </summary>
    static Truck_Drive Drive { get { return Script<Truck_Drive>(); } }

    /// <summary>The drive in the given mode and truck, with no traffic.</summary>
    static void Road(int mode = 1, int truck = 0, params object[] prefs)
    {
        // PlayerMode and carSelected111 go first, and the extra prefs are appended as further
        // key/value pairs.
        Open("WaterTrack", new object[] { "PlayerMode", mode, "carSelected111", truck }.Concat(prefs).ToArray());
        ClearTraffic();
    }

    [Fact]
    public void StartPlacesTrafficAndCoinsPerMode()
    {
        Open("WaterTrack", "PlayerMode", 1);
        Assert.Contains("ad: banner hidden", log.ToString());
        Assert.True(Playing("truckStart") && Playing("playAreaMusic") && On("score_txtobj") && On("r1"));
        Assert.False(On("GameOverMenu") || On("pushMenu") || On("dashboard") || On("loadingmenu"));
        Assert.Equal("volOnIcon", Image("volIcon"));
        // Mode 1 starts with five Enemy cars and no Rev_car2, and two coins exist after 1.1 s.
        Assert.Equal(new[] { 5, 0 }, new[] { Count("Enemy"), Count("Rev_car2") });
        Engine.Run(1.1f);
        Assert.Equal(2, Count("Coin"));
        Open("WaterTrack", "PlayerMode", 2);
        Assert.Equal(new[] { 4, 1, 1, 1, 1 }, new[] { "Enemy", "Rev_car2", "Rev_car4", "Rev_car5", "Enemy_bus" }.Select(Count));
        // The Enemy_bus faces −z: its forward vector's z component is −1.
        Assert.Equal(-1, (GameObject.FindGameObjectWithTag("Enemy_bus").transform.rotation * Vector3.forward).z, 3);
        Assert.Equal(1, Count("Coin"));
        Open("WaterTrack", "PlayerMode", 3);
        // Mode 3 hides the score, distance and coin texts and r1, and in two seconds it spawns no
        // coins while keeping five Enemy cars.
        Assert.False(On("score_txtobj") || On("dist_txtobj") || On("coin_txtobj") || On("r1"));
        Engine.Run(2);
        Assert.Equal(new[] { 5, 0 }, new[] { Count("Enemy"), Count("Coin") });
    }

    [Fact]
    public void GasDrivesUpToTheTrucksTopSpeedAndBrakeSlowsIt()
    {
        Road();
        Do("OnGasDown");
        Engine.Run(5);
        // With the gas held for five seconds, speed settles at 40.2 ± 0.01 and the speed text
        // reads 160. The distance text is z divided by 2000, shown to one decimal, with " KM"
        // added.
        Assert.InRange(Truck.velocity.magnitude, 40.19f, 40.21f);
        Assert.Equal("160", Text("speed_txtobj"));
        Assert.Equal((Truck.position.z / 2000).ToString("0.0") + " KM", Text("dist_txtobj"));
        // One braking frame drops the speed from 40.2 to 40.0. Holding the down key for one second
        // then brings it to 30.
        Do("OnGasUp", "OnBrakeDown");
        Engine.Frame();
        Assert.InRange(Truck.velocity.magnitude, 39.99f, 40.01f);
        Do("OnBrakeUp");
        Input.Press("down");
        Engine.Run(1);
        Assert.InRange(Truck.velocity.magnitude, 29.99f, 30.01f);
    }

    [Fact]
    public void TrucksPastTheListGetTheStrongestTopSpeedAndBrake()
    {
        // Truck index 7 reaches 150.2, and one braking frame costs it 1.8 compared with 0.2 for
        // truck 0.
        Road(1, 7);
        Input.Press("up");
        Engine.Run(12);
        Assert.InRange(Truck.velocity.magnitude, 150.19f, 150.21f);
        Input.Release("up");
        Do("OnBrakeDown");
        Engine.Frame();
        Assert.InRange(Truck.velocity.magnitude, 148.39f, 148.41f);
    }

    [Fact]
    public void SteeringStaysOnTheRoad()
    {
        Road();
        Input.Press("left");
        Engine.Run(1);
        // Steering left for a second stops at x = 2. RightMove for a second stops at x = 7.8.
        Assert.Equal(2, Truck.position.x, 3);
        Input.Release("left");
        Do("RightMove");
        Engine.Run(1);
        Assert.Equal(7.8f, Truck.position.x, 3);
        // When control123 is 1, the LeftBT and RightBT buttons are hidden. A tilt of 0.05 moves
        // the truck right, stays within 5.5 to 7.8, and turns its forward vector toward +x.
        Road(1, 0, "control123", 1);
        Do("tilt 0.05");
        Engine.Run(1);
        Assert.False(On("LeftBT") || On("RightBT"));
        Assert.InRange(Truck.position.x, 5.5f, 7.8f);
        Assert.True((Truck.transform.rotation * Vector3.forward).x > 0);
    }

    [Fact]
    public void TrafficBehindIsMovedAheadAndRoadPiecesLeapfrog()
    {
        Road();
        // A car placed 25 behind the truck is moved on the next frame to a point 250 to 300 ahead,
        // with x between 2.5 and 7.6.
        GameObject car = Place(Drive.Truck1, 1, -25);
        Engine.Frame();
        Assert.InRange(car.transform.position.z - Truck.position.z, 250, 300);
        Assert.InRange(car.transform.position.x, 2.5f, 7.6f);
        // The three road pieces are 66.33 apart. Each time the truck passes 76 + 66.33·i, the
        // rearmost piece jumps forward by 198.99, the length of all three.
        float[] start = { 0, 66.33f, 132.66f };
        string[] moved = { "PATH_1", "PATH_2", "PATH_3", "PATH_1" };
        for (int i = 0; i < 4; i++)
        {
            Truck.position = new Vector3(5, 2.3f, 76 + 66.33f * i);
            Engine.Frame();
            // For example, at i = 3 PATH_1 moves a second time, from 198.99 to 0 + 198.99·2 =
            // 397.98.
            Assert.Equal(start[i % 3] + 198.99f * (1 + i / 3), GameObject.Find(moved[i]).transform.position.z, 2);
        }
        Road(2);
        // In mode 2, an oncoming car placed behind the truck is moved 250 to 300 ahead, into x
        // between 2.5 and 4.5.
        GameObject oncoming = Place(Drive.RevCar2, -1, -25);
        Engine.Frame();
        Assert.InRange(oncoming.transform.position.z - Truck.position.z, 250, 300);
        Assert.InRange(oncoming.transform.position.x, 2.5f, 4.5f);
    }

    [Fact]
    public void CoinsArePickedUpOnceAndLeftCoinsRemoved()
    {
        Road(3);
        // The coin 1.5 ahead is collected. The coin 21 behind and off to the side is destroyed
        // without being counted, so the coin text shows $ 1.
        GameObject coin = Place(Drive.Coin_Prefab, 0, 1.5f);
        GameObject left = Place(Drive.Coin_Prefab, 3, -21);
        Engine.Frame();
        Assert.Equal("$ 1", Text("coin_txtobj"));
        Assert.True(Playing("coinCollect"));
        Assert.False(coin || left);
        Assert.Equal(11, Drive.MyTotalScore);
    }

    [Fact]
    public void ACarLevelWithTheTruckCountsOneOvertake()
    {
        Road(1, 0, "highScore", 3f);
        // Two cars level with the truck on either side each count once, giving 2 overtakes and a
        // score of 10. A stored highScore of 3 is raised to 10, but 300 is left alone.
        Place(Drive.Truck2, 1.2f, 0);
        Place(Drive.Truck3, -1.2f, 0.5f);
        Engine.Run(0.2f);
        Assert.Equal(2, Drive.overTake);
        Assert.Equal("10", Text("score_txtobj"));
        Assert.Equal(10, PlayerPrefs.GetFloat("highScore"));
        Road(1, 0, "highScore", 300f);
        Place(Drive.Truck2, 1.2f, 0);
        Engine.Frame();
        Assert.Equal(300, PlayerPrefs.GetFloat("highScore"));
    }

    [Fact]
    public void CrashStopsTheTruckAndPaysTheCoins()
    {
        Road(1, 0, "TotalMoney", 10f);
        // main's z is taken before the crash; one second after the crash it has moved 4.5 further.
        Transform main = Drive.main;
        float mainZ = main.position.z;
        Place(Drive.Coin_Prefab, 0, 1.5f);
        Place(Drive.Truck1, 1.2f, 0);
        Engine.Frame();
        // Two trucks are placed 3.5 ahead on the frame after the coin and Truck1 have been
        // counted.
        Place(Drive.Truck4, 0, 3.5f);
        Place(Drive.Truck5, 0, 3.5f);
        Engine.Frame();
        Assert.True(Playing("accident"));
        Engine.Run(1);
        Assert.Equal(0, Truck.velocity.magnitude);
        Assert.Equal(mainZ + 4.5f, main.position.z, 3);
        Assert.True(On("GameOverMenu") && !On("ScreenMenu"));
        // With one coin and two overtakes, the texts read 1, 5, 50 and 55, and TotalMoney rises
        // from 10 to 15.
        Assert.Equal(new[] { "1", "5", "50", "55" }, new[] { "coisT4", "TotalcoisT4", "TotalOvertakeT2", "Finalscore" }.Select(Text));
        Assert.Equal(15, Money);
        Assert.Contains("ad: interstitial shown", log.ToString());
        // After a mode 1 crash, the player no longer has Truck_Drive; in free ride (mode 3) it
        // keeps the script.
        Assert.Null(Host.player.GetComponent<Truck_Drive>());
    }

    [Fact]
    public void FreeRideCrashTalliesNothing()
    {
        Road(3, 0, "TotalMoney", 10f);
        Place(Drive.Coin_Prefab, 0, 1.5f);
        Engine.Frame();
        Place(Drive.Truck4, 0, 3.5f);
        Engine.Run(1.1f);
        Assert.True(On("GameOverMenu"));
        // A free-ride crash leaves Finalscore empty and money unchanged at 10.
        Assert.Equal("", Text("Finalscore"));
        Assert.Equal(10, Money);
        Assert.NotNull(Host.player.GetComponent<Truck_Drive>());
    }

    [Fact]
    public void PauseResumeRestartMenuAndGarage()
    {
        Road();
        Do("pushAlert");
        Assert.True(On("pushMenu") && !On("ScreenMenu"));
        // While the pause menu is open, the truck's z stays fixed for a full second. Resume
        // restores timeScale 1 and the engine sound.
        float z = Truck.position.z;
        Engine.Run(1);
        Assert.Equal(z, Truck.position.z);
        Do("resume");
        Assert.True(!On("pushMenu") && On("ScreenMenu") && Playing("carEngine") && Time.timeScale == 1);
        Engine.Frame();
        Assert.True(Truck.position.z > z);
        // ReloadScene shows loadingmenu with timeScale 1, and the reload takes effect on the next
        // frame, putting the truck back at z = 0.
        Do("pushAlert", "ReloadScene");
        Assert.True(On("loadingmenu") && Time.timeScale == 1);
        Engine.Frame();
        Assert.Equal(0, Truck.position.z);
        Do("mainMenu");
        Assert.Contains("ad: interstitial shown", log.ToString());
        Engine.Frame();
        Assert.Equal("SplashScreen", Engine.scene);
        Road();
        // Going to the garage from pause restores timeScale and bgMusic at once; Choose_Truck
        // loads on the next frame.
        Do("pushAlert", "OnGarageClick");
        Assert.True(Playing("bgMusic") && Time.timeScale == 1);
        Engine.Frame();
        Assert.Equal("Choose_Truck", Engine.scene);
    }

    [Fact]
    public void VolumeButtonAndStartIcon()
    {
        Road();
        Do("volumeTexture");
        Assert.Equal("volOffIcon", Image("volIcon"));
        Assert.False(Playing("playAreaMusic"));
        // volumeTexture toggles sound1 and soundImage together; both read 1 while muted.
        Assert.Equal(new[] { 1, 1 }, new[] { "sound1", "soundImage" }.Select(PlayerPrefs.GetInt));
        Do("volumeTexture");
        Assert.Equal("volOnIcon", Image("volIcon"));
        Assert.True(Playing("playAreaMusic"));
        Assert.Equal(new[] { 0, 0 }, new[] { "sound1", "soundImage" }.Select(PlayerPrefs.GetInt));
        // Starting with soundImage set to 1 shows the off icon and plays neither truckStart nor
        // playAreaMusic.
        Road(1, 0, "soundImage", 1);
        Assert.Equal("volOffIcon", Image("volIcon"));
        Assert.False(Playing("truckStart") || Playing("playAreaMusic"));
    }

    [Fact]
    public void CameraButtonSwitchesBetweenChaseAndDashboardViews()
    {
        Road(1, 1);
        Transform camera = GameObject.Find("Main Camera").transform;
        // For truck 1, the chase camera sits 8 above the truck. The dashboard view sits 3 above
        // and 2 ahead and stores cameraview 2. Switching back puts the camera 3.3 behind and
        // stores 1.
        Assert.Equal(8, camera.position.y - Truck.position.y, 3);
        Do("cameraSet");
        Engine.Frame();
        Assert.True(On("dashboard"));
        Assert.Equal(new[] { 3f, 2f }, new[] { camera.position.y - Truck.position.y, camera.position.z - Truck.position.z }.Select(v => (float)System.Math.Round(v, 3)));
        Assert.Equal(2, PlayerPrefs.GetInt("cameraview"));
        Do("cameraSet");
        Engine.Frame();
        Assert.False(On("dashboard"));
        Assert.Equal(-3.3f, camera.position.z - Truck.position.z, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("cameraview"));
    }

    [Fact]
    public void HeadlightsAreOnWhileHeld()
    {
        Road();
        Do("OnHeadLightDown");
        Assert.True(On("leftheadlight1") && On("leftheadlight2"));
        Do("OnHeadLightUp");
        Assert.False(On("leftheadlight1") || On("leftheadlight2"));
    }

    [Fact]
    public void TrafficKeepsItsLaneAndSpeedAndRushesAtACarAhead()
    {
        Road();
        // Traffic holds its lane, x 7.5 for the car placed at +4 and 2.5 for the one at −4. The
        // nearer car keeps a speed of 12 to 12.21.
        GameObject car = Place(Drive.Truck1, 4, 30);
        GameObject low = Place(Drive.Truck2, -4, 60);
        Engine.Run(1);
        Assert.InRange(car.GetComponent<Rigidbody>().velocity.magnitude, 12, 12.21f);
        Assert.Equal(new[] { 7.5f, 2.5f }, new[] { car, low }.Select(c => (float)System.Math.Round(c.transform.position.x, 2)));
        // A third car placed 10 ahead of the first makes the first speed up to 40 to 40.21 within
        // one frame.
        Place(Drive.Truck3, car.transform.position.x - Truck.position.x, car.transform.position.z - Truck.position.z + 10);
        Engine.Frame();
        Assert.InRange(car.GetComponent<Rigidbody>().velocity.magnitude, 40, 40.21f);
    }
}
