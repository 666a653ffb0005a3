/*
 * Golden-goal streak mode in which each match ends on the first touchdown. A Team A touchdown
 * raises the streak by one, any other team's lowers it, and the streak stays between 0 and
 * ModeValue. The mode is over when the streak reaches ModeValue, and only Team A can win. Each new
 * match resets the score, sets the time to zero and forces golden goal.
 */
using UnityEngine;

public class TouchdownStreakMode : GameMode
{
    public int m_CurrentStreak;
    public bool LastGameWasLost { get; private set; }

    public override bool IsOver()
    {
        return m_CurrentStreak >= m_GameModeManager.ModeValue;
    }

    public override bool IsWinner(Team _Team)
    {
        return _Team == Team.A && IsOver();
    }

    public override void OnGameInit()
    {
        base.OnGameInit();
        m_CurrentStreak = 0;

        m_GameManager.ResetScore();
        m_GameManager.SetTime(0);
        m_GameManager.ForceGoldenGoal();

    }

    public override void OnTouchDown(Team _Team)
    {
        // Only a Team B touchdown counts as a lost game.
        LastGameWasLost = _Team == Team.B;
        // Example with ModeValue 3: a Team B touchdown at 0 keeps the streak at 0, and three Team
        // A touchdowns then take it to 3, which ends the mode.
        m_CurrentStreak = Mathf.Clamp(m_CurrentStreak + ((_Team == Team.A) ? 1 : -1), 0, m_GameModeManager.ModeValue);
        base.OnTouchDown(_Team);
    }

    public override void OnGameBreak()
    {
    }

    public override string GetCurrentStateText()
    {
        if (m_GameModeManager.ModeValue > 1)
        {
            // The label follows the streak, which can fall, so it can go back, for example from
            // "3RD MATCH" to "2ND MATCH".
            switch (m_CurrentStreak)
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

    public override void OnGameStopBreak()
    {
        m_GameManager.ResetScore();
        m_GameManager.SetTime(0);
        m_GameManager.ForceGoldenGoal();
    }
    public override int GetCurrentStep()
    {
        return m_CurrentStreak;
    }

    public override int GetPlayerProgression()
    {
        return m_GameManager.ScoreTeamA;
    }

    public override int GetEnemyProgression()
    {
        return m_GameManager.ScoreTeamB;
    }
}
