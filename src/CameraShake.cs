using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes its local position for a short real-time moment, then puts it back. It sits on a child of
/// MainCamera, which moves its own transform every frame.
/// </summary>
public class CameraShake : SingletonMB<CameraShake>
{
	public enum ShakePower
	{
		Heavy
	}

	#region Fields
	// Duration (real seconds) and amplitude (world units) of a Heavy shake.
	private const float c_Duration = 0.4f;
	private const float c_Amplitude = 8f;

	private bool m_Shaking;
	private Vector3 m_RestPosition;
	#endregion

	public void Shake(ShakePower _Power)
	{
		// A new shake replaces a running one, from the rest position.
		if (m_Shaking)
		{
			StopAllCoroutines();
			transform.localPosition = m_RestPosition;
		}
		StartCoroutine(ShakeRoutine());
	}

	IEnumerator ShakeRoutine()
	{
		m_Shaking = true;
		m_RestPosition = transform.localPosition;

		float elapsed = 0f;
		while (elapsed < c_Duration)
		{
			transform.localPosition = m_RestPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * c_Amplitude;
			yield return null;
			elapsed += Time.unscaledDeltaTime;
		}

		transform.localPosition = m_RestPosition;
		m_Shaking = false;
	}
}
