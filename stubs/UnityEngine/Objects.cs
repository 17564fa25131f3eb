// Plain stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool active = true;

        /// <summary>
        /// A plain field, so any string is accepted. In Unity, setting a tag that is not defined in
        /// the project throws.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>A RectTransform among the components takes the place of the Transform, as for UI objects.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.Created(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            Engine.ChangeHierarchy(this, () => active = value);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>Depth first, this object first; inactive objects are skipped unless asked for.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Subtree(this)
                .Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<T>())
                .ToArray();
        }

        /// <summary>The first active object of the scene with the tag.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries, defined or not, gives null in this stub, unlike Unity,
            // which throws for a tag that is not defined.
            return Engine.SceneObjects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, enabledNow;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Position and rotation. The world position is the parent's world position plus the local one;
    /// rotations are the object's own and do not turn its children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            Engine.ChangeHierarchy(gameObject, () =>
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = newParent;
                if (newParent != null) newParent.children.Add(this);
            });
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
    }
}
