// Stand-in for the game engine's object model (UnityEngine's Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): objects live in the current scene, hold components and are
// found by name or tag; the frame loop that drives them is in Engine.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed or missing object tests false.</summary>
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        public static void Destroy(Object o)
        {
            // Destruction happens at once here, and a destroyed GameObject's children stay alive.
            // Unity delays destruction to the end of the frame and destroys the children with it.
            if (!o) return;
            if (o is GameObject go) go.Destroy();
            else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        /// <summary>A live copy in the scene with copies of the original's components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Only the object's own components are copied, and shallowly, so their fields keep
            // pointing at the original's objects. Unity also copies child objects and remaps
            // references within the copy.
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.started = false;
                copy.Attach(clone);
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.Live().SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool active { get { return activeSelf; } set { SetActive(value); } }
        public void SetActive(bool value) { activeSelf = value; }
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            components.Add(c);
            // Awake is sent here even when the object is inactive, unlike Unity, which waits until
            // the object is active.
            if (c is MonoBehaviour mb && !prefab) Engine.Send(mb, "Awake");
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        internal void Destroy()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            Engine.objects.Remove(this);
        }

        public static GameObject Find(string name) { return Live().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// An undefined tag just finds nothing here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().Where(g => g.tag == tag).ToArray(); }
        internal static IEnumerable<GameObject> Live() { return Engine.objects.Where(g => !g.prefab && g.activeInHierarchy).ToList(); }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; name = value.name; } }
        public Transform transform { get { return owner.transform; } }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        /// <summary>Finds the coroutine method by name, private ones too.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, Engine.Any);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    /// <summary>Position and rotation, relative to a parent when it has one.</summary>
    public class Transform : Component
    {
        Transform parentT;
        Vector3 local;
        Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentT; }
            set { Vector3 p = position; Quaternion r = rotation; parentT = value; position = p; rotation = r; }
        }
        public Vector3 position
        {
            get { return parentT == null ? local : parentT.position + parentT.rotation * local; }
            set { local = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        /// <summary>Turns by Euler angles about its own axes.</summary>
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public override string ToString() { return name + " (Transform)"; }
    }
}
