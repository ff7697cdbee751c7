// Stand-in for the Unity engine's player loop (engine internals): object registry, lifecycle calls,
// coroutines, Invoke timers, destruction, Instantiate and trigger messages; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<long, (Collider, Collider)> overlapping = new Dictionary<long, (Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), MethodInfo[]> messageCache = new Dictionary<(Type, string), MethodInfo[]>();
        internal static readonly List<WWW> pendingWWW = new List<WWW>();

        internal static int frame;
        internal static float time, unscaledTime, deltaTime, unscaledDeltaTime, timeScale = 1f;
        internal static System.Random Rng = new System.Random(0);

        class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public float next;
        }

        internal static IEnumerable<GameObject> SceneObjects { get { return sceneObjects.Where(g => !g.destroyed).ToList(); } }

        internal static void Register(GameObject go) { sceneObjects.Add(go); }

        internal static GameObject GameObjectOf(Object o)
        {
            if (o is GameObject g) return g;
            if (o is Component c) return c.gameObject;
            return null;
        }

        // ---------- reflection ----------

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            if (methodCache.TryGetValue(key, out MethodInfo mi)) return mi;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                if (mi != null) break;
            }
            methodCache[key] = mi;
            return mi;
        }

        static MethodInfo[] FindMessageMethods(Type type, string name)
        {
            var key = (type, name);
            if (messageCache.TryGetValue(key, out MethodInfo[] ms)) return ms;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            ms = list.ToArray();
            messageCache[key] = ms;
            return ms;
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // The frames of the engine's own calls are left out.
            var lines = e.ToString().Split('\n').Select(l => l.TrimEnd('\r'))
                .TakeWhile(l => !l.StartsWith("   at InvokeStub_") && !l.StartsWith("   at System.Reflection.") && !l.StartsWith("   at UnityEngine.Engine."));
            EngineHost.Log.WriteLine("Exception: " + string.Join(Environment.NewLine, lines));
        }

        // Calls a parameterless lifecycle method by name, if the script has one; an exception is
        // logged and the frame goes on, as in Unity.
        internal static object CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo mi = FindMethod(mb.GetType(), name);
            if (mi == null) return null;
            try { return mi.Invoke(mb, null); }
            catch (Exception e) { Report(e); return null; }
        }

        // Invoke/StartCoroutine(string): a method by name with no argument or one.
        internal static object InvokeByName(MonoBehaviour mb, string name, object value, bool quietIfMissing)
        {
            MethodInfo[] ms = FindMessageMethods(mb.GetType(), name);
            MethodInfo mi = PickMethod(ms, value);
            if (mi == null)
            {
                if (quietIfMissing) return null;
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            try { return mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Report(e); return null; }
        }

        static MethodInfo PickMethod(MethodInfo[] ms, object value)
        {
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
            }
            return ms.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        // SendMessage: every MonoBehaviour on the object that has the method gets it.
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo mi = PickMethod(FindMessageMethods(c.GetType(), name), value);
                if (mi == null) continue;
                any = true;
                try
                {
                    object r = mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { value });
                    if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e, null);
                }
                catch (Exception e) { Report(e); }
            }
            return any;
        }

        // ---------- components and lifecycle ----------

        internal static Type AddableType(Type t)
        {
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters) return null;
            if (t == typeof(Transform) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            return t;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.destroyed) return null;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type req = rc.m_Type0;
                if (req != null && go.FindComponent(req) == null && AddableType(req) != null) AddComponent(go, AddableType(req));
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (go.inScene && go.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb0) CallLifecycle(mb0, "Awake");
            }
            if (c is MonoBehaviour mb && mb.enabledFlag && !c.destroyed && c.gameObject.activeInHierarchy) CallLifecycle(mb, "OnEnable");
        }

        // Runs a change that may alter activeInHierarchy under go and calls Awake/OnEnable or
        // OnDisable for the objects that changed.
        internal static void ChangeActive(GameObject go, Action change)
        {
            var before = go.Subtree(true).Select(g => (g, g.activeInHierarchy)).ToList();
            change();
            if (!go.inScene) return;
            foreach (var (g, was) in before)
            {
                bool now = g.activeInHierarchy;
                if (was == now || g.destroyed) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (now) Wake(c);
                    else if (c.awoken && c is MonoBehaviour mb)
                    {
                        if (mb.enabledFlag) CallLifecycle(mb, "OnDisable");
                        StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !b.awoken || b.destroyed || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            CallLifecycle(mb, b.enabledFlag ? "OnEnable" : "OnDisable");
        }

        // ---------- finding ----------

        internal static GameObject FindPath(string path, bool create)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string p = path.TrimStart('/');
            int slash = p.IndexOf('/');
            if (slash < 0)
            {
                foreach (GameObject g in sceneObjects)
                    if (!g.destroyed && g.name == p && g.activeInHierarchy) return g;
                return null;
            }
            string first = p.Substring(0, slash), rest = p.Substring(slash + 1);
            foreach (bool rootsOnly in new[] { true, false })
            {
                foreach (GameObject g in sceneObjects.ToArray())
                {
                    if (g.destroyed || g.name != first || (rootsOnly && g.transform.parent != null)) continue;
                    Transform t = create ? g.transform.Find(rest) : FindExisting(g.transform, rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        internal static Transform FindExisting(Transform t, string path)
        {
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        // ---------- destruction ----------

        internal static void Destroy(Object obj, float delay)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject || obj is Component)
                pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time + delay));
            else if (delay <= 0f) obj.destroyed = true;
            else pendingDestroy.Add(new KeyValuePair<Object, float>(obj, time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            // Passing a Transform destroys its whole GameObject here, where Unity refuses to
            // destroy a Transform and logs an error instead.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform tr) DestroyGameObject(tr.gameObject);
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && c.awoken && c.gameObject.inScene)
            {
                if (mb.enabledFlag && c.gameObject.activeInHierarchy) CallLifecycle(mb, "OnDisable");
                CallLifecycle(mb, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour m2) { StopCoroutines(m2, co => true); CancelInvoke(m2, null); }
            c.gameObject.components.Remove(c);
        }

        static bool silent;

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Transform child in go.transform.children.ToArray()) DestroyGameObject(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && c.awoken && go.inScene && !c.destroyed && !silent)
                {
                    if (mb.enabledFlag && active) CallLifecycle(mb, "OnDisable");
                    CallLifecycle(mb, "OnDestroy");
                }
                if (c is MonoBehaviour m2) { StopCoroutines(m2, co => true); CancelInvoke(m2, null); }
                c.destroyed = true;
            }
            Transform parent = go.transform.parentTransform;
            if (parent != null) parent.children.Remove(go.transform);
            go.transform.parentTransform = null;
            go.destroyed = true;
            sceneObjects.Remove(go);
        }

        internal static void EndInput() { ProcessDestroys(false); }

        static void ProcessDestroys(bool all)
        {
            var due = pendingDestroy.Where(p => all || p.Value <= time + Slack).ToList();
            foreach (var p in due) pendingDestroy.Remove(p);
            foreach (var p in due) DestroyNow(p.Key);
        }

        // ---------- Instantiate ----------

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = GameObjectOf(original);
            if (srcGo == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(srcGo, null, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.position = position ?? srcGo.transform.position;
            copy.transform.rotation = rotation ?? srcGo.transform.rotation;
            if (copy.activeInHierarchy)
                foreach (GameObject g in copy.Subtree(false).ToList())
                    foreach (Component c in g.components.ToArray()) Wake(c);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false, src.isPlaceholder);
            go.activeFlag = src.activeFlag;
            go.tag = src.tag; go.layer = src.layer;
            go.inScene = true;
            sceneObjects.Add(go);
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); parent.heldChild = true; }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)c.CloneAsset();
                cc.gameObject = go;
                cc.awoken = false; cc.started = false;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToArray())
                if (!child.destroyed) CopyTree(child.gameObject, t, map);
            return go;
        }

        // Fields that point into the copied tree are pointed at the copies. Arrays, lists and
        // dictionaries are copied too, so the copy does not share them with the original.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType) continue;
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    if (v is Object o)
                    {
                        if (map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    }
                    else if (v is Array arr)
                    {
                        Array na = (Array)arr.Clone();
                        if (na.Rank == 1)
                            for (int i = 0; i < na.Length; i++)
                                if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
                        f.SetValue(c, na);
                    }
                    else if (v.GetType().IsGenericType && v.GetType().GetConstructor(Type.EmptyTypes) != null && (v is IList || v is IDictionary))
                    {
                        object copy = Activator.CreateInstance(v.GetType());
                        if (v is IList list)
                            foreach (object e in list) ((IList)copy).Add(Mapped(e, map));
                        else
                            foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)copy).Add(e.Key, Mapped(e.Value, map));
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        static object Mapped(object e, Dictionary<Object, Object> map)
        {
            return e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e;
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && !co.done && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        // Runs the coroutine to its next wait.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); more = false; co.stack.Clear(); }
                if (co.done) return;
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is WWW)) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.yieldFrame = frame;
                if (y is WaitForSeconds ws) co.resumeTime = time + ws.seconds;
                return;
            }
        }

        // Coroutines that wait on this one go on at once, as in Unity.
        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (Coroutine w in coroutines.ToArray())
                if (!w.done && w.waitFor == co && !Object.IsNull(w.owner)) Advance(w);
        }

        // Timers compare with a little slack so float sums of the step hit their due frame.
        const float Slack = 1e-4f;

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object y = co.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.yieldFrame >= frame) return false;
            if (y is WaitForSeconds) return time >= co.resumeTime - Slack;
            if (y is Coroutine other) return other.done;
            if (y is WWW www) return www.isDone;
            if (y is AssetBundleRequest abr) return abr.isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (Object.IsNull(co.owner)) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        // ---------- Invoke ----------

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new InvokeTimer { owner = owner, method = method, next = time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv)) continue;
                if (Object.IsNull(inv.owner)) { invokes.Remove(inv); continue; }
                if (time < inv.next - Slack) continue;
                invokes.Remove(inv);
                if (inv.owner.gameObject.activeInHierarchy) InvokeByName(inv.owner, inv.method, null, false);
            }
        }

        // ---------- physics messages ----------

        static void RunTriggers()
        {
            var cols = new List<Collider>();
            // An object whose scripts have not had Start yet (made during this frame) joins next frame.
            foreach (GameObject g in sceneObjects.ToArray())
                if (!g.destroyed && g.activeInHierarchy && g.components.All(c => !(c is MonoBehaviour mb) || mb.started || !mb.enabledFlag || c.destroyed))
                    foreach (Component c in g.components)
                        if (c is Collider col && col.enabledFlag && !c.destroyed) cols.Add(col);
            var now = new Dictionary<long, (Collider, Collider)>();
            var enter = new List<(Collider, Collider, bool)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (a.gameObject == b.gameObject) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !HasCollisionReceiver(a.gameObject) && !HasCollisionReceiver(b.gameObject)) continue;
                    // Overlap here is only axis-aligned bounds intersecting. Unlike Unity, neither
                    // side needs a Rigidbody, and a pair with no trigger counts only when one side
                    // has an OnCollisionEnter method.
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    long key = PairKey(a, b);
                    now[key] = (a, b);
                    if (!overlapping.ContainsKey(key)) enter.Add((a, b, trigger));
                }
            }
            var exits = overlapping.Where(k => !now.ContainsKey(k.Key)).Select(k => k.Value).ToList();
            overlapping.Clear();
            foreach (var k in now) overlapping[k.Key] = k.Value;
            foreach (var (a, b, trigger) in enter)
            {
                if (trigger) { Send(a.gameObject, "OnTriggerEnter", b); Send(b.gameObject, "OnTriggerEnter", a); }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision(b));
                    Send(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
            // Only pairs that include a trigger get an exit message; unlike Unity, no
            // OnTriggerStay, OnCollisionStay or OnCollisionExit is sent.
            foreach (var (a, b) in exits)
            {
                if (a == null || b == null) continue;
                if (a.isTrigger || b.isTrigger) { Send(a.gameObject, "OnTriggerExit", b); Send(b.gameObject, "OnTriggerExit", a); }
            }
        }

        static bool HasCollisionReceiver(GameObject g)
        {
            foreach (Component c in g.components)
                if (c is MonoBehaviour && FindMessageMethods(c.GetType(), "OnCollisionEnter").Length > 0) return true;
            return false;
        }

        static long PairKey(Collider a, Collider b) { return ((long)a.instanceId << 32) | (uint)b.instanceId; }

        // ---------- the frame ----------

        internal static void Step()
        {
            WaitForWWW();
            frame++;
            unscaledDeltaTime = EngineHost.FixedStep;
            // Each frame advances by exactly one fixed step, unlike Unity's variable deltaTime,
            // and unscaledTime follows the steps, not the wall clock. For example, a step of 0.02
            // with timeScale 0.5 gives deltaTime 0.01 and unscaledDeltaTime 0.02.
            deltaTime = EngineHost.FixedStep * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
            Input.BeginFrame();

            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject g in sceneObjects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour mb && c.awoken) behaviours.Add(mb);

            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                object r = CallLifecycle(mb, "Start");
                if (r is IEnumerator e && !Object.IsNull(mb)) StartCoroutine(mb, e, null);
            }
            // FixedUpdate runs exactly once per frame, just before Update, even at timeScale 0;
            // Unity runs it zero or more times per frame by fixed time and not at all while time
            // is stopped.
            foreach (MonoBehaviour mb in behaviours) if (mb.started && Live(mb)) CallLifecycle(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in behaviours) if (mb.started && Live(mb)) CallLifecycle(mb, "Update");
            RunCoroutines(false);
            RunInvokes();
            foreach (MonoBehaviour mb in behaviours) if (mb.started && Live(mb)) CallLifecycle(mb, "LateUpdate");
            // Overlaps are checked after LateUpdate, so trigger and collision messages reach
            // scripts late in the frame, where Unity sends them from the physics step before
            // Update.
            RunTriggers();
            RunCoroutines(true);
            ProcessDestroys(false);
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy; }

        // While a web request is out, a frame lasts its real time (up to one step), so timeouts
        // counted in frames match the clock.
        static void WaitForWWW()
        {
            pendingWWW.RemoveAll(w => w.isDone);
            if (pendingWWW.Count == 0) return;
            var tasks = pendingWWW.Select(w => w.task).Where(t => t != null).ToArray();
            if (tasks.Length > 0) System.Threading.Tasks.Task.WaitAny(tasks, (int)(EngineHost.FixedStep * 1000));
        }

        // A restart: every object goes without OnDisable/OnDestroy calls.
        internal static void Reset()
        {
            silent = true;
            foreach (GameObject g in sceneObjects.ToArray())
                if (!g.destroyed && g.transform.parent == null) DestroyGameObject(g);
            silent = false;
            sceneObjects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            overlapping.Clear();
            pendingWWW.Clear();
            Resources.ClearCache();
            frame = 0;
            time = unscaledTime = deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            Rng = new System.Random(0);
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.DropCache();
        }
    }
}
