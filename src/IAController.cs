using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The AI's controller. Every reaction time of the behaviour in use it picks a direction: a loose
/// ball is run at, an opposing holder is run at, an allied holder is covered by going back to the own
/// end zone, and the ball is carried to the other end zone away from the nearest opponent. The
/// direction is sent every frame between decisions, during KICKOFF only.
/// </summary>
public class IAController : Controller
{
    #region Fields
    // End zones start 600 units from the centre line.
    private const float c_EndZone = 600f;
    private const float c_DodgeRadius = 150f;

    private BehaviourCaracsData m_Caracs;
    private Player m_Player;
    private FSMManager m_FsmManager;
    private Ball m_Ball;

    private Vector3 m_Direction;
    private float m_DecisionTimer;
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        m_Player = GetComponent<Player>();
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_Ball = SingletonMB<Ball>.Instance;
        m_Direction = transform.forward;
    }

    private void Update()
    {
        if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
            return;

        m_DecisionTimer -= Time.deltaTime;
        if (m_DecisionTimer <= 0f)
            m_DecisionTimer = Decide().m_ReactionTime;

        SendDirection(new Vector2(m_Direction.x, m_Direction.z));
    }
    #endregion

    #region Public methods
    /// <summary>
    /// The behaviour asset only picks the team's style in the data; the reaction times come from the
    /// characteristics.
    /// </summary>
    public void Initialize(BehaviourCaracsData _Caracs, BehaviourData _Behaviour)
    {
        m_Caracs = _Caracs;
        m_DecisionTimer = 0f;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Sets m_Direction and returns the behaviour in use, whose reaction time waits until the next one.
    /// </summary>
    private BehaviourCarac Decide()
    {
        Player _Holder = m_Ball.Holder;
        Vector3 _Position = transform.position;

        if (!_Holder)
        {
            Aim(m_Ball.transform.position - _Position);
            return m_Caracs.m_StraightToBall;
        }
        if (_Holder.Team != m_Player.Team)
        {
            Aim(_Holder.transform.position - _Position);
            return m_Caracs.m_BumpNearestToBall;
        }
        if (_Holder != m_Player)
        {
            Aim(new Vector3(_Position.x, 0f, -m_Player.AttackDirection.z * c_EndZone) - _Position);
            return m_Caracs.m_DefendTouchDown;
        }

        Vector3 _ToGoal = new Vector3(_Position.x, 0f, m_Player.AttackDirection.z * (c_EndZone + 25f)) - _Position;
        Player _Nearest = NearestOpponent();
        if (_Nearest)
        {
            // Side-steps away from the opponent while still heading for the end zone.
            float _Side = _Position.x >= _Nearest.transform.position.x ? 1f : -1f;
            _ToGoal = _ToGoal.Flat().normalized + Vector3.right * _Side;
        }
        Aim(_ToGoal);
        return m_Caracs.m_DodgeNearestToSelf;
    }

    private void Aim(Vector3 _Direction)
    {
        _Direction = _Direction.Flat();
        // Standing on the target keeps the previous direction.
        if (_Direction.sqrMagnitude > 0.01f)
            m_Direction = _Direction.normalized;
    }

    private Player NearestOpponent()
    {
        List<Player> _Opponents = BehaviourMethods.GetPlayersWithinDistanceFromTarget(transform, c_DodgeRadius * c_DodgeRadius, transform);
        _Opponents = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, _Opponents);

        Player _Nearest = null;
        float _NearestSqrDistance = float.MaxValue;
        for (int i = 0; i < _Opponents.Count; i++)
        {
            float _SqrDistance = (_Opponents[i].transform.position - transform.position).sqrMagnitude;
            if (_SqrDistance < _NearestSqrDistance)
            {
                _Nearest = _Opponents[i];
                _NearestSqrDistance = _SqrDistance;
            }
        }
        return _Nearest;
    }
    #endregion
}
