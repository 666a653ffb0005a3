using UnityEngine;

namespace DalmevanMaths
{
	/// <summary>
	/// Intersections used by BallHUD. Vector3.zero is the out value when there is none.
	/// </summary>
	public static class Geometry
	{
		/// <summary>
		/// Crossing point of the segments a1-a2 and b1-b2 on the xz plane (y is ignored). Parallel or
		/// non-crossing segments give false and Vector3.zero.
		/// </summary>
		public static bool AreLineSegmentsCrossing(Vector3 _A1, Vector3 _A2, Vector3 _B1, Vector3 _B2, out Vector3 _Intersection)
		{
			_Intersection = Vector3.zero;

			Vector3 a = _A2 - _A1;
			Vector3 b = _B2 - _B1;
			// 2D cross products on x and z.
			float denominator = a.x * b.z - a.z * b.x;
			if (Mathf.Approximately(denominator, 0f))
				return false;

			Vector3 start = _B1 - _A1;
			float t = (start.x * b.z - start.z * b.x) / denominator;
			float u = (start.x * a.z - start.z * a.x) / denominator;
			if (t < 0f || t > 1f || u < 0f || u > 1f)
				return false;

			_Intersection = _A1 + a * t;
			return true;
		}

		/// <summary>
		/// Hit of the ray from _LinePoint along _LineDir with a plane. A ray parallel to the plane, or
		/// a plane behind the ray, gives false and Vector3.zero.
		/// </summary>
		public static bool LinePlaneIntersection(out Vector3 _Intersection, Vector3 _LinePoint, Vector3 _LineDir, Vector3 _PlaneNormal, Vector3 _PlanePoint)
		{
			_Intersection = Vector3.zero;

			float denominator = Vector3.Dot(_LineDir, _PlaneNormal);
			if (Mathf.Approximately(denominator, 0f))
				return false;

			float distance = Vector3.Dot(_PlanePoint - _LinePoint, _PlaneNormal) / denominator;
			if (distance < 0f)
				return false;

			_Intersection = _LinePoint + _LineDir * distance;
			return true;
		}
	}
}
