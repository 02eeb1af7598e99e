// Part of the Unity engine stand-in (no Unity counterpart): Object.Instantiate's deep copy. It copies
// the GameObject tree and every component; field values are copied roughly as Unity's serialization
// would: references into the copied tree point at the copies, outside references stay, arrays and
// lists are new ones, and other private objects (and delegates) keep what the constructor made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            if (original is null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.go;
            if (source is null)
                return original.CloneAsset();
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, null, map);
            root.name = source.name + "(Clone)";
            root.tf.localPosition = position ?? source.tf.position;
            root.tf.localRotation = position.HasValue ? rotation : source.tf.rotation;
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map);
            Engine.roots.Add(root);
            if (!Engine.building && root.activeInHierarchy)
                Engine.Activate(root);
            return (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfFlag = source.activeSelfFlag;
            go.tf.localPosition = source.tf.localPosition;
            go.tf.localRotation = source.tf.localRotation;
            go.tf.localScale = source.tf.localScale;
            map[source] = go;
            map[source.tf] = go.tf;
            if (!(parent is null))
            {
                go.tf.parentTf = parent;
                parent.children.Add(go.tf);
            }
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
            foreach (Transform child in source.tf.children)
                CopyTree(child.go, go.tf, map);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabledFlag = b.enabledFlag;
            // Private fields are copied as well as public ones. Unity's Instantiate instead leaves
            // private fields that are not marked SerializeField at the values a new object starts
            // with.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)))
                        f.SetValue(to, Copy(f.GetValue(from), f.IsPublic, f.GetValue(to), map));
            to.CopiedFrom(from);
        }

        private static object Copy(object value, bool isPublic, object fresh, Dictionary<object, object> map)
        {
            if (value is null)
                return null;
            if (value is Object o)
                return map.TryGetValue(o, out object copy) ? copy : o;
            if (value is string || value.GetType().IsValueType)
                return value;
            if (value is Array array)
            {
                Array result = (Array)array.Clone();
                int[] index = new int[array.Rank];
                for (int n = 0; n < array.Length; n++)
                {
                    for (int d = array.Rank - 1, rest = n; d >= 0; d--)
                    {
                        index[d] = rest % array.GetLength(d);
                        rest /= array.GetLength(d);
                    }
                    result.SetValue(Copy(array.GetValue(index), true, null, map), index);
                }
                return result;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(Copy(item, true, null, map));
                return list;
            }
            // A public field holding any other object, such as an instance of a Serializable class
            // or a dictionary, ends up shared with the original here. Unity would give the copy
            // its own instance of a Serializable class.
            return isPublic && !(value is Delegate) ? value : fresh;
        }
    }
}
