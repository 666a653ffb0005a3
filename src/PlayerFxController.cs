/*
 * Drives a player's visual and haptic effects from gameplay events. Initialize must be called with
 * the bump and dodge booster data before anything else: it fetches sibling components and the FX
 * and FSM singletons, then subscribes handlers to state, dodge, collision, tackle, input and
 * over-speed events. Running trails follow the move state, and a direction arrow tracks input for
 * human players during kickoff. Boost effects with a brief time slow play only when the matching
 * booster is active and the player's cohort string matches.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerFxController : MonoBehaviour
{
    private FSMManager m_FsmManager;
    
    private Player m_Player;
    private PhysicBody m_PhysicBody;
    private DodgeDetector m_DodgeDetector;
    private Controller m_InputController;
    private BoosterData m_BumpBoosterData;
    private BoosterData m_DodgeBoosterData;
    private AnimatorController m_AnimatorController;
    private FXManager m_FxManager;
   
    [Header("Movement FX")]
    [SerializeField] private Transform m_DirectionArrow;
    [SerializeField] private ParticleSystem m_FxRunning;
    [SerializeField] private ParticleSystem m_FxSprinting;
    [SerializeField] private ParticleSystem m_FxOverSpeed;
    [SerializeField] private ParticleSystem m_FxBoosting;
    
    [Header("Collision FX")]
    [SerializeField] private GameObject m_FxCollision;

    /// <summary>
    /// Assumes Player, PhysicBody, DodgeDetector, Controller and AnimatorController all sit on this
    /// GameObject; if one is absent its field stays null and subscribing to it throws. Handlers are
    /// added, not replaced, so each call registers them once more.
    /// </summary>
    public void Initialize(BoosterData _BumpBooster, BoosterData _DodgeBooster)
    {
        m_BumpBoosterData = _BumpBooster;
        m_DodgeBoosterData = _DodgeBooster;
        
        m_Player = GetComponent<Player>();
        m_PhysicBody = GetComponent<PhysicBody>();
        m_DodgeDetector = GetComponent<DodgeDetector>();
        m_FsmManager = FSMManager.Instance;
        m_InputController = GetComponent<Controller>();
        m_AnimatorController = GetComponent<AnimatorController>();
        m_FxManager = FXManager.Instance;

        m_Player.OnStateChange += OnStateChanged;
        m_DodgeDetector.OnDodge += OnDodge;
        m_PhysicBody.OnCollisionAnyDirection += OnCollisionFromAnyDirection;
        m_PhysicBody.OnTackleResult += OnTackleResult;
        m_InputController.OnDirectionReceived += OnDirectionReceived;
        m_InputController.OnNoInput += OnNoInput;
        m_AnimatorController.OnOverSpeed += OnOverSpeed;

        // The arrow starts visible only for human players, and the over-speed effect starts hidden
        // until the animator reports over speed.
        m_DirectionArrow.gameObject.SetActive(m_Player.PlayerType == PlayerType.Human);
        m_FxOverSpeed.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only a human player's over-speed effect follows the flag; for others it stays hidden as
    /// Initialize left it.
    /// </summary>
    private void OnOverSpeed(bool _IsOverSpeed)
    {
        if (m_Player.PlayerType == PlayerType.Human)
        {
            m_FxOverSpeed.gameObject.SetActive(_IsOverSpeed);
        }
    }

    /// <summary>
    /// Hides the arrow whenever input stops, whatever the phase or player type.
    /// </summary>
    private void OnNoInput()
    {
        m_DirectionArrow.gameObject.SetActive(false);
    }

    private void OnDirectionReceived(Vector2 _Direction)
    {  
        // Outside kickoff, or for non-human players, input leaves the arrow as it was.
        if (m_FsmManager.currentPhase == GamePhase.KICKOFF && m_Player.PlayerType == PlayerType.Human)
        {
            ArrowRotation();
        }
    }

    private void OnTackleResult(CollisionData _CollisionData, TackleResult _Result)
    {
        // Needs all three at once: a successful tackle, an active bump booster, and a cohort
        // string exactly equal to WithBumpBoost.
        if (_Result == TackleResult.Success && m_BumpBoosterData.m_IsBoostActive && DalmevanSauce.GetPlayerCohort() == "WithBumpBoost")
        {
            m_FxBoosting.Play();
            m_FxManager.SlowTime(0.1f);
        }
    }

    private void OnCollisionFromAnyDirection(CollisionData _CollisionData)
    {
        // Spawns a new collision effect at the player's position on every collision, whatever its
        // direction.
        Instantiate(m_FxCollision, transform.position, Quaternion.identity);
    }

    private void OnDodge(Player _Dodger)
    {
        // Same gate as the tackle boost but for the dodge booster and the WithDodgeBoost cohort,
        // and it adds a heavy haptic pulse.
        if (m_DodgeBoosterData.m_IsBoostActive && DalmevanSauce.GetPlayerCohort() == "WithDodgeBoost")
        {
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);
            m_FxBoosting.Play();
            m_FxManager.SlowTime(0.1f);
        }
    }

    private void OnStateChanged(MoveState _State)
    {
        // Returns early when the reported state equals the player's State, so the trails only
        // change on a reported state that differs from it.
        if (_State == m_Player.State)
        {
            return;
        }

        // Bumped and Ragdoll turn both trails off, Run shows only the running trail, Sprint and
        // BallHolder show both; any other state leaves them unchanged.
        switch (_State)
        {
            case MoveState.Bumped:
                m_FxRunning.gameObject.SetActive(false);
                m_FxSprinting.gameObject.SetActive(false);
                break;

            case MoveState.Ragdoll:
                m_FxRunning.gameObject.SetActive(false);
                m_FxSprinting.gameObject.SetActive(false);
                break;
            
            case MoveState.Run:
                m_FxRunning.gameObject.SetActive(true);
                m_FxSprinting.gameObject.SetActive(false);
                break;
            
            case MoveState.Sprint:
                m_FxRunning.gameObject.SetActive(true);
                m_FxSprinting.gameObject.SetActive(true);
                break;
            
            case MoveState.BallHolder:
                m_FxRunning.gameObject.SetActive(true);
                m_FxSprinting.gameObject.SetActive(true);
                break;
            
            default:
                break;
        }
    }

    private void ArrowRotation()
    {
        m_DirectionArrow.gameObject.SetActive(true);
        // Points the arrow's forward axis along the physics body's desired direction, using world
        // up.
        m_DirectionArrow.transform.rotation = Quaternion.LookRotation(m_PhysicBody.DesiredDirection, Vector3.up);
        // Multiplying on the right applies the 90 degree turn about the arrow's own X axis, on top
        // of the look rotation.
        m_DirectionArrow.transform.rotation *= Quaternion.Euler(90.0f, 0.0f, 0.0f);
    }
}
