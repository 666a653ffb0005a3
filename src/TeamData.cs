using UnityEngine;

/// <summary>
/// A fixed team: its players in spawn order.
/// </summary>
[CreateAssetMenu(menuName = "Data/Team", fileName = "TeamData")]
public class TeamData : ScriptableObject
{
	public string m_TeamName;
	public PlayerData[] Players;
}
