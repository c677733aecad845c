/*
 * Builds each named scene in code and answers typed commands. Engine.Load calls Build through
 * Engine.build, which Start sets before the first load. Build clears player, adds the sound and ad
 * objects in every scene, then makes the scene's own objects, and Fill gives each empty public
 * field of a script a fresh object named after the field. Do runs one command: fixed words drive
 * input, frames and loading, and any other first word is called as a public method of a live
 * script. Errors come back as text, and Show reports what is on screen and the saved values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example's scenes, built in code from the project's scripts, and its commands. Scene names
/// the scripts load: SplashScreen, Choose_Truck, Choose_Mode, WaterTrack; the example's own:
/// City (City_Truck_Controller, TrackGenerate) and WheelTruck (TruckController).
/// </summary>
public static class Host
{
    /// <summary>The player's truck in the current scene.</summary>
    public static GameObject player;

    /// <summary>
    /// The builder must be in place before the first Load, because Load calls it straight away.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.build = Build;
        Engine.Load(scene);
    }

    static void Build(string scene)
    {
        // Only WaterTrack, City and WheelTruck set a new truck, so the other scenes leave this
        // null.
        player = null;
        // These are made in every scene, ahead of the scene's own scripts, so scripts that look up
        // "forSound" or "forADD" by name find them. For example, BGSound's null bgMusic gets an
        // AudioSource on a new object named bgMusic.
        Script<BGSound>("forSound");
        Script<GoogleMobileAdsDemoScript>("forADD");
        if (scene == "SplashScreen")
        {
            Script<SplashScript>("SplashScript");
            var screen = new GameObject("Screen").AddComponent<RectTransform>();
            screen.sizeDelta = new Vector2(1280, 720);
            var background = new GameObject("Background");
            background.transform.parent = screen.transform;
            background.AddComponent<RectTransform>();
            background.AddComponent<BGScale>().parentsize = screen;
        }
        else if (scene == "Choose_Truck")
        {
            var garage = new GameObject("SelectCar").AddComponent<SelectCar>();
            // Fill skips array fields, so the seven trucks (truck1 to truck7) have to be set here.
            // Show prints the active ones as "shown".
            garage.GOList = Enumerable.Range(1, 7).Select(i => new GameObject("truck" + i)).ToArray();
            Fill(garage);
        }
        else if (scene == "Choose_Mode")
            Script<SelectMode>("SelectMode");
        else if (scene == "WaterTrack")
            WaterTrack();
        else if (scene == "City")
            City();
        else if (scene == "WheelTruck")
            WheelTruck();
        else
            throw new ArgumentException("no scene " + scene);
    }

    /// <summary>
    /// Awake runs inside AddComponent, before Fill, so it still sees empty fields. Start runs at
    /// the next frame and sees them filled.
    /// </summary>
    static T Script<T>(string name) where T : MonoBehaviour, new()
    {
        T script = new GameObject(name).AddComponent<T>();
        Fill(script);
        return script;
    }

    /// <summary>
    /// This is the open generic AddComponent&lt;T&gt;. Fill closes it over each field's type.
    /// </summary>
    static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");

    /// <summary>Every empty inspector field gets an object named after the field.</summary>
    static void Fill(Component script)
    {
        // Only public instance fields that are still null get filled. A field set before Fill
        // keeps its value, and array fields are never filled.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) != null || f.FieldType.IsArray) continue;
            // Fields of other types, strings among them, stay null. A Transform field takes the
            // new object's own transform rather than having a second one added.
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
            else if (f.FieldType == typeof(Texture)) f.SetValue(script, new Texture(f.Name));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(script, f.FieldType == typeof(Transform) ? new GameObject(f.Name).transform
                    : addComponent.MakeGenericMethod(f.FieldType).Invoke(new GameObject(f.Name), null));
        }
    }

    /// <summary>
    /// The default "Untagged" is the tag a new GameObject already has. Each call adds another
    /// Rigidbody and Collider.
    /// </summary>
    static GameObject Body(GameObject g, Vector3 position, Vector3 size, string tag = "Untagged")
    {
        g.tag = tag;
        g.transform.position = position;
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>().size = size;
        return g;
    }

    static GameObject Coin()
    {
        // A prefab stays out of finds and frames, and gets no Awake, until a script instantiates
        // it.
        GameObject coin = Engine.Prefab("Coin");
        coin.tag = "Coin";
        coin.AddComponent<Collider>().isTrigger = true;
        return coin;
    }

    static void WaterTrack()
    {
        player = Body(new GameObject("Player"), new Vector3(5, 2.3f, 0), new Vector3(1, 2, 4));
        var drive = player.AddComponent<Truck_Drive>();
        for (int i = 1; i <= 6; i++)
        {
            // The traffic trucks Truck1 to Truck6 get speeds 12, 14 and so on up to 22 (i = 3
            // gives 16). A name with no public field in Truck_Drive makes GetField return null,
            // and SetValue then throws.
            GameObject car = Body(Engine.Prefab("Truck" + i), Vector3.zero, new Vector3(1, 2, 4), "Enemy");
            car.AddComponent<AutoEnemy>().CarSpeed = 10 + 2 * i;
            typeof(Truck_Drive).GetField("Truck" + i).SetValue(drive, car);
        }
        for (int i = 1; i <= 6; i++)
        {
            // i from 1 to 5 gives RevCar1 to RevCar5, tagged Rev_car1 to Rev_car5; i = 6 gives
            // RevBus, tagged Enemy_bus.
            string name = i < 6 ? "RevCar" + i : "RevBus";
            typeof(Truck_Drive).GetField(name).SetValue(drive, Body(Engine.Prefab(name), Vector3.zero, new Vector3(1, 2, 4), i < 6 ? "Rev_car" + i : "Enemy_bus"));
        }
        drive.Coin_Prefab = Coin();
        for (int i = 1; i <= 3; i++)
        {
            var path = new GameObject("PATH_" + i);
            // The markers are 66.33 apart along z: PATH_1 at z 0, PATH_2 at 66.33 and PATH_3 at
            // 132.66.
            path.transform.position = new Vector3(4.3f, 5.9f, 66.33f * (i - 1));
            typeof(Truck_Drive).GetField(path.name).SetValue(drive, path);
        }
        // In each LateUpdate, Cam puts the camera 8 above and 3.3 behind the truck along z.
        Cam cam = new GameObject("Main Camera").AddComponent<Cam>();
        cam.target = player.transform;
        cam.height = 8;
        cam.distance = 3.3f;
        // Fill runs last, so the fields set above keep their values and only the rest get fresh
        // objects.
        Fill(drive);
    }

    /// <summary>Wheel colliders under the script's truck, in the script's fields of their names.</summary>
    static T Wheels<T>(T script, string[] names, float mass) where T : MonoBehaviour
    {
        Transform truck = script.transform;
        // Without a Rigidbody, GetComponent gives null, so the script's object must have gone
        // through Body first.
        Rigidbody rb = script.GetComponent<Rigidbody>();
        rb.mass = mass;
        rb.constraints = RigidbodyConstraints.FreezePositionY;
        for (int i = 0; i < names.Length; i++)
        {
            var wheel = new GameObject(names[i]);
            // Even indices go left at x -0.9 and odd ones right at 0.9, and each pair sits 2
            // further back. For six names, z is 2, 2, 0, 0, -2, -2 from the truck.
            wheel.transform.position = truck.position + new Vector3(i % 2 == 0 ? -0.9f : 0.9f, -0.5f, 2 - 2 * (i / 2));
            // Parenting after placing keeps the world position, because the parent setter
            // preserves it.
            wheel.transform.parent = truck;
            // Every name needs a public field of type WheelCollider in T.
            typeof(T).GetField(names[i]).SetValue(script, wheel.AddComponent<WheelCollider>());
        }
        return script;
    }

    static void City()
    {
        // A saved choice of 0 to 5 names the truck "10" to "15", and an unset key reads as 0,
        // giving "10". Anything else, such as 6 or -1, gives "4".
        int id = PlayerPrefs.GetInt("carSelected111");
        player = Body(new GameObject(id >= 0 && id <= 5 ? "1" + id : "4"), new Vector3(118, 1.06f, 0), new Vector3(1, 2, 4));
        var drive = Wheels(player.AddComponent<City_Truck_Controller>(), new[] { "l1", "rw1", "l2", "rw2", "l3", "rw3" }, 4);
        drive.Coin_Prefab = Coin();
        drive.turning = 10;
        // This is only a transform with no Cam script, placed about 8 above and 3.3 behind the
        // truck's start.
        drive.main = new GameObject("Main Camera").transform;
        drive.main.position = new Vector3(118, 9, -3.3f);
        string[] tags = { "Enemy", "Enemy_car1", "Enemy_car2", "Enemy_car3", "Rev_car1", "Rev_car2", "Rev_car3", "Rev_car4", "Rev_car5", "Enemy_bus" };
        for (int i = 0; i < tags.Length; i++)
        {
            // The first four cars stand at x 120 and the rest at x 112, at z 60 + 40i: "Enemy" at
            // z 60 through "Enemy_bus" at z 420.
            GameObject car = Body(new GameObject(tags[i]), new Vector3(i < 4 ? 120 : 112, 1.06f, 60 + 40 * i), new Vector3(1, 2, 4), tags[i]);
            var ai = car.AddComponent<AutoEnemy>();
            // A disabled script is neither started nor updated by the frame loop.
            ai.enabled = false;
            ai.givePoint = 1;
        }
        var roads = new GameObject("TrackGenerate").AddComponent<TrackGenerate>();
        roads.RoadObj1 = Engine.Prefab("RoadObj1");
        roads.RoadObj2 = Engine.Prefab("RoadObj2");
        roads.RoadObj3 = Engine.Prefab("RoadObj3");
        Fill(drive);
    }

    static void WheelTruck()
    {
        string[] wheels = { "FrontLeftWheel", "FrontRightWheel", "MiddleLeftWheel", "MiddleRightWheel", "RearLeftWheel", "RearRightWheel" };
        player = Body(new GameObject("Truck"), new Vector3(0, 1, 0), new Vector3(2, 1.6f, 6));
        var truck = Wheels(player.AddComponent<TruckController>(), wheels, 100);
        var ground = new GameObject("Ground");
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<Collider>().size = new Vector3(1000, 1, 10000);
        Fill(truck);
        truck.resetPoint.position = new Vector3(0, 1, 0);
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Do(string line)
    {
        // Any exception becomes an "error:" line instead of ending the input loop. A method called
        // by reflection wraps its exception, so the inner message is the one shown.
        try { return Command(line); }
        catch (Exception e) { return "error: " + (e is TargetInvocationException ? e.InnerException : e).Message; }
    }

    static string Command(string line)
    {
        // Only the first argument is used. A blank line leaves words empty, and words[0] then
        // throws, which Do reports as an error.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "show": return Show();
            // Key names are the lowercase arrow names up, down, left and right, matching how Input
            // maps KeyCode.UpArrow to "up".
            case "hold": Input.Press(arg); return "";
            case "release": Input.Release(arg); return "";
            // Only x is set, and it is parsed with a dot as the decimal point in any culture, as
            // in "tilt -0.5".
            case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0); return "";
            case "frames": for (int i = 0; i < int.Parse(arg); i++) Engine.Frame(); return "";
            // The time is rounded to whole 0.02 s frames, so "seconds 1.5" runs 75 frames.
            case "seconds": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
            // This rebuilds at once, unlike Application.LoadLevel, which waits for the frame's
            // end.
            case "load": Engine.Load(arg); return "";
            case "plugin": return Plugin();
        }
        // The first live script, in creation order, whose own class declares a public instance
        // method of that name is called. Its argument is parsed as an int when the method takes
        // one parameter. For example, "selectMode 2" on Choose_Mode saves PlayerMode 2 and
        // requests WaterTrack.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            m.Invoke(script, m.GetParameters().Length == 1 ? new object[] { int.Parse(arg) } : null);
            return "";
        }
        return "no handler " + words[0] + " in " + Engine.scene;
    }

    static string Plugin()
    {
        string text = "plugin " + GooglePlayGames.PluginVersion.VersionString + " (" + GooglePlayGames.PluginVersion.VersionInt + ")";
        // A NotImplementedException from LoadState adds its message; any other exception goes up
        // to Do.
        try { new GooglePlayGames.Native.UnsupportedAppStateClient("saved state is not supported").LoadState(0, null); }
        catch (NotImplementedException e) { text += "\napp state: " + e.Message; }
        return text;
    }

    /// <summary>What the screen shows, and the saved values.</summary>
    public static string Show()
    {
        var s = new StringBuilder("scene " + Engine.scene + "\n");
        // Each type is listed in object creation order, and only the enabled ones are included.
        foreach (Canvas c in UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.enabled)) s.Append("canvas " + c.name + "\n");
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled)) s.Append("text " + t.name + ": " + t.text + "\n");
        // The texture's name is added only when a texture is set.
        foreach (RawImage i in UnityEngine.Object.FindObjectsOfType<RawImage>().Where(i => i.enabled)) s.Append("image " + i.name + (i.texture ? ": " + i.texture.name : "") + "\n");
        // Buttons appear only when they are off, that is, not interactable or disabled.
        foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => !b.interactable || !b.enabled)) s.Append("button off " + b.name + "\n");
        foreach (Light l in UnityEngine.Object.FindObjectsOfType<Light>().Where(l => l.enabled)) s.Append("light " + l.name + "\n");
        foreach (ParticleSystem p in UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Where(p => p.isPlaying)) s.Append("weather " + p.name + "\n");
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying)) s.Append("sound " + a.name + "\n");
        foreach (SelectCar g in UnityEngine.Object.FindObjectsOfType<SelectCar>()) s.Append("shown " + string.Join(" ", g.GOList.Where(t => t.activeSelf).Select(t => t.name)) + "\n");
        // Speed is the Rigidbody velocity's length to one decimal. A destroyed truck tests false
        // and is skipped.
        if (player) s.Append("truck " + player.name + " at " + player.transform.position + " speed " + player.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0") + "\n");
        GameObject camera = GameObject.Find("Main Camera");
        if (camera) s.Append("camera at " + camera.transform.position + "\n");
        // Keys come out sorted, because PlayerPrefs.all is a SortedDictionary.
        s.Append("prefs " + string.Join(" ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value)));
        return s.ToString();
    }
}
