// Stand-in only (no Unity counterpart): drives the engine's frames in place of the Unity player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 30f;

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> beforeFrame = new List<Action>();
        private static int s_Building;

        /// <summary>True while a clone or a placeholder is being put together: no messages are sent yet.</summary>
        internal static bool Building
        {
            get { return s_Building > 0; }
        }

        internal static void BeginBuild() { s_Building++; }
        internal static void EndBuild() { s_Building--; }

        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void Unregister(GameObject go) { s_Objects.Remove(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_Objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();
        }

        internal static void QueueDestroy(Object obj, float at)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void StopOwnedBy(Component c)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == c) co.done = true;
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>One frame: time, scene loads, Start, Update, coroutines, LateUpdate, OnGUI, end of frame, destroys.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (Action action in beforeFrame.ToList())
            {
                beforeFrame.Remove(action);
                action();
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started || !mb.isActiveAndEnabled || mb.destroyed) continue;
                mb.started = true;
                Messages.Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, "Update");
            }
            StepCoroutines(false);
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, "LateUpdate");
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, "OnGUI");
            }
            GUI.clicked = null;
            StepCoroutines(true);
            foreach (KeyValuePair<Object, float> pair in s_Destroys.Where(p => p.Value <= Time.time).ToList())
            {
                s_Destroys.Remove(pair);
                Object.DestroyImmediate(pair.Key);
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.Ready(endOfFrame)) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>The next OnGUI pass clicks the GUI button with this text.</summary>
        public static void ClickGUI(string text)
        {
            GUI.clicked = text;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Runs frames until done() holds; false when maxFrames ran out first.</summary>
        public static bool Until(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame();
            }
            return done();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) Messages.Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>OnApplicationQuit to every live behaviour, then the whole scene ends.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in LiveBehaviours()) Messages.Send(mb, "OnApplicationQuit");
            Clear();
        }

        /// <summary>Destroys every object and forgets queued work and loaded assets (for tests).</summary>
        public static void Clear()
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToList()) Object.DestroyImmediate(go);
            s_Objects.Clear();
            s_Destroys.Clear();
            coroutines.Clear();
            beforeFrame.Clear();
            Resources.Clear();
            SceneManager.Reset();
            Time.timeScale = 1f;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Like the game clock, this moves only by the fixed frame step in this stub, unlike Unity,
        /// where it follows the real clock and keeps running between frames.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            // Each frame lasts exactly FrameTime before scaling: with timeScale 0.5, deltaTime is
            // 1/60 and time grows by that much, unlike Unity, which measures the real frame time.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
        }
    }

    /// <summary>
    /// Messages go to the console with a text prefix in this stub, unlike Unity, which writes them
    /// to its log with a log type and a stack trace.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }
}
