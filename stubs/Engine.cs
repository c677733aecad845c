// Stand-in for the game engine's player loop and services (UnityEngine's Time, Application,
// PlayerPrefs, Debug, Input, coroutines, WaitForSeconds, WWW, Social). Engine is the host's side:
// the host builds scenes through Engine.build and runs frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static string pending;
        internal static int frames;

        /// <summary>The host's scene builder, called with the name of each scene that loads.</summary>
        public static Action<string> build;
        public static string scene { get; private set; }

        /// <summary>Removes the scene's objects and has the host build the named one.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToList()) g.Destroy();
            coroutines.Clear();
            pending = null;
            scene = name;
            build(name);
        }

        /// <summary>An object kept out of the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            var g = new GameObject(name);
            g.prefab = true;
            return g;
        }

        internal static void Request(string name) { pending = name; }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled);
        }

        /// <summary>One frame of 0.02 s: Start, FixedUpdate and the physics step, Update, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            frames++;
            for (var fresh = Live().Where(b => !b.started).ToList(); fresh.Count > 0; fresh = Live().Where(b => !b.started).ToList())
                foreach (MonoBehaviour b in fresh) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in Live().Where(b => b.started)) Send(b, "FixedUpdate");
                Physics.Step();
            }
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Send(b, "Update");
            Time.clock += Time.deltaTime;
            foreach (Coroutine c in coroutines.ToList()) c.Resume();
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Send(b, "LateUpdate");
            Input.EndFrame();
            if (pending != null) Load(pending);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
        }

        /// <summary>Calls a message by name, private ones too, when the script has it.</summary>
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = b.GetType().GetMethod(message, Any);
            if (m == null || !b) return;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void End(Coroutine c) { coroutines.Remove(c); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Runs to its next yield, then from the next frame on: null waits a frame, WaitForSeconds scaled
    /// time, WWW until done.</summary>
    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        double until;
        int next;
        WWW request;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step()
        {
            if (!owner || !owner.gameObject || !routine.MoveNext()) { Engine.End(this); return; }
            request = routine.Current as WWW;
            next = Engine.frames + 1;
            until = routine.Current is WaitForSeconds w ? Time.clock + w.seconds : 0;
        }

        internal void Resume()
        {
            if (!owner || !owner.gameObject) { Engine.End(this); return; }
            if (Engine.frames < next || Time.clock < until - 1e-6) return;
            request?.Wait();
            Step();
        }
    }

    /// <summary>A real GET; error is null on a success status, the failure's message otherwise.</summary>
    public class WWW
    {
        readonly Task<string> task;
        public WWW(string url) { task = Get(url); }
        public string error { get { Wait(); return task.Result; } }
        internal void Wait() { task.Wait(); }

        static async Task<string> Get(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                    return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { return e.Message; }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return 0.02f * timeScale; } }
        /// <summary>Scaled seconds since the start, for the waits.</summary>
        internal static double clock;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? reachability;

        /// <summary>Takes effect when the frame ends.</summary>
        public static void LoadLevel(string name) { Engine.Request(name); }
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }

        /// <summary>NotReachable when no network interface but loopback is up; the host may set it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachability.HasValue) return reachability.Value;
                bool up = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return up ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
            set { reachability = value; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>The saved values, for the host to show.</summary>
        public static readonly SortedDictionary<string, object> all = new SortedDictionary<string, object>();
        public static int GetInt(string key) { return all.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return all.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static void SetInt(string key, int value) { all[key] = value; }
        public static void SetFloat(string key, float value) { all[key] = value; }
        public static void DeleteAll() { all.Clear(); }
    }

    /// <summary>Writes to standard error, never standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { Console.Error.WriteLine("ray " + start + " " + dir); }
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>Keys and tilt come from the host: Press, Release and acceleration.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        public static Vector3 acceleration { get; set; }

        public static void Press(string key) { if (held.Add(key)) down.Add(key); }
        public static void Release(string key) { held.Remove(key); }
        internal static void EndFrame() { down.Clear(); }

        static string Name(KeyCode key) { return key.ToString().Replace("Arrow", "").ToLowerInvariant(); }
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
        public static float GetAxis(string axis) { return axis == "Vertical" ? (GetKey("up") ? 1 : 0) - (GetKey("down") ? 1 : 0) : 0; }
    }

    /// <summary>No sign-in service here: authentication always answers false.</summary>
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
        public class LocalUser
        {
            public void Authenticate(Action<bool> callback) { Debug.Log("sign-in: not available"); callback(false); }
        }
    }
}
