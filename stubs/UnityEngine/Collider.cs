// Stand-in for UnityEngine.Collider (Unity engine): a shape placed by its transform; overlaps with a trigger raise OnTriggerEnter.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        [NonSerialized] internal long e_Id;

        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or, failing that, on the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (!ReferenceEquals(body, null))
                        return body;
                }
                return null;
            }
        }

        /// <summary>World centre of a local point (the collider's center), scaled and rotated by the transform.</summary>
        internal Vector3 EngineWorldCenter(Vector3 _Center)
        {
            Transform t = transform;
            return t.position + t.rotation * Vector3.Scale(_Center, t.lossyScale);
        }

        /// <summary>The world shape: an axis-aligned box (half extents) or a sphere (radius &gt;= 0, extents unused).</summary>
        internal virtual void EngineShape(out Vector3 _Center, out Vector3 _Extents, out float _Radius)
        {
            _Center = transform.position;
            _Extents = Vector3.zero;
            _Radius = -1f;
        }

        internal static bool Overlap(Collider _A, Collider _B)
        {
            Vector3 ca, ea, cb, eb;
            float ra, rb;
            _A.EngineShape(out ca, out ea, out ra);
            _B.EngineShape(out cb, out eb, out rb);
            if (ra >= 0f && rb >= 0f)
                return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
            if (ra < 0f && rb < 0f)
                return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
            if (ra >= 0f)
                return BoxSphere(cb, eb, ca, ra);
            return BoxSphere(ca, ea, cb, rb);
        }

        private static bool BoxSphere(Vector3 _BoxCenter, Vector3 _Extents, Vector3 _SphereCenter, float _Radius)
        {
            var closest = new Vector3(
                Math.Clamp(_SphereCenter.x, _BoxCenter.x - _Extents.x, _BoxCenter.x + _Extents.x),
                Math.Clamp(_SphereCenter.y, _BoxCenter.y - _Extents.y, _BoxCenter.y + _Extents.y),
                Math.Clamp(_SphereCenter.z, _BoxCenter.z - _Extents.z, _BoxCenter.z + _Extents.z));
            return (closest - _SphereCenter).sqrMagnitude <= _Radius * _Radius;
        }
    }
}
