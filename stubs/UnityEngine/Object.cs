// A stand-in for the Unity engine: objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && !this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object o) { if (o) Scene.MarkDestroyed(o); }
        /// <summary>
        /// Unity accepts only root objects, or components on them, and otherwise warns and does
        /// nothing; this stub instead marks the root of whatever object it is given.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            if (g) g.transform.root.gameObject.keptOnLoad = true;
        }
        public static Object Instantiate(Object original) { return Scene.Copy(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Scene.Copy(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        internal bool isAsset;
        /// <summary>
        /// Any string is accepted as a tag here, while in Unity assigning a tag that is not defined
        /// in the tag manager throws.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            AddComponentInternal(typeof(Transform));
            if (!asset) Scene.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool inScene { get { return !isAsset && !destroyed; } }
        /// <summary>
        /// Deactivating only clears the flag, and activating only reaches Scene.AwakeAll; Unity
        /// also sends OnDisable to the object's behaviours when it turns inactive, which this stub
        /// never does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            if (value) Scene.AwakeAll(this);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Scene.FindType(className)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            Component c = AddComponentInternal(type);
            if (c is Behaviour && activeInHierarchy && !isAsset) Scene.AwakeAll(this);
            return c;
        }
        Component AddComponentInternal(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.attached = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type) { return GetComponent(Scene.FindType(type)); }
        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T) found.Add((T)(object)c);
            return found.ToArray();
        }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in Scene.Live())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!path.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null here and an empty array below, unlike Unity, where
        /// both lookups throw.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Scene.Live()) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in Scene.Live()) if (g.tag == tag && g.activeInHierarchy) found.Add(g);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject attached;
        public GameObject gameObject { get { return attached; } }
        public override string name { get { return attached.name; } set { attached.name = value; } }
        public Transform transform { get { return attached.transform; } }
        public string tag { get { return attached.tag; } set { attached.tag = value; } }
        public Rigidbody rigidbody { get { return attached.rigidbody; } }
        public Collider collider { get { return attached.collider; } }
        public Renderer renderer { get { return attached.renderer; } }
        public GUIText guiText { get { return attached.guiText; } }
        public GUITexture guiTexture { get { return attached.guiTexture; } }
        public Light light { get { return attached.light; } }
        public Camera camera { get { return attached.camera; } }
        public AudioSource audio { get { return attached.audio; } }
        public T GetComponent<T>() { return attached.GetComponent<T>(); }
        public Component GetComponent(string t) { return attached.GetComponent(t); }
        public T[] GetComponents<T>() { return attached.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        internal virtual void OnCopied() { }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p != null && p.IsChildOf(this)) return; // a transform cannot go under itself
            Vector3 pos = position, scl = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScl = p == null ? scl : new Vector3(scl.x / p.lossyScale.x, scl.y / p.lossyScale.y, scl.z / p.lossyScale.z);
            }
        }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public void SetSiblingIndex(int i)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Min(Math.Max(i, 0), parentT.children.Count), this);
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }
        public void Translate(Vector3 d) { position += rotation * d; }
        public void Rotate(Vector3 euler) { localRot = localRot * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Vector3 target) { Vector3 d = target - position; if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d); }
        public void LookAt(Transform target) { LookAt(target.position); }

        public new T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }
        public new T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        public new T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        static void Collect<T>(Transform t, List<T> found, bool includeInactive)
        {
            if (t.destroyed || (!includeInactive && !t.gameObject.activeInHierarchy)) return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform c in t.children) Collect(c, found, includeInactive);
        }
        internal override void OnCopied()
        {
            parentT = null;
            children = new List<Transform>();
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            // Setting this only stores the flag; Unity also calls OnEnable or OnDisable on the
            // behaviour when the value changes.
            set { enabledFlag = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Scene.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { routine = routine, methodName = methodName };
            if (routine.MoveNext()) coroutines.Add(c);
            return c;
        }
        public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName); }
        /// <summary>
        /// Each coroutine resumes once per call whatever it yielded, because the yielded value is
        /// never read, so WaitForSeconds or a nested coroutine does not delay it as it would in
        /// Unity.
        /// </summary>
        internal void ResumeCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && !c.routine.MoveNext()) coroutines.Remove(c);
        }
        internal override void OnCopied()
        {
            awoken = started = false;
            coroutines = new List<Coroutine>();
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string methodName;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
    }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class ContextMenuItemAttribute : Attribute { public ContextMenuItemAttribute(string name, string function) { } }
}
