// Stand-in for the Unity engine: the frame loop, scene loading, coroutines, time, input, the
// application's settings and the log. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs what Unity's player runs: scene loads, then frames of 1/60 s (scaled by Time.timeScale),
    /// each with its Awake and Start calls, fixed steps of 0.02 s, Update, coroutines, and at its end
    /// the Destroy calls and the scene load asked for during it.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>The builders of the scenes by name: each makes the objects its scene file would hold.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        public static IEnumerable<GameObject> Objects => objects;

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public Func<bool> ready; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const float FixedStep = 0.02f;
        static float fixedTime;
        static int frame;

        /// <summary>Makes the object a prefab: it never runs and is never found, and Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject go) { go.asset = true; return go; }

        /// <summary>Ends everything, as if the application quit, and loads the scene anew.</summary>
        public static void Launch(string scene)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            routines.Clear();
            SceneManager.Reset();
            AudioMixer.Master.Reset();
            Time.timeScale = 1;
            Time.time = fixedTime = 0;
            Input.axes.Clear();
            SceneManager.Load(scene);
            Frame();
        }

        /// <summary>Runs that many seconds of frames, whatever the time scale.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        /// <summary>One frame; input, such as a tap, is taken after the Start calls and fixed steps, before Update.</summary>
        public static void Frame(Action input = null)
        {
            float delta = Time.timeScale / 60;
            AwakeAll();
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }

            Time.deltaTime = FixedStep;
            for (fixedTime += delta; fixedTime >= FixedStep - 1e-5f; fixedTime -= FixedStep)
            {
                foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "FixedUpdate");
                foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                    body.transform.position += (Vector3)(body.velocity * FixedStep);
            }

            Time.deltaTime = delta;
            Time.time += delta;
            if (input != null) Guard(input);
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && b.started) Send(b, "Update");

            foreach (Routine r in routines.ToList())
            {
                if (r.owner.doomed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.ready()) Step(r);
            }

            foreach (GameObject go in objects.Where(o => o.doomed).ToList()) DestroyNow(go);
            foreach (GameObject go in objects.ToList())
                foreach (Component c in go.components.Where(c => c.doomed).ToList()) { go.components.Remove(c); c.destroyed = true; }
            frame++;
            if (SceneManager.pending != null) SceneManager.Load(SceneManager.pending);
        }

        internal static void AwakeAll()
        {
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b) && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour b) => b.enabled && !b.doomed && !b.gameObject.doomed && b.gameObject.activeInHierarchy;

        /// <summary>Calls the message by name, private or public, looked for from the most derived class down.</summary>
        static void Send(MonoBehaviour b, string message)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(b.GetType(), message)] = method;
            }
            Guard(() => method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        /// <summary>As in Unity, an exception is logged and the frame goes on.</summary>
        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>Runs the routine to its next yield and sets when it goes on: WaitForSeconds after
        /// that much scaled time, anything else (null, or a WWW, which is done at once) next frame.</summary>
        static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.steps.MoveNext());
            if (!more) { routines.Remove(r); return; }
            int started = frame;
            float until = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            r.ready = () => frame > started && Time.time >= until - 1e-4f;
        }

        internal static void DestroyNow(GameObject root)
        {
            foreach (GameObject go in root.Tree().ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
            root.transform.parent = null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    /// <summary>Settings: the player's options and the tests set them.</summary>
    public static class Application
    {
        public static string persistentDataPath, version;
        public static bool isEditor;
        public static int targetFrameRate;
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.WriteLine("[error] " + message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class ExecuteInEditMode : Attribute { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int handle { get; internal set; }
    }

    /// <summary>LoadScene takes effect at the end of the frame; every object not kept by DontDestroyOnLoad goes.</summary>
    public static class SceneManager
    {
        static Scene active;
        internal static string pending;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void Reset() { activeSceneChanged = null; active = new Scene(); }

        /// <summary>Builds the scene, calls Awake on each active component in creation order, then activeSceneChanged.</summary>
        internal static void Load(string sceneName)
        {
            pending = null;
            foreach (GameObject go in PlayerLoop.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) PlayerLoop.DestroyNow(go);
            Scene previous = active;
            active = new Scene { name = sceneName, handle = previous.handle + 1 };
            PlayerLoop.scenes[sceneName]();
            PlayerLoop.AwakeAll();
            activeSceneChanged?.Invoke(previous, active);
        }
    }
}
