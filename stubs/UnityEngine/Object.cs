// Stands in for Unity's UnityEngine.Object: the base of everything the engine holds. It has Unity's
// "fake null": once destroyed, an object compares equal to null and converts to false.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private int id = ++lastId;
        private string objectName;
        internal bool destroyed;

        // A component's name is its GameObject's name.
        public string name
        {
            get
            {
                Component c = this as Component;
                return !(c is null) && !(c.go is null) ? c.go.name : objectName;
            }
            set
            {
                Component c = this as Component;
                if (!(c is null) && !(c.go is null))
                    c.go.name = value;
                else
                    objectName = value;
            }
        }

        public int GetInstanceID()
        {
            return id;
        }

        private static bool IsDead(Object o)
        {
            return o is null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsDead(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsDead(a) || IsDead(b))
                return IsDead(a) && IsDead(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == (other as Object);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        // The components of that type on the scene's active objects.
        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.ActiveObjects().SelectMany(go => go.components).Where(c => type.IsInstanceOfType(c)).ToArray();
        }

        // A copy of an asset (clip, texture...): the same field values under a new id.
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            copy.objectName = objectName + "(Clone)";
            return copy;
        }

        // Applied at the end of the frame (Engine.RunFrame).
        public static void Destroy(Object obj)
        {
            if (!(obj is null))
                Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        // The object's root GameObject survives Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go is null)
                return;
            while (!(go.tf.parentTf is null))
                go = go.tf.parentTf.go;
            go.persistent = true;
        }
    }
}
