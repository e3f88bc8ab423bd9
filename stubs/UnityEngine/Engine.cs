// Stand-in for the Unity engine's player loop (UnityEngine), not the engine itself: a host program
// spawns scenes and calls RunFrame; messages, coroutines, destruction and level loads happen here
// as Unity orders them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object waitingFor;
            public float until;
            public int frame;
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLevel;
        static int frame;

        /// <summary>Called at the end of the frame in which Application.LoadLevel asked for a scene.</summary>
        public static Action<string> LevelLoader;
        /// <summary>What GUI.Label drew in the last frame.</summary>
        public static readonly List<string> GuiLabels = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Puts a built object tree into the scene; its active parts wake.</summary>
        public static void Spawn(GameObject root)
        {
            roots.Add(root);
            Sync(root);
        }

        /// <summary>Closes the world as a player closing the game does, and forgets the PlayerPrefs not saved.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); routines.Clear(); doomed.Clear(); GuiLabels.Clear();
            pendingLevel = null; QuitRequested = false;
            Time.Reset();
            Input.EndFrame();
            Resources.Clear();
            PlayerPrefs.Forget();
        }

        public static void RunFrame(float seconds)
        {
            frame++;
            Time.Advance(seconds);
            Input.BeginFrame();
            List<MonoBehaviour> live = LiveBehaviours();
            // This stub sends only Start, Update and OnGUI each frame; Unity also sends
            // FixedUpdate and LateUpdate.
            foreach (MonoBehaviour b in live)
                if (!b.started && Running(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (b.started && Running(b)) Call(b, "Update");
            // Here a coroutine that yields anything other than null, WaitForSeconds or
            // WaitForEndOfFrame never resumes, such as another coroutine or a plain number; Unity
            // waits for a nested coroutine to finish and treats a number as one frame.
            foreach (Routine r in routines.ToArray())
                if (r.frame < frame && (r.waitingFor == null || (r.waitingFor is WaitForSeconds && Time.time >= r.until)))
                    Step(r);
            GuiLabels.Clear();
            // OnGUI runs once a frame here; Unity calls it once per GUI event, so often several
            // times a frame.
            foreach (MonoBehaviour b in LiveBehaviours()) Call(b, "OnGUI");
            foreach (Routine r in routines.ToArray())
                if (r.waitingFor is WaitForEndOfFrame) Step(r);
            foreach (Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject root in roots.ToArray())
                    if (!root.persistent) DestroyNow(root);
                if (LevelLoader != null) LevelLoader(level);
            }
        }

        internal static bool IsLive(GameObject go)
        {
            return !go.destroyed && roots.Contains(go.transform.root.gameObject);
        }

        static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabledSent && b.gameObject.activeInHierarchy; }

        internal static List<MonoBehaviour> LiveBehaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                found.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
            return found;
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to a subtree whose activity may have changed.</summary>
        internal static void Sync(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
                if (!b.enabledSent && go.activeInHierarchy && !b.destroyed) { b.enabledSent = true; Call(b, "OnEnable"); }
                else if (b.enabledSent && !go.activeInHierarchy) Disable(b);
            }
            foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        static void Disable(MonoBehaviour b)
        {
            b.enabledSent = false;
            routines.RemoveAll(r => r.owner == b);
            Call(b, "OnDisable");
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else roots.Remove(t.owner);
            t.parentTransform = newParent;
            if (newParent != null) newParent.children.Add(t);
            else roots.Add(t.owner);
            Sync(t.owner);
        }

        /// <summary>Runs a message found by name on the most derived class that declares it.</summary>
        internal static void Call(Component c, string message)
        {
            if (c.destroyed) return;
            MethodInfo method = FindMessage(c.GetType(), message);
            if (method == null) return;
            object result;
            // In this stub an exception thrown by a message is rethrown with its own stack and
            // stops the rest of the frame; Unity logs it and goes on to the next script.
            try { result = method.Invoke(c, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            messages[(type, message)] = found;
            return found;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (r.owner.destroyed || !routines.Contains(r)) { routines.Remove(r); return; }
            r.frame = frame;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.waitingFor = r.body.Current;
            if (r.waitingFor is WaitForSeconds wait) r.until = Time.time + wait.seconds;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true)) Retire(b);
                Transform t = go.transform;
                if (t.parentTransform != null) t.parentTransform.children.Remove(t);
                roots.Remove(go);
                MarkDestroyed(t);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) Retire(b);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Retire(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (b.enabledSent) Disable(b);
            if (b.awoken) Call(b, "OnDestroy");
        }

        static void MarkDestroyed(Transform t)
        {
            t.owner.destroyed = true;
            foreach (Component c in t.owner.components) c.destroyed = true;
            routines.RemoveAll(r => r.owner.destroyed);
            foreach (Transform child in t.children) MarkDestroyed(child);
        }

        internal static void LoadLevel(string name) { pendingLevel = name; }

        /// <summary>Copies an object tree with its components; references inside the tree point to the copies.</summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source.transform, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            Spawn(copy);
            return map[original];
        }

        static GameObject CloneTree(Transform source, Dictionary<Object, Object> map)
        {
            // In this stub the copy keeps the source's name; Unity adds a (Clone) suffix to the
            // name of an instantiated root.
            var copy = new GameObject(source.name) { active = source.owner.active };
            map[source.owner] = copy;
            map[source] = copy.transform;
            copy.transform.localPosition = source.localPosition;
            copy.transform.localRotation = source.localRotation;
            copy.transform.localScale = source.localScale;
            foreach (Component c in source.owner.components.Skip(1))
            {
                var twin = (Component)Activator.CreateInstance(c.GetType(), true);
                twin.owner = copy;
                copy.components.Add(twin);
                map[c] = twin;
            }
            foreach (Transform child in source.children)
            {
                Transform childCopy = CloneTree(child, map).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        // Serialized state, as Unity keeps it: public fields, and the stand-ins' own fields.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Unlike Unity, this stub does not copy a private field marked SerializeField, but
            // does copy a public delegate or dictionary; it also shares a public object of a
            // serializable class with the original instead of copying it deeply.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object twin) ? twin : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
