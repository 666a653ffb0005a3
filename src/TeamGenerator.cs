/*
 * Chooses the opponent team from an easy or a hard list. The first pick is scaled from the
 * player's rank; after that the index moves one step at a time based on the score gap and on which
 * team scored last. Awake caches the rank, takes the champion rank as the last index of the rank
 * table and subscribes to touchdowns so m_LastTouchdownScorer stays current.
 */
using System.Linq;
using UnityEngine;

public class TeamGenerator : MonoBehaviour {

    [SerializeField]
    private int m_PlayerRank;
    [SerializeField]
    private int m_ChampionRank;

    // Store score
    [SerializeField]
    private int ScoreA;
    [SerializeField]
    private int ScoreB;
    private Team m_LastTouchdownScorer;

    // Components
    private Ball m_Ball;
    private Managers.GameManager m_GameManager;
    private RankingManager m_RankingManager;

    // Players Repository
    private PlayerData[] m_PlayerDatas;
    [SerializeField]
    private TeamData[] m_OpponentTeamsEasy;
    [SerializeField]
    private TeamData[] m_OpponentTeamsHard;
    [SerializeField]
    private TeamData m_CurrentOpponent;
    [SerializeField]
    private int m_CurrentOpponentIndex;

    #region Awake()
    void Awake() {
        m_PlayerDatas = Resources.LoadAll("IA/PlayerDatas", typeof(PlayerData)).Cast<PlayerData>().ToArray();
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;
        m_RankingManager = SingletonMB<RankingManager>.Instance;
        m_Ball = SingletonMB<Ball>.Instance;
        m_PlayerRank = m_RankingManager.Rank().Rank;
        m_ChampionRank = m_RankingManager.m_RankData.m_Ranks.Length - 1;
        m_Ball.OnTouchDown += OnTouchDown;

    }

    #endregion

    #region OnTouchDown()
    private void OnTouchDown(Team _Team, Player _Scorer) {
        m_LastTouchdownScorer = _Team;
    }
    #endregion
    
    public TeamData DefineTeam(bool _IsEasy) {
        TeamData[] _SelectedTeams = _IsEasy ? m_OpponentTeamsEasy : m_OpponentTeamsHard;

        // Scores are copied into these fields, and DefineIAProgress reads only these copies.
        // Calling it without DefineTeam first uses whatever scores were last copied.
        ScoreA = m_GameManager.ScoreTeamA;
        ScoreB = m_GameManager.ScoreTeamB;

        // The reference stays null until a team has been chosen, unless one is assigned in the
        // inspector.
        if (m_CurrentOpponent == null) {
            // First call only: rank 5 of champion 10 with 8 teams gives position 4, which is index 3.
            m_CurrentOpponentIndex = Mathf.FloorToInt((float)m_PlayerRank * _SelectedTeams.Length / m_ChampionRank) - 1;
        } else {
            switch (DefineIAProgress(1)) {
                case IAProgress.Harder:
                    m_CurrentOpponentIndex++;
                    break;
                case IAProgress.Easier:
                    m_CurrentOpponentIndex--;
                    break;
                default:
                    break;
            }
        }

        // Keeps the index within the list. For example, rank 0 computes -1, which becomes 0, and
        // repeated Harder results stop at the last team.
        m_CurrentOpponentIndex = Mathf.Clamp(m_CurrentOpponentIndex, 0, _SelectedTeams.Length - 1);
        Debug.Log(m_CurrentOpponentIndex);
        m_CurrentOpponent = _SelectedTeams[m_CurrentOpponentIndex];
        SingletonMB<Dalmevan.LevelViews.ProgressionView>.Instance.DisplayDebugInfo(m_CurrentOpponent);

        return _SelectedTeams[m_CurrentOpponentIndex];
    }

    /// <summary>
    /// With a target of 1, a score of 3-1 (gap 2) gives Harder unless Team B scored last, which
    /// gives Same. A score of 1-2 (gap -1) gives Easier unless Team A scored last. A gap of exactly
    /// 1 gives Easier after a Team B touchdown and Same otherwise.
    /// </summary>
    public IAProgress DefineIAProgress(int _ScoreDifTargeted) {
        int _ScoreDif = ScoreA - ScoreB;
        // AI is too weak
        if (_ScoreDif > _ScoreDifTargeted) {
            if (m_LastTouchdownScorer == Team.B)
                return IAProgress.Same;
            return IAProgress.Harder;
        }

        // AI is too strong
        if (_ScoreDif < _ScoreDifTargeted) {
            if (m_LastTouchdownScorer == Team.A)
                return IAProgress.Same;
            return IAProgress.Easier;
        }

        if (m_LastTouchdownScorer == Team.B)
            return IAProgress.Easier;
        return IAProgress.Same;
    }

}
