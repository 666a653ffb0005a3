/*
 * Pushes a player's opponents away from that player. Activate triggers a heavy haptic for human
 * players when vibration is on, gathers players within m_Radius, removes the player's own team,
 * bumps the rest through PlayerManager with m_Strength, and asks FXManager for the visual effect,
 * which also slows time for humans.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShockWave
{
    private float m_Radius;
    private float m_Strength;
    private Player m_Player;

    /// <summary>
    /// The constructor fires the wave only for the two DalmevanSauce cohorts listed. Any other caller
    /// must call Activate itself.
    /// </summary>
    public ShockWave(Player _Player, float _Radius = 60f, float _Strength = 70f)
    {
        m_Player = _Player;
        m_Radius = _Radius;
        m_Strength = _Strength;
        if (DalmevanSauce.GetPlayerCohort() == "With_AB3_BallShockWave" || DalmevanSauce.GetPlayerCohort() == "With_AB1_AB2_AB3")
        {
            Activate();

        }
    }

    public void Activate()
    {
        if (SingletonMB<UserInfo>.Instance.IsVibration && m_Player.PlayerType == PlayerType.Human)
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);

        // The search uses squared distance; the default radius 60 becomes 3600.
        float _SqrRadius = Mathf.Pow(m_Radius, 2);
        List<Player> _PlayersInRange = BehaviourMethods.GetPlayersWithinDistanceFromTarget(m_Player.transform, _SqrRadius, m_Player.transform);
        _PlayersInRange = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, _PlayersInRange);
        SingletonMB<PlayerManager>.Instance.BumpPlayersAwayFromTarget(_PlayersInRange, m_Player.transform, m_Strength);
        SingletonMB<FXManager>.Instance.ShockWave(m_Player.transform, m_Radius, m_Player.PlayerType);
    }
}
