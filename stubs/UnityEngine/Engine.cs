// Stand-in for the Unity player: settings, scene loading and the frame loop (the API for the player, the tests and the plugin stand-ins).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Engine
    {
        public static string DataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>
        /// The screen size is fixed here. In Unity, Screen reports the real display or window size.
        /// </summary>
        public static int ScreenWidth = 1080;
        public static int ScreenHeight = 1920;
        /// <summary>
        /// The language is fixed here. Unity reads the device's system language.
        /// </summary>
        public static SystemLanguage Language = SystemLanguage.English;
        public static string ProductName = "Hexa Puzzle";
        public static string Version = "1.0";
        public static List<string> InstalledPackages = new List<string>();
        public static List<string> OpenedUrls = new List<string>();
        public static List<string> PlayedSounds = new List<string>();
        public static bool QuitRequested;
        public static List<string> Errors = new List<string>();
        public static event Action OnReset;

        public static Vector3 MousePosition { get; set; }
        public static string ActiveScene { get; private set; } = "";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static int assetDepth;
        internal static double time;
        internal static bool inFixed;
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), Receiver> methods = new Dictionary<(Type, string), Receiver>();
        static HashSet<KeyCode> keysPending = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>();
        static int deferDepth;
        static double fixedAccumulator;
        static string pendingScene;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
        }

        public static void LoadFirstScene(string name)
        {
            LoadSceneNow(name);
        }

        public static IEnumerable<GameObject> Roots()
        {
            List<GameObject> roots = objects.Where(go => !go.destroyed && go.transform.parent == null).ToList();
            return roots.Where(go => !go.dontDestroy).Concat(roots.Where(go => go.dontDestroy)).ToList();
        }

        public static void KeyDown(KeyCode key)
        {
            keysPending.Add(key);
        }

        /// <summary>
        /// The message goes to whichever object is passed in, if it is active and has an enabled
        /// Collider2D, with no test of pointer position. Unity sends mouse messages only to the
        /// collider hit by a ray cast from the camera under the pointer.
        /// </summary>
        public static bool SendMouse(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy || !go.GetComponents<Collider2D>().Any(c => c.enabled))
            {
                return false;
            }
            CallOnAll(go, message, null, false);
            return true;
        }

        public static void ApplicationPause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
        }

        public static void ApplicationQuit()
        {
            SendToAll("OnApplicationQuit", null);
        }

        static void SendToAll(string method, object arg)
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b is MonoBehaviour && b.Alive && b.gameObject.activeInHierarchy)
                {
                    Call(b, method, arg, arg != null);
                }
            }
        }

        public static void Frame()
        {
            // Each frame advances game time by exactly 1/60 s, not by real elapsed time as in
            // Unity. With the 0.02 s fixed step, three frames (0.05 s) run two fixed passes and
            // carry 0.01 s over.
            time += 1.0 / 60.0;
            keysNow = keysPending;
            keysPending = new HashSet<KeyCode>();
            RunStarts();
            fixedAccumulator += 1.0 / 60.0;
            while (fixedAccumulator >= 0.02 - 1e-9)
            {
                fixedAccumulator -= 0.02;
                FixedPass();
            }
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b is MonoBehaviour && b.live && b.started && b.Alive)
                {
                    Call(b, "Update", null, false);
                }
            }
            RunInvokes();
            RunCoroutines();
            Animator.Tick();
            ProcessDestroyQueue();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
            keysNow.Clear();
        }

        public static void Run(float seconds)
        {
            double end = time + seconds;
            while (time < end - 1e-6)
            {
                Frame();
            }
        }

        public static void PhysicsStep()
        {
            FixedPass();
        }

        static void FixedPass()
        {
            inFixed = true;
            try
            {
                foreach (Behaviour b in behaviours.ToList())
                {
                    if (b is MonoBehaviour && b.live && b.started && b.Alive)
                    {
                        Call(b, "FixedUpdate", null, false);
                    }
                }
                Physics2D.CheckTriggers();
            }
            finally
            {
                inFixed = false;
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null)
                {
                    DestroyObject(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            Animator.scheduled.Clear();
            Physics2D.touching.Clear();
            pendingScene = null;
            scenes.Clear();
            prefabs.Clear();
            deferDepth = 0;
            assetDepth = 0;
            time = 0;
            fixedAccumulator = 0;
            inFixed = false;
            keysPending.Clear();
            keysNow.Clear();
            MousePosition = Vector3.zero;
            ActiveScene = "";
            Errors.Clear();
            OpenedUrls.Clear();
            PlayedSounds.Clear();
            QuitRequested = false;
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
            Social.Active = null;
            OnReset?.Invoke();
        }

        internal static void RequestLoad(string name)
        {
            pendingScene = name;
        }

        static void LoadSceneNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null && !go.dontDestroy)
                {
                    DestroyObject(go);
                }
            }
            Cleanup();
            ActiveScene = name;
            deferDepth++;
            try
            {
                build();
            }
            finally
            {
                deferDepth--;
            }
            foreach (GameObject go in objects.ToList())
            {
                foreach (Component c in go.components.ToList())
                {
                    if (c is Behaviour b)
                    {
                        Refresh(b);
                    }
                }
            }
            ProcessDestroyQueue();
        }

        internal static void LogException(Exception ex)
        {
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }
    }
}
