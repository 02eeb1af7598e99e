// Stands in for Unity's Transform: position, rotation and scale in a parent/child hierarchy. It keeps
// the local values; world values are worked out through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        public Vector3 position
        {
            get { return parentTf is null ? localPos : parentTf.TransformPoint(localPos); }
            set { localPos = parentTf is null ? value : parentTf.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTf is null ? localRot : parentTf.rotation * localRot; }
            set { localRotation = parentTf is null ? value : Quaternion.Inverse(parentTf.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTf is null ? localScl : Vector3.Scale(parentTf.lossyScale, localScl); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // Setting the parent keeps the world pose; the object's active state follows the new parent.
        public Transform parent
        {
            get { return parentTf; }
            set
            {
                // Unity refuses a parent that is this transform or one of its descendants, while
                // this setter has no such check.
                if (ReferenceEquals(parentTf, value))
                    return;
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                bool was = go.activeInHierarchy;
                if (parentTf is null)
                    Engine.roots.Remove(go);
                else
                    parentTf.children.Remove(this);
                parentTf = value;
                if (value is null)
                {
                    if (!go.asset)
                        Engine.roots.Add(go);
                }
                else
                    value.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = value is null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                if (go.activeInHierarchy != was)
                    Engine.ActiveChanged(go, !was);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A '/'-separated path of child names, inactive children included.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part)
                    {
                        next = c;
                        break;
                    }
                if (next is null)
                    return null;
                t = next;
            }
            return t;
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTf is null ? inParent : parentTf.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!(parentTf is null))
                p = parentTf.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 TransformDirection(float x, float y, float z)
        {
            return rotation * new Vector3(x, y, z);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f)
                rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public void Translate(Vector3 translation)
        {
            position = position + TransformDirection(translation);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            Rotate(eulerAngles, Space.Self);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
                localRotation = localRot * q;
            else
                rotation = q * rotation;
        }

        public void Rotate(Vector3 axis, float angle)
        {
            Rotate(axis, angle, Space.Self);
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self)
                localRotation = localRot * Quaternion.AngleAxis(angle, axis);
            else
                rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
    }
}
