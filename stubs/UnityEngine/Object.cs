// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, MonoBehaviour,
// Transform and RectTransform, with the engine's messages, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Object
    {
        public string name;

        [NonSerialized]
        internal bool _destroyed;

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Component component)
            {
                GameObject copy = Engine.instantiate(component.gameObject);
                return (T)(Object)copy._components[component.gameObject._components.IndexOf(component)];
            }
            return (T)(Object)Engine.instantiate((GameObject)(Object)original);
        }

        /// <summary>
        /// Removes the object at the end of the frame, or after t seconds.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroy(obj, t);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Gives just the name, whereas Unity's Object.ToString adds the type in parentheses after
        /// it.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized]
        internal List<Component> _components = new List<Component>();

        [NonSerialized]
        internal bool _activeSelf = true;

        [NonSerialized]
        internal bool _awoken;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                // Every object made with a transform gets a RectTransform here. Unity gives a
                // plain Transform to objects not made for UI.
                AddComponent<RectTransform>();
                Engine.addRoot(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf)
                {
                    return false;
                }
                RectTransform parent = ((RectTransform)transform)._parent;
                return parent == null ? Engine.isRoot(this) : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            if (value)
            {
                Engine.awakeTree(this);
            }
            else
            {
                Engine.stopCoroutines(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            if (activeInHierarchy && _awoken)
            {
                Engine.awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public IEnumerable<Component> components
        {
            get { return _components; }
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        public GameObject gameObject;

        [NonSerialized]
        internal bool _awoken;

        [NonSerialized]
        internal bool _started;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.startCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        [NonSerialized]
        internal RectTransform _parent;

        [NonSerialized]
        internal List<RectTransform> _children = new List<RectTransform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// The local position is left as it was. Unity's one-argument SetParent keeps the world
        /// position instead, and so changes the local one.
        /// </summary>
        public void SetParent(Transform parent)
        {
            RectTransform self = (RectTransform)this;
            if (_parent != null)
            {
                _parent._children.Remove(self);
            }
            else
            {
                Engine.removeRoot(gameObject);
            }
            _parent = (RectTransform)parent;
            if (parent == null)
            {
                Engine.addRoot(gameObject);
            }
            else
            {
                _parent._children.Add(self);
            }
        }

        public Transform parent
        {
            get { return _parent; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal volatile bool _isDone;

        public bool isDone
        {
            get { return _isDone; }
        }
    }

    /// <summary>
    /// Finds the engine messages (Awake, Start, Update and animation events) by name, private or
    /// public, from the most derived class up.
    /// </summary>
    internal static class Messages
    {
        private static Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

        public static MethodInfo find(Type type, string name)
        {
            lock (_cache)
            {
                if (_cache.TryGetValue((type, name), out MethodInfo cached))
                {
                    return cached;
                }
                MethodInfo method = null;
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
                }
                _cache[(type, name)] = method;
                return method;
            }
        }

        public static void send(Component component, string name)
        {
            MethodInfo method = find(component.GetType(), name);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
