// Plain stand-in for the Unity engine, which is not rebuilt here: the frame loop, time, input and the rest of
// the engine's statics that the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // the host's side: one call of Frame runs one frame, as Unity runs it
    public static class Engine
    {
        public const double frameTime = 0.02;
        const double Early = 1e-6;    // steps of 0.02 and float waits miss their sums slightly in binary

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static double now;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;

            // false once the routine has ended
            public bool Step()
            {
                if (!body.MoveNext())
                {
                    return false;
                }
                resumeAt = now + ((WaitForSeconds)body.Current).seconds;
                return true;
            }
        }

        // clears scene, time and input for a new run
        public static void Reset()
        {
            scene.Clear();
            routines.Clear();
            destroyAt.Clear();
            awoken.Clear();
            started.Clear();
            now = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            Cursor.lockState = CursorLockMode.None;
            Application.quitCalled = false;
            Random.Reset();
        }

        public static void Frame()
        {
            now += frameTime * Time.timeScale;
            Time.time = (float)now;
            Time.deltaTime = (float)(frameTime * Time.timeScale);
            Send("Awake", b => awoken.Add(b));
            Send("Start", b => awoken.Contains(b) && started.Add(b));
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate", started.Contains);
            }
            Send("Update", started.Contains);
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && now + Early >= routine.resumeAt && !routine.Step())
                {
                    routines.Remove(routine);
                }
            }
            foreach (GameObject gone in destroyAt.Where(d => now + Early >= d.Value).Select(d => d.Key).ToList())
            {
                scene.Remove(gone);
                destroyAt.Remove(gone);
                routines.RemoveAll(r => r.owner.gameObject == gone);
            }
            Input.EndFrame();
        }

        // only behaviours of objects in the scene and active in hierarchy run
        static void Send(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (MonoBehaviour b in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (b.gameObject.activeInHierarchy && due(b))
                {
                    b.Send(message);
                }
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    // the host sets each frame's held buttons, pressed keys and axes
    public static class Input
    {
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly bool[] lastButtons = new bool[3];
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { { "Jump", KeyCode.Space } };

        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return lastButtons[button] && !mouseButtons[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return keysDown.Contains(buttons[buttonName]); }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        // a key is down for one frame only
        internal static void EndFrame()
        {
            mouseButtons.CopyTo(lastButtons, 0);
            keysDown.Clear();
        }

        internal static void Reset()
        {
            Array.Clear(mouseButtons);
            Array.Clear(lastButtons);
            keysDown.Clear();
            axes.Clear();
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static bool quitCalled;    // for the host to see

        public static void Quit()
        {
            quitCalled = true;
        }
    }

    // draws nothing: there is no renderer
    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    // waits in game time
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
