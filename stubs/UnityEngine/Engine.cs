// Stand-in for the Unity engine (not Unity): the host's loop, time, input, scenes and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The loop that the engine runs, driven by the host one frame a call.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(GameObject target, string function)> animationEvents = new List<(GameObject, string)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int activeScene, sceneToLoad = -1;
        /// <summary>The build list of scene names, and what builds a scene's objects when it loads.</summary>
        public static string[] Scenes = new string[0];
        public static Action<string> Build;
        public static bool quit;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>An object outside the scene, as a prefab is: only copies of it take part.</summary>
        public static GameObject Asset(string name)
        {
            var asset = new GameObject(name);
            objects.Remove(asset);
            return asset;
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if(!b.started && b.enabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs once per frame, and only when timeScale is above 0; Unity runs it
            // zero or more times per frame on a fixed timestep.
            if(Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Contacts();
            }
            Broadcast("Update");
            // Each step waits exactly one frame, whatever the routine yields; Unity honours yield
            // instructions such as WaitForSeconds.
            foreach (var c in coroutines.ToList())
            {
                if(c.owner.destroyed || !c.routine.MoveNext()) coroutines.Remove(c);
            }
            var events = animationEvents.ToList();
            animationEvents.Clear();
            foreach (var (target, function) in events) SendAll(target, function, null);
            doomed.ForEach(Kill);
            doomed.Clear();
            if(sceneToLoad >= 0)
            {
                foreach (GameObject g in objects.ToList()) if(!Root(g).kept) Kill(g);
                activeScene = sceneToLoad;
                sceneToLoad = -1;
                Build(Scenes[activeScene]);
            }
            Input.last = new HashSet<KeyCode>(Input.held);
        }

        /// <summary>For tests: destroys everything, kept objects too, and resets time and input.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Kill);
            doomed.Clear();
            coroutines.Clear();
            animationEvents.Clear();
            touching.Clear();
            activeScene = 0;
            sceneToLoad = -1;
            quit = false;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.last.Clear();
        }

        internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        internal static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if(routine.MoveNext()) coroutines.Add((owner, routine));
        }

        /// <summary>Calls the message by name, private ones included, on an active, enabled script.</summary>
        internal static void Send(Component c, string message, object argument = null)
        {
            if(!(c is MonoBehaviour b) || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        static void SendAll(GameObject g, string message, object argument)
        {
            foreach (Component c in g.components.ToList()) Send(c, message, argument);
        }

        static void Broadcast(string message) => Live<MonoBehaviour>().ForEach(b => Send(b, message));

        /// <summary>Overlapping colliders of different objects: trigger messages when either is a
        /// trigger, else collision messages; Enter in the first step, Stay in the later ones.</summary>
        static void Contacts()
        {
            var colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders)
                {
                    // Neither object needs a Rigidbody2D here; in Unity, two colliders with no
                    // Rigidbody2D between them send no contact messages.
                    if(a.gameObject == b.gameObject || !Physics2D.Overlap(a.Box, b.Box)) continue;
                    now.Add((a, b));
                    string phase = touching.Contains((a, b)) ? "Stay2D" : "Enter2D";
                    if(a.isTrigger || b.isTrigger) SendAll(a.gameObject, "OnTrigger" + phase, b);
                    else SendAll(a.gameObject, "OnCollision" + phase, new Collision2D { gameObject = b.gameObject });
                }
            }
            // Pairs that stop overlapping get no Exit message, unlike Unity, which sends
            // OnTriggerExit2D and OnCollisionExit2D.
            touching = now;
        }

        /// <summary>
        /// No OnDestroy message is sent, unlike Unity.
        /// </summary>
        static void Kill(Object o)
        {
            o.destroyed = true;
            if(o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            g.components.ForEach(k => k.destroyed = true);
            objects.Remove(g);
            objects.Where(child => (object)child.transform.parent == g.transform).ToList().ForEach(Kill);
        }
    }

    public static class Time
    {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Space, Escape, LeftShift, LeftArrow, RightArrow, A, D }

    public static class Input
    {
        /// <summary>The keys that the host holds in the coming frame.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> last = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static float GetAxis(string axisName)
        {
            // Returns -1, 0 or 1 with no smoothing; Unity's GetAxis eases toward these values over
            // several frames.
            if(axisName != "Horizontal") return 0;
            return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene, name = Engine.Scenes.ElementAtOrDefault(Engine.activeScene) };
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.Scenes, sceneName));
    }
}
