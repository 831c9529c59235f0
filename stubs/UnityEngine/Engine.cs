// The stand-in's own entry (not a Unity API): runs frames for the host and the tests, and holds the
// engine's state: live objects, behaviours, coroutines, deferred destroys, scenes, keys.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;

        internal static bool LoadingAsset;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<Action> endOfFrame = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Raised each frame after the coroutines, before the end of the frame (tween updaters).</summary>
        public static event Action LateTick;

        /// <summary>Raised by Reset so the other stand-ins drop their state.</summary>
        internal static event Action Resetting;

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, tweens,
        /// camera pre-render, end of frame, deferred destroys.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // Time advances a fixed 0.02 s per frame, whatever real time passes (frame 50 reads 50
            // × 0.02 = 1.0 s), unlike Unity, whose time follows the real clock.
            Time.timeAsDouble = Time.frameCount * (double)Step;
            Time.deltaTime = Step;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            Action[] pending = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in pending) Guard(a);

            Behaviour[] list = behaviours.ToArray();
            foreach (Behaviour b in list) Ready(b);
            foreach (Behaviour b in list)
            {
                // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times
                // per frame to keep its fixed timestep.
                if (Ready(b)) Send(b, "FixedUpdate");
            }
            foreach (Behaviour b in list)
            {
                if (Ready(b)) Send(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Ready(false)) c.Step();
            }
            foreach (Behaviour b in list)
            {
                if (Ready(b)) Send(b, "LateUpdate");
            }
            if (LateTick != null) Guard(LateTick);
            foreach (Behaviour b in behaviours.ToArray())
            {
                // Nothing is rendered: a camera's object only gets OnPreRender sent to its
                // scripts, with no drawing afterwards as in Unity.
                if (b is Camera && b.isActiveAndEnabled) b.gameObject.SendMessage("OnPreRender");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Ready(true)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            Action[] late = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (Action a in late) Guard(a);

            Object[] dead = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in dead) DestroyNow(o);
            behaviours.RemoveAll(b => b.destroyed);
            keysDown.Clear();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Runs frames (about 1 ms of real time apart) until done() or the real-time limit.</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 10)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds >= seconds) return done();
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Destroys every object and clears the stand-in's state.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.transform.parentT == null) DestroyNow(g);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            scenes.Clear();
            keysPressed.Clear();
            keysDown.Clear();
            QuitRequested = false;
            LoadingAsset = false;
            Time.frameCount = 0;
            Time.timeAsDouble = 0;
            if (Resetting != null) Resetting();
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Makes Input.GetKeyDown(k) true during the next frame.</summary>
        public static void PressKey(KeyCode k)
        {
            keysPressed.Add(k);
        }

        /// <summary>Wires c's unwired serialized fields to the descendants named after them (created when missing).</summary>
        public static void Wire(Component c)
        {
            Serialization.Wire(c);
        }

        internal static bool BuildScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered");
                return false;
            }
            build();
            return true;
        }

        internal static void OnNextFrame(Action a)
        {
            nextFrame.Add(a);
        }

        internal static void OnEndOfFrame(Action a)
        {
            endOfFrame.Add(a);
        }

        static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Register(GameObject g)
        {
            if (!g.asset) objects.Add(g);
        }

        internal static void Track(Behaviour b)
        {
            behaviours.Add(b);
        }

        internal static T[] FindAll<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.activeInHierarchy)
                {
                    foreach (T c in g.GetComponents<T>())
                    {
                        if (!(c is Behaviour b) || b.enabled) found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        static bool Ready(Behaviour b)
        {
            if (!b.isActiveAndEnabled) return false;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            return b.isActiveAndEnabled;
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo m;
            if (messages.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && t != typeof(Behaviour) && m == null; t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            messages[(type, name)] = m;
            return m;
        }

        /// <summary>Calls the message by name on c, if its class declares it; exceptions are logged.</summary>
        internal static void Send(Component c, string name)
        {
            Call(c, FindMessage(c.GetType(), name), null);
        }

        /// <summary>Calls the method by name taking value on c, if it has one; exceptions are logged.</summary>
        internal static void Send(Component c, string name, object value)
        {
            // Unlike Unity's SendMessage, which falls back to a same-named method with no
            // parameters, only a method accepting an argument of value's type is called here.
            Call(c, c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { value.GetType() }, null), new[] { value });
        }

        static void Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try
            {
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (b.destroyed || b.go == null || b.go.asset) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.isEnabled && !b.enableSent && !b.destroyed && b.go.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isEnabled == value) return;
            b.isEnabled = value;
            if (b.go == null || b.go.asset || b.destroyed || !b.go.activeInHierarchy) return;
            if (value) Wake(b);
            else Disable(b);
        }

        static void Disable(Behaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        /// <summary>The object has just become active in the hierarchy: Awake/OnEnable down its tree.</summary>
        internal static void Activate(GameObject g)
        {
            if (g.asset || g.destroyed) return;
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (c is Behaviour b) Wake(b);
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        /// <summary>The object has just become inactive in the hierarchy: OnDisable down its tree, coroutines stop.</summary>
        internal static void Deactivate(GameObject g)
        {
            if (g.asset) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour m) m.StopAllCoroutines();
                if (c is Behaviour b) Disable(b);
            }
            foreach (Transform child in g.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void AddCoroutine(Coroutine c)
        {
            coroutines.Add(c);
        }

        internal static void QueueDestroy(Object o)
        {
            if (o == null || destroyQueue.Contains(o)) return;
            if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                DestroyTree(g);
                Transform p = g.transform.parentT;
                if (p != null) p.children.Remove(g.transform);
                g.transform.parentT = null;
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c is Behaviour b)
                {
                    if (b is MonoBehaviour m) m.StopAllCoroutines();
                    Disable(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                if (c.go != null) c.go.components.Remove(c);
            }
            else if (!(o is Component))
            {
                o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is Behaviour b && b.awoken && !b.destroyed) Send(b, "OnDestroy");
                c.destroyed = true;
            }
            foreach (Transform child in g.transform.children.ToArray()) DestroyTree(child.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }
    }
}
