// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and
// scripts, with just the members that src/ calls. See stubs/Engine.cs for the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy(original as GameObject, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy as T;
        }

        /// <summary>
        /// Destroy acts at once and sends no OnDisable or OnDestroy. Unity destroys at the end of
        /// the frame and sends both, so here the object already tests == null on the next line.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj is GameObject go)
            {
                go.transform.parent = null;
                foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(x => x.destroyed = true);
                    Engine.objects.Remove(t.gameObject);
                }
            }
        }

        public static void DestroyImmediate(Object obj) { Destroy(obj); }

        /// <summary>
        /// Passing a component here throws InvalidCastException. Unity accepts a component and
        /// keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, keep;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Deactivating sends no OnDisable, unlike Unity.
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentsInChildren<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this, c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (!includeInactive && !gameObject.activeSelf) return found.ToArray();
            found.AddRange(gameObject.components.OfType<T>());
            foreach (Transform child in transform.children.ToList())
                found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, at = Engine.time + time });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Advance(new Engine.Pending { owner = this, routine = routine });
        }

        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            Engine.Advance(new Engine.Pending { owner = this, method = methodName, routine = routine });
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(p => p.owner == this && p.method == methodName);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Parent rotation and scale are ignored here: the world position is just the sum of
            // local positions, where Unity applies both.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children match, by exact name; Unity's Find also takes a path with slashes.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        /// <summary>
        /// Translate adds along world axes, while Unity's default moves along the object's own
        /// axes.
        /// </summary>
        public void Translate(Vector3 translation) { position += translation; }
    }
}
