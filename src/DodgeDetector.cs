using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Watches the opponents around this player while it holds the ball: one that came close and then
/// fell behind without tackling counts as a dodge.
/// </summary>
public class DodgeDetector : MonoBehaviour
{
    #region Events
    public delegate void OnDodgeEvent(Player _Dodger);
    public event OnDodgeEvent OnDodge;
    #endregion

    #region Fields
    [SerializeField] private float m_CloseRadius = 40f;

    private Player m_Player;
    private List<Player> m_CloseOpponents = new List<Player>();
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        m_Player = GetComponent<Player>();
    }

    private void Update()
    {
        // A tackle takes the ball away, which forgets the opponents without a dodge.
        if (SingletonMB<Ball>.Instance.Holder != m_Player)
        {
            m_CloseOpponents.Clear();
            return;
        }

        List<Player> _Near = BehaviourMethods.GetPlayersWithinDistanceFromTarget(transform, m_CloseRadius * m_CloseRadius, transform);
        _Near = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, _Near);

        for (int i = m_CloseOpponents.Count - 1; i >= 0; i--)
        {
            Player _Opponent = m_CloseOpponents[i];
            if (_Near.Contains(_Opponent))
                continue;

            // Left the close radius: a dodge when it is behind, relative to the attack direction.
            m_CloseOpponents.RemoveAt(i);
            if (Vector3.Dot(_Opponent.transform.position - transform.position, m_Player.AttackDirection) < 0f && OnDodge != null)
                OnDodge.Invoke(m_Player);
        }

        for (int i = 0; i < _Near.Count; i++)
        {
            // A tackled opponent lies out of play: passing it is no dodge.
            if (!m_CloseOpponents.Contains(_Near[i]) && _Near[i].State != MoveState.Ragdoll)
                m_CloseOpponents.Add(_Near[i]);
        }
    }
    #endregion
}
