/*
 * In-game HUD for team names, scores, rank icons, the game mode line and the match clock. It is
 * shown only in the KICKOFF phase and hidden in any other phase. SetProgression formats the clock
 * and, at set second counts, plays alert animations and swaps a countdown image. The other setters
 * are called from outside with team data, scores and banner info.
 */
using UnityEngine;
using Dalmevan.LevelViews;
using TMPro;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
    public class ProgressionView : View<ProgressionView>
    {
        #region Fields

        public TextMeshProUGUI m_Time;
        public TextMeshProUGUI m_GameModeText;

        [Header("Team A")]
        public TextMeshProUGUI m_NameTeamA;
        public TextMeshProUGUI m_ScoreTeamA;
        public Image m_ScoreBackgroundTeamA;
        public Image m_RankTeamA;
        [Header("Team B")]
        public TextMeshProUGUI m_NameTeamB;
        public TextMeshProUGUI m_ScoreTeamB;
        public Image m_ScoreBackgroundTeamB;
        public Image m_RankTeamB;

        [Header("Countdown")]
        [SerializeField]
        private Animator m_TimeAnimator = default;
        [SerializeField]
        private Animator m_TimeAlertAnimator = default;
        [SerializeField]
        private Sprite[] m_CountdownSprites = default;
        [SerializeField]
        private Image m_CountDownImage = default;

        private PlayerManager m_PlayerManager;
        private GameModeManager m_GameModeManager;

        [Header("Debug Info")]
        [SerializeField]
        private bool m_IsDebugInfoDisplayed = default;
        [SerializeField]
        private Text m_IaLevel = default;
        #endregion

        #region Monobehaviour methods
        protected override void Awake()
        {
            base.Awake();
            m_PlayerManager = PlayerManager.Instance;
            m_GameModeManager = GameModeManager.Instance;
        }

        public void SetTeamScore(Team _Team, int _Score)
        {
            // Any team other than A writes to team B's score text.
            if (_Team == Team.A)
            {
                m_ScoreTeamA.text = _Score.ToString();
            }
            else
            {
                m_ScoreTeamB.text = _Score.ToString();
            }
        }
        #endregion

        #region Accessors
        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.KICKOFF)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public override void Show()
        {
            base.Show();

            // The mode line and both score background colours are refreshed every time the view is
            // shown.
            UpdateGameModeText();

            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAMaterial.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
        }

        public void DisplayBanner(Team _Team, Sprite _Rank, string _Name)
        {
            switch (_Team)
            {
                case Team.A:
                    m_NameTeamA.text = _Name;
                    m_RankTeamA.sprite = _Rank;
                    break;
                case Team.B:
                    m_NameTeamB.text = _Name;
                    m_RankTeamB.sprite = _Rank;
                    break;
            }
        }

        public void DisplayDebugInfo(TeamData _TeamData)
        {
            // Writes the team's name only when the debug flag is on; otherwise it writes an empty
            // string.
            m_IaLevel.text = m_IsDebugInfoDisplayed ? _TeamData.m_TeamName : string.Empty;
        }

        public void UpdateGameModeText()
        {
            m_GameModeText.text = m_GameModeManager.GameMode.GetCurrentStateText();
        }

        public void SetProgression(int _Time, bool _IsGoldenGoal)
        {
            // Golden-goal time gets a "+" prefix in front of the ToMinutes text.
            string progString = _IsGoldenGoal ? "+" : string.Empty;
            progString += ToMinutes(_Time);
            m_Time.text = progString;

            // In golden goal the clock text changes, but no alert animation plays and the
            // countdown image stays as it was.
            if(_IsGoldenGoal)
            {
                return;
            }

            // Alerts fire only at exactly 1, 2, 3, 4, 5, 10 or 30; the same values pick a sprite
            // in SetCountDown.
            if(_Time == 1 || _Time == 2 || _Time == 3 || _Time == 4 || _Time == 5 || _Time == 10 || _Time == 30)
            {
                m_TimeAnimator.Play("Bounce");
                m_TimeAlertAnimator.Play("Display");
            }

            SetCountDown(_Time);
        }

        private void SetCountDown(int _Time)
        {
            // E.g. 10 selects sprite 5 and 30 selects sprite 6; any other value keeps the previous
            // sprite.
            switch (_Time)
            {
                case 1:
                    m_CountDownImage.sprite = m_CountdownSprites[0];
                    break;
                case 2:
                    m_CountDownImage.sprite = m_CountdownSprites[1];
                    break;
                case 3:
                    m_CountDownImage.sprite = m_CountdownSprites[2];
                    break;
                case 4:
                    m_CountDownImage.sprite = m_CountdownSprites[3];
                    break;
                case 5:
                    m_CountDownImage.sprite = m_CountdownSprites[4];
                    break;
                case 10:
                    m_CountDownImage.sprite = m_CountdownSprites[5];
                    break;
                case 30:
                    m_CountDownImage.sprite = m_CountdownSprites[6];
                    break;
                default:
                    break;
            }
        }

        public void SetTeamColorTo(Team _Team, Color _Color)
        {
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
