using UnityEngine;

/// <summary>
/// One player of a TeamData: name, AI behaviour and movement characteristics.
/// </summary>
[CreateAssetMenu(menuName = "Data/Player", fileName = "PlayerData")]
public class PlayerData : ScriptableObject
{
	public string m_PlayerName;
	public BehaviourCaracsData m_BehaviourCaracs;
	public BehaviourData m_Behaviour;
	public CharacterData m_MoveCaracs;
}
