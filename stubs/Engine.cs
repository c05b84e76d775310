// Stand-in for the Unity engine's objects and player loop (UnityEngine), not Unity itself: one
// headless scene, no rendering, physics or asset loading. The host builds the scene in code, marks
// prefabs with PlayerLoop.Prefab, runs frames with PlayerLoop.Run and clears it with PlayerLoop.Clear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string name_;
        public virtual string name { get { return name_; } set { name_ = value; } }

        static Object Live(Object o) { return o is null || o.destroyed ? null : o; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Live(a), Live(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Live(o) != null; }

        public static void Destroy(Object obj) { PlayerLoop.destroyQueue.Add(obj); }
        /// <summary>
        /// Empty in this stub, so nothing is marked; in Unity the object is kept alive across scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in PlayerLoop.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Clone(original, parent, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, null, position); }

        /// <summary>Copies the whole tree; references inside it are pointed at the copy's own objects.</summary>
        static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (var go in map.Values.OfType<GameObject>()) go.inScene = true;
            PlayerLoop.Sync(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // Out of the scene until its fields are copied, so that nothing wakes early.
            var go = new GameObject(source.name) { tag = source.tag, active = source.active, inScene = false };
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The engine's own parts copy their whole state; game scripts their public fields.
                    if (f.IsNotSerialized || (!f.IsPublic && t.Assembly != typeof(Object).Assembly)) continue;
                    // Non-public fields marked [SerializeField] are skipped here for game scripts,
                    // unlike Unity, which copies them; a UnityEvent is also replaced by a new
                    // empty one, whereas Unity's copy keeps its persistent listeners.
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is Events.UnityEvent) value = Activator.CreateInstance(value.GetType());
                    else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        value = copy;
                    }
                    f.SetValue(to, value);
                }
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true, inScene = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity a new GameObject gets a plain
            // Transform.
            transform = Attach(new RectTransform());
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Before the first Frame no callback runs here, whereas Unity calls OnEnable or
            // OnDisable at once.
            if (PlayerLoop.running) PlayerLoop.Sync(this);
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            // As Unity's serializer does, public arrays, strings and serializable classes are never null.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && !f.IsNotSerialized)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsSerializable && !f.FieldType.IsAbstract && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            return c;
        }

        /// <summary>The component wakes at the next frame, as a scene's objects do when it loads.</summary>
        public T AddComponent<T>() where T : Component { return Attach((T)Activator.CreateInstance(typeof(T), true)); }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, and null from
            // FindGameObjectWithTag, whereas Unity throws for an undefined tag.
            return PlayerLoop.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        /// <summary>Calls the method on every script here, enabled or not.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Reaches inactive objects and stays silent when no script has the method, unlike
            // Unity, which sends no message to inactive objects and by default logs an error when
            // nothing receives it.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && !PlayerLoop.Call(c, methodName, value)) PlayerLoop.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObject_;
        public GameObject gameObject { get { return gameObject_; } internal set { gameObject_ = value; } }
        public Transform transform { get { return gameObject_.transform; } }
        public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
        public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject_.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;
        public bool enabled
        {
            get { return enabled_; }
            set { if (enabled_ == value) return; enabled_ = value; if (PlayerLoop.running) PlayerLoop.Sync(gameObject); }
        }
        public bool isActiveAndEnabled { get { return enabled_ && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeTime;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awake, started, on;

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.timers.Add(new PlayerLoop.Timer { owner = this, method = methodName, due = PlayerLoop.now + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) { PlayerLoop.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(c);
            PlayerLoop.Step(c);
            return c;
        }
        public void StopAllCoroutines() { PlayerLoop.coroutines.RemoveAll(c => c.owner == (object)this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's side of the engine: the scene's objects, the frames, timers and coroutines.</summary>
    public static class PlayerLoop
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;
        internal static int frameCount;
        internal static bool running;
        const double Epsilon = 1e-5;
        // Each script type's methods by name and parameter count, found once.
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Takes a tree out of the scene: a prefab, seen by no loop, tag or lookup; its copies join the scene.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.inScene = false;
            objects.Remove(root);
            foreach (var child in root.transform.children) Prefab(child.gameObject);
            return root;
        }

        /// <summary>Destroys every object at once, with no callbacks, and stops all timers and coroutines.</summary>
        public static void Clear()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear(); destroyQueue.Clear(); timers.Clear(); coroutines.Clear();
            now = 0; frameCount = 0; running = false;
            Time.time = Time.deltaTime = 0;
            Input.mousePosition = Vector3.zero;
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            // Frames are simulated at a fixed step, Math.Round(seconds / deltaTime) of them (1 s
            // at 0.02 gives 50), with no real time passing, whereas Unity's deltaTime is the
            // measured frame time.
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
        }

        public static void Frame(float deltaTime)
        {
            running = true;
            frameCount++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)now;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null) Sync(go);
            var scripts = objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var s in scripts)
                if (s.isActiveAndEnabled && !s.started) { s.started = true; Call(s, "Start"); }
            foreach (var s in scripts)
                if (s.isActiveAndEnabled && s.started) Call(s, "Update");
            foreach (var t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.due > now + Epsilon) continue;
                if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
                Call(t.owner, t.method);
            }
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.frame < frameCount && c.wakeTime <= now + Epsilon) Step(c);
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (!obj.destroyed) DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            var parts = go != null ? go.transform.GetComponentsInTree() : new List<Component> { (Component)obj };
            foreach (var c in parts)
                if (c is MonoBehaviour m && m.on) { m.on = false; Call(m, "OnDisable"); }
            foreach (var c in parts)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                timers.RemoveAll(t => t.owner == (object)c);
                coroutines.RemoveAll(r => r.owner == (object)c);
            }
            if (go == null) return;
            foreach (var c in parts)
            {
                c.gameObject.destroyed = true;
                objects.Remove(c.gameObject);
            }
            go.transform.SetParent(null);
        }

        /// <summary>Wakes, enables and disables the scripts of a tree after a change of state.</summary>
        internal static void Sync(GameObject go)
        {
            if (!go.inScene || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var m in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active && !m.awake) { m.awake = true; Call(m, "Awake"); }
                bool on = active && m.enabled;
                if (on && !m.on) { m.on = true; Call(m, "OnEnable"); }
                else if (!on && m.on) { m.on = false; Call(m, "OnDisable"); }
                if (!active) m.StopAllCoroutines();
            }
            foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.frame = frameCount;
            // Any yielded value other than WaitForSeconds, such as a nested IEnumerator, waits
            // just one frame here, whereas Unity runs a nested coroutine to its end before
            // resuming.
            c.wakeTime = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>Calls a method by name, private ones included; false when there is none with that many parameters.</summary>
        internal static bool Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = key.Item1; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = found;
            }
            if (found == null) return false;
            try { found.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
