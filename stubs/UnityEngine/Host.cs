// Stand-in for the Unity player loop: frames, lifecycle messages, coroutines, Invoke timers,
// scene loading, Instantiate and input delivery. The public members are what the host program
// (example/) and the tests use to run the game; the engine itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal class Scene
        {
            public string name;
            public bool awake;
        }

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float left;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<Scene> loaded = new List<Scene>();
        private static readonly List<Action> sceneOps = new List<Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Scene building;
        internal static Scene activeScene;
        internal static Scene keptScene = new Scene { name = "DontDestroyOnLoad", awake = true };
        internal static int frame;
        internal static float frameLength;

        /// <summary>
        /// Exceptions thrown by scripts, logged and swallowed as the engine does.
        /// </summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// Clears the whole world, for a new run of the game in the same process.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
            }
            objects.Clear();
            all.Clear();
            destroyQueue.Clear();
            routines.Clear();
            invokes.Clear();
            builders.Clear();
            loaded.Clear();
            sceneOps.Clear();
            keysDown.Clear();
            Errors.Clear();
            building = null;
            activeScene = null;
            keptScene = new Scene { name = "DontDestroyOnLoad", awake = true };
            frame = 0;
            HasQuit = false;
            Time.timeScale = 1f;
            Input.mousePosition = Vector3.zero;
        }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        /// <summary>
        /// Takes an object out of every scene, as a prefab asset: it never wakes, only its clones do.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.scene = null;
            return go;
        }

        public static bool IsLoaded(string sceneName)
        {
            return loaded.Exists(s => s.name == sceneName);
        }

        internal static AsyncOperation LoadScene(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            sceneOps.Add(() =>
            {
                Scene scene = new Scene { name = name };
                loaded.Add(scene);
                activeScene = activeScene ?? scene;
                building = scene;
                try
                {
                    // A name that was never registered throws KeyNotFoundException here, outside
                    // Guard, so the exception leaves RunFrame. Unity instead logs that the scene
                    // cannot be loaded.
                    builders[name]();
                }
                finally
                {
                    building = null;
                }
                scene.awake = true;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.scene == scene && go.transform.parent == null && go.activeSelf && !go.destroyed)
                    {
                        Activate(go, true);
                    }
                }
                operation.isDone = true;
            });
            return operation;
        }

        internal static AsyncOperation UnloadScene(string name)
        {
            Scene scene = loaded.Find(s => s.name == name);
            if (scene == null)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            sceneOps.Add(() =>
            {
                loaded.Remove(scene);
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.scene == scene && go.transform.parent == null)
                    {
                        DestroyNow(go);
                    }
                }
                operation.isDone = true;
            });
            return operation;
        }

        /// <summary>
        /// Runs one frame: scene operations, Start, Update, engine parts, Invoke timers, coroutine
        /// steps, then the destroys asked for during the frame.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            if (HasQuit)
            {
                return;
            }
            frame++;
            frameLength = seconds;
            Action[] ops = sceneOps.ToArray();
            sceneOps.Clear();
            foreach (Action op in ops)
            {
                op();
            }
            RunStarts();
            foreach (Component component in all.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.started && Runs(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Component component in all.ToArray())
            {
                if (!(component is MonoBehaviour) && !component.destroyed && component.gameObject.activeInHierarchy && component.gameObject.IsLive)
                {
                    component.Tick(Time.deltaTime);
                }
            }
            foreach (Timer timer in invokes.ToArray())
            {
                if (timer.frame >= frame)
                {
                    continue;
                }
                timer.left -= Time.deltaTime;
                if (timer.owner.destroyed)
                {
                    invokes.Remove(timer);
                }
                else if (timer.left <= 0)
                {
                    invokes.Remove(timer);
                    Send(timer.owner, timer.method);
                }
            }
            foreach (Coroutine routine in routines.ToArray())
            {
                if (!routine.done && routine.frame < frame && !routine.owner.destroyed)
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            while (destroyQueue.Count > 0)
            {
                Object[] doomed = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in doomed)
                {
                    if (obj is GameObject go)
                    {
                        DestroyNow(go);
                    }
                    else if (obj is Component component)
                    {
                        DestroyNow(component);
                    }
                    else
                    {
                        obj.destroyed = true;
                    }
                }
            }
            keysDown.Clear();
        }

        /// <summary>
        /// Starts every behaviour not yet started, again while a Start adds new ones, so each has
        /// had its Start before input or Update reaches it.
        /// </summary>
        private static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (Component component in all.ToArray())
                {
                    if (component is MonoBehaviour behaviour && Runs(behaviour) && !behaviour.started)
                    {
                        behaviour.started = true;
                        started = true;
                        Send(behaviour, "Start");
                    }
                }
            }
        }

        private static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.IsLive;
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (on)
                {
                    component.Wake();
                }
                else
                {
                    component.Sleep();
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviour.StopAllCoroutines();
                    }
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && !child.destroyed)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.IsLive && go.activeInHierarchy)
            {
                Activate(go, false);
            }
            foreach (Transform child in go.transform)
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component component in go.components.ToArray())
            {
                DestroyNow(component);
            }
            go.transform.SetParent(null);
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyNow(Component component)
        {
            if (component.destroyed)
            {
                return;
            }
            component.Sleep();
            if (component is MonoBehaviour behaviour)
            {
                behaviour.StopAllCoroutines();
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            all.Remove(component);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a message method by name, as the engine does, when the behaviour has one.
        /// </summary>
        internal static void Send(Behaviour behaviour, string message)
        {
            // Only parameterless methods are found. A Start or other message that returns
            // IEnumerator is called, but its enumerator is dropped, whereas Unity runs such a
            // method as a coroutine.
            MethodInfo method = behaviour is MonoBehaviour ? FindMethod(behaviour.GetType(), message) : null;
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, null));
            }
        }

        /// <summary>
        /// Unlike Unity's GameObject.SendMessage, no argument can be passed, and a message that no
        /// behaviour receives is silently ignored instead of logging an error.
        /// </summary>
        internal static void SendMessage(GameObject go, string message)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, message);
                }
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Console.Error.WriteLine("Exception: " + inner);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine routine)
        {
            object wait = routine.routine.Current;
            if (routine.started)
            {
                // Only these three waits are understood. Any other yielded value, a bare
                // IEnumerator included, resumes the routine on the next frame, where Unity would
                // run a yielded IEnumerator as a nested coroutine and wait for it to finish.
                if (wait is WaitForSeconds seconds)
                {
                    routine.waited += Time.deltaTime;
                    if (routine.waited < seconds.seconds)
                    {
                        return;
                    }
                }
                else if (wait is AsyncOperation operation && !operation.isDone)
                {
                    return;
                }
                else if (wait is Coroutine inner && !inner.done)
                {
                    return;
                }
            }
            routine.started = true;
            routine.waited = 0;
            routine.frame = frame;
            bool more = false;
            Guard(() => more = routine.routine.MoveNext());
            if (!more)
            {
                routine.done = true;
            }
        }

        /// <summary>
        /// Instantiate: clones the hierarchy and every component's fields. References to objects
        /// inside the original point at their clones; lists, arrays and [Serializable] values are
        /// copied; other references are shared.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CloneTree(original, map);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            if (root.IsLive && root.activeInHierarchy)
            {
                Activate(root, true);
            }
            return root;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = original.transform is RectTransform ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
            copy.tag = original.tag;
            if (!original.activeSelf)
            {
                copy.SetActive(false);
            }
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(component.GetType());
                    copy.Attach(made);
                    map[component] = made;
                }
            }
            foreach (Transform child in original.transform)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private ones included, unless it is marked
                    // [NonSerialized]. Unity's Instantiate copies only serialized fields, so a
                    // private field without [SerializeField] carries its state into the clone here
                    // but would start from its initializer in Unity.
                    if (!field.IsNotSerialized)
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is Delegate || value is string)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object clone) ? clone : obj;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.IsValueType || (type.IsSerializable && !type.FullName.StartsWith("System.")))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            // Dictionaries, HashSets and other non-list collections from System reach this line
            // and are shared by the original and the clone. Unity does not serialize them, so its
            // clone would get a fresh one.
            return value;
        }

        /// <summary>
        /// The first active object of that name in a loaded scene.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches. Unity's GameObject.Find also accepts a path such as
            // "Parent/Child" and walks down it.
            return objects.Find(go => go.name == name && go.IsLive && go.activeInHierarchy);
        }

        /// <summary>
        /// The root objects of the loaded scenes, in the order they were made.
        /// </summary>
        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null && go.IsLive);
        }

        /// <summary>
        /// Where a world point beside the object shows on screen, in pixels from the bottom left:
        /// through its canvas's camera in camera space, as it is on an overlay canvas, and through
        /// the main camera off any canvas.
        /// </summary>
        public static Vector3 ScreenPoint(Transform on, Vector3 world)
        {
            Canvas canvas = on.root.GetComponent<Canvas>();
            Camera camera = canvas == null ? Camera.main : canvas.renderMode == RenderMode.ScreenSpaceCamera ? canvas.worldCamera : null;
            return camera != null ? camera.WorldToScreenPoint(world) : world;
        }

        /// <summary>
        /// A Button's onClick, or a pointer down, up and click at the object's screen point (a tap).
        /// </summary>
        public static void Click(GameObject go)
        {
            RunStarts();
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled)
            {
                // The button's onClick runs directly, with no raycast, so an object covering the
                // button does not block the click as it would through Unity's EventSystem.
                Guard(() => button.onClick.Invoke());
                return;
            }
            Input.mousePosition = ScreenPoint(go.transform, go.transform.position);
            // PointerEventData is sent empty, without the position, delta or button that Unity
            // fills in. A handler that needs the position must read Input.mousePosition, which is
            // set just above.
            Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()));
            Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()));
            Pointer<IPointerClickHandler>(go, h => h.OnPointerClick(new PointerEventData()));
        }

        /// <summary>
        /// Pointer down on the object, a move of a quarter screen width to the right, pointer up.
        /// </summary>
        public static void Drag(GameObject go)
        {
            RunStarts();
            Input.mousePosition = ScreenPoint(go.transform, go.transform.position);
            Pointer<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()));
            // Screen.width / 4 is integer division, so a width of 1080 gives a 270-pixel move.
            // OnBeginDrag and OnEndDrag are never sent, unlike Unity, which sends both around
            // OnDrag once the drag threshold is passed.
            Input.mousePosition += new Vector3(Screen.width / 4, 0);
            Pointer<IDragHandler>(go, h => h.OnDrag(new PointerEventData()));
            Pointer<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()));
        }

        /// <summary>
        /// Sends the event to the handlers of the nearest object, from this one up, that has any.
        /// </summary>
        private static void Pointer<T>(GameObject go, Action<T> send)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = Array.ConvertAll(t.gameObject.components.FindAll(c => c is T && (!(c is Behaviour b) || b.enabled)).ToArray(), c => (T)(object)c);
                if (handlers.Length > 0)
                {
                    foreach (T handler in handlers)
                    {
                        Guard(() => send(handler));
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// The key reads as pressed down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void Quit()
        {
            foreach (Component component in all.ToArray())
            {
                // Only OnApplicationQuit is sent and the objects stay alive. When Unity quits, it
                // also disables and destroys the objects, which sends OnDisable and OnDestroy.
                if (component is MonoBehaviour behaviour && !behaviour.destroyed && behaviour.gameObject.IsLive && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnApplicationQuit");
                }
            }
            HasQuit = true;
        }
    }
}
