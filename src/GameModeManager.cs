/*
 * Chooses the game mode and its parameter when the scene starts. Awake builds one GameMode
 * instance for each of three EGameMode keys and defaults to TIME_BREAK with ModeValue 0. Start
 * then reads the player cohort and, for four known cohort strings, switches the mode, ModeValue
 * and GameManager's real and game durations. It then calls Init on the chosen mode. Any other
 * cohort keeps the TIME_BREAK default.
 */
using System.Collections.Generic;
using Managers;
using UnityEngine;

/// <summary>
/// Mode de jeu: au temps, série de match, x touch-down, x paniers, ...
/// </summary>
[DefaultExecutionOrder(120)]
public class GameModeManager : SingletonMB<GameModeManager>
{
    public EGameMode CurrentModeType { get; set; }
    public int ModeValue { get; private set; }

    /// <summary>
    /// Returns null before Awake has built the dictionary, or when CurrentModeType has no entry;
    /// GameManager.MatchResult checks for this null.
    /// </summary>
    public GameMode GameMode => m_GameModes != null && m_GameModes.ContainsKey(CurrentModeType) ? m_GameModes[CurrentModeType] : null;

    private GameManager m_GameManager;
    private Dictionary<EGameMode, GameMode> m_GameModes;


    #region INIT

    /// <summary>
    /// These defaults stay in force when the cohort matches none of the cases in Start.
    /// </summary>
    private void Awake()
    {    m_GameManager = SingletonMB<GameManager>.Instance;
        CurrentModeType = EGameMode.TIME_BREAK;
        ModeValue = 0;
        m_GameModes = new Dictionary<EGameMode, GameMode>
        {
            { EGameMode.BEST_OF_SERIE, new BestOfSeriesMode() },
            { EGameMode.TIME_BREAK, new TimeBreakMode() },
            { EGameMode.TOUCHDOWN_STREAK, new TouchdownStreakMode()},
        };
    }
    #endregion

    private void Start()
    {
        switch (DalmevanSauce.GetPlayerCohort())
        {
            case "With_AB12_BestOfThree60s":
                CurrentModeType = EGameMode.BEST_OF_SERIE;
                ModeValue = 3;
                m_GameManager.ChangeGameTime(60, 90);
                break;

            case "With_AB11_FourQuarters40s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 4;
                m_GameManager.ChangeGameTime(40, 60);
                break;

            case "With_AB10_TwoQuarters60s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 2;
                m_GameManager.ChangeGameTime(60, 90);
                break;
            case "With_AB13_WinStreak5":
                CurrentModeType = EGameMode.TOUCHDOWN_STREAK;
                ModeValue = 5;
                // The one-argument overload sets both durations to 0, and GameManager's kickoff
                // handler then falls back to one CountDown tick per second.
                m_GameManager.ChangeGameTime(0);
                break;
            default:
                break;
        }
        // This indexes the dictionary directly, so CurrentModeType, which has a public setter,
        // must be one of the three keys added in Awake.
        m_GameModes[CurrentModeType].Init();
    }
}
