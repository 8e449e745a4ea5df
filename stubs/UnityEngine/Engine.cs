// Stands in for the Unity engine: the player loop (scenes, frames, life cycle, coroutines, input) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float timeStep = 0.02f;
        public static bool quitRequested;
        /// <summary>How many scene loads have been carried out.</summary>
        public static int loads;
        /// <summary>Exceptions and errors logged while the scripts ran.</summary>
        public static readonly List<string> errors = new List<string>();

        internal static double now;
        internal static int frameCount;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int loadedLevel = -1;
        static int pendingLevel = -1;
        static AsyncOperation pendingOperation;
        static bool building;

        /// <summary>Raised with the scene's name before a scene load unloads the current one.</summary>
        public static event Action<string> Loading;

        public static IEnumerable<GameObject> All { get { return objects.ToList(); } }
        public static string LoadedScene { get { return loadedLevel < 0 ? null : scenes[loadedLevel].Key; } }

        /// <summary>Registers a scene builder; the build index is the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Destroys everything, kept objects too, forgets pending work and restarts the clock: a fresh world.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            keysDown.Clear();
            errors.Clear();
            pendingLevel = -1;
            loadedLevel = -1;
            quitRequested = false;
            now = 0;
            frameCount = 0;
        }

        public static int IndexOf(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) LogError("Level '" + name + "' couldn't be loaded because it is not registered");
            return index;
        }

        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count) return null;
            pendingLevel = index;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        /// <summary>Unloads the current scene (all but the kept objects) and builds the named one at once.</summary>
        public static void LoadScene(string name)
        {
            int index = IndexOf(name);
            if (index >= 0) Load(index);
        }

        static void Load(int index)
        {
            if (Loading != null) Loading(scenes[index].Key);
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.kept) go.DestroyNow();
            loadedLevel = index;
            loads++;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null) Awaken(go);
        }

        /// <summary>Calls Awake on the behaviours of an active hierarchy that have not had it yet.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Invoke(mb, "Awake", null);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (!child.destroyed) Awaken(child.gameObject);
        }

        /// <summary>Runs one frame: Start, Update, coroutines, then the end-of-frame destroys and level load.</summary>
        public static void Step()
        {
            frameCount++;
            now += timeStep;
            List<MonoBehaviour> snapshot = behaviours.ToList();
            foreach (MonoBehaviour mb in snapshot)
            {
                if (mb.isActiveAndEnabled && mb.awoken && !mb.started)
                {
                    mb.started = true;
                    Invoke(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in snapshot)
                if (mb.started && mb.isActiveAndEnabled) Invoke(mb, "Update", null);
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); }
                else if (co.Ready()) Advance(co);
            }
            keysDown.Clear();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object obj in queue) if (obj) obj.DestroyNow();
            behaviours.RemoveAll(b => b.destroyed);
            if (pendingLevel >= 0)
            {
                int index = pendingLevel;
                AsyncOperation operation = pendingOperation;
                pendingLevel = -1;
                Load(index);
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - timeStep / 2;
            while (now < end && !quitRequested) Step();
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>NGUI's click: OnClick to an object that is active and whose collider, if any, is enabled.</summary>
        public static bool Click(GameObject go)
        {
            if (!Reachable(go)) return false;
            go.SendMessage("OnClick");
            return true;
        }

        /// <summary>NGUI's touch: OnPress(true), then OnPress(false).</summary>
        public static bool Press(GameObject go)
        {
            if (!Reachable(go)) return false;
            go.SendMessage("OnPress", true);
            if (go) go.SendMessage("OnPress", false);
            return true;
        }

        static bool Reachable(GameObject go)
        {
            BoxCollider collider = go ? go.GetComponent<BoxCollider>() : null;
            return go && go.activeInHierarchy && (collider == null || collider.enabled);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.frame = frameCount;
            object wait = co.routine.Current;
            if (wait is IEnumerator nested) wait = StartCoroutine(co.owner, nested);
            co.wait = wait;
            if (wait is WaitForSeconds seconds) co.resumeAt = now + seconds.seconds;
        }

        internal static void Invoke(MonoBehaviour target, string method, object argument)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = type; info == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
                methods[key] = info;
            }
            if (info == null) return;
            try { info.Invoke(target, info.GetParameters().Length == 1 ? new[] { argument } : null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void LogError(string message)
        {
            errors.Add(message);
            Console.WriteLine("Error: " + message);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        internal bool Ready()
        {
            if (wait is WaitForSeconds) return Engine.now >= resumeAt - 1e-6;
            if (wait is AsyncOperation operation) return operation.isDone;
            if (wait is Coroutine inner) return inner.done;
            return Engine.frameCount > frame;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    /// <summary>
    /// Only a few keys, with Unity's values; Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, F1 = 282, F2 = 283 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        /// <summary>
        /// A fixed step every frame; Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.timeStep; } }
        /// <summary>
        /// Simulated time, the same as Time.time; Unity's realtimeSinceStartup is wall-clock time
        /// unaffected by timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 screen; Unity reports the actual resolution.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.IndexOf(name)); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        /// <summary>
        /// Builds the whole scene at the end of the current frame; Unity loads it in the background
        /// over several frames, with progress rising as it goes.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(Engine.IndexOf(name)); }
        /// <summary>
        /// Only sets the flag that stops Engine.Run; Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }
    }
}
