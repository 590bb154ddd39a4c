// The stand-in's own API (not Unity's): what the host uses to play the engine's part. It keeps
// the scene's objects, runs their lifecycle (Awake, OnEnable, Start, Update, OnDisable,
// OnApplicationQuit), coroutines and Invokes on a fixed frame step, loads the scenes that the
// host registers, and resets everything between tests as a restart would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Settings, kept across Reset: frame step, PlayerPrefs file, random seed.</summary>
        public static float FrameTime = 1f / 30f;
        public static string PrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
        public static int RandomSeed = 1;
        public static DeviceType Device = Environment.GetEnvironmentVariable("DEVICE_TYPE") == "Desktop" ? DeviceType.Desktop : DeviceType.Handheld;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        static string pendingScene;
        static bool building;
        internal static int frameCount;

        public static string ActiveScene { get; private set; }
        public static event Action<Exception> Logged;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        /// <summary>The scene's objects, active or not (prefab assets left out).</summary>
        public static IEnumerable<GameObject> SceneObjects() { return Live().Where(g => !g.transform.root.gameObject.isAsset); }

        /// <summary>Forgets every object and resets every static field of the game and its stand-ins to
        /// its first value (as a new process would start), keeping only the settings above.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            invokes = new List<KeyValuePair<float, Action>>();
            pendingScene = ActiveScene = null;
            frameCount = 0;
            foreach (Type t in typeof(Engine).Assembly.GetTypes())
            {
                if (t == typeof(Engine) || t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null) continue;
                // The class constructor runs again (reflection's own Invoke of it does nothing once run).
                DynamicMethod init = new DynamicMethod("reset", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = init.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                init.Invoke(null, null);
            }
        }

        // ---- scenes ----

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Loads a scene now: destroys the scene's objects (not those kept on load) and builds it.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyObject(g);
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            ActiveScene = name;
            foreach (GameObject g in objects.Skip(first).ToList())
                foreach (Component c in g.components.ToList()) Activate(c);
        }

        /// <summary>Applies a SceneManager.LoadScene asked for since the last frame.</summary>
        public static void Flush()
        {
            if (pendingScene != null) LoadScene(pendingScene);
        }

        /// <summary>Marks an object (and its children) as an asset: a prefab that is never awake, found or updated.</summary>
        public static GameObject Prefab(GameObject g)
        {
            g.isAsset = true;
            return g;
        }

        // ---- lifecycle ----

        internal static void Activate(Component c)
        {
            if (building || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.enableCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Send(c, "OnEnable");
            }
        }

        internal static void Deactivate(Component c, bool objectOff)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.enableCalled)
            {
                b.enableCalled = false;
                Send(c, "OnDisable");
            }
            if (objectOff && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
        }

        internal static void DestroyObject(GameObject g)
        {
            foreach (Transform t in g.transform.Subtree().Reverse().ToList())
            {
                foreach (Component c in t.gameObject.components.ToList())
                {
                    Deactivate(c, true);
                    if (c.awoken) Send(c, "OnDestroy");
                    c.destroyed = true;
                }
                t.gameObject.destroyed = true;
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            // The most derived declaration wins, as in Unity: a script's own Awake hides its base's.
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[key] = m;
        }

        /// <summary>Calls a message on a script; exceptions are logged and the loop goes on, as in Unity.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Method(c.GetType(), message);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        public static void LogException(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            if (Logged != null) Logged(e);
        }

        // ---- frames ----

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Wait(float seconds)
        {
            Frames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4)));
        }

        public static void Frame()
        {
            Flush();
            frameCount++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Physics.Step();
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour s in scripts)
            {
                if (s.started || !s.isActiveAndEnabled) continue;
                s.started = true;
                Send(s, "Start");
            }
            foreach (MonoBehaviour s in scripts)
                if (s.started && s.isActiveAndEnabled) Send(s, "Update");
            foreach (MonoBehaviour s in Scripts())
                foreach (Coroutine co in s.coroutines.ToList())
                    if (co.startFrame < frameCount && Ready(co)) Step(co);
            foreach (MonoBehaviour s in scripts)
                if (s.started && s.isActiveAndEnabled) Send(s, "LateUpdate");
            foreach (KeyValuePair<float, Action> call in invokes.Where(k => k.Key <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(call);
                call.Value();
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Scripts()
        {
            return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        public static void Quit()
        {
            foreach (MonoBehaviour s in Scripts())
                if (s.awoken) Send(s, "OnApplicationQuit");
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new KeyValuePair<float, Action>(Time.time + delay, () =>
            {
                if (!owner.destroyed) Send(owner, method);
            }));
        }

        // ---- coroutines ----

        static bool Ready(Coroutine co)
        {
            object w = co.waitFor;
            if (w is WaitForSeconds) return Time.time + 1e-4f >= co.resumeAt;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is WWW) return ((WWW)w).Finish();
            return true;
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    LogException(e);
                    more = false;
                    co.stack.Clear();
                }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                co.waitFor = y;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            co.owner.coroutines.Remove(co);
        }

        // ---- Instantiate ----

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            foreach (Transform t in copy.transform.Subtree().ToList())
                foreach (Component c in t.gameObject.components.ToList()) Activate(c);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
            map[src] = g;
            if (src.transform is RectTransform)
            {
                RectTransform r = g.AddComponent<RectTransform>();
                r.sizeDelta = ((RectTransform)src.transform).sizeDelta;
            }
            Transform t = g.transform;
            map[src.transform] = t;
            t.SetParent(parent, false);
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToList()) CopyTree(child.gameObject, t, map);
            return g;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>
        /// Every non-readonly instance field is copied, private and unserialized ones included, and
        /// plain class objects stay shared by reference; Unity's Instantiate copies only serialized
        /// fields and gives serializable classes their own copies.
        /// </summary>
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
            for (Type t = src.GetType(); !engineBases.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object)
            {
                Object o;
                return map.TryGetValue((Object)v, out o) ? o : v;
            }
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) l.Add(CopyValue(e, map));
                return l;
            }
            if (v is Events.UnityEventBase) return ((Events.UnityEventBase)v).CopyPersistent(map);
            return v;
        }
    }
}
