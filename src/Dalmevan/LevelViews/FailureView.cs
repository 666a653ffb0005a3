/*
 * Displays the failure screen with both team scores and a continue button. It reacts to phase
 * changes: it is shown only for the FAILURE phase and hidden for any other. Scores are copied from
 * GameManager and background colours from PlayerManager's team materials each time it is shown.
 * Its buttons hand off to AdsManager for a full-screen or rewarded ad.
 */
using UnityEngine;
using Dalmevan.LevelViews;
using TMPro;
using UnityEngine.UI;
using Managers;


namespace Dalmevan.LevelViews
{
    public class FailureView : View<FailureView>
    {
        #region Fields
        public GameObject m_ContinueButton;

        [Header("TEAM A")]
        public TextMeshProUGUI m_ScoreTeamA;
        public Image m_ScoreBackgroundTeamA;
        [Header("TEAM B")]
        public TextMeshProUGUI m_ScoreTeamB;
        public Image m_ScoreBackgroundTeamB;

        [HideInInspector]
        public StatsDisplayer m_StatsDisplayer;

        private GameManager m_GameManager;
        private PlayerManager m_PlayerManager;
        private AdsManager m_AdsManager;
        #endregion

        #region Monobehaviour methods
        protected override void Awake()
        {
            base.Awake();

            m_GameManager = GameManager.Instance;
            m_PlayerManager = PlayerManager.Instance;
            m_AdsManager = AdsManager.Instance;

            // Takes the first StatsDisplayer on this object or its children; the field stays null
            // if there is none.
            m_StatsDisplayer = GetComponentInChildren<StatsDisplayer>();
        }

        public void OnContinueButton()
        {
            m_AdsManager.ShowFS();
        }

        public void OnShowRV()
        {
            // The rewarded ad is requested with the FAILURE phase as its context.
            m_AdsManager.ShowRV(GamePhase.FAILURE);
        }
        #endregion

        #region Accessors
        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.FAILURE)
            {
                Show(_Gamephase);
            }
            else
            {
                Hide();
            }
        }

        public void Show(GamePhase _Phase)
        {
            base.Show();

            // Scores are read once, when the view is shown, and are not refreshed while it stays
            // open.
            m_ScoreTeamA.text = m_GameManager.ScoreTeamA.ToString();
            m_ScoreTeamB.text = m_GameManager.ScoreTeamB.ToString();

            // The continue button is turned on here and off again in Hide, so it is only active
            // while this view is visible.
            m_ContinueButton.SetActive(true);

            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
        }

        public override void Hide()
        {
            base.Hide();
            m_ContinueButton.SetActive(false);
        }

        public void SetTeamColorTo(Team _Team, Color _Color)
        {
            // Team values other than A and B leave both backgrounds unchanged.
            switch (_Team)
            {
                case Team.A:
                    m_ScoreBackgroundTeamA.color = _Color;
                    break;
                case Team.B:
                    m_ScoreBackgroundTeamB.color = _Color;
                    break;
            }
        }
        #endregion
    }
}
