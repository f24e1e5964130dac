// Stand-in for Unity (UnityEngine): objects, game objects, components and the transform tree.
// Not Unity: only what the game's scripts call, behaving as Unity does where they depend on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;
        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object reads as null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Compares references only, so a destroyed object's Equals(null) is false here; Unity's
        /// Equals applies the same null rule as ==.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        private static T Clone<T>(T original, Transform parent, bool keepWorldPosition) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = keepWorldPosition ? source.transform.position : source.transform.localPosition;
            copy.transform.SetParent(parent, false);
            foreach (var component in map.Values.OfType<Component>())
                PointInsideCopy(component, map);
            Engine.Activate(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.layer = source.layer;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.forward = source.transform.forward;
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                // Copies every field, private ones included; Unity's Instantiate copies only
                // serialized fields and leaves the others at their initial values.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is Behaviour b)
                    b.awoken = b.started = b.onEnabled = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Fields that referred inside the original tree point at the copy; lists and events get their own copy.
        private static void PointInsideCopy(Component component, Dictionary<Object, Object> map)
        {
            object Mapped(object value) => value is Object o && map.TryGetValue(o, out var m) ? m : value;
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                             | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    // Arrays are not generic types, so they fall through to Mapped and stay shared
                    // with the original; Unity gives a copy its own serialized arrays.
                    if (value is UnityEvent unityEvent)
                        value = unityEvent.Copy();
                    else if (value is IList list && field.FieldType.IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(field.FieldType);
                        foreach (var item in list)
                            copy.Add(Mapped(item));
                        value = copy;
                    }
                    else
                        value = Mapped(value);
                    field.SetValue(component, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public int layer;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            SceneManager.roots.Add(this);
            foreach (var type in componentTypes.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            if (value)
            {
                active = true;
                Engine.Activate(this);
            }
            else
            {
                Engine.Deactivate(this);
                active = false;
            }
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Activate(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// A name containing '/' is matched here as a whole name; Unity reads it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, onEnabled;
        /// <summary>
        /// Setting enabled sends neither OnEnable nor OnDisable here; Unity sends them when the
        /// value changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.InvokeRepeating(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this);
    }

    // Position is the parent's position plus localPosition: rotation and scale are not applied.
    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = Vector3.forward;

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            if (_parent is null)
                SceneManager.roots.Remove(gameObject);
            else
                _parent.children.Remove(this);
            _parent = parent;
            if (parent is null)
                SceneManager.roots.Add(gameObject);
            else
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
    }
}
