using UnityEngine;

/// <summary>
/// Pools TeamRandomizer picks from for a team's AI behaviours and movement characteristics; neither
/// may be empty.
/// </summary>
[CreateAssetMenu(menuName = "Data/RandomTeam", fileName = "RandomTeam")]
public class RandomTeam : ScriptableObject
{
	public BehaviourData[] m_TeamBehaviours;
	public CharacterData[] m_TeamCaracs;
}
