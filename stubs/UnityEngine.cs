// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): plain, not Unity. EngineHost loads the scenes and runs
// the frames that call the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => o is null || o.destroyed;

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Deep-clones a GameObject with its children and components; the clone wakes at once.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here, so passing a component fails on the null cast,
            // whereas Unity clones that component's GameObject and returns the matching component
            // of the copy.
            GameObject copy = (original as GameObject).Clone();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineHost.Enable(copy);
            return copy as T;
        }

        /// <summary>
        /// Removal happens at once in this stub, while Unity puts off the actual destruction until
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.Remove();
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = (obj as GameObject ?? (obj as Component).gameObject).transform;
            while (t.parent != null)
                t = t.parent;
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.Objects(true).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        /// <summary>A new object stands at the root of the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            EngineHost.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Going inactive calls nothing here, while Unity sends OnDisable to the object's enabled
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                EngineHost.Enable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy && c is MonoBehaviour mb)
                EngineHost.Enable(new[] { mb });
            return c;
        }

        /// <summary>Calls the method, public or not, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= EngineHost.Call(mb, methodName, value);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object of this name, or of this path: "A/B" is a B under an A, "/A" a root A.</summary>
        public static GameObject Find(string name) => EngineHost.Objects(true).FirstOrDefault(go => go.Named(name));

        internal bool Named(string path)
        {
            int slash = path.LastIndexOf('/');
            if (name != path.Substring(slash + 1))
                return false;
            Transform up = transform.parent;
            return slash < 0 || (slash == 0 ? up == null : up != null && up.gameObject.Named(path.Substring(0, slash)));
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Objects(true).FirstOrDefault(go => go.tag == tag);

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal IEnumerable<GameObject> Subtree(bool activeOnly)
        {
            if (activeOnly && !active)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Subtree(activeOnly))
                    yield return go;
        }

        internal void Remove()
        {
            foreach (GameObject go in Subtree(false).ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            if (transform.parent != null)
                transform.parent.children.Remove(transform);
            else
                EngineHost.roots.Remove(this);
        }

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
                copy.Attach(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// A shallow copy: fields that point at objects inside the cloned hierarchy still point at
        /// the originals, whereas Unity's Instantiate remaps them to the copies.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    /// <summary>
    /// Position and rotation compose with the parent's by adding, scale is kept as set: enough for
    /// the flat 2D scenes of the game.
    /// </summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Quaternion localRotation { get; set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : Quaternion.Euler(parent.rotation.euler + localRotation.euler);
            set => localRotation = parent == null ? value : Quaternion.Euler(value.euler - parent.rotation.euler);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parent != null)
                parent.children.Remove(this);
            else
                EngineHost.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
            else
                EngineHost.roots.Add(gameObject);
            if (worldPositionStays)
                position = world;
        }

        /// <summary>
        /// Adds to localPosition without regard to rotation, unlike Unity, whose Translate moves
        /// along the object's own axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting it calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>
    /// Its messages (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI) are called by name, public
    /// or not, by EngineHost.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Timed(this, methodName, EngineHost.time + time));

        /// <summary>Runs the routine up to its first yield at once, then as its yields come due.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            EngineHost.Step(co);
            return co;
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double due;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public sealed class HideInInspector : Attribute { }
}
