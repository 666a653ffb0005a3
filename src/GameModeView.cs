/*
 * Container shown during the game mode break. It makes visible the one sub view that matches the
 * current mode type (time break, best of series or touchdown streak). It hides again at KICKOFF.
 * Skipping the break shows an interstitial, ends the mode's break and moves to KICKOFF.
 */
using UnityEngine;
using Dalmevan.LevelViews;

public class GameModeView : View<GameModeView>
{
    #region Fields
    public TimeBreakSubView m_TimeBreakSubView;
    public BestOfSeriesSubView m_BestOfSeriesSubView;
    public WinStreakSubView m_WinStreakSubView;

    private GameModeManager m_GameModeManager;
    #endregion

    #region Monobehaviour methods
    protected override void Awake()
    {
        base.Awake();
        m_GameModeManager = GameModeManager.Instance;
    }
    #endregion

    #region Accessors
    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        // The base handler runs first; phases other than KICKOFF and GAME_MODE_BREAK leave
        // visibility unchanged.
        base.OnGamePhaseChanged(_Gamephase);

        switch (_Gamephase)
        {
            case GamePhase.KICKOFF:
                Hide();
                break;
            case GamePhase.GAME_MODE_BREAK:
                Show();
                break;
        }
    }

    public override void Show()
    {
        base.Show();

        // At most one sub view is visible; any other mode type leaves all three hidden.
        m_TimeBreakSubView.SetVisible(m_GameModeManager.CurrentModeType == EGameMode.TIME_BREAK);
        m_BestOfSeriesSubView.SetVisible(m_GameModeManager.CurrentModeType == EGameMode.BEST_OF_SERIE);
        m_WinStreakSubView.SetVisible(m_GameModeManager.CurrentModeType == EGameMode.TOUCHDOWN_STREAK);
    }

    public void OnSkip()
    {
        DalmevanSauce.ShowInterstitial();

        // The break is ended on the mode before the phase moves to KICKOFF, the phase on which
        // this view hides itself.
        m_GameModeManager.GameMode.OnGameStopBreak();

        m_FsmManager.ChangePhase(GamePhase.KICKOFF);
    }
    #endregion
}
