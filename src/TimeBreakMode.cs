/*
 * Timed mode split into ModeValue periods, labelled as halves or quarters. m_CurrentTime counts
 * finished periods: each OnGameOver increments it, and OnGameStopBreak reloads the clock for the
 * next period. The mode is over once all periods are done and time has run out or golden goal is
 * active; the higher score wins, and an even score gives Draw.
 */
using UnityEngine;

public class TimeBreakMode : GameMode
{
    public int m_CurrentTime;

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentTime = 0;
    }

    public override bool IsOver()
    {
        // && binds tighter than ||, so this is true when time has run out without golden goal, or
        // whenever golden goal is active.
        bool _TimeIsOver = m_GameManager.TimeLeft <= 0 && !m_GameManager.IsGoldenGoal() || m_GameManager.IsGoldenGoal();
        // Example: with ModeValue 2 the mode can only be over after two OnGameOver calls.
        return m_CurrentTime >= m_GameModeManager.ModeValue && _TimeIsOver;
    }

    public override bool IsWinner(Team _Team)
    {
        bool _IsWinner = false;
        // Before the mode is over no team is a winner, and with equal scores neither team is.
        if (IsOver())
        {
            switch (_Team)
            {
                case Team.A:
                    _IsWinner = m_GameManager.ScoreTeamA > m_GameManager.ScoreTeamB;
                    break;
                case Team.B:
                    _IsWinner = m_GameManager.ScoreTeamB > m_GameManager.ScoreTeamA;
                    break;
            }
        }

        return _IsWinner;
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        m_CurrentTime++;
    }

    public override void OnGameStopBreak()
    {
        m_GameManager.ReloadTime();
    }

    /// <summary>
    /// Unlike the base property, an even score gives Draw, and the result does not check IsOver.
    /// </summary>
    public override MatchResult MatchResult
    {
        get
        {
            if (m_GameManager.ScoreTeamA > m_GameManager.ScoreTeamB)
                return global::MatchResult.Success;
            else if (m_GameManager.ScoreTeamB > m_GameManager.ScoreTeamA)
                return global::MatchResult.Defeat;
            else
                return global::MatchResult.Draw;
        }
    }

    public override void OnGameBreak()
    {
    }

    public override int GetCurrentStep()
    {
        return m_CurrentTime;
    }

    public override int GetPlayerProgression()
    {
        return m_GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return m_GameManager.ScoreTeamB;
    }

    public override string GetCurrentStateText()
    {
        // Only two or four periods get labels; with two, any count of 1 or more shows "2ND HALF",
        // and other counts use the base empty string.
        if (m_GameModeManager.ModeValue > 1)
        {
            if (m_GameModeManager.ModeValue == 2)
                return (m_CurrentTime < 1) ? "1ST HALF" : "2ND HALF";
            else if (m_GameModeManager.ModeValue == 4)
            {
                switch (m_CurrentTime)
                {
                    case 0: return "1ST QUARTER";
                    case 1: return "2ND QUARTER";
                    case 2: return "3RD QUARTER";
                    case 3: return "4TH QUARTER";
                    default: break;
                }
               
            }
        }
        return base.GetCurrentStateText();
    }
}
