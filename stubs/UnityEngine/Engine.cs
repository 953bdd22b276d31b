// Stand-in for the Unity engine's player loop (the host's own part): the scene, frames, messages,
// coroutines, delayed destroys, animation events and the save folder. Real time in the console,
// stepped game time in tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static string saveDir = "save";
        public static bool quitRequested;
        public static List<Exception> exceptions = new List<Exception>();

        private static List<GameObject> _roots = new List<GameObject>();
        private static List<Coroutine> _coroutines = new List<Coroutine>();
        private static List<(float at, object owner, Action action)> _timers = new List<(float, object, Action)>();
        private static List<GameObject> _endOfFrame = new List<GameObject>();
        private static bool _loading;
        private static int _frame;
        private static object _logLock = new object();

        public static float time { get; private set; }

        /// <summary>
        /// Empties the scene and points the save folder (prefs, log) at dir.
        /// </summary>
        public static void reset(string dir)
        {
            _roots.Clear();
            _coroutines.Clear();
            _timers.Clear();
            _endOfFrame.Clear();
            exceptions.Clear();
            quitRequested = false;
            time = 0;
            saveDir = dir;
            Directory.CreateDirectory(dir);
            PlayerPrefs.load();
        }

        public static void quit()
        {
            quitRequested = true;
        }

        public static void log(string line)
        {
            lock (_logLock)
            {
                File.AppendAllText(Path.Combine(saveDir, "game.log"), DateTime.Now.ToString("HH:mm:ss.fff ") + line + "\n");
            }
        }

        /// <summary>
        /// Builds the scene; every active object then gets Awake, all before any Start.
        /// </summary>
        public static void loadScene(Action build)
        {
            _loading = true;
            build();
            _loading = false;
            foreach (GameObject root in _roots.ToList())
            {
                awakeTree(root);
            }
        }

        /// <summary>
        /// Takes an object out of the scene, as a prefab asset: it gets no messages.
        /// </summary>
        public static GameObject prefab(GameObject gameObject)
        {
            removeRoot(gameObject);
            return gameObject;
        }

        internal static void addRoot(GameObject gameObject)
        {
            _roots.Add(gameObject);
        }

        internal static void removeRoot(GameObject gameObject)
        {
            _roots.Remove(gameObject);
        }

        internal static bool isRoot(GameObject gameObject)
        {
            return _roots.Contains(gameObject);
        }

        /// <summary>
        /// Every object of the scene, parents before children.
        /// </summary>
        public static IEnumerable<GameObject> sceneObjects()
        {
            foreach (GameObject root in _roots.ToList())
            {
                foreach (GameObject gameObject in tree(root))
                {
                    yield return gameObject;
                }
            }
        }

        public static IEnumerable<GameObject> tree(GameObject gameObject)
        {
            yield return gameObject;
            foreach (RectTransform child in ((RectTransform)gameObject.transform)._children.ToList())
            {
                foreach (GameObject inner in tree(child.gameObject))
                {
                    yield return inner;
                }
            }
        }

        internal static void awakeTree(GameObject gameObject)
        {
            if (_loading || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (GameObject inner in tree(gameObject).Where(o => o.activeInHierarchy).ToList())
            {
                inner._awoken = true;
                foreach (Component component in inner._components.ToList())
                {
                    awake(component);
                }
            }
        }

        internal static void awake(Component component)
        {
            if (component._awoken)
            {
                return;
            }
            component._awoken = true;
            if (component is MonoBehaviour)
            {
                fillBlankFields(component);
                Messages.send(component, "Awake");
            }
        }

        /// <summary>
        /// Fills the null fields that a scene would hold as plain objects (texts, images, buttons,
        /// audio, clips, sprites, materials, child objects) with blank ones named after the field.
        /// </summary>
        private static void fillBlankFields(Component component)
        {
            foreach (FieldInfo field in serializedFields(component.GetType()))
            {
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                Type type = field.FieldType;
                object value = null;
                if (type == typeof(GameObject))
                {
                    value = child(component, field.Name);
                }
                else if (typeof(Component).IsAssignableFrom(type) && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
                {
                    GameObject gameObject = child(component, field.Name);
                    value = type == typeof(RectTransform) ? gameObject.transform : gameObject.AddComponent(type);
                    if (value is RawImage rawImage)
                    {
                        rawImage.material = new Material { name = field.Name };
                    }
                }
                else if (type == typeof(AudioClip) || type == typeof(Sprite) || type == typeof(Material))
                {
                    value = Activator.CreateInstance(type);
                    ((Object)value).name = field.Name;
                }
                if (value != null)
                {
                    field.SetValue(component, value);
                }
            }
        }

        private static GameObject child(Component component, string name)
        {
            GameObject gameObject = new GameObject(name, false);
            gameObject.AddComponent<RectTransform>();
            gameObject._awoken = true;
            ((RectTransform)gameObject.transform)._parent = (RectTransform)component.transform;
            ((RectTransform)component.transform)._children.Add((RectTransform)gameObject.transform);
            return gameObject;
        }

        internal static IEnumerable<FieldInfo> serializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && !field.Name.Contains("k__BackingField");
                    if (!field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField)) || engineField))
                    {
                        yield return field;
                    }
                }
            }
        }

        /// <summary>
        /// Deep-copies the object with its components and children; a copied field that pointed
        /// inside the original points at the copy. The copy is a scene root named "X(Clone)".
        /// </summary>
        internal static GameObject instantiate(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
            {
                foreach (FieldInfo field in serializedFields(pair.Key.GetType()))
                {
                    object value = field.GetValue(pair.Key);
                    if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                    {
                        value = mapped;
                    }
                    else if (value is Events.UnityEvent)
                    {
                        // A UnityEvent field gets a new, empty event, so the copy keeps none of
                        // the original's listeners, whereas Unity's Instantiate copies the
                        // persistent listeners.
                        value = Activator.CreateInstance(value.GetType());
                    }
                    field.SetValue(pair.Value, value);
                }
            }
            addRoot(copy);
            awakeTree(copy);
            return copy;
        }

        private static GameObject cloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            copy._activeSelf = original._activeSelf;
            map[original] = copy;
            foreach (Component component in original._components)
            {
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                componentCopy.name = component.name;
                componentCopy.gameObject = copy;
                copy._components.Add(componentCopy);
                map[component] = componentCopy;
            }
            RectTransform transform = (RectTransform)copy.transform;
            foreach (RectTransform child in ((RectTransform)original.transform)._children)
            {
                GameObject childCopy = cloneTree(child.gameObject, map);
                ((RectTransform)childCopy.transform)._parent = transform;
                transform._children.Add((RectTransform)childCopy.transform);
            }
            return copy;
        }

        internal static void destroy(Object obj, float t)
        {
            GameObject gameObject = obj as GameObject ?? (obj as Component)?.gameObject;
            if (t > 0)
            {
                _timers.Add((time + t, null, () => destroy(obj, 0)));
            }
            else if (gameObject != null && !_endOfFrame.Contains(gameObject))
            {
                _endOfFrame.Add(gameObject);
            }
        }

        /// <summary>
        /// Marks the whole tree destroyed and stops its coroutines without sending OnDisable or
        /// OnDestroy, which Unity sends to the destroyed components.
        /// </summary>
        private static void destroyNow(GameObject gameObject)
        {
            if (gameObject._destroyed)
            {
                return;
            }
            stopCoroutines(gameObject);
            RectTransform transform = (RectTransform)gameObject.transform;
            if (transform._parent != null)
            {
                transform._parent._children.Remove(transform);
            }
            removeRoot(gameObject);
            foreach (GameObject inner in tree(gameObject).ToList())
            {
                inner._destroyed = true;
                foreach (Component component in inner._components)
                {
                    component._destroyed = true;
                }
            }
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (advance(coroutine))
            {
                _coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void stopCoroutines(GameObject gameObject)
        {
            HashSet<GameObject> objects = new HashSet<GameObject>(tree(gameObject));
            _coroutines.RemoveAll(c => objects.Contains(c.owner.gameObject));
        }

        /// <summary>
        /// Runs the coroutine to its next yield; false when it has ended.
        /// </summary>
        private static bool advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            object current = coroutine.routine.Current;
            coroutine.frame = _frame;
            coroutine.waitFor = current is WaitForSeconds wait ? time + wait.seconds : current;
            return true;
        }

        private static bool ready(Coroutine coroutine)
        {
            object waitFor = coroutine.waitFor;
            if (waitFor is float until)
            {
                return time >= until;
            }
            if (waitFor is AsyncOperation operation)
            {
                return operation.isDone;
            }
            // Any yield other than WaitForSeconds or an AsyncOperation, WaitForEndOfFrame
            // included, resumes on the next frame. Unity resumes WaitForEndOfFrame late in the
            // same frame.
            return _frame > coroutine.frame;
        }

        /// <summary>
        /// Runs the animation event after the given seconds, unless the owner plays again first.
        /// </summary>
        internal static void schedule(object owner, float delay, Action action)
        {
            _timers.RemoveAll(t => t.owner == owner && owner != null);
            _timers.Add((time + delay, owner, action));
        }

        /// <summary>
        /// One frame: Start for new components, Update, coroutines, timers, then the destroys.
        /// </summary>
        public static void step(float deltaTime)
        {
            _frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> live = sceneObjects().Where(o => o.activeInHierarchy)
                .SelectMany(o => o._components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live.Where(b => !b._started && b.enabled).ToList())
            {
                behaviour._started = true;
                Messages.send(behaviour, "Start");
            }
            // No FixedUpdate or LateUpdate is sent here, unlike Unity's loop.
            foreach (MonoBehaviour behaviour in live.Where(b => b._started && b.enabled && b.gameObject.activeInHierarchy))
            {
                Messages.send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in _coroutines.ToList())
            {
                if (!_coroutines.Contains(coroutine))
                {
                    continue;
                }
                if (coroutine.owner._destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(coroutine);
                }
                else if (ready(coroutine) && !advance(coroutine))
                {
                    _coroutines.Remove(coroutine);
                }
            }
            foreach (var timer in _timers.Where(t => t.at <= time).ToList())
            {
                _timers.Remove(timer);
                try
                {
                    timer.action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            foreach (GameObject gameObject in _endOfFrame.ToList())
            {
                destroyNow(gameObject);
            }
            _endOfFrame.Clear();
        }

        /// <summary>
        /// Steps game time until the condition holds, giving requests and ads on other threads
        /// real time to finish; false when it does not hold within the given game seconds.
        /// </summary>
        public static bool runUntil(Func<bool> condition, float seconds = 30f, float deltaTime = 0.05f)
        {
            float end = time + seconds;
            // While a pending request holds game time still, the game-seconds limit cannot end the
            // loop, so this real-time limit of 60 seconds also ends it.
            DateTime realEnd = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                if (time >= end || DateTime.Now > realEnd)
                {
                    return false;
                }
                Thread.Sleep(1);
                bool requestPending = _coroutines.Any(c => c.waitFor is AsyncOperation operation && !operation.isDone);
                // While a coroutine waits on an unfinished request, frames pass with zero delta.
                // Game time and every WaitForSeconds then stay still until the request finishes in
                // real time, where in Unity time keeps flowing.
                step(requestPending ? 0 : deltaTime);
            }
            return true;
        }

        public static void runFor(float seconds)
        {
            runUntil(() => false, seconds);
        }
    }
}
