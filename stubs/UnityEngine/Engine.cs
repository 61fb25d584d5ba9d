// Stand-in for the engine, not the engine: the frame loop, time, input, quitting, resources, the log
// and random numbers. Engine is the host's side: it runs frames, draws gizmos and empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour owner, IEnumerator routine)>();

        /// <summary>
        /// Empties the scene, the resources and the input, and clears the quit.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            Resources.assets.Clear();
            // Two frames of input with nothing pressed leave none down or pending.
            Input.NextFrame();
            Input.NextFrame();
            Application.hasQuit = false;
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate, a physics step, Update, the coroutines, then the
        /// destroys.
        /// </summary>
        public static void RunFrame()
        {
            Input.NextFrame();
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            SendStarted("FixedUpdate");
            Physics2D.Step();
            SendStarted("Update");
            foreach (var running in coroutines.ToArray())
            {
                if (!running.routine.MoveNext())
                {
                    coroutines.Remove(running);
                }
            }
            foreach (GameObject go in destroyed)
            {
                objects.Remove(go);
                coroutines.RemoveAll(running => running.owner.gameObject == go);
            }
            destroyed.Clear();
        }

        /// <summary>
        /// Calls OnDrawGizmos of every script, as the editor's scene view does.
        /// </summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script, "OnDrawGizmos");
            }
        }

        internal static List<GameObject> Live()
        {
            return objects.FindAll(go => go.activeSelf);
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject go in Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour script)
                    {
                        scripts.Add(script);
                    }
                }
            }
            return scripts;
        }

        static void SendStarted(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started)
                {
                    Send(script, message);
                }
            }
        }

        /// <summary>
        /// Calls a script's message by name, private or not, where the script has one.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = target is MonoBehaviour ? target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
            method?.Invoke(target, args);
        }
    }

    public static class Time
    {
        /// <summary>
        /// 50 frames a second, in Update and in FixedUpdate.
        /// </summary>
        public static float deltaTime
        {
            get { return 0.02f; }
        }
    }

    public enum KeyCode
    {
        Escape,
        Space,
        Q,
        W,
        E,
        R,
        M
    }

    /// <summary>
    /// What the host presses reads as down in the next frame only.
    /// </summary>
    public static class Input
    {
        static HashSet<object> pressed = new HashSet<object>();
        static HashSet<object> down = new HashSet<object>();

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void PressMouseButton(int button)
        {
            pressed.Add(button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(button);
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<object>();
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit, for the host to end the run.
        /// </summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// What the host registered under that name, else null.
        /// </summary>
        public static Object Load(string path)
        {
            assets.TryGetValue(path, out Object asset);
            return asset;
        }

        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
        }

        /// <summary>
        /// Registers a prefab: Instantiate calls the builder for each new object.
        /// </summary>
        public static void Add(string path, Func<GameObject> build)
        {
            assets[path] = new Prefab { build = build };
        }

        internal class Prefab : Object
        {
            internal Func<GameObject> build;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }

        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (source.Next(0x1000001) / (float)0x1000000);
        }

        /// <summary>
        /// The upper end left out; min where the range is empty.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? source.Next(minInclusive, maxExclusive) : minInclusive;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 point;
                do
                {
                    point = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                }
                while (point.x * point.x + point.y * point.y > 1f);
                return point;
            }
        }
    }
}
