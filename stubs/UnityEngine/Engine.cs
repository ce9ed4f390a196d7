// Stand-in for the Unity player loop: scenes, frames, messages, coroutines, invokes, destroys,
// trigger and collision events, input and the record of what the last frame drew. The example
// program uses the public members here to do Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 1 / 30f;
        public static TextWriter Out = Console.Out;
        public static int frameCount;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static int building;
        static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
        internal static int? pendingLevel;
        internal static AsyncOperation loading;
        internal static bool quitRequested;

        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        internal static Vector2? click;
        static Vector2? nextClick;
        static bool clickTaken, suspendNext;
        internal static bool touchHeld;
        internal static float tilt;
        internal static string typed;
        static string nextTyped;
        internal static Rect? focus;
        static List<string> drawing = new List<string>(), lastDrawn = new List<string>();

        public static bool QuitRequested => quitRequested;

        public static void Print(string line)
        {
            lock (Out) Out.WriteLine($"[{Time.time:0.00}] {line}");
        }

        // ---- the example's side: levels, prefabs, input, frames, screen ----

        public static void RegisterLevel(int index, string name, Action build) => levels[index] = (name, build);
        internal static int LevelIndex(string name)
        {
            foreach (var level in levels) if (level.Value.name == name) return level.Key;
            throw new ArgumentException("no level named " + name);
        }

        /// <summary>A GameObject outside the scene: Find does not see it, it gets no messages and outlives level loads.</summary>
        public static GameObject NewPrefab(string name)
        {
            var g = new GameObject(name) { prefab = true };
            scene.Remove(g);
            return g;
        }

        public static void LoadLevel(int index) => LoadNow(index);
        public static void Tap(float x, float y) => nextClick = new Vector2(x, y);
        public static void PressKey(KeyCode key) => nextDown.Add(key);
        public static void Type(string text) => nextTyped = text;
        public static void Touch(bool held) => touchHeld = held;
        public static void Tilt(float x) => tilt = x;
        public static void Suspend() => suspendNext = true;

        /// <summary>The last frame: its GUI calls, the live GUITextures and the renderers up to 100 units ahead of the camera.</summary>
        public static List<string> ScreenLines()
        {
            var lines = new List<string>(lastDrawn);
            Camera camera = Camera.mainCamera;
            foreach (GameObject g in scene)
            {
                if (g.destroyed) continue;
                Vector3 p = g.transform.position;
                foreach (Component c in g.components)
                {
                    if (c.destroyed) continue;
                    if (c is GUITexture t && t.enabled)
                        lines.Add($"guitexture {g.name} at {p.x:0.00},{p.y:0.00} alpha={t.color.a:0.00}");
                    else if (c is Renderer r && r.enabled && camera != null)
                    {
                        float ahead = p.z - camera.transform.position.z;
                        Texture shown = r.materials.Length > 0 ? r.materials[0].mainTexture : null;
                        if (ahead >= 0 && ahead <= 100) lines.Add($"renderer {g.name} at {p}" + (shown != null ? " texture=" + shown.name : ""));
                    }
                }
            }
            return lines;
        }

        public static void Step()
        {
            frameCount++;
            // Here deltaTime is always FrameSeconds times timeScale. In Unity it follows the real
            // time the last frame took.
            Time.deltaTime = FrameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            keysDown = nextDown; keysUp = nextUp; nextUp = new HashSet<KeyCode>(keysDown); nextDown = new HashSet<KeyCode>();
            click = nextClick; nextClick = null; clickTaken = false;
            typed = nextTyped; nextTyped = null;
            // Only OnApplicationPause(true) is ever sent. Unity also sends false when the
            // application resumes.
            if (suspendNext) { suspendNext = false; Broadcast("OnApplicationPause", true, true); }

            // A behaviour still disabled at this point is marked started and never gets Start.
            // Unity calls Start once the behaviour is first enabled.
            foreach (MonoBehaviour b in Behaviours())
                if (started.Add(b) && b.enabled) Call(b, "Start", null, false);
            if (Time.timeScale > 0)
            {
                // FixedUpdate and physics run exactly once per frame here. Unity runs them as
                // often as its fixed timestep fits the elapsed time, which may be none or several.
                Broadcast("FixedUpdate");
                StepPhysics();
            }
            Broadcast("Update");
            RunRoutines();
            RunRepeats();
            Broadcast("LateUpdate");
            drawing = new List<string>();
            Broadcast("OnGUI");
            lastDrawn = drawing;
            RunDestroys();
            // An async load always finishes after four frames, with progress rising 0.25 per
            // frame. In Unity, progress follows the real loading work.
            if (loading != null && (loading.progress = Math.Min(1, loading.progress + 0.25f)) >= 1)
            {
                pendingLevel = loading.level;
                loading = null;
            }
            if (pendingLevel is int level) LoadNow(level);
        }

        static void LoadNow(int index)
        {
            pendingLevel = null; loading = null; focus = null;
            foreach (GameObject g in scene.ToArray()) DestroyNow(g);
            scene.Clear(); routines.Clear(); repeats.Clear(); touching.Clear(); destroys.Clear();
            Application.loadedLevel = index;
            Print($"level loaded: {index} {levels[index].name}");
            building++;
            levels[index].build();
            building--;
            AwakePending();
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the method by name; the argument is passed only when the method takes one.</summary>
        static bool Call(MonoBehaviour b, string name, object value, bool hasValue)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return false;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object arg = hasValue ? value : ps.Length == 1 && ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null;
                object result = m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(b, routine, name);
            }
            catch (Exception e)
            {
                Report(e, b.GetType().Name + "." + name);
            }
            return true;
        }

        static void Report(Exception e, string where)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Print($"error: {e.GetType().Name} in {where}: {e.Message}");
        }

        internal static void Send(GameObject g, string name, object value, bool hasValue, bool needReceiver)
        {
            if (g.destroyed || g.prefab) return;
            bool received = false;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && Call(b, name, value, hasValue)) received = true;
            if (!received && needReceiver) Print($"error: SendMessage {name} has no receiver on {g.name}");
        }

        static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
                if (!g.destroyed)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour b && !b.destroyed && awoken.Contains(b)) all.Add(b);
            return all;
        }

        static void Broadcast(string name, object value = null, bool hasValue = false)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.destroyed && b.enabled && started.Contains(b)) Call(b, name, value, hasValue);
        }

        // ---- creation and destruction ----

        internal static Component Add(GameObject g, Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (g.GetComponent(need.type.Name) == null) Add(g, need.type);
            var c = (Component)Activator.CreateInstance(type);
            g.Attach(c);
            if (c is MonoBehaviour b && !g.prefab)
            {
                pendingAwake.Add(b);
                if (building == 0) AwakePending();
            }
            return c;
        }

        static void AwakePending()
        {
            while (pendingAwake.Count > 0)
            {
                MonoBehaviour b = pendingAwake[0];
                pendingAwake.RemoveAt(0);
                if (b.destroyed || b.gameObject.prefab) continue;
                awoken.Add(b);
                Call(b, "Awake", null, false);
            }
        }

        /// <summary>Copies a GameObject with its children and components; fields pointing inside the copied tree point at the copies.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position is Vector3 p) { copy.transform.position = p; copy.transform.rotation = rotation.Value; }
            building--;
            if (building == 0) AwakePending();
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                g.Attach(copy);
                map[c] = copy;
                if (copy is MonoBehaviour b) pendingAwake.Add(b);
            }
            foreach (Transform child in source.transform.children)
                if (!child.destroyed) CopyTree(child.gameObject, map).transform.parent = g.transform;
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too, unless readonly or NonSerialized, whereas
                    // Unity's Instantiate copies only serialized fields. Only single Object
                    // references and Object arrays are redirected to the copies.
                    if ((f.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) != 0) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied[i] is Object item && map.TryGetValue(item, out Object m)) copied[i] = m;
                        value = copied;
                    }
                    f.SetValue(to, value);
                }
            to.OnCloned();
        }

        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();

        internal static void Destroy(Object target, float delay)
        {
            if (target == null) return;
            destroys.Add((target, delay <= 0 ? float.MinValue : Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (Time.time >= d.due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is Transform t) target = t.gameObject;
            if (target is GameObject g)
            {
                g.transform.parent = null;
                DestroyTree(g);
            }
            else
            {
                target.destroyed = true;
                if (target is Component c) c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy message, both of which Unity sends.
        /// </summary>
        static void DestroyTree(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            foreach (Component c in g.components) { c.destroyed = true; awoken.Remove(c as MonoBehaviour); started.Remove(c as MonoBehaviour); }
            foreach (Transform child in g.transform.children) DestroyTree(child.gameObject);
        }

        // ---- coroutines and invokes ----

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public object wait;
            public float wakeAt;
            public int frame;
            public bool stopped;
        }
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>Runs the routine to its first yield at once.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e, r.owner.GetType().Name + "." + r.name); }
            if (!more) { r.stopped = true; return; }
            r.wait = r.body.Current;
            r.frame = frameCount;
            if (r.wait is WaitForSeconds w) r.wakeAt = Time.time + w.seconds;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines) if (r.owner == owner && r.name == name) r.stopped = true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.stopped || r.owner == null) continue;
                bool due = r.wait is WaitForSeconds ? Time.time >= r.wakeAt : r.wait is AsyncOperation op ? op.isDone : frameCount > r.frame;
                if (due) Advance(r);
            }
            routines.RemoveAll(r => r.stopped || r.owner == null);
        }

        class Repeat
        {
            public MonoBehaviour owner;
            public string name;
            public float next, rate;
            public bool cancelled;
        }
        static readonly List<Repeat> repeats = new List<Repeat>();

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate) =>
            repeats.Add(new Repeat { owner = owner, name = name, next = Time.time + delay, rate = rate });

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            foreach (Repeat r in repeats) if (r.owner == owner && (name == null || r.name == name)) r.cancelled = true;
        }

        static void RunRepeats()
        {
            foreach (Repeat r in repeats.ToArray())
            {
                if (r.cancelled || r.owner == null || Time.time < r.next) continue;
                Call(r.owner, r.name, null, false);
                if (r.rate > 0) r.next += r.rate; else r.cancelled = true;
            }
            repeats.RemoveAll(r => r.cancelled || r.owner == null);
        }

        // ---- physics ----

        static HashSet<long> touching = new HashSet<long>();

        /// <summary>Sends the enter messages for boxes that began to overlap; boxes under one root never touch.</summary>
        static void StepPhysics()
        {
            var boxes = new List<BoxCollider>();
            foreach (GameObject g in scene)
                if (!g.destroyed)
                    foreach (Component c in g.components)
                        if (c is BoxCollider b && b.enabled && !b.destroyed) boxes.Add(b);
            int n = boxes.Count;
            var low = new Vector3[n]; var high = new Vector3[n]; var roots = new Transform[n];
            for (int i = 0; i < n; i++)
            {
                Vector3 centre = boxes[i].transform.position + boxes[i].center, half = boxes[i].size * 0.5f;
                half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
                low[i] = centre - half; high[i] = centre + half; roots[i] = boxes[i].transform.root;
            }
            var now = new HashSet<long>();
            var began = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (ReferenceEquals(roots[i], roots[j])) continue;
                    if (low[i].x > high[j].x || low[j].x > high[i].x || low[i].y > high[j].y || low[j].y > high[i].y || low[i].z > high[j].z || low[j].z > high[i].z) continue;
                    long key = (long)Math.Min(boxes[i].id, boxes[j].id) << 32 | (long)Math.Max(boxes[i].id, boxes[j].id);
                    now.Add(key);
                    if (!touching.Contains(key)) began.Add((boxes[i], boxes[j]));
                }
            touching = now;
            foreach (var (a, b) in began)
            {
                if (a.destroyed || b.destroyed || !a.enabled || !b.enabled) continue;
                // Unlike Unity, no Rigidbody is needed for these events, overlapping boxes are
                // never pushed apart, and no Stay or Exit message is ever sent.
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter", b, true, false);
                    Send(b.gameObject, "OnTriggerEnter", a, true, false);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b }, true, false);
                    Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a }, true, false);
                }
            }
        }

        // ---- GUI ----

        internal static void Draw(string call) => drawing.Add(call);

        internal static bool TakeClick(Rect r)
        {
            if (clickTaken || !(click is Vector2 tap) || !r.Contains(tap)) return false;
            clickTaken = true;
            return true;
        }
    }
}
