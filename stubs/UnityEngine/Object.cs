// Stand-in for the Unity engine: Object, GameObject, Component, Transform and MonoBehaviour, with only
// the members that the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        public string name;

        /// <summary>
        /// A destroyed object counts as null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object obj) => base.Equals(obj);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Deferred to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        /// <summary>
        /// Only a GameObject can be copied here, and any other Object fails the cast. Unity instead
        /// copies a component's whole GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // As above, T must be a GameObject, so a component throws here. Unity would return the
            // matching component of the copy.
            GameObject copy = Engine.Clone((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.roots.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && !destroyed &&
            (transform.parent is null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating an object wakes the behaviours that were added while it was inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            // Activating sends only Awake, through Wake, and deactivating sends nothing. Unity
            // also sends OnEnable and OnDisable.
            activeSelf = value;
            Engine.Wake(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => Engine.Components<T>(this).FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            Component component = Add(typeof(T));
            Engine.Wake(this);
            return (T)component;
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Finds an active object by name, or by a path such as "Canvas/uiPanel".
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', 2);
            foreach (GameObject go in Engine.roots.ToList().SelectMany(Engine.Walk))
            {
                Transform found = go.name != parts[0] ? null : parts.Length == 1 ? go.transform : go.transform.Find(parts[1]);
                if (found && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Calls the method by name once that much game time has passed.
        /// </summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    /// <summary>
    /// World position is the parent's position plus the parent's lossy scale times the local position
    /// (no rotation), so a Canvas scaled 0.01 lets its children use pixel-sized numbers.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal Transform parent { get; private set; }

        internal Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, localPosition.z);
            }
        }

        public void Translate(Vector3 translation) => position += translation;

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(child => child.gameObject.name == part);
            }
            return found;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent is null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent is null) Engine.roots.Add(gameObject); else parent.children.Add(this);
            // Only the world position is kept. Unity also keeps world rotation and scale, while
            // here localScale stays as it was under the old parent.
            if (worldPositionStays) position = world;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
