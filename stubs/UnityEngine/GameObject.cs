// Stands in for Unity's GameObject: a named, tagged node of the scene with a Transform and components.
// New objects join the scene as active roots; Engine.CreatePrefab makes ones outside the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform tf;
        internal bool activeSelfFlag = true;
        internal bool persistent;
        internal bool asset;

        /// <summary>
        /// This stub accepts any string as the tag, while Unity throws when the tag is not defined
        /// in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer in this stub; Unity accepts only 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name) : this(name, false)
        {
            Engine.roots.Add(this);
        }

        // A GameObject not (yet) in the scene's roots; an asset one never counts as active.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            tf = new Transform();
            tf.go = this;
            components.Add(tf);
        }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfFlag || destroyed)
                    return false;
                return tf.parentTf is null ? !asset : tf.parentTf.go.activeInHierarchy;
            }
        }

        // Unity 4's deprecated alias.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (activeInHierarchy != was)
                Engine.ActiveChanged(this, !was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found)
                    return found;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            Type t = Messenger.FindType(type);
            return t == null ? null : GetComponent(t);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        // This object and its active descendants.
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            foreach (Component c in go.components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in go.tf.children)
                if (child.go.activeSelfFlag)
                    Collect(child.go, found);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type t = Messenger.FindType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent: can't add component '" + className + "' because it doesn't exist.");
                return null;
            }
            return AddComponent(t);
        }

        // Awake and OnEnable run at once when the object is active.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.building)
                Engine.Awaken(mb);
            return c;
        }

        // Active objects only.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.name == name)
                    return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.ActiveObjects())
                if (go.tag == tag)
                    found.Add(go);
            return found.ToArray();
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SendMessage(string methodName)
        {
            Messenger.Send(this, methodName, null, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messenger.Send(this, methodName, null, options, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Messenger.Send(this, methodName, value, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messenger.Send(this, methodName, value, options, false);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            Messenger.Send(this, methodName, value, SendMessageOptions.RequireReceiver, true);
        }
    }
}
