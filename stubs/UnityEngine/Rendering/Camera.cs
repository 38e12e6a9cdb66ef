// Stand-in for UnityEngine.Camera (Unity rendering): view settings kept as state, pinhole projection over Screen.width/height.
using System;
using System.Linq;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public float fieldOfView = 60f, farClipPlane = 1000f;
        public float[] layerCullDistances = new float[32];

        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
                return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
            }
        }

        // Half extents of the view at distance 1.
        void Half(out float hx, out float hy)
        {
            hy = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            hx = hy * Screen.width / Screen.height;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Half(out float hx, out float hy);
            float z = p.z == 0f ? 1f : p.z;
            return new Vector3((p.x / (z * hx) + 1f) * 0.5f * Screen.width, (p.y / (z * hy) + 1f) * 0.5f * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Half(out float hx, out float hy);
            float z = position.z;
            var p = new Vector3((position.x / Screen.width * 2f - 1f) * hx * z, (position.y / Screen.height * 2f - 1f) * hy * z, position.z);
            return transform.position + transform.rotation * p;
        }
    }
}
