// A stand-in for the engine, not the engine: objects, components and transforms, written from
// the calls the game's scripts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None }

    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags;
        internal bool destroyed;

        // A destroyed object counts as null, as the engine's does.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(GameObject obj)
        {
            if (IsNull(obj)) return;
            obj.transform.parentTransform?.children.Remove(obj.transform);
            // Destruction happens at once in this stub, unlike Unity, which destroys the object at
            // the end of the current frame.
            obj.Ruin();
        }

        public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// Copies the object with its children and components; references into the original point into the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = original.CloneTree(null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        // Every instance field is copied in this stub, private unserialized ones
                        // too, unlike Unity, which copies only serialized fields.
                        f.SetValue(pair.Value, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                    }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy is always made active in this stub, unlike Unity, where a copy of an
            // inactive original stays inactive.
            copy.SetActive(true);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeAll();
            else Engine.StopCoroutines();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
            {
                Engine.scripts.Add(script);
                if (activeInHierarchy) Engine.AwakeAll();
            }
            return component;
        }

        /// Finds an active object by its name.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// Calls the method, public or private, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(script, methodName, value);
        }

        internal void Ruin()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Component c in components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour script) Engine.scripts.Remove(script);
            }
            foreach (Transform child in transform.children) child.gameObject.Ruin();
            Engine.StopCoroutines();
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, active = parent != null && active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.angle = transform.angle;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Where(c => !(c is Transform)))
                map[c] = copy.Add(c.GetType());
            foreach (Transform child in transform.children.ToList())
                child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// Runs the coroutine to its first yield at once; the frame loop goes on with it.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Coroutine { owner = this, routine = routine });
    }

    /// Position is the parent's position plus localPosition; rotation is one angle about z, since the game is 2D.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal float angle;
        public Vector3 localPosition;
        /// <summary>
        /// Scale starts at zero in this stub, unlike Unity, where a new transform's scale is one on
        /// each axis.
        /// </summary>
        public Vector3 localScale;

        public Transform parent => parentTransform;

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            // The local position is kept in this stub, so the world position shifts, unlike Unity,
            // whose SetParent keeps the world position by default.
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored in this stub, unlike Unity, which applies both
            // to reach the world position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0f, 0f, (parent == null ? 0f : parent.rotation.angle) + angle);
            set => angle = value.angle - (parent == null ? 0f : parent.rotation.angle);
        }

        public Vector3 right => new Vector3(Mathf.Cos(rotation.angle / Mathf.Rad2Deg), Mathf.Sin(rotation.angle / Mathf.Rad2Deg), 0f);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public static class Resources
    {
        /// Every such component, inactive ones too.
        public static T[] FindObjectsOfTypeAll<T>() where T : Component =>
            Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }
}
