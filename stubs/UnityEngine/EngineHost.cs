// Not Unity API: the host's side of the engine stand-in. It keeps the one world of objects, runs the
// lifecycle (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, Invoke, OnDestroy) and
// the frame loop at 60 frames a second of game time scaled by Time.timeScale, with no wall clock, so
// runs repeat. Exceptions in callbacks are logged and the loop goes on, as in Unity; the log is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<Animation> animations = new List<Animation>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> invokes =
            new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
        static int loading;
        static float fixedAccumulator;

        // Every Debug line and every exception of a callback, prefixed "Log: ", "Warning: ", "Error: " or "Exception: ".
        public static readonly List<string> Log = new List<string>();
        public static IEnumerable<string> Errors { get { return Log.Where(l => l.StartsWith("Error: ") || l.StartsWith("Exception: ")); } }
        // Whether Debug lines are also written to the console.
        public static bool EchoLog = true;

        // Objects made between BeginLoad and EndLoad get Awake and OnEnable at EndLoad, as a loaded scene does.
        public static void BeginLoad() { loading++; }
        public static void EndLoad()
        {
            if (--loading > 0) return;
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null).ToList()) Refresh(go);
        }

        internal static void EndLoadQuiet() { loading--; }

        // Marks a hierarchy as an asset (a prefab): not in the scene, no callbacks; Instantiate makes live copies.
        public static void MakePrefab(GameObject go)
        {
            go.transform.root.gameObject.isAsset = true;
            foreach (MonoBehaviour mb in go.transform.root.gameObject.GetComponentsInChildren<MonoBehaviour>()) mb.running = false;
        }

        // One frame; Run goes on for the given seconds of unscaled time.
        public static void Frame()
        {
            Time.realtimeSinceStartup += FrameTime;
            float dt = FrameTime * Time.timeScale;
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += dt;
            // Every fixed step that the gathered time calls for runs in this frame. Unity caps a
            // frame's time at Time.maximumDeltaTime, which limits these steps. There is no such
            // cap here, so a large timeScale can run more FixedUpdate calls in one frame than
            // Unity would.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                ProcessDestroys();
                RunStarts();
            }
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            CallAll("Update");
            RunInvokes();
            foreach (Animation a in animations.ToList())
                if (a.isActiveAndEnabled) a.Advance(dt);
            ProcessDestroys();
            CallAll("LateUpdate");
            // OnGUI runs once a frame here. Unity calls it at least twice a frame, for the layout
            // and the repaint events, and again for each input event.
            CallAll("OnGUI");
            GUI.EndFrame();
            ProcessDestroys();
            Input.EndFrame();
        }
        public static void Run(float seconds)
        {
            for (int n = Mathf.FloorToInt(seconds / FrameTime + 0.5f); n > 0; n--) Frame();
        }

        // Input for the next frame, set by the host.
        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        // A tap on the immediate-mode GUI at a point (GUI coordinates), taken by the next OnGUI.
        public static void ClickGUI(Vector2 point) { GUI.Click(point); }

        // A fresh world: every object is destroyed at once, time, input and the log start again.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear(); animations.Clear();
            startQueue.Clear(); destroyQueue.Clear(); invokes.Clear();
            Physics.contacts.Clear();
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
            fixedAccumulator = 0;
            Log.Clear();
        }

        // The objects of the scene: alive and not part of an asset.
        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(InScene).ToList(); }
        internal static bool InScene(GameObject go) { return !go.destroyed && !go.transform.root.gameObject.isAsset; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            if (c is Collider) colliders.Add((Collider)c);
            if (c is Rigidbody) bodies.Add((Rigidbody)c);
            if (c is Animation) animations.Add((Animation)c);
            if (c is MonoBehaviour && loading == 0) Refresh(c.gameObject);
        }

        // Brings each behaviour of the hierarchy in line with whether it is in the scene, active and enabled.
        internal static void Refresh(GameObject go)
        {
            if (loading > 0 || !InScene(go)) return;
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                GameObject g = t.gameObject;
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed || g.destroyed) continue;
                    bool active = g.activeInHierarchy;
                    if (active && !mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", null);
                    }
                    bool live = active && mb.enabled && !mb.destroyed;
                    if (live && !mb.running)
                    {
                        mb.running = true;
                        Call(mb, "OnEnable", null);
                        if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
                    }
                    else if (!live && mb.running)
                    {
                        mb.running = false;
                        Call(mb, "OnDisable", null);
                    }
                }
            }
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                List<MonoBehaviour> batch = new List<MonoBehaviour>(startQueue);
                startQueue.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || !mb.running || mb.started) continue;
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        static void CallAll(string callback)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.running && mb.started && !mb.destroyed) Call(mb, callback, null);
        }

        internal static void QueueInvoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(Time.time + delay,
                new KeyValuePair<MonoBehaviour, string>(mb, method)));
        }
        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => i.Key <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.Value.Key.destroyed) Call(due.Value.Key, due.Value.Value, null);
            }
        }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = new List<Object>(destroyQueue);
                destroyQueue.Clear();
                foreach (Object o in batch) if (o) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> all = go.transform.SelfAndDescendants().ToList();
                foreach (Transform t in all)
                    foreach (Component c in t.gameObject.components.ToList()) EndComponent(c);
                go.transform.SetParentKeepLocal(null);
                foreach (Transform t in all)
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) Forget(c);
                    objects.Remove(t.gameObject);
                }
                return;
            }
            Component comp = obj as Component;
            // Destroying a Transform does nothing here and logs nothing; Unity refuses it with an
            // error that asks for the GameObject to be destroyed instead.
            if (comp == null || comp is Transform) return;
            EndComponent(comp);
            Forget(comp);
            comp.gameObject.components.Remove(comp);
        }
        static void EndComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (mb.running) { mb.running = false; Call(mb, "OnDisable", null); }
            if (mb.awoken) Call(mb, "OnDestroy", null);
        }
        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
            if (c is Collider) { colliders.Remove((Collider)c); Physics.Forget((Collider)c); }
            if (c is Rigidbody) bodies.Remove((Rigidbody)c);
            if (c is Animation) animations.Remove((Animation)c);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        // The methods of that name on the type, the most derived first, public or private.
        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            var key = (type, name);
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract
                        && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() && o.GetParameters().Length == m.GetParameters().Length))
                        list.Add(m);
            return methodCache[key] = list.ToArray();
        }

        // Calls the named method with no argument or with the value; false when the object has no such method.
        internal static bool Call(MonoBehaviour mb, string name, object value, bool withValue = false)
        {
            MethodInfo[] methods = FindMethods(mb.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo method = null;
            object[] args = null;
            if (withValue && value != null)
                method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (method != null) args = new[] { value };
            else
            {
                method = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
                if (method == null)
                {
                    method = methods[0];
                    Type p = method.GetParameters()[0].ParameterType;
                    if (value != null || p.IsValueType)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name
                            + ": the argument " + (value == null ? "is missing" : "is a " + value.GetType().Name) + ".");
                        return true;
                    }
                    args = new object[] { null };
                }
            }
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Add("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
        internal static void Add(string line)
        {
            Log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        internal static Type FindType(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false) ?? a.GetType("UnityEngine." + className, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }
    }

    static class Messages
    {
        internal static void Send(List<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && EngineHost.Call(mb, name, value, true)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }
    }
}
