// A stand-in for the Unity engine: the base object, its lifetime ("fake null" once destroyed),
// Instantiate as a deep copy of a hierarchy, Destroy at the end of the frame, and the finders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1 }

    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public Object() { }

        /// <summary>
        /// This getter keeps working after the object is destroyed, unlike Unity, where reading the
        /// name of a destroyed object throws MissingReferenceException.
        /// </summary>
        public virtual string name { get { return objName; } set { objName = value; } }
        public HideFlags hideFlags { get; set; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = Gone(a), bn = Gone(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }

        public static void Destroy(Object obj) { if (!Gone(obj)) StandIn.QueueDestroy(obj); }
        public static void Destroy(Object obj, float t) { if (!Gone(obj)) StandIn.QueueDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in StandIn.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                // When type is Object itself, this stub returns each active GameObject but none of
                // its components, while Unity's FindObjectsOfType(typeof(Object)) returns the
                // components as well.
                if (type.IsAssignableFrom(typeof(GameObject))) { result.Add(go); continue; }
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) result.Add(c);
            }
            foreach (Object o in StandIn.looseObjects)
                if (!o.destroyed && type.IsInstanceOfType(o)) result.Add(o);
            return result.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Of(original, null, null); }
        public static Object Instantiate(Object original) { return Clone.Of(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Of(original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone.Of(original, position, rotation); }
    }

    /// <summary>Instantiate: copies a whole hierarchy with Unity's serialization rules.</summary>
    static class Clone
    {
        internal static Object Of(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                StandIn.looseObjects.Add(copy);
                return copy;
            }
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            StandIn.suspend++;
            GameObject clone;
            try
            {
                clone = CloneTree(root, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
                clone.name = root.name + "(Clone)";
                clone.transform.localScale = root.transform.localScale;
                clone.transform.position = position ?? root.transform.position;
                clone.transform.rotation = rotation ?? root.transform.rotation;
            }
            finally { StandIn.suspend--; }
            StandIn.Wake(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform);
            go.activeSelf0 = src.activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyLocal(src.transform);
            if (parent != null) go.transform.AttachTo(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                map[c] = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)map[c]).isEnabled = b.isEnabled;
            }
            foreach (Transform child in src.transform.children.ToList())
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>Fields Unity would serialize: public or [SerializeField], not static, not [NonSerialized].</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!EngineType(t) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (EngineType(t) && t == typeof(Behaviour)) { if (f.Name != "isEnabled") continue; }
                    if (!Serializable(f.FieldType) && !EngineType(t)) continue;
                    yield return f;
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return EngineType(t) || t.IsSerializable;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && !t.IsAbstract && !t.IsInterface;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, Value(f.GetValue(src), f.FieldType, map));
        }

        static object Value(object v, Type declared, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Value(arr.GetValue(i), t.GetElementType(), map), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in list) copy.Add(Value(e, t.GetGenericArguments()[0], map));
                return copy;
            }
            var obj = New(t);
            CopyFields(v, obj, map);
            return obj;
        }

        /// <summary>As Unity's serializer makes one: with the parameterless constructor, or none run.</summary>
        static object New(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>As Unity's serializer does: serializable class fields, lists and arrays are never null.</summary>
        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7 || EngineType(target.GetType())) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                if (typeof(Object).IsAssignableFrom(t) || t == typeof(string) || t.IsValueType) continue;
                object value = f.GetValue(target);
                if (value == null) f.SetValue(target, value = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t));
                if (!(value is IEnumerable)) FillSerialized(value, depth + 1);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so in this stub the attribute makes nothing add the required
        /// component, unlike Unity, which adds it along with the component that carries the
        /// attribute.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>
    /// Neither CreateInstance nor Instantiate calls Awake or OnEnable on a ScriptableObject in this
    /// stub, while Unity calls both when one is created.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            Clone.FillSerialized(so);
            StandIn.looseObjects.Add(so);
            return so;
        }
    }
}
