// A stand-in for the Unity engine: GameObject, Component and Behaviour, with component queries
// that match subclasses and the active/enabled state that drives OnEnable and OnDisable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf0 = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            components.Add(tr);
            StandIn.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored as the tag here, while Unity throws when a tag that is not defined
        /// in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer in this stub, whereas Unity logs an error for a layer
        /// outside 0 to 31 and does not take it.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelf0; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !InAsset && activeSelf0 && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }
        internal bool InAsset { get { return tr.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (activeSelf0 == value) return;
            activeSelf0 = value;
            StandIn.Wake(this);
        }

        /// <summary>Unity swaps the Transform for a RectTransform when a UI component is added.</summary>
        internal void UseRectTransform()
        {
            if (tr is RectTransform) return;
            var rt = new RectTransform();
            rt.go = this;
            rt.CopyLocal(tr);
            Transform parent = tr.parent;
            int index = parent == null ? -1 : parent.children.IndexOf(tr);
            if (parent != null) parent.children[index] = rt;
            rt.parentT = parent;
            foreach (Transform c in tr.children) { c.parentT = rt; rt.children.Add(c); }
            components[components.IndexOf(tr)] = rt;
            tr.destroyed = true;
            tr = rt;
        }

        internal Component AddComponentRaw(Type type)
        {
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type)) UseRectTransform();
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform)) { UseRectTransform(); return tr; }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) { Clone.FillSerialized(mb); StandIn.behaviours.Add(mb); }
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = AddComponentRaw(type);
            if (c is MonoBehaviour mb) StandIn.Refresh(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.InAsset) return;
            if (go.InAsset && !includeInactive && !go.activeSelf) return;
            foreach (var c in go.components) if (c is T t && !c.destroyed) result.Add(t);
            foreach (Transform child in go.tr.children) Collect(child.gameObject, includeInactive, result);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy && !t.gameObject.InAsset) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// The options argument is ignored by both overloads, so a method name that no behaviour
        /// has passes silently, unlike Unity, which logs an error when RequireReceiver is given and
        /// nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) StandIn.Call(mb, methodName);
        }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) StandIn.Call(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return StandIn.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || g.transform.Path() == name.TrimStart('/')));
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public bool CompareTag(string t) { return go.tag == t; }
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) StandIn.Refresh(mb);
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go != null && go.activeInHierarchy; } }
    }
}
