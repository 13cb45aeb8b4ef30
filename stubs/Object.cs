// Stand-in for the game engine (not the engine itself): objects, components, behaviours and the
// transform hierarchy, with only the members that the scripts and the example call.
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

        /// <summary>Takes effect at the end of the frame; a null argument is ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) EngineHost.toDestroy.Add(obj);
        }

        /// <summary>Copies a GameObject with its children and components into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Casting to GameObject means a component passed here throws, whereas Unity copies the
            // component's object and returns the copied component.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public string tag = "Untagged";

        public GameObject()
        {
            name = "New Game Object";
            transform = new Transform();
            Attach(transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Adding a RectTransform replaces the Transform, as for a UI object.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // The component is only constructed and attached, whereas Unity runs Awake during
            // AddComponent on an active object.
            T c = new T();
            if (c is RectTransform rt)
            {
                rt.Replace(transform);
                components[0] = transform = rt;
            }
            else
            {
                Attach(c);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            IEnumerable<T> Walk(GameObject g) => g.components.OfType<T>()
                .Concat(g.transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => Walk(t.gameObject)));
            return Walk(this).ToArray();
        }

        public static GameObject Find(string name) => EngineHost.Live().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.Live().FirstOrDefault(g => g.tag == tag);

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>A copy of this object, its children and its components (their fields copied).</summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject g = new GameObject { name = name, tag = tag, activeSelf = activeSelf };
            foreach (Component c in components.Skip(1))
            {
                Component k = (Component)Activator.CreateInstance(c.GetType());
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied as it is, private and unserialized ones
                    // included, and references into the copied hierarchy still point at the
                    // original. Unity copies serialized fields and remaps such references to the
                    // copies.
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(k, f.GetValue(c));
                    }
                }
                g.Attach(k);
            }
            if (transform is RectTransform) g.AddComponent<RectTransform>();
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            g.transform.SetParent(parent);
            foreach (Transform child in transform.children) child.gameObject.Copy(g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine) => EngineHost.Step(new EngineHost.Routine { owner = this, it = routine });

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => p;
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                SetParent(value);
                position = pos;
                rotation = rot;
                localScale = value == null ? scale : Vector3.Div(scale, value.lossyScale);
            }
        }

        public Vector3 position
        {
            get => p == null ? localPosition : p.TransformPoint(localPosition);
            set => localPosition = p == null ? value : p.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => p == null ? localRotation : p.rotation * localRotation;
            set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        internal Vector3 lossyScale => p == null ? localScale : Vector3.Mul(p.lossyScale, localScale);

        internal Vector3 TransformPoint(Vector3 v)
        {
            Vector3 q = localPosition + localRotation * Vector3.Mul(localScale, v);
            return p == null ? q : p.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 q = p == null ? v : p.InverseTransformPoint(v);
            return Vector3.Div(Quaternion.Inverse(localRotation) * (q - localPosition), localScale);
        }

        internal void SetParent(Transform value)
        {
            p?.children.Remove(this);
            p = value;
            p?.children.Add(this);
        }

        /// <summary>Takes the place of the old transform of the same object.</summary>
        internal void Replace(Transform old)
        {
            gameObject = old.gameObject;
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            children = old.children;
            children.ForEach(c => c.p = this);
            p = old.p;
            if (p != null) p.children[p.children.IndexOf(old)] = this;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // This reads and writes localPosition directly, while Unity measures anchoredPosition
            // from the anchors, so here the two always agree.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
