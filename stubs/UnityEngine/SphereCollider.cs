// Stand-in for UnityEngine.SphereCollider (Unity engine): a sphere given by center and radius, scaled by the largest scale axis.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override void EngineShape(out Vector3 _Center, out Vector3 _Extents, out float _Radius)
        {
            Vector3 scale = transform.lossyScale;
            _Center = EngineWorldCenter(center);
            _Extents = Vector3.zero;
            _Radius = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
        }
    }
}
