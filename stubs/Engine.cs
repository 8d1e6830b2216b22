// Stands in for the Unity engine, which cannot run here: the frame loop, time, input and the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: each call of Frame runs one frame with the given keys held.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator body, float resumeAt, int frame)> routines =
            new List<(MonoBehaviour, IEnumerator, float, int)>();
        private static int frameCount;

        public static void Frame(params KeyCode[] held)
        {
            Input.Hold(held);
            // Every pending Awake runs before any Start, so a scene's fields are all set first.
            for (MonoBehaviour b = Unawoken(); b != null; b = Unawoken())
            {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (MonoBehaviour b in Active())
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            // FixedUpdate runs exactly once a frame here while time moves; Unity runs it as many
            // times as fixed timesteps fit in the frame.
            if (Time.timeScale != 0)
            {
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Each("Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (routine.frame < frameCount && Time.time >= routine.resumeAt)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.body);
                }
            }
            Each("LateUpdate");
            Time.time += Time.deltaTime;
            frameCount++;
            destroyQueue.ForEach(g => g.Remove());
            destroyQueue.Clear();
            SceneManager.LoadPending();
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds scaled time.
        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0), frameCount));
        }

        internal static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToList())
                g.Remove();
            routines.Clear();
            destroyQueue.Clear();
            Physics2D.Clear();
        }

        private static MonoBehaviour Unawoken() => Active().FirstOrDefault(b => !b.awoken);

        private static List<MonoBehaviour> Active() =>
            GameObject.ActiveComponents().OfType<MonoBehaviour>().ToList();

        private static void Each(string message)
        {
            foreach (MonoBehaviour b in Active())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    b.Call(message);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed frame length here, 0.02 seconds at timeScale 1, where Unity's deltaTime is the
        /// measured duration of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode
    {
        A, D, J, K, P, S, W, Escape, Return
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);

        /// <summary>
        /// Gives -1, 0 or 1 at once, as Unity's GetAxisRaw does; Unity's GetAxis eases toward those
        /// values over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Key(KeyCode.D) - Key(KeyCode.A),
            "Vertical" => Key(KeyCode.W) - Key(KeyCode.S),
            "Submit" => Key(KeyCode.Return),
            _ => throw new ArgumentException("Input axis " + axisName + " is not set up"),
        };

        private static float Key(KeyCode key) => GetKey(key) ? 1 : 0;
    }

    public static class Application
    {
        // Read by the host, which ends when the game quits.
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
