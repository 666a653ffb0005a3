/*
 * Runs a match: a game clock, both team scores, and the FSM phase sequence. Each KICKOFF phase
 * starts a repeating CountDown whose interval squeezes GameDuration game seconds into RealDuration
 * real seconds, and every other phase stops it. Touchdowns from the Ball raise a score, notify the
 * active GameMode and go through TransitionTo, either to a delayed kickoff or, in overtime, to
 * OvertimeGoal. When the clock runs out, the GameMode decides between a mode break and GameOver.
 * GameOver picks extra time, overtime or the final SUCCESS/FAILURE phase, and its delayed steps
 * run through ActionDelayManager.
 */
using UnityEngine;
using UnityEngine.Events;
using Dalmevan.LevelViews;

namespace Managers
{
    /// <summary>
    /// Owns the match clock, the score and the phase sequence from kickoff to SUCCESS/FAILURE; timing is
    /// configured in the inspector and may be overridden by cohort or game mode in Start.
    /// </summary>
    public class GameManager : SingletonMB<GameManager>
    {
        /// <summary>
        /// Real seconds the clock takes to run; together with m_GameDuration it sets the tick
        /// interval.
        /// </summary>
        [SerializeField]
        private int m_RealDuration;
        /// <summary>
        /// Game seconds on the clock; TimeLeft counts down from this value.
        /// </summary>
        [SerializeField]
        private int m_GameDuration;
        [SerializeField]
        private int m_ExtraTimeDuration;
        [SerializeField]
        private bool m_OverTimeActive = true;
        [SerializeField]
        private bool m_ExtraTimeActive = true;
        [SerializeField]
        private int m_ScoreTeamA, m_ScoreTeamB;

        /// <summary>
        /// Game seconds elapsed on the clock, so TimeLeft = m_GameDuration - m_CountDown.
        /// </summary>
        private int m_CountDown; //In Sec

        private ProgressionView m_ProgressionView;
        private Ball m_Ball;
        private PlayerManager m_PlayerManager;
        private FSMManager m_FsmManager;
        private UserInfo m_UserInfo;
        private CurrencyView m_CurrencyView;
        private GameModeManager m_GameModeManager;
        private ActionDelayManager m_ActionDelayer;

        private bool m_IsOverTime;
        private bool m_IsExtraTime;
        private bool m_Playing = false;

        /*************************** EVENTS ***************************/
        public UnityAction OnGameOverCountDown = () => { };
        /// <summary>
        /// Starting from empty lambdas lets the code invoke these with no null check; listeners add
        /// themselves with +=.
        /// </summary>
        public UnityAction<GamePhase> OnGameOver = _GameResult => { };
        public UnityAction OnGameStart = () => { };
        /**************************************************************/

        #region PROPERTIES

        /// <summary>
        /// Get the result of the match.
        /// </summary>
        public MatchResult MatchResult
        {
            get
            {
                // A game mode's own result takes precedence; the score comparison below is used
                // only when there is no mode.
                if (m_GameModeManager != null && m_GameModeManager.GameMode != null)
                    return m_GameModeManager.GameMode.MatchResult;
                if (ScoreTeamA < ScoreTeamB)
                    return MatchResult.Defeat;
                if (ScoreTeamA > ScoreTeamB)
                    return MatchResult.Success;
                return MatchResult.Draw;
            }
        }

        /// <summary>
        /// Example: a duration of 90 with 30 ticks counted gives 60.
        /// </summary>
        public int TimeLeft => m_GameDuration - m_CountDown;

        public bool OverTimeActive {
            get => m_OverTimeActive;
            set => m_OverTimeActive = value;
        }

        public bool ExtraTimeActive {
            get => m_ExtraTimeActive;
            set => m_ExtraTimeActive = value;
        }

        public int ScoreTeamA => m_ScoreTeamA;
        public int ScoreTeamB => m_ScoreTeamB;

        public int GameDuration => m_GameDuration;


        #endregion

        private void Awake()
        {
            // INIT
            m_ScoreTeamA = 0;
            m_ScoreTeamB = 0;

            m_ProgressionView = SingletonMB<ProgressionView>.Instance;
            m_ActionDelayer = SingletonMB<ActionDelayManager>.Instance;
            m_FsmManager = SingletonMB<FSMManager>.Instance;
            m_Ball = SingletonMB<Ball>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            m_UserInfo = SingletonMB<UserInfo>.Instance;
            m_CurrencyView = SingletonMB<CurrencyView>.Instance;
            m_GameModeManager = SingletonMB<GameModeManager>.Instance;


            m_CurrencyView.SetCurrency(m_UserInfo.Currency);

            // LISTENERS
            m_Ball.OnTouchDown += OnTouchDown;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChange;
        }

        private void Start()
        {
            // A matching GameModeManager cohort can still change the durations through
            // ChangeGameTime in its own Start.
            if (DalmevanSauce.GetPlayerCohort() == "With_AB7_GameSession90s")
            {
                m_RealDuration = 90;
                m_GameDuration = 120;
            }
            if (DalmevanSauce.GetPlayerCohort() == "With_AB8_GameSession60s")
            {
                m_RealDuration = 60;
                m_GameDuration = 90;
            }
        }

        private void OnGamePhaseChange(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.KICKOFF)
            {
                // Example: real 60 and game 90 give a tick every 0.667 s, so 90 ticks take 60 real
                // seconds; 0/0 gives NaN.
                float ratio = (float) m_RealDuration / m_GameDuration;

                // Any real duration of 0, and a NaN ratio, fall back to one tick per real second.
                if (Mathf.Approximately(m_RealDuration, 0) || float.IsNaN(ratio))
                    ratio = 1;

                // The first tick fires at once, with no delay, and each KICKOFF restarts the
                // repetition.
                InvokeRepeating(nameof(CountDown), 0, ratio);
                m_PlayerManager.Reset();
                m_PlayerManager.AllowPlayersMovement();
                m_Playing = true;
            }
            else
            {
                // Every other phase, including TOUCHDOWN and breaks, pauses the clock; m_CountDown
                // is kept, so the next KICKOFF resumes from the same time.
                CancelInvoke(nameof(CountDown));
                if (_Gamephase == GamePhase.GAME)
                    m_GameModeManager.GameMode.OnGameInit();
            }
        }

        #region TOUCHDOWN

        private void OnTouchDown(Team _ScoringTeam, Player _Player)
        {
            // The score is raised before the mode is notified, and the view receives the new
            // total.
            m_ProgressionView.SetTeamScore(_ScoringTeam, ScoreTouchDown(_ScoringTeam));
            m_GameModeManager.GameMode.OnTouchDown(_ScoringTeam);

            TransitionTo(GamePhase.TOUCHDOWN);
        }

        private int ScoreTouchDown(Team _ScoringTeam)
        {
            if (_ScoringTeam == Team.A)
            {
                m_ScoreTeamA++;
                return m_ScoreTeamA;
            }
            m_ScoreTeamB++;
            return m_ScoreTeamB;
        }
        #endregion

        #region GAME

        private void CountDown()
        {
            // In normal time each tick raises m_CountDown, so TimeLeft falls; in overtime each
            // tick lowers it, so the value shown rises.
            m_CountDown += m_IsOverTime ? -1 : 1;
            m_ProgressionView.SetProgression(TimeLeft, m_IsOverTime);

            // TimerEnd clears m_Playing, so a TimeLeft that stays at or below 0 does not trigger
            // it again; in overtime the clock never ends the match.
            if (TimeLeft <= 0 && m_Playing && !m_IsOverTime)
            {
                TimerEnd();
            }
        }

        public bool IsGoldenGoal() => m_IsOverTime;
        
        /// <summary>
        /// This only sets the flag: unlike the OVERTIME transition, it neither stops the clock nor
        /// changes the phase.
        /// </summary>
        public void ForceGoldenGoal() => m_IsOverTime = true;

        public void TimerEnd()
        {
            m_Playing = false;
            // The mode hears about the end of the period before IsOver is asked, so it can update
            // its own state first.
            m_GameModeManager.GameMode.OnGameOver();

            if (m_GameModeManager.GameMode.IsOver())
            {
                GameOver();
            }
            else
            {
                TransitionTo(GamePhase.GAME_MODE_BREAK);
            }
        }

        /// <summary>
        /// Reached from TransitionTo(TOUCHDOWN) in overtime, it sets the TOUCHDOWN phase directly,
        /// because going through TransitionTo would route back here.
        /// </summary>
        public void OvertimeGoal()
        {
            m_Playing = false;
            m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);

            if (m_GameModeManager.GameMode.IsOver())
            {
                // Uses the same 3-second delay that a normal touchdown waits before kickoff.
                m_ActionDelayer.DelayAction(3, GameOver);
            }
            else TransitionTo(GamePhase.GAME_MODE_BREAK);
        }

        #endregion
        #region GAMEOVER

        /// <summary>
        /// Example: a Draw while OverTimeActive is true goes to overtime, and the same Draw with it
        /// false goes to the result.
        /// </summary>
        public void GameOver()
        {
            // A Defeat with extra time disabled, or a Draw with overtime disabled, goes to the result
            // as a win does.
            switch (MatchResult)
            {
                case MatchResult.Defeat when ExtraTimeActive:
                    TransitionTo(GamePhase.EXTRATIME);
                    break;
                case MatchResult.Draw when OverTimeActive:
                    TransitionTo(GamePhase.OVERTIME);
                    break;
                default:
                    Debug.LogWarning("GAME OVER | Overtime : " + m_IsOverTime);
                    if (m_IsOverTime)
                        LoadGameOver(); // En cas de bug : Overtime + liftoff adv = extratime = game over = load trop tôt
                    else
                    {
                        // ENDTIME is shown for 2 seconds before the result loads.
                        m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                        m_ActionDelayer.DelayAction(2, LoadGameOver);
                    }
                    break;
            }
        }

        private void TransitionTo(GamePhase _Phase)
        {
            switch (_Phase)
            {
                case GamePhase.OVERTIME:
                    // Setting m_IsOverTime makes later ticks count the other way and routes the
                    // next touchdown to OvertimeGoal; LoadKickOff 2 seconds later restarts the
                    // clock.
                    CancelInvoke(nameof(CountDown));
                    m_IsOverTime = true;
                    m_FsmManager.ChangePhase(GamePhase.OVERTIME);
                    m_ActionDelayer.DelayAction(2, LoadKickOff);
                    break;
                case GamePhase.EXTRATIME:
                    // ENDTIME is shown for 2 seconds before the EXTRATIME phase.
                    m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                    m_ActionDelayer.DelayAction(2, () => { m_FsmManager.ChangePhase(GamePhase.EXTRATIME); });
                    break;
                case GamePhase.TOUCHDOWN:
                    if (m_IsOverTime) OvertimeGoal();
                    else
                    {
                        m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);
                        m_ActionDelayer.DelayAction(3, LoadKickOff);
                    }
                    break;
                case GamePhase.GAME_MODE_BREAK:
                    // The mode is notified before the FSM enters the break phase.
                    m_GameModeManager.GameMode.OnGameBreak();
                    m_FsmManager.ChangePhase(GamePhase.GAME_MODE_BREAK);
                    break;
                default:
                    break;
            }
        }

        public void LoadExtraTime()
        {
            m_IsExtraTime = true;
            // SetTime(n) leaves TimeLeft at n, e.g. an extra time of 30 gives a TimeLeft of 32; it
            // also clears overtime.
            SetTime(m_ExtraTimeDuration + 2); // Ajout de 2s pour DoArenaText
            CancelInvoke(nameof(CountDown));
            // The KICKOFF handler starts CountDown again with the new time.
            m_FsmManager.ChangePhase(GamePhase.KICKOFF);
        }
        #endregion
        #region UTILITY

        /// <summary>
        /// Equal durations give a ratio of 1, so one tick per real second.
        /// </summary>
        public void ChangeGameTime(int _RealTime) => ChangeGameTime(_RealTime, _RealTime);
        public void ChangeGameTime(int _RealTime, int _GameTime)
        {
            m_RealDuration = _RealTime;
            m_GameDuration = _GameTime;
        }

        public void ReloadTime()
        {
            SetTime(m_GameDuration);
        }

        public void SetTime(int _Time)
        {
            // Example: game 90 and _Time 30 give m_CountDown 60, so TimeLeft is 30.
            m_CountDown = m_GameDuration - _Time;
            m_IsOverTime = false;
            m_Ball.Reset();
            m_PlayerManager.Reset();
        }
        public void LoadKickOff()
        {
            m_Ball.Reset();
            m_PlayerManager.Reset();
            m_FsmManager.ChangePhase(GamePhase.KICKOFF);
        }

        public void LoadGameOver()
        {
            Debug.Log("LOAD GAME OVER | Overtime : " + m_IsOverTime);
            m_Ball.Holder = null;

            // Anything other than a strict Team A lead counts as FAILURE, including a draw.
            GamePhase _Phase = m_ScoreTeamA > m_ScoreTeamB ? GamePhase.SUCCESS : GamePhase.FAILURE;
            m_FsmManager.ChangePhase(_Phase);

            // XP is refreshed before the OnGameOver listeners run.
            SingletonMB<RankingManager>.Instance.RefreshXP(_Phase);
            OnGameOver(_Phase);
        }
        #endregion
        #region REWARDS

        public void AddCurrency(int _Value)
        {
            m_UserInfo.Currency += _Value;
            // The view is refreshed from UserInfo after every change, purchases included.
            m_CurrencyView.SetCurrency(m_UserInfo.Currency);
        }
        #endregion

        /// <summary>
        /// Clears both the stored scores and their display.
        /// </summary>
        public void ResetScore()
        {
            m_ScoreTeamA = 0;
            m_ScoreTeamB = 0;
            m_ProgressionView.SetTeamScore(Team.A, 0);
            m_ProgressionView.SetTeamScore(Team.B, 0);
        }
    }
}
