using UnityEngine;

/// <summary>
/// Turns the player's Controller input into the PhysicBody's desired direction and speed, with the
/// movement values of its CharacterData (the with-ball ones while holding the ball).
/// </summary>
[RequireComponent(typeof(PhysicBody))]
public class MoveSystem : MonoBehaviour
{
    #region Events
    public delegate void OnTackleOpponentEvent();
    public event OnTackleOpponentEvent OnTackleOpponent;
    #endregion

    #region Fields
    public PhysicBody m_PhysicBody;

    private Player m_Player;
    private Controller m_Controller;
    private PlayerFxController m_FxController;
    private CharacterData m_Caracs;
    private bool m_HasInput;
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        m_PhysicBody = GetComponent<PhysicBody>();
        m_Player = GetComponent<Player>();
    }

    private void Update()
    {
        bool _WithBall = m_PhysicBody.BallHolder;
        m_PhysicBody.MaxSpeed = _WithBall ? m_Caracs.m_MaxSpeedWithBall : m_Caracs.m_MaxSpeed;
        m_PhysicBody.Acceleration = _WithBall ? m_Caracs.m_AccelerationWithBall : m_Caracs.m_Acceleration;
        m_PhysicBody.Deceleration = m_Caracs.m_Deceleration;
        m_PhysicBody.AngularSpeed = _WithBall ? m_Caracs.m_AngularSpeedWithBall : m_Caracs.m_AngularSpeed;

        // Without input the player keeps running only with the auto-run option; else it slows down.
        m_PhysicBody.DesiredSpeed = (m_HasInput || SROptions.Current.AutoRun) ? m_PhysicBody.MaxSpeed : 0f;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Called at start and again for team B at every kickoff: the controller and the FX are hooked
    /// only the first time, the movement values every time.
    /// </summary>
    public void Initialize(PlayerType _Type, CharacterData _Caracs)
    {
        m_Caracs = _Caracs;

        if (m_Controller == null)
        {
            m_Controller = GetComponent<Controller>();
            m_Controller.OnDirectionReceived += OnDirectionReceived;
            m_Controller.OnNoInput += OnNoInput;
        }

        if (m_FxController == null)
        {
            m_FxController = GetComponent<PlayerFxController>();
            m_FxController.Initialize(_Caracs.m_BumpBooster, _Caracs.m_DodgeBooster);
        }
    }

    /// <summary>
    /// Stopped, not bumped, facing the attack direction; movement waits for AllowPlayersMovement.
    /// </summary>
    public void Reset()
    {
        m_HasInput = false;
        m_PhysicBody.MovementActive = false;
        m_PhysicBody.Speed = 0f;
        m_PhysicBody.DesiredSpeed = 0f;
        m_PhysicBody.BumpSpeed = 0f;
        m_PhysicBody.BumpDirection = Vector3.zero;
        m_PhysicBody.DesiredDirection = m_Player.AttackDirection;
    }

    public void TackleOpponent()
    {
        if (OnTackleOpponent != null)
            OnTackleOpponent.Invoke();
    }
    #endregion

    #region Private methods
    /// <summary>
    /// A drag (x, y) means the world direction (x, 0, z = y).
    /// </summary>
    private void OnDirectionReceived(Vector2 _Direction)
    {
        Vector3 _Desired = new Vector3(_Direction.x, 0f, _Direction.y).normalized;

        // Physic.Rotate lerps from the facing to the desired direction; an exactly reversed one would
        // lerp through the same facing and never turn, so it is tilted a little.
        if (Vector3.Dot(_Desired, m_PhysicBody.Direction) < -0.99f)
            _Desired = (_Desired + Vector3.Cross(Vector3.up, _Desired) * 0.2f).normalized;

        m_PhysicBody.DesiredDirection = _Desired;
        m_HasInput = true;
    }

    private void OnNoInput()
    {
        m_HasInput = false;
    }
    #endregion
}
