// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        public virtual string name { get => _name; set => _name = value; }
        /// <summary>doomed: Destroy was called; destroyed: it took effect at the end of that frame.</summary>
        internal bool doomed, destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (ReferenceEquals(a, null) && !Alive(b)) || (ReferenceEquals(b, null) && !Alive(a));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) foreach (GameObject g in go.Tree()) { g.doomed = true; }
            else if (obj) obj.doomed = true;
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>Copies the original's whole object, children included; references inside it point to the copies.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            Clone((original as Component)?.gameObject ?? original as GameObject, parent, copies);
            // Only fields that hold an Object directly are pointed at the copies. References
            // inside lists and arrays keep pointing at the original's objects, unlike Unity, which
            // remaps them too.
            foreach (Component copy in copies.Values.OfType<Component>())
                foreach (FieldInfo field in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out Object mapped)) field.SetValue(copy, mapped);
            return (T)copies[original];
        }

        static void Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                // MemberwiseClone is shallow, so a list or array field in the copy is the same
                // instance as the original's, unlike Unity, which gives the copy its own copy.
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
                copies[c] = k;
            }
            copies[original] = copy;
            copy.transform = (Transform)copies[original.transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform, copies);
        }
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; internal set; }
        internal readonly List<Component> components = new List<Component>();
        /// <summary>kept: DontDestroyOnLoad; asset: a prefab, which never runs and is never found.</summary>
        internal bool kept, asset;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A RectTransform among the types takes the place of the Transform, as in Unity.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
            PlayerLoop.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() =>
            Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds what the type's RequireComponent attributes ask for first, as Unity does.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes<RequireComponent>(true))
                if (!components.Any(need.type.IsInstanceOfType)) AddComponent(need.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        /// <summary>This object and all below it.</summary>
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Awake, Start, Update and FixedUpdate are found by name and called by PlayerLoop.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
    }

    /// <summary>position is the parent's position plus localPosition; rotation and scale don't carry down.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            // The local position is kept, so the world position changes on reparenting, unlike
            // Unity's parent setter, which keeps the world position.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => (parent ? parent.position : Vector3.zero) + localPosition;
            set => localPosition = value - (parent ? parent.position : Vector3.zero);
        }

        public Quaternion localRotation
        {
            get => Quaternion.Euler(localEulerAngles);
            set => localEulerAngles = value.eulerAngles;
        }

        /// <summary>Looks among the direct children only, active or not.</summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        /// <summary>
        /// This adds straight to localPosition and ignores the object's rotation, unlike Unity's
        /// Translate, which moves along the object's own axes by default.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;

        /// <summary>
        /// The angles simply add and are never wrapped, unlike Unity, where localEulerAngles reads
        /// back within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

        /// <summary>The direct children.</summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>A UI object's transform, in screen pixels: rect is sizeDelta centred on the position.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(position.x - sizeDelta.x / 2, position.y - sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
