/*
 * Collects each team's spawn points from the children of two parent objects and returns one team's
 * array on request. PlayerManager places player i at entry i.
 */
using UnityEngine;

public class TeamSpawnManager : SingletonMB<TeamSpawnManager>
{
    // Public variables
    // -------------------------------------------    
    [SerializeField] private GameObject m_TeamASpawners;
    [SerializeField] private GameObject m_TeamBSpawners;

    // Private variables
    // -------------------------------------------    
    private Spawner[] m_TeamASpawns;
    private Spawner[] m_TeamBSpawns;

    // Events
    // -------------------------------------------
    void Awake()
    {
        // Hierarchy order sets each spawner's index. These arrays are filled in Awake, before
        // PlayerManager's Start reads them.
        m_TeamASpawns = m_TeamASpawners.GetComponentsInChildren<Spawner>();
        m_TeamBSpawns = m_TeamBSpawners.GetComponentsInChildren<Spawner>();
    }

    // Public Methods
    // -------------------------------------------    
    public Spawner[] Spawns(Team _Team)
    {
        return _Team == Team.A ? m_TeamASpawns : m_TeamBSpawns;
    }
}
