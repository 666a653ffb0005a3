using UnityEngine;

/// <summary>
/// Hands out either the user's fixed traits or a random pick from the chosen team's pool.
/// </summary>
public class TeamRandomizer : MonoBehaviour {

    [SerializeField]
    private CharacterData m_UserCaracs;
    [SerializeField]
    private RandomTeam m_RandomTeamA;
    [SerializeField]
    private RandomTeam m_RandomTeamB;

	/// <summary>
	/// Return a random AI behaviour of a team
	/// </summary>
	public BehaviourData DefineIABehaviour(Team _Team)
	{
		// Random.Range with int bounds leaves out the upper bound, so any index is valid; an empty
		// pool would throw.
		return (_Team == Team.A) ? m_RandomTeamA.m_TeamBehaviours[Random.Range(0, m_RandomTeamA.m_TeamBehaviours.Length)] : m_RandomTeamB.m_TeamBehaviours[Random.Range(0, m_RandomTeamB.m_TeamBehaviours.Length)];
	}
	
	/// <summary>
	/// Return the user caracs, or random caracs of a team
	/// </summary>
	public CharacterData DefineCharacterData(Team _Team, PlayerType _PlayerType) {

        // The user always gets the same traits, whatever the team.
        if (_PlayerType == PlayerType.Human)
            return m_UserCaracs;

		if (_Team == Team.A) {
            return m_RandomTeamA.m_TeamCaracs[Random.Range(0, m_RandomTeamA.m_TeamCaracs.Length)];
        }
		return m_RandomTeamB.m_TeamCaracs[Random.Range(0, m_RandomTeamB.m_TeamCaracs.Length)];
    }
}
