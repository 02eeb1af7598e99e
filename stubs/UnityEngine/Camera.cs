// Stands in for Unity's Camera: a perspective camera at its transform, looking down its forward axis,
// for screen/viewport/world conversions. Camera.main is the first enabled camera tagged "MainCamera".
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int cullingMask = -1;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                    if (go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (!(c is null) && c.enabled)
                            return c;
                    }
                return null;
            }
        }

        private float TanHalfFov { get { return MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            Vector3 local = new Vector3((v.x * 2f - 1f) * TanHalfFov * aspect, (v.y * 2f - 1f) * TanHalfFov, 1f);
            // The ray starts at the camera's position, while Unity starts it on the camera's near
            // clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 local = new Vector3((position.x * 2f - 1f) * TanHalfFov * aspect, (position.y * 2f - 1f) * TanHalfFov, 1f) * position.z;
            return transform.position + transform.rotation * local;
        }

        // z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = MathF.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
            return new Vector3((local.x / (z * TanHalfFov * aspect) + 1f) * 0.5f, (local.y / (z * TanHalfFov) + 1f) * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
