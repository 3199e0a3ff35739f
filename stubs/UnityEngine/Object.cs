// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject, with Unity's null, the lifecycle calls and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        /// <summary>
        /// Passes straight to DestroyImmediate, unlike Unity, whose Destroy waits until the end of
        /// the current frame.
        /// </summary>
        public static void Destroy(Object o) { DestroyImmediate(o); }
        public static void DestroyImmediate(Object o)
        {
            if (!o) return;
            if (o is GameObject go) Host.destroy(go);
            else if (o is Component c) Host.destroy(c);
            else o.destroyed = true;
        }
        /// <summary>
        /// Marks the root of the object's hierarchy even when called on a child, unlike Unity,
        /// whose DontDestroyOnLoad works only for root objects and components on them.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o is Component c ? c.gameObject : o as GameObject;
            if (go) go.transform.root.gameObject.persistent = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) return t;
                foreach (var c in go.components) if (c is T found && c) return found;
            }
            return null;
        }
        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Host.cloneHierarchy(go, map);
            foreach (var pair in map) Host.copyFields(pair.Key, pair.Value, map);
            copy.name = go.name + "(Clone)";
            if (parent) copy.transform.SetParent(parent);
            Host.instantiated(copy);
            return (T)map[original];
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object, unlike Unity's CreateInstance, which also calls its Awake
        /// and OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool persistent;
        private bool m_Active = true;
        [NonSerialized] private Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Host.objects.Add(this);
            Host.attach(this, types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } internal set { m_Transform = value; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == m_Active || destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) Host.activationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var rect = new RectTransform();
                rect.copyFrom(transform);
                components.Remove(transform);
                Host.attach(this, rect);
                return rect;
            }
            var c = (Component)Activator.CreateInstance(type);
            Host.attach(this, c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var go in Host.hierarchy(this, includeInactive)) list.AddRange(go.components.OfType<T>());
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        [NonSerialized] private GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        [NonSerialized] internal bool awoken, started, enableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && !destroyed && gameObject.activeInHierarchy) Host.setEnabled(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enableCalled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.startCoroutine(this, routine); }
        public void StopAllCoroutines() { Host.stopCoroutines(this); }
        public void Invoke(string methodName, float time)
        {
            var method = Host.findMethod(GetType(), methodName);
            Host.invokes.Add(new Host.Timed { owner = this, at = Time.time + time, action = () => method.Invoke(this, null) });
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
