/*
 * Base for match rules, where subclasses decide when the mode is over, who won, which step label
 * to show and each side's progression, and can react to lifecycle hooks. Init fetches the
 * GameManager and GameModeManager singletons that the other members use, so it must run first.
 * MatchResult gives Success when Team A wins and Defeat otherwise, so a draw counts as a defeat
 * unless overridden.
 */
using UnityEngine;

public abstract class GameMode
{
    protected Managers.GameManager m_GameManager;
    protected GameModeManager m_GameModeManager;

    public virtual MatchResult MatchResult
    {
        get
        {
            if(IsWinner(Team.A))
            {
                return global::MatchResult.Success;
            }
            return global::MatchResult.Defeat;
        }
    }
    
    public virtual void Init()
    {
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }

    public virtual void OnGameInit() { }
    public virtual void OnTouchDown(Team _Team) { }
    public virtual void OnGameOver() { }
    public virtual void OnGameStopBreak() { }

    public abstract void OnGameBreak();
    public abstract bool IsOver();
    public abstract bool IsWinner(Team _Team);
    /// <summary>
    /// An empty string means no step label.
    /// </summary>
    public virtual string GetCurrentStateText()
    {
        return string.Empty;
    }

    public abstract int GetCurrentStep();
    public abstract int GetPlayerProgression();
    public abstract int GetEnemyProgression();
}
