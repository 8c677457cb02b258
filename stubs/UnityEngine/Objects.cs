// Stand-in for Unity's engine (UnityEngine), which can't be had here: objects, components,
// transforms and scripts, run for real by EngineHost's frames. Transforms carry position and
// rotation only (no scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        internal bool IsAlive { get { return !m_Destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Deep-copies a prefab or scene object, names the copy "name(Clone)".</summary>
        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
                return Cloner.Clone((GameObject)original);
            if (original is Component)
            {
                Component c = (Component)original;
                GameObject copy = Cloner.Clone(c.gameObject);
                return copy.GetComponent(c.GetType());
            }
            throw new ArgumentException("The stand-in instantiates game objects and components only");
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Takes effect at the end of the frame in which the delay has passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            EngineHost.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target == null)
                return;
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            // This stub marks the root of the tree even when the target is a child, while Unity
            // only keeps root objects and gives a warning for the others.
            if (go != null)
                go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
            {
                if (go.IsAlive && go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is T)
                            found.Add((T)c);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Template;
        internal bool m_DontDestroy;
        Transform m_Transform;

        /// <summary>
        /// Any string is accepted here, and CompareTag just compares strings; Unity throws when a
        /// tag is set that is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        /// <summary>Joins the scene.</summary>
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_Template = template;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!template)
                EngineHost.s_Objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            m_ActiveSelf = value;
            if (value && activeInHierarchy)
                EngineHost.AwakeTree(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type) == null)
                    AddComponent(req.m_Type);
            Component c = AttachComponent(type);
            if (!m_Template && activeInHierarchy)
                EngineHost.AwakeComponent(c);
            return c;
        }

        internal Component AttachComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_Template && c is MonoBehaviour)
                EngineHost.s_Behaviours.Add((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && c.IsAlive)
                    return c;
            return null;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                // This stub also returns components on inactive objects in the parent chain, while
                // Unity's default form returns only components on active game objects.
                Component c = t.gameObject.GetComponent(typeof(T));
                if (c != null)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, found, includeInactive);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.m_ActiveSelf)
                return;
            foreach (Component c in go.m_Components)
                if (c is T && c.IsAlive)
                    found.Add((T)(object)c);
            foreach (Transform child in go.transform.m_Children)
                CollectInChildren(child.gameObject, found, includeInactive);
        }

        /// <summary>Sees active scene objects only, never prefab templates.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.s_Objects)
                if (go.IsAlive && go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.s_Objects)
                if (go.IsAlive && go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls nothing, while in Unity, changing enabled on
        /// a script sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled { get { return enabled && IsAlive && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts even when the object is inactive, while Unity logs an error and
            // does not start it.
            Coroutine co = new Coroutine(this, routine);
            EngineHost.s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.s_Coroutines)
                if (co.m_Owner == this)
                    co.m_Done = true;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal Stack<IEnumerator> m_Routines = new Stack<IEnumerator>();
        internal float m_ResumeAt = float.MinValue;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routines.Push(routine);
        }

        /// <summary>Runs the routine to its next yield; nested enumerators run inside it.</summary>
        internal void Step()
        {
            while (m_Routines.Count > 0)
            {
                IEnumerator top = m_Routines.Peek();
                if (!top.MoveNext())
                {
                    m_Routines.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds)
                    m_ResumeAt = Time.time + ((WaitForSeconds)current).m_Seconds;
                else if (current is IEnumerator)
                {
                    m_Routines.Push((IEnumerator)current);
                    continue;
                }
                // A yielded Coroutine, like null or any other value besides WaitForSeconds or an
                // enumerator, sets nothing here, while in Unity, yielding a Coroutine waits until
                // it finishes.
                return;
            }
            m_Done = true;
        }
    }

    public enum Space
    {
        World,
        Self,
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                if (m_Parent != null)
                    m_Parent.m_Children.Remove(this);
                m_Parent = value;
                if (value != null)
                    value.m_Children.Add(this);
                position = pos;
                rotation = rot;
                if (value != null && gameObject.activeInHierarchy)
                    EngineHost.AwakeTree(gameObject);
            }
        }

        /// <summary>Links a child as it is built (prefab reading, cloning): its local position
        /// and rotation stay, and it gets no messages here.</summary>
        internal void AttachChild(Transform child)
        {
            child.m_Parent = this;
            m_Children.Add(child);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null)
                    t = t.m_Parent;
                return t;
            }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index) { return m_Children[index]; }

        /// <summary>Finds a child by name or by a path such as "a/b", inactive children too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_Children)
                {
                    if (child.IsAlive && child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                localRotation = localRotation * q;
            else
                rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type;

        public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
    }

    /// <summary>Copies object trees as Instantiate does: serialized fields, with references
    /// inside the copied tree pointed at their copies.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component[]> pairs = new List<Component[]>();
            GameObject copy = CopyTree(original, map, pairs);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (Component[] pair in pairs)
                CopyFields(pair[0], pair[1], map);
            if (copy.activeInHierarchy)
                EngineHost.AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || !c.IsAlive)
                    continue;
                Component cc = go.AttachComponent(c.GetType());
                map[c] = cc;
                pairs.Add(new Component[] { c, cc });
            }
            foreach (Transform child in src.transform.m_Children)
            {
                if (!child.IsAlive)
                    continue;
                go.transform.AttachChild(CopyTree(child.gameObject, map, pairs).transform);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f))
                        continue;
                    object value = f.GetValue(src);
                    Object uo = value as Object;
                    if (!ReferenceEquals(uo, null) && map.ContainsKey(uo))
                        value = map[uo];
                    // The value is copied as it is, so a list or array field ends up shared by the
                    // original and the copy, and public [NonSerialized] fields and fields of types
                    // that Unity does not serialize are copied too; Unity deep-copies serialized
                    // lists and arrays and leaves the others out.
                    f.SetValue(dst, value);
                }
            }
        }
    }
}
