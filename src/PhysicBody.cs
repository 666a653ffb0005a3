using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's body: speeds and directions that Physic moves and turns each frame, the bump that
/// pushes it for a moment, and the contacts with the other players (tackle, bump, ally pass).
/// </summary>
public class PhysicBody : MonoBehaviour
{
    #region Events
    public delegate void OnMovementActiveChangeEvent(bool _IsActive);
    public event OnMovementActiveChangeEvent OnMovementActiveChange;

    public delegate void OnCollisionAnyDirectionEvent(CollisionData _CollisionData);
    public event OnCollisionAnyDirectionEvent OnCollisionAnyDirection;

    public delegate void OnTackleResultEvent(CollisionData _CollisionData, TackleResult _Result);
    public event OnTackleResultEvent OnTackleResult;
    #endregion

    #region Fields
    [SerializeField] private float m_ContactRadius = 20f;
    [SerializeField] private float m_BumpSpeed = 150f;
    [SerializeField] private float m_BumpDuration = 0.5f;

    private Player m_Player;
    private bool m_MovementActive;
    private float m_BumpTimer;

    // Bodies touched last frame, so a contact is handled once.
    private List<PhysicBody> m_Contacts = new List<PhysicBody>();
    private List<PhysicBody> m_ContactsBuffer = new List<PhysicBody>();
    #endregion

    #region Properties
    public Player Player { get { return m_Player; } }
    public MoveState State { get { return m_Player.State; } }

    public float Speed { get; set; }
    public float MaxSpeed { get; set; }
    public float DesiredSpeed { get; set; }
    public float Acceleration { get; set; }
    public float Deceleration { get; set; }
    public float AngularSpeed { get; set; }
    public float BumpSpeed { get; set; }

    public Vector3 Direction { get { return transform.forward; } }
    public Vector3 DesiredDirection { get; set; }
    public Vector3 BumpDirection { get; set; }

    /// <summary>
    /// This frame's displacement: Physic.Move translates by it as it is.
    /// </summary>
    public Vector3 Velocity { get { return Direction * Speed * Time.deltaTime; } }

    public bool MovementActive
    {
        get { return m_MovementActive; }
        set
        {
            m_MovementActive = value;
            if (OnMovementActiveChange != null)
                OnMovementActiveChange.Invoke(value);
        }
    }
    public bool RotationActive { get { return m_MovementActive; } }
    public bool CollisionActive { get; set; } = true;

    public bool BallHolder { get { return SingletonMB<Ball>.Instance.Holder == m_Player; } }
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        m_Player = GetComponent<Player>();
        m_Player.OnStateChange += OnStateChange;
        DesiredDirection = transform.forward;
    }

    private void Update()
    {
        // A ragdolled player is out of play until it comes back.
        if (State == MoveState.Ragdoll)
            return;

        Physic.Move(this);
        Physic.Rotate(this);

        if (State == MoveState.Bumped)
        {
            m_BumpTimer -= Time.deltaTime;
            if (m_BumpTimer <= 0f)
                m_Player.State = BallHolder ? MoveState.BallHolder : MoveState.Run;
        }

        CheckContacts();
    }
    #endregion

    #region Private methods
    private void OnStateChange(MoveState _State)
    {
        if (_State == MoveState.Bumped)
            m_BumpTimer = m_BumpDuration;
    }

    /// <summary>
    /// Each pair is handled by the body that comes first in PlayerManager's list, once per contact.
    /// </summary>
    private void CheckContacts()
    {
        List<Player> _Players = SingletonMB<PlayerManager>.Instance.GetPlayers();
        int _Index = _Players.IndexOf(m_Player);

        m_ContactsBuffer.Clear();
        for (int i = _Index + 1; i < _Players.Count; i++)
        {
            PhysicBody _Other = _Players[i].m_MoveSystem.m_PhysicBody;
            if (!IsTouching(_Other))
                continue;

            m_ContactsBuffer.Add(_Other);
            if (!m_Contacts.Contains(_Other))
                Collide(_Other);
        }

        List<PhysicBody> _Swap = m_Contacts;
        m_Contacts = m_ContactsBuffer;
        m_ContactsBuffer = _Swap;
    }

    private bool IsTouching(PhysicBody _Other)
    {
        if (!CollisionActive || !_Other.CollisionActive || !_Other.gameObject.activeInHierarchy)
            return false;
        if (_Other.State == MoveState.Ragdoll)
            return false;
        return (transform.position.Flat() - _Other.transform.position.Flat()).sqrMagnitude < m_ContactRadius * m_ContactRadius;
    }

    private void Collide(PhysicBody _Other)
    {
        Vector3 _ContactPoint = (transform.position + _Other.transform.position) / 2f;
        Vector3 _Away = (transform.position.Flat() - _Other.transform.position.Flat()).normalized;

        CollisionData _ThisData = Physic.CreateCollisionData(this, _Other, _ContactPoint, _Away * m_BumpSpeed);
        CollisionData _OtherData = Physic.CreateCollisionData(_Other, this, _ContactPoint, -_Away * m_BumpSpeed);
        RaiseCollision(_ThisData);
        _Other.RaiseCollision(_OtherData);

        // A holder touching an ally passes it the ball while the option is on.
        if (_ThisData.IsAllyCollision)
        {
            if (SROptions.Current.AllyPass && (BallHolder || _Other.BallHolder))
            {
                SingletonMB<Ball>.Instance.Holder = BallHolder ? _Other.Player : Player;
                return;
            }
        }
        // An opponent holding the ball and hit from the front by the other one is tackled.
        else if (_Other.BallHolder && _ThisData.ThisPlayer.IsPlayerAttacking)
        {
            Tackle(_Other, _ThisData);
            return;
        }
        else if (BallHolder && _OtherData.ThisPlayer.IsPlayerAttacking)
        {
            _Other.Tackle(this, _OtherData);
            return;
        }

        Bump(_Away);
        _Other.Bump(-_Away);
    }

    /// <summary>
    /// This body tackles the holder: the holder turns ragdoll, then the ball comes to this player.
    /// </summary>
    private void Tackle(PhysicBody _Holder, CollisionData _CollisionData)
    {
        if (OnTackleResult != null)
            OnTackleResult.Invoke(_CollisionData, TackleResult.Success);
        m_Player.m_MoveSystem.TackleOpponent();

        _Holder.Player.TurnRagdoll(Direction);
        SingletonMB<Ball>.Instance.Holder = m_Player;
    }

    private void Bump(Vector3 _Direction)
    {
        BumpDirection = _Direction;
        BumpSpeed = m_BumpSpeed;
        m_Player.State = MoveState.Bumped;
    }

    private void RaiseCollision(CollisionData _CollisionData)
    {
        if (OnCollisionAnyDirection != null)
            OnCollisionAnyDirection.Invoke(_CollisionData);
    }
    #endregion
}
