// Plain stand-in for the Unity engine: the part of Unity that a host program drives. It keeps the
// scene's objects, calls the scripts' lifecycle methods by name, runs coroutines, sends the pointer's
// events to colliders, loads scenes through builders that the host registers, and prints what the
// stand-ins of devices and services do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame call moves the clock on by exactly this much, while Unity's time step follows
        /// the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 60;

        private static readonly List<GameObject> _scene = new List<GameObject>();
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<Routine> _routines = new List<Routine>();
        private static bool _building;
        private static string _pendingScene;

        private static bool _pressQueued, _moveQueued, _releaseQueued;
        private static GameObject _pressed;
        private static readonly HashSet<KeyCode> _keysQueued = new HashSet<KeyCode>();

        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static bool MouseDown;
        /// <summary>True for a phone; false for a desktop, whose pointer is a mouse.</summary>
        public static bool TouchScreen = true;
        internal static Vector3 MousePosition;
        internal static float Time;
        internal static int FrameCount;

        /// <summary>Every line the stand-in printed, for tests to read.</summary>
        public static readonly List<string> Lines = new List<string>();
        /// <summary>Exceptions thrown by scripts, printed and passed over as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> SceneObjects { get { return _scene; } }

        public static void Say(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Errors.Add(e);
            string frame = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Say("[error] " + e.GetType().Name + ": " + e.Message + " " + frame);
        }

        #region Scenes
        public static void Register(string sceneName, Action builder)
        {
            _builders[sceneName] = builder;
        }

        internal static void RequestLoad(string sceneName)
        {
            if (!_builders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            _pendingScene = sceneName;
        }

        /// <summary>Destroys the current scene's objects and builds the named scene at once.</summary>
        public static void LoadScene(string sceneName)
        {
            ClearScene();
            SceneName = sceneName;

            _building = true;
            try { _builders[sceneName](); }
            finally { _building = false; }

            foreach (GameObject go in _scene.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    Enable(go);
        }

        /// <summary>Takes an object and its children out of the scene: a template for Instantiate.</summary>
        public static T Prefab<T>(T root) where T : Object
        {
            GameObject go = root as GameObject ?? ((Component)(object)root).gameObject;
            foreach (GameObject g in Subtree(go))
            {
                g.prefab = true;
                _scene.Remove(g);
            }
            return root;
        }

        /// <summary>Clears the scene, the input and the printed lines, for a test to start afresh.</summary>
        public static void Reset()
        {
            ClearScene();
            _pressQueued = _moveQueued = _releaseQueued = MouseDown = false;
            TouchScreen = true;
            _keysQueued.Clear();
            KeysDown.Clear();
            QuitRequested = false;
            Lines.Clear();
            Errors.Clear();
            PlayerPrefs.Forget();
        }

        /// <summary>Destroys the scene's objects and drops its coroutines, the pressed object and a pending load.</summary>
        private static void ClearScene()
        {
            foreach (GameObject go in _scene)
                go.destroyed = true;
            _scene.Clear();
            _routines.Clear();
            _pendingScene = null;
            _pressed = null;
        }
        #endregion

        #region Objects
        internal static void Created(GameObject go)
        {
            _scene.Add(go);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Subtree(child.gameObject))
                    yield return g;
        }

        private static bool Live(GameObject go)
        {
            return !_building && !go.prefab && !go.destroyed;
        }

        internal static void Added(Component c)
        {
            if (Live(c.gameObject) && c.gameObject.activeInHierarchy && c is Behaviour)
                Enable((Behaviour)c);
        }

        /// <summary>
        /// Runs a change of activity or parenting, then calls Awake and OnEnable on what became active
        /// and stops the coroutines of what became inactive.
        /// </summary>
        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            List<GameObject> tree = Subtree(go).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject g = tree[i];
                if (!Live(g) || before[i] == g.activeInHierarchy)
                    continue;
                if (g.activeInHierarchy)
                    Enable(g);
                else
                    Disable(g);
            }
        }

        private static void Enable(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                Enable(b);
        }

        private static void Enable(Behaviour b)
        {
            if (b.enabledNow || !b.gameObject.activeInHierarchy)
                return;
            b.enabledNow = true;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Call(b, "OnEnable");
        }

        private static void Disable(GameObject go)
        {
            // Only the flag is cleared and OnDisable is never called here, while Unity calls it on
            // every behaviour of an object that becomes inactive.
            foreach (Behaviour b in go.components.OfType<Behaviour>())
                b.enabledNow = false;
            _routines.RemoveAll(r => r.Owner.gameObject == go);
        }

        internal static void Destroy(Object obj)
        {
            // Takes effect at once and calls neither OnDisable nor OnDestroy, while Unity's
            // Object.Destroy runs those callbacks and removes the object only after the current
            // frame's updates.
            if (obj is Component c && !(obj is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            foreach (GameObject g in Subtree(go).ToList())
            {
                g.destroyed = true;
                _scene.Remove(g);
                _routines.RemoveAll(r => r.Owner.gameObject == g);
            }
            go.transform.SetParent(null, false);
        }

        /// <summary>
        /// Clones the original's object with its children. Each clone runs its constructors, then takes
        /// the public fields of its original, with references inside the cloned tree pointing at
        /// their clones; other fields and properties keep their constructor values.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool building = _building;
            _building = true;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map, "(Clone)");
                foreach (KeyValuePair<object, object> pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
            }
            finally { _building = building; }

            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            foreach (GameObject g in Subtree(root).ToList())
                if (Live(g) && g.activeInHierarchy)
                    Enable(g);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, string suffix)
        {
            Type[] kind = source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var go = new GameObject(source.name + suffix, kind) { tag = source.tag };
            go.active = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            go.transform.SetParent(parent, false);
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, go.transform, map, "");
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Only public fields are copied, while Unity's Instantiate also copies private fields
            // marked SerializeField and leaves public fields of types it cannot serialize, such as
            // a Dictionary, at their constructor values rather than sharing them.
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsInitOnly)
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null)
                return null;
            if (value is Object)
                return map.TryGetValue(value, out object mapped) ? mapped : value;

            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(value is string) && !(value is Delegate))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
        #endregion

        #region Lifecycle
        private static void Call(Behaviour b, string method)
        {
            MethodInfo m = Method(b.GetType(), method);
            if (m == null)
                return;
            try
            {
                object result = m.Invoke(b, null);
                // Any lifecycle or pointer method that returns an IEnumerator is started as a
                // coroutine, while Unity allows this for Start but not for Awake, OnEnable or
                // Update.
                if (result is IEnumerator routine)
                    StartCoroutine((MonoBehaviour)b, routine);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static MethodInfo Method(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                _methods[(type, name)] = found;
            }
            return found;
        }

        private static IEnumerable<Behaviour> ActiveBehaviours()
        {
            return _scene.ToList()
                .Where(go => !go.destroyed && go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Behaviour>().ToList());
        }

        private static void CallAll(string method)
        {
            foreach (Behaviour b in ActiveBehaviours())
                if (b.started && b.enabledNow && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, method);
        }

        /// <summary>
        /// One frame: Start for what is new, the pointer's and keys' events, FixedUpdate, Update, the
        /// coroutines, and at its end a scene load that was asked for; true when it loaded one.
        /// </summary>
        public static bool Frame()
        {
            FrameCount++;
            Time += FrameTime;
            KeysDown.Clear();
            KeysDown.UnionWith(_keysQueued);
            _keysQueued.Clear();

            List<Behaviour> fresh;
            while ((fresh = ActiveBehaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0)
                foreach (Behaviour b in fresh)
                {
                    b.started = true;
                    Call(b, "Start");
                }

            DispatchPointer();
            // FixedUpdate runs exactly once per frame, while Unity runs it once for each fixed
            // time step that has passed, which can be zero or several times.
            CallAll("FixedUpdate");
            CallAll("Update");
            RunRoutines();
            KeysDown.Clear();

            if (_pendingScene == null)
                return false;
            LoadScene(_pendingScene);
            return true;
        }
        #endregion

        #region Input
        /// <summary>Presses the pointer at a world point; the next frame sends OnMouseDown.</summary>
        public static void PointerDown(Vector3 world)
        {
            MousePosition = Camera.main.WorldToScreenPoint(world);
            _pressQueued = true;
        }

        /// <summary>Moves the pressed pointer; the next frame sends OnMouseDrag.</summary>
        public static void PointerMove(Vector3 world)
        {
            MousePosition = Camera.main.WorldToScreenPoint(world);
            _moveQueued = true;
        }

        /// <summary>Releases the pointer; the next frame sends OnMouseUp.</summary>
        public static void PointerUp()
        {
            _releaseQueued = true;
        }

        public static void KeyDown(KeyCode key)
        {
            _keysQueued.Add(key);
        }

        /// <summary>The nearest active collider under a world point (smallest z, then the newest).</summary>
        internal static BoxCollider2D Hit(Vector3 world)
        {
            BoxCollider2D best = null;
            foreach (GameObject go in _scene)
            {
                BoxCollider2D c = go.GetComponent<BoxCollider2D>();
                if (c == null || !go.activeInHierarchy || !c.bounds.Contains(world))
                    continue;
                if (best == null || go.transform.position.z <= best.transform.position.z)
                    best = c;
            }
            return best;
        }

        private static void SendPointer(string method)
        {
            if (_pressed == null || _pressed.destroyed)
                return;
            foreach (Behaviour b in _pressed.components.OfType<Behaviour>().ToList())
                Call(b, method);
        }

        private static void DispatchPointer()
        {
            if (_pressQueued)
            {
                _pressQueued = false;
                MouseDown = true;
                BoxCollider2D hit = Hit(Camera.main.ScreenToWorldPoint(MousePosition));
                _pressed = hit == null ? null : hit.gameObject;
                SendPointer("OnMouseDown");
            }
            if (_moveQueued)
            {
                _moveQueued = false;
                // OnMouseDrag is sent only on a frame that follows a PointerMove, while Unity
                // sends it on every frame that the button stays down after a press on a collider,
                // whether the pointer moved or not.
                if (MouseDown)
                    SendPointer("OnMouseDrag");
            }
            if (_releaseQueued)
            {
                _releaseQueued = false;
                // OnMouseUpAsButton is never sent, while Unity also sends it when the release is
                // over the collider that was pressed.
                SendPointer("OnMouseUp");
                MouseDown = false;
                _pressed = null;
            }
        }
        #endregion

        #region Coroutines
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public Coroutine Handle;
            public object Wait;
            public int Frame;
            public float Until;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Report(new InvalidOperationException("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"));
                return null;
            }
            var r = new Routine { Owner = owner, Body = body, Handle = new Coroutine() };
            _routines.Add(r);
            Step(r);
            return r.Handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in _routines.Where(r => r.Owner == owner))
                r.Handle.done = true;
            _routines.RemoveAll(r => r.Owner == owner);
        }

        private static void Step(Routine r)
        {
            bool more;
            try { more = r.Body.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                r.Handle.done = true;
                _routines.Remove(r);
                return;
            }
            r.Wait = r.Body.Current;
            r.Frame = FrameCount;
            if (r.Wait is WaitForSeconds w)
                r.Until = Time + w.seconds;
        }

        private static bool Ready(Routine r)
        {
            if (r.Wait is WaitForSeconds)
                return Time + 1e-4f >= r.Until;
            if (r.Wait is WWW www)
            {
                // A WWW is completed through Finish at the first check, the frame after it was
                // yielded, while Unity keeps the coroutine waiting until the download ends.
                www.Finish();
                return true;
            }
            if (r.Wait is Coroutine c)
                return c.done;
            // Everything else, null included, resumes on the next frame, while in Unity
            // WaitForEndOfFrame resumes later in the same frame and WaitForFixedUpdate resumes
            // after the next fixed step.
            return FrameCount > r.Frame;
        }

        private static void RunRoutines()
        {
            foreach (Routine r in _routines.ToList())
            {
                if (!_routines.Contains(r))
                    continue;
                if (r.Owner.destroyed || r.Owner.gameObject.destroyed || !r.Owner.gameObject.activeInHierarchy)
                    _routines.Remove(r);
                else if (Ready(r))
                    Step(r);
            }
        }
        #endregion
    }
}
