// Stand-in for UnityEngine.GameObject (Unity engine): an object of the scene tree holding components.
//
// Hooks for the resource loader (internal, same assembly; not Unity API):
// (1) GameObject.CreateAsset(name[, rect]) makes a prefab-asset object: in no scene, found by no Find, and
//     it gets no messages; AddComponent on it runs no Awake/OnEnable, SetActive only sets its flag. Build
//     the prefab tree with CreateAsset for every node and child.transform.SetParent(parent.transform, false).
//     AddComponent(Type) adds a component by type (AddComponent(typeof(RectTransform)) or
//     CreateAsset(name, true) gives the object a RectTransform); GetComponent(Type) finds one. Set the
//     components' fields directly (reflection); tag, layer and the transform's local values are public.
// (2) Object.Instantiate(asset[, parent]) makes a live scene copy of the asset tree and then runs Awake and
//     OnEnable on the copy (for the objects active in hierarchy); Start comes before their first Update.
// (3) Any Object's name is set through the public name property (a component's name is its object's).
//     ScriptableObject.CreateForLoader(Type) creates an asset without messages; after its fields are
//     set, call SendCreatedMessages() for its Awake and OnEnable.
// Other stand-ins may use SendMessageInternal(name, value) to call a method with one argument on every
// MonoBehaviour of the object (the physics driver's OnCollisionEnter2D etc.).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal int m_SceneHandle;
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject(string name) : this(name, false, true)
        {
        }

        internal GameObject(string name, bool asset, bool asRoot)
        {
            SetName(name);
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset && asRoot)
            {
                Engine.AddRoot(this, Engine.SceneForNewObjects);
            }
        }

        internal static GameObject CreateAsset(string name, bool rect = false)
        {
            GameObject asset = new GameObject(name, true, false);
            if (rect)
            {
                asset.ReplaceTransform(new RectTransform());
            }
            return asset;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        internal bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf || m_Destroyed)
                {
                    return false;
                }
                Transform parent = m_Transform.m_Parent;
                return (object)parent == null || parent.m_GameObject.activeInHierarchy;
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored as the tag here, while Unity reports an error when the tag is
            // not defined in the project's tag list.
            set { m_Tag = value; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error
            // for others.
            set { m_Layer = value; }
        }

        /// <summary>
        /// This only compares the strings, so a tag that is not defined gives false, while Unity
        /// reports an error for it.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return m_Transform;
            }
            if (type == typeof(RectTransform))
            {
                if (!(m_Transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return m_Transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in require.Types)
                {
                    if (required != null && FindComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            AttachComponent(component);
            if (component is MonoBehaviour behaviour && !m_IsAsset)
            {
                Engine.RegisterBehaviour(behaviour);
                if (activeInHierarchy)
                {
                    behaviour.Reconcile(true);
                }
            }
            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = m_Transform;
            replacement.m_GameObject = this;
            replacement.CopyLocalFrom(old);
            replacement.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null)
            {
                int index = Engine.IndexOfRef(old.m_Parent.m_Children, old);
                old.m_Parent.m_Children[index] = replacement;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = replacement;
                replacement.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            m_Components[Engine.IndexOfRef(m_Components, old)] = replacement;
            m_Transform = replacement;
        }

        internal Component GetComponent(Type type)
        {
            return FindComponent(type);
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                Type t = c.GetType();
                if (t.Name == type || t.FullName == type)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                T found = child.m_GameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        internal void CollectInChildren<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in m_Components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(found);
            }
        }

        internal T GetComponentInParent<T>()
        {
            Transform current = m_Transform;
            while (current != null)
            {
                GameObject go = current.m_GameObject;
                if (go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
                current = current.m_Parent;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject go in Engine.LiveObjectsDepthFirst())
                {
                    if (go.name != first || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (fromRoot && go.m_Transform.m_Parent != null)
                    {
                        continue;
                    }
                    Transform found = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
                    if (found != null && found.m_GameObject.activeInHierarchy)
                    {
                        return found.m_GameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in Engine.LiveObjectsDepthFirst())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, while Unity reports an error for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjectsDepthFirst())
            {
                if (go.m_Tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        internal void SendMessageInternal(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    received |= MessageDispatch.CallByName(c, methodName, value, value != null);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Sends Awake/OnEnable or OnDisable to the MonoBehaviours of this object and its children so that
        // their state matches the objects' active flags (nothing for assets or while a scene is built).
        internal static void RefreshTree(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed || Engine.DeferAwake)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    behaviour.Reconcile(active && go.activeInHierarchy);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf || !active)
                {
                    RefreshTree(child.m_GameObject);
                }
            }
        }
    }
}
