/*
 * Base class for the scene tests: it loads scenes, feeds commands and reads the scene back by
 * name. The file also holds a local HTTP proxy. Open must come first in each test, because it
 * clears state a previous test left in shared places, seeds Random and runs one frame. The engine,
 * saved values, Console.Error and the proxy setting are all shared statics, so the assembly turns
 * off test parallelization.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes; Debug.Log's lines are kept in log.</summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Each test instance sends Console.Error here, where Debug.Log's lines end up, so a test can
    /// search them.
    /// </summary>
    protected Play() { Console.SetError(log); }

    /// <summary>Loads a scene with the given saved values (name, int or float pairs) and runs its first frame;
    /// the random draws repeat from test to test.</summary>
    protected static void Open(string scene, params object[] prefs)
    {
        // Clearing saved values, time scale, held keys and tilt undoes what a previous test may
        // have left, such as a pause that set timeScale to 0.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        foreach (string key in new[] { "up", "down", "left", "right" }) Input.Release(key);
        Input.acceleration = Vector3.zero;
        // A fixed seed makes spawn positions the same on every run.
        UnityEngine.Random.InitState(0);
        // Values come in name, value pairs; floats go to SetFloat and anything else is cast to
        // int, which throws for other types.
        for (int i = 0; i < prefs.Length; i += 2)
            if (prefs[i + 1] is float f) PlayerPrefs.SetFloat((string)prefs[i], f);
            else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        Host.Start(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Each command must answer with an empty string; any reply fails the test.
    /// </summary>
    protected static void Do(params string[] lines) { foreach (string line in lines) Assert.Equal("", Host.Do(line)); }
    protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
    /// <summary>
    /// Single throws unless exactly one such component exists.
    /// </summary>
    protected static T Script<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Single(); }
    /// <summary>
    /// Reads the enabled flag of the object's first Behaviour; a name that finds no object throws.
    /// </summary>
    protected static bool On(string name) { return GameObject.Find(name).GetComponent<Behaviour>().enabled; }
    protected static bool Playing(string name) { return Get<AudioSource>(name).isPlaying; }
    protected static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    protected static string Image(string name) { return Get<UnityEngine.UI.RawImage>(name).texture.name; }
    protected static float Money { get { return PlayerPrefs.GetFloat("TotalMoney"); } }
    protected static Rigidbody Truck { get { return Host.player.GetComponent<Rigidbody>(); } }
    protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    /// <summary>A copy of a prefab of the scene's driving script, placed relative to the player's truck.</summary>
    protected static GameObject Place(GameObject prefab, float dx, float dz)
    {
        // The copy gets no rotation and sits at the truck's height.
        return (GameObject)UnityEngine.Object.Instantiate(prefab, Truck.position + new Vector3(dx, 0, dz), Quaternion.identity);
    }

    protected static void ClearTraffic()
    {
        // Destroys every car carrying any of the ten traffic tags.
        foreach (string tag in new[] { "Enemy", "Enemy_car1", "Enemy_car2", "Enemy_car3", "Rev_car1", "Rev_car2", "Rev_car3", "Rev_car4", "Rev_car5", "Enemy_bus" })
            foreach (GameObject car in GameObject.FindGameObjectsWithTag(tag)) UnityEngine.Object.Destroy(car);
    }
}

/// <summary>An HTTP proxy on this machine that answers every request with the given status.</summary>
public sealed class Proxy : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which is read back after Start.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public int status = 200;

    public Proxy()
    {
        listener.Start();
        // Sets the process-wide default, so HttpClient instances created without their own proxy
        // send their requests here.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (true)
        {
            using (TcpClient client = await listener.AcceptTcpClientAsync())
            using (NetworkStream stream = client.GetStream())
            {
                var buffer = new byte[4096];
                var request = new StringBuilder();
                // Reads until the blank line that ends the headers or until the client closes; any
                // body is left unread.
                for (int n = 1; n > 0 && !request.ToString().Contains("\r\n\r\n"); request.Append(Encoding.ASCII.GetString(buffer, 0, n)))
                    n = await stream.ReadAsync(buffer);
                // status is read for each response, so a test can change it between requests;
                // Connection: close ends each exchange.
                await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
            }
        }
    }

    /// <summary>
    /// Stopping the listener makes the pending accept fail, which ends Serve.
    /// </summary>
    public void Dispose() { listener.Stop(); }
}
