// Stand-in for the Unity engine's player loop: the scene's objects, the frame loop (Start, Update,
// coroutines, Invoke, tweens, Destroy), Time, Instantiate's cloning and the scene-like placeholders.
// Engine is the host's part: nothing runs until the host calls RunFrames or RunUntil.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get; internal set; } = Engine.FrameStep;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Engine
    {
        internal const float FrameStep = 1f / 60f;
        internal static readonly object gate = new object();
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly ConcurrentQueue<Action> mainThreadActions = new ConcurrentQueue<Action>();
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo> methods = new ConcurrentDictionary<(Type, string), MethodInfo>();
        private static readonly Assembly stubs = typeof(Engine).Assembly;

        internal class PendingInvoke { public MonoBehaviour owner; public string method; public double due; public int frame; }

        /// <summary>Runs that many frames of 1/60 s (times Time.timeScale).</summary>
        public static void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Runs frames until condition holds (true) or maxFrames have passed (false); other threads get time between frames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
                if (i > 300) Thread.Sleep(1); else Thread.Yield();
            }
            return condition();
        }

        /// <summary>Destroys every object, clears PlayerPrefs, tweens, loaded resources, and resets Time.</summary>
        public static void Reset()
        {
            lock (gate)
            {
                foreach (GameObject go in gameObjects)
                {
                    go.destroyed = true;
                    foreach (Component c in go.components) c.destroyed = true;
                }
                gameObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); mainThreadActions.Clear();
                DG.Tweening.DOTween.tweens.Clear();
                Resources.cache.Clear();
                I2.Loc.ScriptLocalization.terms = null;
                Firebase.RemoteConfig.FirebaseRemoteConfig.instance = null;
                PlayerPrefs.DeleteAll();
                Time.timeD = 0; Time.frameCount = 0; Time.timeScale = 1f;
                Time.deltaTime = FrameStep;
            }
        }

        private static void Step()
        {
            lock (gate)
            {
                Time.frameCount++;
                // Each frame advances a fixed 1/60 s times timeScale, whatever the wall-clock
                // time, unlike Unity, where deltaTime is the measured length of the last frame.
                Time.deltaTime = FrameStep * Time.timeScale;
                Time.timeD += Time.deltaTime;
                while (mainThreadActions.TryDequeue(out Action action))
                {
                    try { action(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                MonoBehaviour[] list = behaviours.ToArray();
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    if (SendMessage(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
                // Only Start and Update are sent here, unlike Unity's player loop, which also runs
                // FixedUpdate on its fixed step and LateUpdate after every Update pass.
                foreach (MonoBehaviour mb in list)
                    if (mb.started && mb.isActiveAndEnabled) SendMessage(mb, "Update");
                foreach (Coroutine c in coroutines.ToArray())
                    if (c.Ready) c.Step();
                coroutines.RemoveAll(c => c.done);
                foreach (PendingInvoke inv in invokes.ToArray())
                {
                    if (inv.frame == Time.frameCount || Time.timeD + 1e-6 < inv.due) continue;
                    invokes.Remove(inv);
                    if (!inv.owner.destroyed) SendMessage(inv.owner, inv.method);
                }
                DG.Tweening.DOTween.Advance(Time.deltaTime);
                Object[] doomed = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object o in doomed) DestroyNow(o);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            return methods.GetOrAdd((type, name), k =>
            {
                for (Type t = k.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(k.Item2, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (m != null) return m;
                }
                return null;
            });
        }

        /// <summary>Calls a message method (Awake, Start, Update...) if the behaviour has one; exceptions are logged, as Unity does.</summary>
        internal static object SendMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            if (c is MonoBehaviour mb) SendMessage(mb, "Awake");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) Activate(go);
            else if (wasActive && !now) Deactivate(go);
        }

        /// <summary>
        /// Waking a component sends only Awake and never OnEnable, unlike Unity, which calls
        /// OnEnable on each enabled behaviour when its object becomes active.
        /// </summary>
        private static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (!go.activeInHierarchy) return;
                if (!c.awoken) Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        /// <summary>
        /// Only coroutines are stopped and OnDisable is not sent, unlike Unity, which calls
        /// OnDisable on each enabled behaviour when its object goes inactive.
        /// </summary>
        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.StopAllCoroutines();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (Object.IsNull(obj)) return;
            lock (gate) pendingDestroys.Add(obj);
        }

        private static void DestroyNow(Object o)
        {
            // Only GameObjects are destroyed, so Destroy on a lone component does nothing here,
            // unlike Unity, which removes that component from its object at the end of the frame.
            if (!(o is GameObject go) || Object.IsNull(go)) return;
            if (go.activeInHierarchy) Deactivate(go);
            go.transform.SetParentRaw(null);
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components)
            {
                // OnDestroy is never sent here, unlike Unity, which calls OnDestroy on each awoken
                // behaviour that is being destroyed.
                if (c is MonoBehaviour mb) DestroyComponent(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        private static void DestroyComponent(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            behaviours.Remove(mb);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            lock (gate)
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                GameObject src = original as GameObject ?? ((Component)original).gameObject;
                var pairs = new List<KeyValuePair<Component, Component>>();
                GameObject root = BuildTree(src, map, pairs);
                root.name = src.name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map, 0);
                Transform rt = root.transform, st = src.transform;
                if (parent != null) rt.SetParentRaw(parent);
                if (parent == null || worldStays)
                {
                    rt.position = st.position; rt.rotation = st.rotation;
                    rt.localScale = parent == null ? st.lossyScale : Vector3.Scale(st.lossyScale, Inverse(parent.lossyScale));
                }
                if (position.HasValue) rt.position = position.Value;
                if (rotation.HasValue) rt.rotation = rotation.Value;
                if (root.activeInHierarchy) Activate(root);
                return original is Component ? (Object)map[original] : root;
            }
        }

        private static Vector3 Inverse(Vector3 v) { return new Vector3(v.x == 0 ? 0 : 1 / v.x, v.y == 0 ? 0 : 1 / v.y, v.z == 0 ? 0 : 1 / v.z); }

        private static GameObject BuildTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            dst.SetActiveRaw(src.activeSelf);
            map[src] = dst;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component d = dst.AddRaw(c.GetType());
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in src.transform.children)
                BuildTree(child.gameObject, map, pairs).transform.SetParentRaw(dst.transform);
            return dst;
        }

        // ---- serialized fields (what Unity copies on Instantiate and fills in a scene) ----

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            if (t.Assembly == stubs) return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (IsSerialized(f)) yield return f;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        private static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(CloneValue(e, map, depth));
                return nl;
            }
            if (depth >= 10) return null;
            object copy = NewInstance(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        internal static object NewInstance(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>
        /// Like a scene: each null serialized field of the game's component gets a blank engine object
        /// (a child object with the component, a child GameObject, a new UnityEvent, an empty array or list).
        /// </summary>
        internal static void MakePlaceholders(Component c)
        {
            for (Type t = c.GetType(); t.Assembly != stubs; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(GameObject)) v = Child(c, f.Name);
                    else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == stubs && !ft.IsAbstract) v = Child(c, f.Name).AddComponent(ft);
                    else if (typeof(Events.UnityEvent).IsAssignableFrom(ft)) v = Activator.CreateInstance(ft, true);
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                    if (v != null) f.SetValue(c, v);
                }
            }
        }

        private static GameObject Child(Component c, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParentRaw(c.transform);
            return go;
        }
    }
}
