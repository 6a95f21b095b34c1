// Stand-in for the Unity engine's Object: names, destroyed-is-null, Destroy at the end of the frame,
// and Instantiate cloning a whole GameObject tree with its inner references pointed at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string nameField;
        internal bool destroyed;

        public virtual string name { get { return nameField; } set { nameField = value; } }
        internal bool destroyPending;

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null || obj.destroyPending) return;
            obj.destroyPending = true;
            Engine.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// Has an empty body in this stub, so nothing is kept across scene loads. Unity keeps the
        /// object when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in Engine.Roots())
                foreach (Component c in root.GetComponentsInChildren(type, false))
                    return c;
            return null;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Cloner.CloneTree(go, null);
            // Returns the first component of the original's type on the cloned object. With
            // several components of that type, this can differ from Unity, which returns the copy
            // of the component passed in.
            if (original is Component c) return Cloner.CloneTree(c.gameObject, null).GetComponent(c.GetType());
            Object copy = (Object)Cloner.NewInstance(original.GetType());
            Cloner.CopyFields(original, copy, null);
            copy.name = original.name + "(Clone)";
            copy.destroyed = false;
            copy.destroyPending = false;
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
    }

    /// <summary>Copies objects the way the engine's Instantiate does.</summary>
    internal static class Cloner
    {
        public static object NewInstance(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                try { return ctor.Invoke(null); } catch (TargetInvocationException) { }
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        public static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            Engine.assetDepth++;
            try
            {
                clone = CloneObjects(original, map);
                foreach (var pair in map)
                    if (pair.Key is Component src && !(src is Transform))
                        CopyFields(src, pair.Value, map);
            }
            finally { Engine.assetDepth--; }
            clone.name = original.name + "(Clone)";
            foreach (GameObject go in clone.transform.Walk()) go.asset = false;
            if (parent != null) clone.transform.parent = parent;
            else Engine.AddRoot(clone);
            clone.transform.CopyPose(original.transform);
            Engine.RefreshActive(clone);
            return clone;
        }

        static GameObject CloneObjects(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.layer = src.layer;
            go.tag = src.tag;
            go.activeSelfField = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyPose(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)NewInstance(c.GetType());
                go.Attach(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CloneObjects(child.gameObject, map);
                cc.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        public static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies every writable instance field, including private fields without
                    // SerializeField. Unity's Instantiate copies only serialized fields.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || map == null) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array arr && !arr.GetType().GetElementType().IsValueType)
            {
                Array copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(Remap(o, map));
                return copy;
            }
            // Any other reference, such as a Dictionary or a plain serializable class, is shared
            // by the original and the clone. Unity gives the clone its own copy of serialized
            // plain classes.
            return value;
        }
    }
}
