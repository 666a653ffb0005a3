/*
 * Fills a row of best-of-series dots from the current game mode and marks the match in progress.
 * Progression counts come from the mode; per-match winners come from it only when it is a
 * BestOfSeriesMode.
 */
using System.Collections.Generic;
using UnityEngine;

public class BestOfSeriesSubView : SubView
{
    #region Field
    public List<MatchSerieDot> m_MatchSeries;
    public List<GameObject> m_MatchCount;

    private GameModeManager m_GameModeManager;
    #endregion

    #region SubView implementation
    protected override void Awake()
    {
        base.Awake();
        m_GameModeManager = GameModeManager.Instance;
    }

    public override void Show()
    {
        BestOfSeriesMode mode = m_GameModeManager.GameMode as BestOfSeriesMode;

        // Matches played so far; the dot and counter at index - 1 are flagged, so with 0 none are.
        int index = m_GameModeManager.GameMode.GetPlayerProgression() + m_GameModeManager.GameMode.GetEnemyProgression();

        // E.g. ModeValue 5 gives 5 / 2 + 1 = 3; enemy progression 1 makes it 4, flagging dot 3.
        int totalTurnCount = m_GameModeManager.ModeValue / 2 + 1;
        totalTurnCount += m_GameModeManager.GameMode.GetEnemyProgression();

        for (int i = 0; i < m_MatchSeries.Count; i++)
        {
            // Dots at or past ModeValue, or all dots when the mode is not a BestOfSeriesMode, are
            // hidden.
            if (mode != null && m_GameModeManager.ModeValue > i)
            {
                MatchResult result = MatchResult.Draw;

                if (mode.m_SeriesWon[i] == Team.A)
                {
                    result = MatchResult.Success;
                }
                else if (mode.m_SeriesWon[i] == Team.B)
                {
                    result = MatchResult.Defeat;
                }

                m_MatchSeries[i].Show(i + 1, result, i == totalTurnCount - 1, i == index - 1);
            }
            else
            {
                m_MatchSeries[i].Hide();
            }
        }

        for (int i = 0; i < m_MatchCount.Count; i++)
        {
            m_MatchCount[i].SetActive(i == index - 1);
        }

        base.Show();
    }
    #endregion
}
