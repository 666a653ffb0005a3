// Stand-in for UnityEngine.BoxCollider (Unity engine): a box given by center and size, scaled by the transform, axis-aligned.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void EngineShape(out Vector3 _Center, out Vector3 _Extents, out float _Radius)
        {
            Vector3 scale = transform.lossyScale;
            _Center = EngineWorldCenter(center);
            _Extents = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) * 0.5f;
            _Radius = -1f;
        }
    }
}
