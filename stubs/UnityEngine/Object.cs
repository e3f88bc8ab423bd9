// Stand-in for the Unity engine (UnityEngine), not the engine itself: the object tree, its
// components and their messages, as src/ and the project's own classes call them. Engine.cs runs
// the frames for a host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object tree: a GameObject keeps a component list whose entry 0 is its
    /// Transform, and Transforms link parents and children. Activation, reparenting, destruction,
    /// instancing and messages go through Engine. Destroyed objects compare equal to null and drop
    /// out of lookups.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only live MonoBehaviours are searched, so any other type, such as Transform, gives
            // null here, while Unity also finds other component types.
            foreach (MonoBehaviour b in Engine.LiveBehaviours())
                if (b is T found) return found;
            return null;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            // Marks the root of the object's hierarchy as kept, where Unity acts only on root
            // objects and warns for a child.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool awoken, enabledSent, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { owner = this });
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return Engine.IsLive(this) && ActiveUpTo(null); } }

        internal bool ActiveUpTo(Transform top)
        {
            for (Transform t = transform; t != null && t != top; t = t.parentTransform)
                if (!t.owner.active) return false;
            return true;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        /// <summary>Host-facing: adds a component; it wakes at once when the object is live and active.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Engine.Sync(this);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            return default(T);
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }
        void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.owner.active) return;
            foreach (Component c in t.owner.components)
                if (c is T match && !c.destroyed) found.Add(match);
            foreach (Transform child in t.children)
                Collect(child, includeInactive, found);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                Engine.Call(c, methodName);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { Engine.Reparent(this, newParent); }

        /// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        // The turning objects of this project are roots, so world and local rotation coincide.
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
            localRotation = relativeTo == Space.World ? turn * localRotation : localRotation * turn;
        }
    }
}
