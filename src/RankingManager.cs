/*
 * Turns the stored XP total into rank data and keeps that total persistent. It also awards XP at
 * the end of a match and raises OnRankUp when a change in XP crosses a rank. Rank drives every
 * lookup: DefineRank walks the per-rank XP costs, and any rank at or past the last entry is shown
 * as the last entry, with ChampionLevel counting the extra ranks.
 */
using UnityEngine;
using Managers;
using Dalmevan.LevelViews;

public class RankingManager : SingletonMB<RankingManager>
{
    public delegate void OnRankUpEvent(int _NewRank);
    public OnRankUpEvent OnRankUp;

    // Public variables
    // -------------------------------------------    
    [Header("RANKING")]
    [SerializeField] private int m_CurrentTotalXP;
    [SerializeField] private int m_CurrentRank;
    
    public RankData m_RankData;

    [SerializeField] private int m_XpWin = 10;
    [SerializeField] private int m_XpLose = 1;

    private RankingInfo m_Final;
    private RankingView m_RankingView;

    // XP Pref key mechanism
    private const int c_DefaultXP = 0;
    private const string c_XPPrefKey = "xp";
    //Annoted PersistentVariable NOT serializable: property used instead
    public static PersistentVariable<int> s_PersistentXP;
    // Public value with pref key syncing mechanism through Persistency
    public int XP
    {
        get
        {
            if (s_PersistentXP == null)
                s_PersistentXP = new PersistentVariable<int>(c_XPPrefKey, c_DefaultXP);
            return s_PersistentXP.Value;
        }
        set
        {
            // Rank() reads XP first, and that read creates s_PersistentXP if it is still null, so
            // the assignment below has an object to write to. Handlers receive the new rank plus
            // one.
            RankingInfo rankInfoPreXp = Rank();
            s_PersistentXP.Value = value;
            RankingInfo rankInfoPostXp = Rank();
            if (rankInfoPostXp.Rank > rankInfoPreXp.Rank && OnRankUp != null)
                OnRankUp(rankInfoPostXp.Rank + 1);
        }
    }

    [ContextMenu("Reset XP")]
    public void ResetXP()
    {
        XP = 19;
    }

    void Awake() 
    {
        m_RankingView = RankingView.Instance;
    }

    public void RefreshXP(GamePhase _Gamephase)
    {
        Debug.LogWarning("RefreshXP Phase : " + _Gamephase);
        switch (_Gamephase)
        {
            case GamePhase.SUCCESS:
                {
                    // With ints, Random.Range excludes its upper bound. With defaults, a win gives
                    // 9 to 12 XP and a loss gives 1 to 3.
                    m_RankingView.EarnXp(Random.Range(m_XpWin - 1, m_XpWin + 3), true);
                    break;
                }
            case GamePhase.FAILURE:
                {
                    m_RankingView.EarnXp(Random.Range(m_XpLose, m_XpLose + 3), true);
                    break;
                }
            default: break;
        }
    }

    public RankingInfo Rank() // XP
    {
        RankingInfo _Final = new RankingInfo();
        _Final.Xp = XP;
        // DefineRank consumes Xp by ref, so Xp ends up holding the progress made inside the
        // current rank.
        _Final.Rank = DefineRank(ref _Final.Xp);
        
        // Detect le Champion
        int championRank = m_RankData.m_Ranks.Length - 1;
        if (_Final.Rank >= championRank)
        {
            _Final.RankName = m_RankData.m_Ranks[championRank].m_RankName;
            _Final.SpriteRank = DefineRankSprite(championRank);
            _Final.XpToReach = XpToReach(championRank);
            _Final.RankColor = m_RankData.m_Ranks[championRank].m_RankColor;
            // Example: with 3 ranks the champion index is 2, so a computed rank of 4 gives
            // ChampionLevel 2.
            _Final.ChampionLevel = _Final.Rank - championRank;
        }
        // Detect toutes les autres divisions (hormis Champion)
        else
        {
            _Final.RankName = m_RankData.m_Ranks[_Final.Rank].m_RankName;
            _Final.SpriteRank = DefineRankSprite(_Final.Rank);
            _Final.XpToReach = XpToReach(_Final.Rank);
            _Final.RankColor = m_RankData.m_Ranks[_Final.Rank].m_RankColor;
            _Final.ChampionLevel = 0;
        }

        // These fields only mirror the last result and are not read back here.
        m_CurrentTotalXP = XP;
        m_CurrentRank = _Final.Rank;
        return _Final;
    }

    public Sprite DefineRankSprite(int _Rank)
    {
        return _Rank > m_RankData.m_Ranks.Length ? m_RankData.m_Ranks[m_RankData.m_Ranks.Length - 1].m_RankVisual : m_RankData.m_Ranks[_Rank].m_RankVisual;
    }
    int XpToReach(int _Rank)
    {
        return _Rank > m_RankData.m_Ranks.Length ? m_RankData.m_Ranks[m_RankData.m_Ranks.Length - 1].m_XP : m_RankData.m_Ranks[_Rank].m_XP;
    }
    int DefineRank(ref int _XP)
    {
        int nbRank = m_RankData.m_Ranks.Length;
        int rank = 0;
        // Example: rank costs {10, 20, 30} and 35 XP. Paying 10 leaves 25, paying 20 leaves 5, 30
        // cannot be paid, so the rank is 2 with 5 left. Past the last rank each extra rank costs
        // the last entry's XP.
        while (_XP >= 0)
        {
            if (rank < nbRank)
            {
                if (_XP - m_RankData.m_Ranks[rank].m_XP >= 0)
                    _XP -= m_RankData.m_Ranks[rank].m_XP;
                else
                    break;
            }
            else
            {
                if (_XP - m_RankData.m_Ranks[nbRank - 1].m_XP >= 0)
                    _XP -= m_RankData.m_Ranks[nbRank - 1].m_XP;
                else
                    break;
            }
            rank++;
        }
        return rank;
    }
    public int DefineRankTeamB(int _RankTeamA)
    {
        // Random.Range(r - 1, r + 1) yields r - 1 or r. The clamp keeps rank 0 at 0 and caps the
        // result at the last index.
        int rank = Random.Range(_RankTeamA - 1, _RankTeamA + 1);
        return Mathf.Clamp(rank, 0, m_RankData.m_Ranks.Length - 1);
    }
}
