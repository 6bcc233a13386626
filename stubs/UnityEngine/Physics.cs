// Stand-in for the Unity engine (UnityEngine): Collider (a unit box), Physics.Raycast, RaycastHit and Camera.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal override void CopyFrom(Component src) => enabled = ((Collider)src).enabled;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        // Each enabled collider is the box -0.5..0.5 in its transform's space; the nearest entry wins,
        // and a box the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in EngineHost.components.ToArray())
            {
                if (!(c is Collider col) || !col.enabled || !col || !col.gameObject.activeInHierarchy || col.gameObject.IsAsset) continue;
                Vector3 o = col.transform.ToLocal(origin, true), d = col.transform.ToLocal(dir, false);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    if (Math.Abs(di) < 1e-9f) { miss = !(oi >= -0.5f && oi <= 0.5f); continue; }
                    float t1 = (-0.5f - oi) / di, t2 = (0.5f - oi) / di;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (miss || !(near >= 0 && near <= far && near <= best)) continue;
                best = near;
                hitInfo = new RaycastHit { collider = col, point = origin + dir * near, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * tan, 1);
            // The ray starts at the camera's position, where Unity's starts on the near clip
            // plane; the camera's viewport rect is also ignored in favour of the full screen.
            return new Ray(transform.position, transform.rotation * local.normalized);
        }

        internal override void CopyFrom(Component src) { base.CopyFrom(src); fieldOfView = ((Camera)src).fieldOfView; }
    }
}
