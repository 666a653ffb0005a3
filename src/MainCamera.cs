using UnityEngine;

/// <summary>
/// Follows the user's player from one of four offsets (chosen in the debug options) and looks at it.
/// It moves its own transform every LateUpdate, so a shake goes on a child (CameraShake).
/// </summary>
public class MainCamera : SingletonMB<MainCamera>
{
	#region Fields
	/// <summary>
	/// Follow target, set by PlayerManager when the user's player spawns.
	/// </summary>
	public Player m_Player;
	public ParticleSystem m_FxRankUp;

	/// <summary>
	/// Camera position relative to the player, one per CameraIndex (0 to 3).
	/// </summary>
	[SerializeField] private Vector3[] m_Offsets;

	private int m_CameraIndex;
	#endregion

	public int CameraIndex
	{
		set { m_CameraIndex = value; }
	}

	void LateUpdate()
	{
		if (m_Player == null)
			return;

		Vector3 target = m_Player.transform.position;
		transform.position = target + m_Offsets[m_CameraIndex];
		transform.rotation = Quaternion.LookRotation(target - transform.position, Vector3.up);
	}
}
