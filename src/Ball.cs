using UnityEngine;

/// <summary>
/// The match ball. After Reset it lies loose on the centre spot; the first player touching it during
/// KICKOFF holds it, and it then follows its holder until the holder changes or scores.
/// </summary>
public class Ball : SingletonMB<Ball>
{
    #region Events
    public delegate void OnTouchDownEvent(Team _Team, Player _Scorer);
    public event OnTouchDownEvent OnTouchDown;

    public delegate void OnBallHolderChangeEvent(Player _Holder, Player _LastHolder, float _YardPosition);
    public event OnBallHolderChangeEvent OnBallHolderChange;

    public delegate void OnTrailEnableEvent(bool _IsActive);
    public event OnTrailEnableEvent OnTrailEnable;
    #endregion

    #region Fields
    // Pitch along z: team A's end line at -650, team B's at +650; each end zone is the last 50 units.
    private const float c_EndLine = 650f;
    private const float c_TouchDownLine = 600f;
    private const float c_SideLine = 311f;

    [SerializeField] private Vector3 m_HolderOffset = new Vector3(0f, 10f, 0f);

    private FSMManager m_FsmManager;
    private Player m_Holder;
    private Vector3 m_KickOffPosition;
    private bool m_IsTouchDown;
    #endregion

    #region Properties
    /// <summary>
    /// Every change raises OnBallHolderChange with the yard position of the ball. A new holder
    /// turns BallHolder and gets a shockwave; the previous one runs again unless it was tackled.
    /// </summary>
    public Player Holder
    {
        get { return m_Holder; }
        set
        {
            if (value == m_Holder)
                return;

            Player _LastHolder = m_Holder;
            m_Holder = value;

            // A tackled holder is already Ragdoll and keeps that state.
            if (_LastHolder && _LastHolder.State == MoveState.BallHolder)
                _LastHolder.State = MoveState.Run;

            if (m_Holder)
            {
                m_Holder.State = MoveState.BallHolder;
                // The shockwave fires by itself for its cohorts; the debug option fires it too.
                ShockWave _ShockWave = new ShockWave(m_Holder);
                if (SROptions.Current.ShockWave)
                    _ShockWave.Activate();
            }

            if (OnBallHolderChange != null)
                OnBallHolderChange.Invoke(m_Holder, _LastHolder, YardPosition());
        }
    }
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        // The ball's place in the scene is the centre spot.
        m_KickOffPosition = transform.position;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }

    private void LateUpdate()
    {
        if (!m_Holder)
            return;

        transform.position = m_Holder.transform.position + m_HolderOffset;

        if (!m_IsTouchDown && m_FsmManager.currentPhase == GamePhase.KICKOFF && IsInOpponentEndZone(m_Holder))
        {
            // Raised once until the next Reset.
            m_IsTouchDown = true;
            if (OnTouchDown != null)
                OnTouchDown.Invoke(m_Holder.Team, m_Holder);
        }
    }

    /// <summary>
    /// The first player touching a loose ball during KICKOFF takes it, unless bumped or ragdolled.
    /// </summary>
    private void OnTriggerEnter(Collider _Other)
    {
        if (m_Holder || m_FsmManager.currentPhase != GamePhase.KICKOFF)
            return;

        Player _Player = _Other.GetComponent<Player>();
        if (_Player && _Player.State != MoveState.Bumped && _Player.State != MoveState.Ragdoll)
            Holder = _Player;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Drops the ball loose on the centre spot. The trail is switched off before the jump and on
    /// again at KICKOFF.
    /// </summary>
    public void Reset()
    {
        if (OnTrailEnable != null)
            OnTrailEnable.Invoke(false);

        Holder = null;
        transform.position = m_KickOffPosition;
        m_IsTouchDown = false;
    }
    #endregion

    #region Private methods
    private void OnGamePhaseChanged(GamePhase _Phase)
    {
        if (_Phase == GamePhase.KICKOFF && OnTrailEnable != null)
            OnTrailEnable.Invoke(true);
    }

    /// <summary>
    /// 0 on team A's end line (z = -650) to 100 on team B's (z = 650).
    /// </summary>
    private float YardPosition()
    {
        return Mathf.Clamp((transform.position.z + c_EndLine) / (2f * c_EndLine) * 100f, 0f, 100f);
    }

    private bool IsInOpponentEndZone(Player _Player)
    {
        // Team A attacks +z, team B attacks -z; the end zone lies between the side lines (x from -311 to 311).
        float _Z = _Player.transform.position.z;
        return Mathf.Abs(_Player.transform.position.x) <= c_SideLine && (_Player.Team == Team.A ? _Z > c_TouchDownLine : _Z < -c_TouchDownLine);
    }
    #endregion
}
