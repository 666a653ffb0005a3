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
		Light,
		Medium,
		Heavy
	}

	#region Fields
	/// <summary>
	/// Duration (real seconds) and amplitude (world units) per ShakePower, in enum order.
	/// </summary>
	private static readonly float[] s_Durations = { 0.15f, 0.25f, 0.4f };
	private static readonly float[] s_Amplitudes = { 2f, 4f, 8f };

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
		StartCoroutine(ShakeRoutine(_Power));
	}

	IEnumerator ShakeRoutine(ShakePower _Power)
	{
		m_Shaking = true;
		m_RestPosition = transform.localPosition;

		float duration = s_Durations[(int)_Power];
		float amplitude = s_Amplitudes[(int)_Power];
		float elapsed = 0f;
		while (elapsed < duration)
		{
			transform.localPosition = m_RestPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * amplitude;
			yield return null;
			elapsed += Time.unscaledDeltaTime;
		}

		transform.localPosition = m_RestPosition;
		m_Shaking = false;
	}
}
