// Stand-in for the Unity engine: the player loop that Unity runs, faced to the host program. The
// host registers scene builders, loads a scene, sets the input and the object under the cursor,
// and runs frames; scripts' messages are found by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double wake;
            public int frame;
        }

        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<string> drawn = new List<string>();
        internal static string sceneToLoad;
        internal static bool quit;
        internal static double time;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> events = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static GameObject hit;
        static GameObject pressed;

        /// <summary>
        /// Everything that scripts threw, and engine errors, as written to standard error.
        /// </summary>
        public static readonly List<string> Errors = new List<string>();
        public static string SceneName { get; private set; }
        public static GameObject Hovered { get; set; }

        public static bool HasQuit
        {
            get { return quit; }
        }

        public static IReadOnlyList<string> Drawn
        {
            get { return drawn; }
        }

        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void Begin(string sceneName)
        {
            quit = false;
            frame = 0;
            time = 0;
            Errors.Clear();
            Input.keys.Clear();
            Input.keysBefore.Clear();
            Input.axes.Clear();
            Input.mouse = Input.mouseBefore = false;
            Load(sceneName);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                Input.keys.Add(key);
            else
                Input.keys.Remove(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void SetMouseButton(bool down)
        {
            Input.mouse = down;
        }

        /// <summary>
        /// Runs a UI action, such as a click, in the next frame, after Start and before Update.
        /// </summary>
        public static void Post(Action action)
        {
            events.Add(action);
        }

        public static void Frame()
        {
            frame++;
            // Every frame advances the clock by exactly 1/60 s, whereas Unity's time follows the
            // real length of each frame.
            time = frame / 60.0;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.enabled)
                {
                    b.started = true;
                    // Awake, OnEnable, OnDisable and OnDestroy are never sent here, only Start,
                    // Update, OnGUI and the mouse messages, whereas Unity sends all of them.
                    Send(b, "Start");
                }
            }
            foreach (Action action in events.ToArray())
                Try(action);
            events.Clear();
            MouseEvents();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && time + 1e-9 >= r.wake)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            // Bodies only drift by their velocity, once a frame after Update, with no gravity or
            // collisions, unlike Unity's physics, which steps before Update.
            foreach (GameObject go in SceneObjects(false))
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic)
                    go.transform.position = go.transform.position + body.velocity * Time.deltaTime;
            }
            drawn.Clear();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, "OnGUI");
            foreach (Object o in toDestroy)
                if (o is GameObject go && go != null)
                {
                    go.transform.Detach();
                    MarkDestroyed(go);
                }
            toDestroy.Clear();
            Input.keysBefore.Clear();
            Input.keysBefore.UnionWith(Input.keys);
            Input.mouseBefore = Input.mouse;
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        static void Load(string sceneName)
        {
            foreach (GameObject root in roots)
                MarkDestroyed(root);
            roots = new List<GameObject>();
            routines.Clear();
            events.Clear();
            toDestroy.Clear();
            Hovered = hit = pressed = null;
            sceneToLoad = null;
            SceneName = sceneName;
            builders[sceneName]();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = go.transform.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// The object under the cursor, while it is active and has an enabled Collider.
        /// </summary>
        internal static GameObject Hit()
        {
            // The object under the cursor is whatever the host put in Hovered, with no raycast
            // from the mouse position as Unity would do.
            if (Hovered == null || !Hovered.activeInHierarchy)
                return null;
            Collider c = Hovered.GetComponent<Collider>();
            return c != null && c.enabled ? Hovered : null;
        }

        static void MouseEvents()
        {
            GameObject target = Hit();
            if (hit != null && hit != target)
                SendAll(hit, "OnMouseExit");
            hit = target;
            if (target != null && Input.GetMouseButtonDown(0))
            {
                pressed = target;
                SendAll(target, "OnMouseDown");
            }
            if (target != null)
                SendAll(target, "OnMouseOver");
            if (pressed != null && Input.mouse && Input.mouseBefore)
                SendAll(pressed, "OnMouseDrag");
            if (pressed != null && Input.GetMouseButtonUp(0))
            {
                SendAll(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        static void SendAll(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.enabled)
                    Send(b, message);
        }

        static void Send(MonoBehaviour b, string message)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method != null)
                Try(() => method.Invoke(b, null));
        }

        internal static void Resume(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Report(e.ToString());
                return;
            }
            // Every yielded value other than WaitForSeconds resumes on the next frame, so a
            // yielded nested coroutine does not hold the outer one until it ends, as it would in
            // Unity.
            r.wake = r.steps.Current is WaitForSeconds wait ? time + wait.seconds : time;
            r.frame = frame;
            routines.Add(r);
        }

        static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
            }
        }

        internal static void Report(string error)
        {
            Console.Error.WriteLine(error);
            Errors.Add(error);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects(false))
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b)
                        found.Add(b);
            return found;
        }

        /// <summary>
        /// The loaded scene's objects in hierarchy order; without inactive ones, their children
        /// are left out too.
        /// </summary>
        public static List<GameObject> SceneObjects(bool includeInactive)
        {
            var found = new List<GameObject>();
            foreach (GameObject root in roots)
                Walk(root, includeInactive, found);
            return found;
        }

        static void Walk(GameObject go, bool includeInactive, List<GameObject> found)
        {
            if (!includeInactive && !go.activeSelf)
                return;
            found.Add(go);
            foreach (Transform child in go.transform.children)
                Walk(child.gameObject, includeInactive, found);
        }

        /// <summary>
        /// Finds an object by name, or by a path whose first name is found anywhere.
        /// </summary>
        public static GameObject Find(string path, bool includeInactive)
        {
            string[] parts = path.Split('/', 2);
            foreach (GameObject go in SceneObjects(includeInactive))
            {
                if (go.name != parts[0])
                    continue;
                if (parts.Length == 1)
                    return go;
                Transform t = go.transform.Find(parts[1]);
                if (t != null && (includeInactive || t.gameObject.activeInHierarchy))
                    return t.gameObject;
            }
            return null;
        }
    }
}
