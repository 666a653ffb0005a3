using System.Collections;
using UnityEngine;

/// <summary>
/// One player on the pitch: its team, type and move state, its spawn point, and the ragdoll it turns
/// into when tackled while holding the ball.
/// </summary>
public class Player : MonoBehaviour
{
    #region Events
    public delegate void OnStateChangeEvent(MoveState _State);
    /// <summary>
    /// Raised before the new state is stored, so listeners can compare it with State.
    /// </summary>
    public event OnStateChangeEvent OnStateChange;
    #endregion

    #region Fields
    public MoveSystem m_MoveSystem;
    public StatsRecorder m_StatsRecorder;
    public PlayerLabel m_Label;
    public Transform m_SpawnPosition;

    [SerializeField] private RagDoll m_RagDollPrefab;
    [SerializeField] private float m_RagdollDuration = 1.5f;

    private MoveState m_State;
    private PlayerSkinController m_SkinController;
    #endregion

    #region Properties
    public Team Team { get; set; }
    public PlayerType PlayerType { get; set; }

    public MoveState State
    {
        get { return m_State; }
        set
        {
            if (OnStateChange != null)
                OnStateChange.Invoke(value);
            m_State = value;
        }
    }

    /// <summary>
    /// Found when first needed: PlayerManager sets the material right after Instantiate.
    /// </summary>
    public PlayerSkinController SkinController
    {
        get
        {
            if (m_SkinController == null)
                m_SkinController = GetComponentInChildren<PlayerSkinController>(true);
            return m_SkinController;
        }
    }

    /// <summary>
    /// Team A attacks +z, team B attacks -z.
    /// </summary>
    public Vector3 AttackDirection
    {
        get { return Team == Team.A ? Vector3.forward : Vector3.back; }
    }
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        m_MoveSystem = GetComponent<MoveSystem>();
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Back on the spawn point, facing the attack direction, shown.
    /// </summary>
    public void Respawn()
    {
        gameObject.SetActive(true);
        SkinController.gameObject.SetActive(true);
        transform.position = m_SpawnPosition.position;
        transform.rotation = Quaternion.LookRotation(AttackDirection, Vector3.up);
    }

    /// <summary>
    /// Tackled: a ragdoll in the team's colours is launched along the hit while the player is out of
    /// play for a moment (real time), then it runs again where it lay.
    /// </summary>
    public void TurnRagdoll(Vector3 _HitDirection)
    {
        State = MoveState.Ragdoll;
        m_MoveSystem.m_PhysicBody.Speed = 0f;

        PlayerManager _PlayerManager = SingletonMB<PlayerManager>.Instance;
        RagDoll _RagDoll = Instantiate(m_RagDollPrefab, transform.position, transform.rotation);
        _RagDoll.Material = Team == Team.A ? _PlayerManager.m_TeamAMaterial.m_TeamMat : _PlayerManager.m_TeamBMaterial.m_TeamMat;
        _RagDoll.Initialize(_HitDirection);

        // The skins sit on a child, so hiding them keeps this object (and the coroutine) running.
        SkinController.gameObject.SetActive(false);
        StartCoroutine(ComeBack());
    }
    #endregion

    #region Private methods
    private IEnumerator ComeBack()
    {
        yield return new WaitForSecondsRealtime(m_RagdollDuration);

        SkinController.gameObject.SetActive(true);
        // A kickoff meanwhile has already put the player back in play.
        if (State == MoveState.Ragdoll)
            State = MoveState.Run;
    }
    #endregion
}
