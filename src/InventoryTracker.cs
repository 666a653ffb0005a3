using System;
using System.Collections.Generic;
using UnityEngine;
using Managers;

/// <summary>
/// Advances the unlock progress of locked items from what the user does in play, and counts the
/// distinct days played. Created and started by InventoryManager.
/// </summary>
public class InventoryTracker
{
    private const string c_LastDayKey = "lastPlayDay";
    private const string c_DayFormat = "yyyy-MM-dd";

    private PersistentVariable<string> m_LastDay = new PersistentVariable<string>(c_LastDayKey, "");

    private GameManager m_GameManager;
    // The Human player whose tackles and dodges are counted; hooked once per player object.
    private Player m_User;

    // Where and when the user took the ball, to measure the carry when it is lost.
    private float m_PickUpYard;
    private float m_PickUpTime;

    #region INIT

    /// <summary>
    /// Only subscribes. Every event comes during play, after InventoryManager has subscribed to
    /// novelty changes, so nothing unlocks before that.
    /// </summary>
    public void StartTracking()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;

        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
        SingletonMB<Ball>.Instance.OnTouchDown += OnTouchDown;
        SingletonMB<Ball>.Instance.OnBallHolderChange += OnBallHolderChange;
        SingletonMB<RankingManager>.Instance.OnRankUp += OnRankUp;
    }

    /// <summary>
    /// Adds one played day when today differs from the last saved day; the first launch counts.
    /// </summary>
    public void CheckDays()
    {
        string today = DateTime.Now.ToString(c_DayFormat);
        if (m_LastDay.Value != today)
        {
            m_LastDay.Value = today;
            AddProgress(UnlockableData.EUnlockingMethod.PLAY_DAYS, 1);
        }
    }
    #endregion

    #region LISTENERS

    private void OnGamePhaseChanged(GamePhase _Phase)
    {
        switch (_Phase)
        {
            case GamePhase.GAME:
                // ONE_GAME items start again from zero at each game.
                List<UnlockableData> items = GetLockedItems();
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].m_UnlockingTimeframe == UnlockableData.EUnlockingTimeframe.ONE_GAME)
                        items[i].ClearProgress();
                }
                break;
            case GamePhase.KICKOFF:
                // Players exist from PlayerManager.Start on, so the user is looked up here.
                HookUser();
                break;
            case GamePhase.SUCCESS:
                AddProgress(UnlockableData.EUnlockingMethod.WIN, 1);
                AddProgress(UnlockableData.EUnlockingMethod.PLAYED_GAMES, 1);
                break;
            case GamePhase.FAILURE:
                AddProgress(UnlockableData.EUnlockingMethod.PLAYED_GAMES, 1);
                break;
        }
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        if (IsUser(_Holder))
        {
            m_PickUpYard = _YardPosition;
            m_PickUpTime = Time.time;
            // Taken straight from a team B carrier.
            if (_LastHolder != null && _LastHolder.Team == Team.B)
                AddProgress(UnlockableData.EUnlockingMethod.INTERCEPTION, 1);
        }
        if (IsUser(_LastHolder))
        {
            // Clamped like StatsRecorder: a backward carry adds 0.
            AddProgress(UnlockableData.EUnlockingMethod.DISTANCE, Mathf.Clamp(_YardPosition - m_PickUpYard, 0, 100));
            // Game seconds, so the touchdown slow motion barely counts.
            AddProgress(UnlockableData.EUnlockingMethod.BALL_POSSESSION, Time.time - m_PickUpTime);
        }
    }

    private void OnTouchDown(Team _Team, Player _Scorer)
    {
        if (_Team == Team.A && IsUser(_Scorer))
        {
            AddProgress(UnlockableData.EUnlockingMethod.SCORE_TOUCHDOWN, 1);
            if (m_GameManager.IsGoldenGoal())
                AddProgress(UnlockableData.EUnlockingMethod.SCORE_OVERTIME_TOUCHDOWN, 1);
        }
    }

    private void OnTackle()
    {
        AddProgress(UnlockableData.EUnlockingMethod.TACKLE, 1);
    }

    private void OnDodge(Player _Dodger)
    {
        AddProgress(UnlockableData.EUnlockingMethod.JUKE, 1);
    }

    private void OnRankUp(int _NewRank)
    {
        // The rank reached replaces the progress, e.g. reaching rank 3 sets 3.
        List<UnlockableData> items = GetLockedItems();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].m_UnlockingMethod == UnlockableData.EUnlockingMethod.REACH_RANK)
                items[i].Progress = _NewRank;
        }
    }
    #endregion

    #region UTILITY

    private void HookUser()
    {
        List<Player> players = SingletonMB<PlayerManager>.Instance.GetPlayers();
        for (int i = 0; i < players.Count; i++)
        {
            if (players[i].PlayerType == PlayerType.Human && players[i] != m_User)
            {
                m_User = players[i];
                m_User.m_MoveSystem.OnTackleOpponent += OnTackle;
                m_User.GetComponent<DodgeDetector>().OnDodge += OnDodge;
            }
        }
    }

    private bool IsUser(Player _Player)
    {
        return _Player != null && _Player.PlayerType == PlayerType.Human;
    }

    private void AddProgress(UnlockableData.EUnlockingMethod _Method, float _Amount)
    {
        List<UnlockableData> items = GetLockedItems();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].m_UnlockingMethod == _Method)
                items[i].Progress += _Amount;
        }
    }

    /// <summary>
    /// Locked items that progress by playing; CURRENCY items are bought instead.
    /// </summary>
    private List<UnlockableData> GetLockedItems()
    {
        return SingletonMB<InventoryManager>.Instance.Items.FindAll(x => !x.Unlocked && x.m_UnlockingMethod != UnlockableData.EUnlockingMethod.CURRENCY);
    }
    #endregion
}
