// Stands in for Unity's Component: something attached to a GameObject, with the GameObject's
// shortcuts (transform, tag, GetComponent..., SendMessage) and the Unity 4 component shortcuts.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        /// <summary>
        /// A destroyed component keeps its GameObject in this stub, so gameObject and transform
        /// still work after Destroy, whereas Unity throws MissingReferenceException.
        /// </summary>
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.tf; } }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool active
        {
            get { return go.active; }
            set { go.active = value; }
        }

        public bool CompareTag(string tag) { return go.tag == tag; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public Animation animation { get { return go.animation; } }
        public Collider collider { get { return go.collider; } }
        public AudioSource audio { get { return go.audio; } }
        public Camera camera { get { return go.camera; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public GUIText guiText { get { return go.guiText; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }
        public Renderer renderer { get { return go.renderer; } }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }

        // Instantiate copies a component's fields; components with inner state copy it here.
        internal virtual void CopiedFrom(Component source)
        {
        }
    }
}
