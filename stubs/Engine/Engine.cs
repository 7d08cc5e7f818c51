// Stand-in for the Unity engine: the frame loop, script messages, coroutines, invokes and collisions that Unity runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), downNext = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool loaded;
        static int frame;

        public static readonly List<Action> FrameHooks = new List<Action>();
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }
        public static float time { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static TextWriter Out = Console.Out;

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            held.Clear();
            down.Clear();
            downNext.Clear();
            touching.Clear();
            FrameHooks.Clear();
            Prefabs.Clear();
            loaded = false;
            frame = 0;
            time = 0;
            QuitRequested = false;
            PlayerPrefs.Load();
            Debug.Open();
        }

        public static void Load()
        {
            if (loaded) return;
            loaded = true;
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null) Refresh(go);
            }
        }

        public static void Step(float dt)
        {
            Load();
            frame++;
            time += dt;
            Time.deltaTime = dt;
            down.Clear();
            down.UnionWith(downNext);
            downNext.Clear();
            foreach (Action hook in FrameHooks.ToList()) hook();
            // Contacts are checked once per Step at the frame rate, not on Unity's fixed physics
            // timestep.
            Physics();
            foreach (MonoBehaviour m in behaviours.ToList())
            {
                if (m.on && !m.started)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            foreach (MonoBehaviour m in behaviours.ToList())
            {
                if (m.on) Call(m, "Update");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && frame >= c.resumeFrame && time >= c.resumeTime) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Pending p in invokes.Where(p => time >= p.due).ToList())
            {
                invokes.Remove(p);
                if (p.owner != null) Call(p.owner, p.method);
            }
            Debug.Flush();
        }

        public static void PressKey(KeyCode k) { downNext.Add(k); }
        public static void HoldKey(KeyCode k) { downNext.Add(k); held.Add(k); }
        public static void ReleaseKey(KeyCode k) { held.Remove(k); }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour m in behaviours.ToList())
            {
                if (m.on) Call(m, method, args);
            }
        }

        public static bool Call(Component c, string method, params object[] args)
        {
            MethodInfo mi = Message(c.GetType(), method, args.Length);
            if (mi == null) return false;
            try
            {
                mi.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        // The method that receives a message, private ones of base classes too; looked up once a type.
        static MethodInfo Message(Type type, string method, int argCount)
        {
            if (messages.TryGetValue((type, method, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == argCount);
            }
            return messages[(type, method, argCount)] = found;
        }

        internal static void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.resumeFrame = frame + 1;
            // Only WaitForSeconds sets a time to wait. Any other yielded value, a nested Coroutine
            // too, resumes on the next frame, whereas Unity waits for a nested coroutine to
            // finish.
            c.resumeTime = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void Refresh(GameObject go)
        {
            if (!loaded) return;
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            {
                if (active && !m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
                bool on = active && m.enabled && !m.destroyed;
                if (on == m.on) continue;
                m.on = on;
                Call(m, on ? "OnEnable" : "OnDisable");
                if (!active) coroutines.ForEach(c => { if (c.owner == m) c.done = true; });
            }
            foreach (Transform child in go.transform)
            {
                Refresh(child.gameObject);
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                DestroyObject(child.gameObject);
            }
            go.destroyed = true;
            Refresh(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.transform.SetParent(null);
            objects.Remove(go);
            behaviours.RemoveAll(m => m.gameObject == go);
        }

        static void Physics()
        {
            List<Collider> colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Each collider counts as a sphere of its radius around its transform
                    // position, and every pair that touches gets collision messages. Unity instead
                    // uses the collider's shape and needs a Rigidbody on one side.
                    bool near = Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
                    if (near == touching.Contains((a, b))) continue;
                    if (near) touching.Add((a, b));
                    else touching.Remove((a, b));
                    string message = near ? "OnCollisionEnter" : "OnCollisionExit";
                    foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) if (m.on) Call(m, message, new Collision { collider = b });
                    foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) if (m.on) Call(m, message, new Collision { collider = a });
                }
            }
        }
    }
}
