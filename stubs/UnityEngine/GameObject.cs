// Stand-in for Unity's UnityEngine.GameObject (engine API): components, active flags, messages,
// Find by path, and the placeholder prefabs of missing art; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool inScene;
        internal bool isPlaceholder;
        Transform transformComponent;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            Init(name, true, false);
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool inScene, bool placeholder)
        {
            Init(name, inScene, placeholder);
        }

        void Init(string name, bool scene, bool placeholder)
        {
            this.name = name;
            inScene = scene;
            isPlaceholder = placeholder;
            transformComponent = new Transform();
            transformComponent.gameObject = this;
            components.Add(transformComponent);
            if (scene) Engine.Register(this);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeFlag) return false;
                Transform p = transformComponent.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            // On a destroyed object SetActive does nothing in this stub, while Unity throws a
            // MissingReferenceException.
            if (activeFlag == value || destroyed) return;
            Engine.ChangeActive(this, () => activeFlag = value);
        }


        // Unity 4 shortcut properties.
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        // Under a placeholder (missing prefab) a missing component is added, so the script the
        // prefab would carry runs.
        internal Component FindOrAdd(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && isPlaceholder && !destroyed)
            {
                Type add = Engine.AddableType(type);
                if (add != null) c = AddComponent(add);
            }
            return c;
        }

        /// <summary>
        /// GetComponent here can add a component when the object is a placeholder (see FindOrAdd),
        /// so it can return one that was not there before; Unity's GetComponent only looks and
        /// gives null when nothing matches.
        /// </summary>
        public T GetComponent<T>() { return (T)(object)FindOrAdd(typeof(T)); }
        public Component GetComponent(Type type) { return FindOrAdd(type); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transformComponent.children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree(includeInactive))
                    yield return g;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (GameObject g in Subtree(includeInactive))
            {
                Component c = g.FindComponent(type);
                if (c != null) return c;
            }
            // When no object in the subtree has the type, this stub falls back to FindOrAdd, which
            // adds the component to a placeholder; Unity's GetComponentInChildren adds nothing and
            // returns null.
            return FindOrAdd(type);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Subtree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- finding ----

        // "Name" finds any active scene object of that name; "A/B/C" starts at a root named A
        // ("/A/B" likewise) and follows the children. It finds only what exists (a screen not loaded
        // is not there); only Transform.Find makes the missing parts of a placeholder.
        public static GameObject Find(string name)
        {
            return Engine.FindPath(name, false);
        }
    }

}
