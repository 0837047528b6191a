// Stand-in for Unity's engine: objects, game objects, components, transforms and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal virtual bool IsAlive => true;

        // A destroyed object counts as null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.IsAlive, bNull = b is null || !b.IsAlive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o != null;

        public override bool Equals(object o) => base.Equals(o);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Engine.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, Time.time + t);

        public static void DontDestroyOnLoad(Object target)
        {
            var transform = ((target as Component)?.gameObject ?? (GameObject)target).transform;
            while (transform.parent is not null) transform = transform.parent;
            transform.gameObject._kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _destroyed, _kept;
        private bool _active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && !_destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal override bool IsAlive => !_destroyed;

        public void SetActive(bool value) => _active = value;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            return transform._children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>()
        {
            var own = GetComponent<T>();
            return own != null || transform.parent is null ? own : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string value) => tag == value;

        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value);

        public static GameObject FindGameObjectWithTag(string value) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == value);

        public static GameObject Find(string value) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == value);
    }

    public class Component : Object
    {
        internal bool _awake, _started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool IsAlive => gameObject.IsAlive;

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy._awake = copy._started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        // Keeps the world position.
        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
                position = world;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class Space : Attribute
    {
        public Space(float height)
        {
        }
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }
}
