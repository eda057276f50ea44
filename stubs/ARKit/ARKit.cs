// Stand-in for the Unity ARKit plugin (UnityEngine.XR.iOS), a device: the AR session holds the
// surfaces that the host says the device's camera has found (FindSurface), and a hit test casts
// the view ray of a viewport point from the main camera onto them. UnityARMatrixOps reads a hit's
// pose back. There is no camera feed and no tracking.
using System;
using System.Collections.Generic;

namespace UnityEngine.XR.iOS
{
    public struct ARPoint
    {
        public double x;
        public double y;
    }

    public enum ARHitTestResultType : long
    {
        ARHitTestResultTypeExistingPlaneUsingExtent = 16
    }

    public struct ARHitTestResult
    {
        public double distance;
        public Matrix4x4 worldTransform;
    }

    /// <summary>The editor link of the plugin's remote mode; nothing connects here.</summary>
    public class ConnectToEditor : MonoBehaviour
    {
    }

    public class UnityARSessionNativeInterface
    {
        struct Surface
        {
            public Vector3 center;
            public Vector2 extent;
        }

        static UnityARSessionNativeInterface session = new UnityARSessionNativeInterface();
        static List<Surface> surfaces = new List<Surface>();

        public static UnityARSessionNativeInterface GetARSessionNativeInterface() { return session; }

        /// <summary>The camera has found a level surface around center, extent wide (x) and deep (z).</summary>
        public void FindSurface(Vector3 center, Vector2 extent)
        {
            surfaces.Add(new Surface { center = center, extent = extent });
        }

        /// <summary>Where the view ray through a viewport point meets the found surfaces, nearest first.</summary>
        public List<ARHitTestResult> HitTest(ARPoint point, ARHitTestResultType types)
        {
            List<ARHitTestResult> hits = new List<ARHitTestResult>();
            Camera camera = Camera.main;
            if (camera == null) return hits;
            float tan = (float)Math.Tan(camera.fieldOfView * Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 origin = camera.transform.position;
            Vector3 ray = camera.transform.rotation * new Vector3((float)(point.x * 2 - 1) * tan * aspect, (float)(point.y * 2 - 1) * tan, 1f);
            foreach (Surface s in surfaces)
            {
                if (Math.Abs(ray.y) < 1e-6f) continue;
                float t = (s.center.y - origin.y) / ray.y;
                Vector3 hit = origin + ray * t;
                hit.y = s.center.y;
                if (t > 0 && Math.Abs(hit.x - s.center.x) <= s.extent.x / 2 && Math.Abs(hit.z - s.center.z) <= s.extent.y / 2)
                {
                    hits.Add(new ARHitTestResult { distance = Vector3.Distance(origin, hit), worldTransform = Matrix4x4.TRS(hit, Quaternion.identity, Vector3.one) });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }
    }

    public static class UnityARMatrixOps
    {
        public static Vector3 GetPosition(Matrix4x4 m) { return new Vector3(m.m03, m.m13, m.m23); }

        public static Quaternion GetRotation(Matrix4x4 m)
        {
            return Quaternion.LookRotation(new Vector3(m.m02, m.m12, m.m22), new Vector3(m.m01, m.m11, m.m21));
        }
    }
}
