// Stand-in for the Unity engine (not Unity): the frame loop and the engine's static services
// (time, input, player prefs, screen, application, scenes). The host (the example, the tests)
// plays the engine's part through the few members marked "host side".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal const float FixedStep = 0.02f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int frameCount;
        static double fixedTime;

        // Host side: set by Application.Quit; the frame loop stops.
        public static bool IsQuitting { get; internal set; }

        // Host side: exceptions thrown by scripts, logged as the engine's console would.
        public static readonly List<string> Errors = new List<string>();

        // Host side: plays one frame of 1/60 s.
        public static void Frame()
        {
            if (IsQuitting)
            {
                return;
            }
            frameCount++;
            float dt = FrameTime * Time.timeScale;
            WakeAndStart();
            fixedTime += dt;
            while (fixedTime >= FixedStep - 1e-6)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                SendAll("FixedUpdate");
                Physics2D.Step();
            }
            time += dt;
            Time.deltaTime = dt;
            // No LateUpdate follows. Unity calls LateUpdate on every enabled script each frame,
            // after Update and animation, and this loop never sends it.
            SendAll("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.Stopped && co.frame != frameCount && co.Ready)
                {
                    co.Advance();
                }
                if (co.Stopped)
                {
                    coroutines.Remove(co);
                }
            }
            foreach (Animator a in InScene<Animator>())
            {
                if (a.isActiveAndEnabled)
                {
                    a.Step(dt);
                }
            }
            Input.EndFrame();
            SceneManagement.SceneManager.EndFrame();
        }

        // Host side: plays frames for that many seconds, or until the game quits.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !IsQuitting; i++)
            {
                Frame();
            }
        }

        // Host side: a fresh start, as a new process would have (saved prefs are read back).
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
            {
                Object.Destroy(go);
            }
            coroutines.Clear();
            Errors.Clear();
            time = 0;
            fixedTime = 0;
            frameCount = 0;
            IsQuitting = false;
            Time.timeScale = 1;
            Time.deltaTime = FrameTime;
            Input.Reset();
            PlayerPrefs.Reload();
            Screen.SetResolution(1920, 1080, false);
            AudioListener.volume = 1;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 0;
            Resources.unloadCalls = 0;
            AssetBundle.unloadCalls = 0;
            Physics2D.contacts.Clear();
            SceneManagement.SceneManager.Reset();
        }

        // Host side: keeps an object out of the scene as a prefab asset, until Instantiate clones it.
        public static void MakePrefab(GameObject go)
        {
            go.asset = true;
        }

        internal static void Fail(string message)
        {
            Errors.Add(message);
            Console.Error.WriteLine("Exception in " + message);
        }

        internal static IEnumerable<GameObject> SceneRoots()
        {
            return roots.Where(go => !go.asset && !go.destroyed).ToArray();
        }

        internal static List<T> InScene<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject root in SceneRoots())
            {
                root.Collect(list, true);
            }
            return list;
        }

        static void WakeAndStart()
        {
            bool again = true;
            while (again)
            {
                again = false;
                List<MonoBehaviour> all = InScene<MonoBehaviour>();
                foreach (MonoBehaviour b in all)
                {
                    if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.awoken = true;
                        // Only Awake is sent here. Unity also calls OnEnable right after Awake on
                        // an active component, and this stub never sends OnEnable.
                        b.Send("Awake");
                        again = true;
                    }
                }
                foreach (MonoBehaviour b in all)
                {
                    if (!b.started && b.awoken && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        b.Send("Start");
                        again = true;
                    }
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in InScene<MonoBehaviour>())
            {
                if (b.started && b.isActiveAndEnabled)
                {
                    b.Send(message);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1;

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (rng.Next(0, 16777217) / 16777216f);
        }

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return max > min ? rng.Next(min, max) : min;
        }
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName)
        {
            // A button that was never pressed simply reads false. Unity throws ArgumentException
            // for a button name not set up in the Input Manager.
            return held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            // Returns the value last set, unsmoothed, and 0 for a name never set. Unity smooths
            // keyboard and joystick button axes, and it throws ArgumentException for an axis not
            // set up in the Input Manager.
            return axes.TryGetValue(axisName, out float v) ? v : 0;
        }

        // Host side: press and release a button, set an axis.
        public static void Press(string buttonName)
        {
            if (held.Add(buttonName))
            {
                down.Add(buttonName);
            }
        }

        public static void Release(string buttonName)
        {
            held.Remove(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
        }
    }

    public static class PlayerPrefs
    {
        // Host side: where Save writes and a new start reads back.
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in", "PlayerPrefs.txt");

        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    Reload();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            // Values go to a text file, one tab-separated line of type, key and invariant-culture
            // value each. Unity keeps them in the platform's own store, such as the registry on
            // Windows.
            File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i\t" : "f\t") + p.Key + "\t" + ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture)));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
        }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] part = line.Split('\t');
                values[part[1]] = part[0] == "i" ? (object)int.Parse(part[2], CultureInfo.InvariantCulture) : float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }

        // The host resizes the window the same way.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size shows at once. In Unity a resolution switch takes effect only when the
            // current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            // Only raises the flag, so PlayerPrefs are not written. Unity saves them to disk when
            // the application quits.
            Engine.IsQuitting = true;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public static class Resources
    {
        // Host side: how often assets were unloaded.
        public static int unloadCalls;

        public static AsyncOperation UnloadUnusedAssets()
        {
            unloadCalls++;
            // The operation comes back already finished. In Unity the unload runs asynchronously
            // and completes on a later frame.
            return new AsyncOperation(null) { progress = 1, isDone = true };
        }
    }

    public class AssetBundle : Object
    {
        // Host side: how often every bundle was unloaded.
        public static int unloadCalls;

        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            // Only counts the call: the argument is ignored and nothing is unloaded. Unity unloads
            // every loaded bundle and, when given true, also the objects loaded from them.
            unloadCalls++;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static readonly List<string> loads = new List<string>();

        // Host side: the scene loaded last.
        public static string activeScene { get; private set; }

        // Host side: the code that builds a scene by name.
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            loads.Add(sceneName);
        }

        // Progress rises over a few frames and holds at 0.9 until activation is allowed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation(sceneName);
            operations.Add(op);
            return op;
        }

        internal static void EndFrame()
        {
            foreach (AsyncOperation op in operations.ToArray())
            {
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    operations.Remove(op);
                    Load(op.scene);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            string[] now = loads.ToArray();
            loads.Clear();
            foreach (string sceneName in now)
            {
                Load(sceneName);
            }
        }

        static void Load(string sceneName)
        {
            foreach (GameObject go in Engine.roots.ToArray())
            {
                if (!go.keptOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            activeScene = sceneName;
            if (builders.TryGetValue(sceneName, out Action build))
            {
                build();
            }
            else
            {
                Engine.Fail("SceneManager: no scene named " + sceneName);
            }
        }

        internal static void Reset()
        {
            operations.Clear();
            loads.Clear();
            activeScene = null;
        }
    }
}
