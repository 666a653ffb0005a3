/*
 * Best-of-N series in which ModeValue is the number of matches and a team wins by taking a
 * majority of them. After each match, OnGameOver compares the GameManager scores, records the
 * winner in m_SeriesWon at the index equal to the number of matches already decided, and
 * increments that team's win count. OnGameStopBreak resets score and time for the next match, and
 * the current step is the sum of both win counts.
 */
using UnityEngine;

public class BestOfSeriesMode : GameMode
{
    public int m_PlayerSeries;
    public int m_EnemySeries;
    public Team[] m_SeriesWon;

    private int m_GamesToWin;

    public override bool IsOver()
    {
        return m_PlayerSeries >= m_GamesToWin || m_EnemySeries >= m_GamesToWin;
    }

    public override bool IsWinner(Team _Team)
    {
        switch (_Team)
        {
            // Team A's wins are held in m_PlayerSeries and Team B's in m_EnemySeries.
            case Team.A: return m_PlayerSeries >= m_GamesToWin;
            case Team.B: return m_EnemySeries >= m_GamesToWin;
            default: return false;
        }
    }

    public override string GetCurrentStateText()
    {
        // Labels are only given for series longer than one match; a step beyond 4 falls back to
        // the base empty string.
        if (m_GameModeManager.ModeValue > 1)
        {
            switch (GetCurrentStep())
            {
                case 0: return "1ST MATCH";
                case 1: return "2ND MATCH";
                case 2: return "3RD MATCH";
                case 3: return "4TH MATCH";
                case 4: return "5TH MATCH";
                default: break;
            }
        }
        return base.GetCurrentStateText();
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        // A decided series records no further match, such as the end of its extra time.
        if (IsOver()) return;

        // A tied score records nothing and leaves the step unchanged, so the same match number is
        // played again.
        int _Dif = m_GameManager.ScoreTeamA - m_GameManager.ScoreTeamB;
        if (_Dif > 0)
        {
            // Example: after one Team A win the sum is 1, so the next result is stored at index 1.
            m_SeriesWon[m_PlayerSeries + m_EnemySeries] = Team.A;
            m_PlayerSeries++;
        }
        else if (_Dif < 0)
        {
            m_SeriesWon[m_PlayerSeries + m_EnemySeries] = Team.B;
            m_EnemySeries++;
        }
    }

    public override void OnGameInit()
    {
        base.OnGameInit();

        // determine how many games are needed to win the series
        m_GamesToWin = (m_GameModeManager.ModeValue / 2) + 1;

        // init and reset matchs array 
        m_SeriesWon = new Team[m_GameModeManager.ModeValue];
        // Matches not yet played stay Team.None.
        for (int i = 0; i < m_SeriesWon.Length; i++)
        {
            m_SeriesWon[i] = Team.None;
        }

    }

    public override void OnGameBreak()
    {
    }

    public override void OnGameStopBreak()
    {
        m_GameManager.ResetScore();
        m_GameManager.ReloadTime();
    }

    public override int GetCurrentStep()
    {
        return m_PlayerSeries + m_EnemySeries;
    }

    public override int GetPlayerProgression()
    {
        return m_PlayerSeries;
    }

    public override int GetEnemyProgression()
    {
        return m_EnemySeries;
    }
}
