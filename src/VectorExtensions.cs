using UnityEngine;

public static class VectorExtensions
{
	/// <summary>
	/// The vector on the ground plane (y = 0).
	/// </summary>
	public static Vector3 Flat(this Vector3 _Vector)
	{
		_Vector.y = 0f;
		return _Vector;
	}
}
