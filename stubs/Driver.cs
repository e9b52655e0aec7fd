// Stand-in engine's own driver (StandIn.Driver, not a Unity name) and the scene machinery behind the UnityEngine
// stand-in: object tree, messages, the frame loop, input, coroutines, destroys and saved preferences.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Driver
    {
        public const float FrameTime = 1f / 30f;

        public static bool PointerOverUI { get; set; }
        public static bool PointerIsDown => Engine.pointerDown;
        public static SystemLanguage Language { get; set; } = SystemLanguage.English;
        public static int ScreenWidth { get; set; } = 800;
        public static int ScreenHeight { get; set; } = 480;
        public static bool QuitRequested { get; set; }
        public static IReadOnlyList<GameObject> Roots => Engine.roots.ToArray();

        public static void Step(float seconds)
        {
            Engine.Step(seconds);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / (double)FrameTime, MidpointRounding.AwayFromZero));
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(FrameTime);
            }
        }

        public static void PointerDown(Vector2 screen)
        {
            Engine.mousePosition = screen;
            Engine.pointerDown = true;
            Engine.pointerEvents.Add((true, screen, PointerOverUI));
        }

        public static void PointerMove(Vector2 screen)
        {
            Engine.mousePosition = screen;
        }

        public static void PointerUp()
        {
            if (Engine.pointerDown)
            {
                Engine.pointerDown = false;
                Engine.pointerEvents.Add((false, Engine.mousePosition, PointerOverUI));
            }
        }

        public static void KeyDown(KeyCode key)
        {
            Engine.pressedKeys.Add(key);
        }

        public static Vector2 WorldToScreen(Vector2 world)
        {
            Camera cam = Camera.main;
            Vector3 c = cam != null ? cam.transform.position : Vector3.zero;
            float k = cam != null ? cam.UnitsPerPixel : 10f / ScreenHeight;
            return new Vector2((world.x - c.x) / k + ScreenWidth / 2f, (world.y - c.y) / k + ScreenHeight / 2f);
        }

        public static void Reset()
        {
            Engine.Reset();
            QuitRequested = false;
            PointerOverUI = false;
            MyAdvertisement.FullShown = 0;
            BitBenderGames.MobileTouchCamera.checkCamFollow = false;
        }

        public static void LoadPrefs(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] parts = line.Split(' ', 3);
                string value = parts.Length > 2 ? parts[2] : "";
                CultureInfo inv = CultureInfo.InvariantCulture;
                if (parts.Length >= 2 && parts[1] == "int" && int.TryParse(value, NumberStyles.Integer, inv, out int i))
                {
                    PlayerPrefs.SetInt(parts[0], i);
                }
                else if (parts.Length >= 2 && parts[1] == "float" && float.TryParse(value, NumberStyles.Float, inv, out float f))
                {
                    PlayerPrefs.SetFloat(parts[0], f);
                }
                else if (parts.Length >= 2 && parts[1] == "string")
                {
                    PlayerPrefs.SetString(parts[0], value);
                }
                else
                {
                    Debug.LogWarning("PlayerPrefs file " + path + ": skipped line '" + line + "'");
                }
            }
        }

        public static void SavePrefs(string path)
        {
            File.WriteAllText(path, string.Concat(PrefsLines().Select(l => l + "\n")));
        }

        public static IEnumerable<string> PrefsLines()
        {
            return PlayerPrefs.values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + " " + (
                kv.Value is int i ? "int " + i.ToString(CultureInfo.InvariantCulture)
                : kv.Value is float f ? "float " + f.ToString("R", CultureInfo.InvariantCulture)
                : "string " + kv.Value)).ToList();
        }
    }

    internal static class Engine
    {
        private const double Epsilon = 1e-5;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static double now;
        internal static int frame;
        private static long serialCounter;

        internal static Vector3 mousePosition;
        internal static bool pointerDown, downThisFrame, upThisFrame;
        internal static List<(bool down, Vector2 screen, bool overUI)> pointerEvents = new List<(bool, Vector2, bool)>();
        internal static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
        private static GameObject pressTarget;

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        private static List<(Collider2D a, Collider2D b)> touching = new List<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string, int), (MethodInfo method, bool takesArg)> messages = new Dictionary<(Type, string, int), (MethodInfo, bool)>();

        internal static long NextSerial()
        {
            return ++serialCounter;
        }

        // ---- Scene tree ----

        // Scene order: depth-first over the roots. The lists are snapshots, rebuilt after any change of the tree,
        // of activity or of components, so scripts may change the scene while one is walked.
        internal static int sceneVersion;
        private static int scannedVersion = -1;
        private static List<GameObject> activeObjects;
        private static List<MonoBehaviour> activeScripts;
        private static List<Collider2D> activeColliders;

        private static void Scan()
        {
            if (scannedVersion == sceneVersion)
            {
                return;
            }
            activeObjects = new List<GameObject>();
            activeScripts = new List<MonoBehaviour>();
            activeColliders = new List<Collider2D>();
            foreach (GameObject root in roots)
            {
                Collect(root, activeObjects, true);
            }
            foreach (Component c in activeObjects.SelectMany(g => g.components))
            {
                if (c is MonoBehaviour mb)
                {
                    activeScripts.Add(mb);
                }
                else if (c is Collider2D col && col.enabled)
                {
                    activeColliders.Add(col);
                }
            }
            scannedVersion = sceneVersion;
        }

        internal static List<GameObject> ActiveObjects()
        {
            Scan();
            return activeObjects;
        }

        private static List<MonoBehaviour> ActiveScripts()
        {
            Scan();
            return activeScripts;
        }

        private static List<Collider2D> ActiveColliders()
        {
            Scan();
            return activeColliders;
        }

        private static List<GameObject> Tree(GameObject g, bool activeOnly)
        {
            var list = new List<GameObject>();
            Collect(g, list, activeOnly);
            return list;
        }

        private static void Collect(GameObject g, List<GameObject> list, bool activeOnly)
        {
            if (activeOnly && !g.selfActive)
            {
                return;
            }
            list.Add(g);
            foreach (Transform child in g.transform.children)
            {
                Collect(child.go, list, activeOnly);
            }
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;
        }

        internal static void Reparent(Transform t, Transform p)
        {
            if (ReferenceEquals(t.parentT, p) || t.destroyed)
            {
                return;
            }
            for (Transform a = p; a != null; a = a.parentT)
            {
                if (ReferenceEquals(a, t))
                {
                    Debug.LogError("SetParent: " + p.name + " is inside " + t.name);
                    return;
                }
            }
            Vector3 world = t.position;
            Detach(t.go);
            t.parentT = p;
            if (p == null)
            {
                roots.Add(t.go);
            }
            else
            {
                p.children.Add(t);
            }
            t.position = world;
            sceneVersion++;
            ReconcileTree(t.go);
        }

        private static void Detach(GameObject g)
        {
            sceneVersion++;
            if (g.transform.parentT == null)
            {
                roots.RemoveAll(r => ReferenceEquals(r, g));
            }
            else
            {
                g.transform.parentT.children.RemoveAll(c => ReferenceEquals(c, g.transform));
            }
        }

        // ---- Messages ----

        private static (MethodInfo method, bool takesArg) FindMessage(Type type, string name, int argCount)
        {
            if (messages.TryGetValue((type, name, argCount), out var cached))
            {
                return cached;
            }
            MethodInfo found = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argCount)
                    ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            cached = (found, found != null && found.GetParameters().Length == 1);
            messages[(type, name, argCount)] = cached;
            return cached;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed)
            {
                return;
            }
            (MethodInfo m, bool takesArg) = FindMessage(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(mb, takesArg ? new[] { arg } : null);
                if (result is IEnumerator routine)
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static void SendToObject(GameObject g, string name, object arg = null)
        {
            foreach (Component c in g.components.ToArray())
            {
                Send(c, name, arg);
            }
        }

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object's activity and its enabled flag.
        internal static void Reconcile(Component c)
        {
            if (c.destroyed || c.go == null)
            {
                return;
            }
            Behaviour b = c as Behaviour;
            if (c.go.activeInHierarchy)
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (b == null || b.destroyed || !c.go.activeInHierarchy)
                {
                    return;
                }
                if (b.enabled && !b.enableCalled)
                {
                    b.enableCalled = true;
                    Send(b, "OnEnable");
                }
                else if (!b.enabled && b.enableCalled)
                {
                    b.enableCalled = false;
                    Send(b, "OnDisable");
                }
            }
            else
            {
                if (b != null && b.enableCalled)
                {
                    b.enableCalled = false;
                    Send(b, "OnDisable");
                }
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb);
                }
            }
        }

        internal static void ReconcileTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                Reconcile(c);
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                ReconcileTree(child.go);
            }
        }

        // ---- Instantiate ----

        internal static T Instantiate<T>(T original, Vector3 position, bool atPosition) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if (source == null)
            {
                return (T)original.ShallowCopy();
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CopyTree(source, null, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                to.CopyState(from, v => Remap(v, map));
            }
            copy.name = source.name + "(Clone)";
            if (atPosition)
            {
                copy.transform.localPosition = position;
                copy.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                copy.transform.localPosition = source.transform.position;
            }
            roots.Add(copy);
            sceneVersion++;
            ReconcileTree(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject g = new GameObject(src.name, src.transform is RectTransform, false);
            g.tag = src.tag;
            g.selfActive = src.selfActive;
            map[src] = g;
            map[src.transform] = g.transform;
            pairs.Add((src.transform, g.transform));
            if (parent != null)
            {
                g.transform.parentT = parent;
                parent.children.Add(g.transform);
            }
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.go, g.transform, map, pairs);
            }
            return g;
        }

        // References into the copied hierarchy are redirected into the copy; arrays and lists are copied.
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType && array.Rank == 1)
                {
                    for (int i = 0; i < result.Length; i++)
                    {
                        result.SetValue(Remap(array.GetValue(i), map), i);
                    }
                }
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    result.Add(Remap(item, map));
                }
                return result;
            }
            return value;
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                pendingDestroys.Add((obj, now + Math.Max(0f, t)));
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is GameObject g)
            {
                List<GameObject> tree = Tree(g, false);
                foreach (Behaviour b in tree.SelectMany(x => x.components).OfType<Behaviour>().Where(b => b.enableCalled).ToList())
                {
                    b.enableCalled = false;
                    Send(b, "OnDisable");
                }
                foreach (Component c in tree.SelectMany(x => x.components).Where(c => c.awoken).ToList())
                {
                    Send(c, "OnDestroy");
                }
                Detach(g);
                foreach (GameObject x in tree)
                {
                    x.destroyed = true;
                    foreach (Component c in x.components)
                    {
                        Kill(c);
                    }
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enableCalled)
                {
                    b.enableCalled = false;
                    Send(b, "OnDisable");
                }
                if (c.awoken)
                {
                    Send(c, "OnDestroy");
                }
                c.go?.components.RemoveAll(x => ReferenceEquals(x, c));
                sceneVersion++;
                Kill(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopRoutines(mb);
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException(nameof(routine));
            }
            if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            owner.routines.Add(c);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        private static void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || c.done)
            {
                Finish(c);
                return;
            }
            object y = c.routine.Current;
            c.resumeFrame = frame;
            c.resumeTime = y is WaitForSeconds w ? now + w.seconds : now;
            c.waitFor = y as Coroutine;
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            c.owner.routines.Remove(c);
        }

        private static void StopRoutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in mb.routines.ToArray())
            {
                Finish(c);
            }
        }

        // ---- Pointer and physics queries ----

        // The active non-trigger collider holding the point: smallest world z, then the object added to the scene last.
        internal static Collider2D Pick(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in ActiveColliders().Where(c => !c.isTrigger && c.Contains(point)))
            {
                float z = c.transform.position.z, bestZ = best == null ? 0 : best.transform.position.z;
                bool later = c.go.serial > best?.go.serial || (c.go == best?.go && c.serial > best.serial);
                if (best == null || z < bestZ || (z == bestZ && later))
                {
                    best = c;
                }
            }
            return best;
        }

        // Colliders on one object, or on an object and its descendant, count as one body and never touch.
        private static bool SameBody(Collider2D a, Collider2D b)
        {
            for (Transform t = a.transform; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, b.transform))
                {
                    return true;
                }
            }
            for (Transform t = b.transform.parentT; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, a.transform))
                {
                    return true;
                }
            }
            return false;
        }

        // ---- The frame ----

        internal static void Step(float seconds)
        {
            frame++;
            now += Math.Max(0f, seconds);
            downKeys = new HashSet<KeyCode>(pressedKeys);
            pressedKeys.Clear();
            var events = pointerEvents;
            pointerEvents = new List<(bool, Vector2, bool)>();
            downThisFrame = events.Any(e => e.down);
            upThisFrame = events.Any(e => !e.down);

            foreach (MonoBehaviour mb in ActiveScripts())
            {
                if (!mb.started && mb.awoken && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }

            Physics();
            Pointer(events);

            foreach (MonoBehaviour mb in ActiveScripts())
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
                if (Runs(mb))
                {
                    Send(mb, "Update");
                }
            }
            TweenEngine.Advance(now);

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
                {
                    Finish(c);
                }
                else if (frame > c.resumeFrame && now + Epsilon >= c.resumeTime && (c.waitFor == null || c.waitFor.done))
                {
                    Resume(c);
                }
            }
            coroutines.RemoveAll(c => c.done);

            foreach (var entry in pendingDestroys.ToArray())
            {
                if (now + Epsilon >= entry.due)
                {
                    pendingDestroys.Remove(entry);
                    DestroyNow(entry.obj);
                }
            }

            downThisFrame = false;
            upThisFrame = false;
            downKeys.Clear();
        }

        private static void Physics()
        {
            List<Collider2D> cols = ActiveColliders();
            Vector2[] centers = cols.Select(c => c.Center).ToArray();
            var found = new List<(int i, int j)>();
            // Only pairs that include a trigger are found, and no Rigidbody2D is needed; in Unity
            // a trigger message needs a Rigidbody2D on one side, and non-trigger pairs with bodies
            // get OnCollision messages, which this stub never sends.
            for (int t = 0; t < cols.Count; t++)
            {
                if (!cols[t].isTrigger)
                {
                    continue;
                }
                for (int o = 0; o < cols.Count; o++)
                {
                    if (o != t && !(o < t && cols[o].isTrigger) && cols[t].Overlaps(centers[t], cols[o], centers[o]) && !SameBody(cols[t], cols[o]))
                    {
                        found.Add((Math.Min(t, o), Math.Max(t, o)));
                    }
                }
            }
            var current = found.OrderBy(p => p.i).ThenBy(p => p.j).Select(p => (cols[p.i], cols[p.j])).ToList();
            // Exits first, so an object leaving one box while still inside another ends up touching.
            foreach ((Collider2D a, Collider2D b) in touching.Except(current).ToList())
            {
                if (IsLive(a))
                {
                    SendToObject(a.go, "OnTriggerExit2D", b);
                }
                if (IsLive(b))
                {
                    SendToObject(b.go, "OnTriggerExit2D", a);
                }
            }
            touching = current;
            // No OnTriggerEnter2D is ever sent: a new contact gets OnTriggerStay2D at once,
            // whereas Unity sends OnTriggerEnter2D when a contact begins.
            foreach ((Collider2D a, Collider2D b) in current)
            {
                if (IsLive(a) && IsLive(b))
                {
                    SendToObject(a.go, "OnTriggerStay2D", b);
                }
                if (IsLive(a) && IsLive(b))
                {
                    SendToObject(b.go, "OnTriggerStay2D", a);
                }
            }
        }

        private static bool IsLive(Collider2D c)
        {
            return !c.destroyed && c.enabled && c.go.activeInHierarchy;
        }

        private static void Pointer(List<(bool down, Vector2 screen, bool overUI)> events)
        {
            foreach ((bool down, Vector2 screen, bool overUI) in events)
            {
                if (down)
                {
                    pressTarget = null;
                    Camera cam = Camera.main;
                    Collider2D hit = overUI || Driver.PointerOverUI || cam == null ? null : Pick(cam.ScreenToWorldPoint(screen));
                    if (hit != null)
                    {
                        pressTarget = hit.go;
                        SendToObject(pressTarget, "OnMouseDown");
                    }
                }
                else
                {
                    GameObject target = pressTarget;
                    pressTarget = null;
                    if (target != null && target.activeInHierarchy && !Driver.PointerOverUI)
                    {
                        // Unity also sends OnMouseUpAsButton when the release is over the pressed
                        // collider, and sends OnMouseEnter, OnMouseOver and OnMouseExit; this stub
                        // sends none of them.
                        SendToObject(target, "OnMouseUp");
                    }
                }
            }
            if (events.Count == 0 && pointerDown && pressTarget != null && pressTarget.activeInHierarchy && !Driver.PointerOverUI)
            {
                SendToObject(pressTarget, "OnMouseDrag");
            }
        }

        internal static void Reset()
        {
            foreach (GameObject g in roots.ToArray().SelectMany(r => Tree(r, false)))
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    Kill(c);
                }
            }
            roots.Clear();
            sceneVersion++;
            coroutines.Clear();
            pendingDestroys.Clear();
            touching.Clear();
            TweenEngine.active.Clear();
            now = 0;
            frame = 0;
            mousePosition = Vector3.zero;
            pointerDown = downThisFrame = upThisFrame = false;
            pointerEvents.Clear();
            pressedKeys.Clear();
            downKeys.Clear();
            pressTarget = null;
        }
    }
}
