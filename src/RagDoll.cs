/*
 * A ragdoll copy of a player, thrown by an impulse when Initialize is called and hidden 2.5
 * seconds later. It is also hidden at SUCCESS or FAILURE and destroyed at the next KICKOFF. It
 * subscribes to phase changes in Awake and unsubscribes in OnDestroy. Material and SkinController
 * pass through to the PlayerSkinController on the same object.
 */
using UnityEngine;

public class RagDoll : MonoBehaviour
{
    private Rigidbody m_Rigidbody;
    private FSMManager m_FsmManager;
    private PlayerSkinController m_SkinController;

    private void Awake()
    {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_SkinController = GetComponent<PlayerSkinController>();
        m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
    }

    private void OnDestroy()
    {
        m_FsmManager.onGamePhaseChanged -= GamePhaseChanged;
    }

    void GamePhaseChanged(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                if (gameObject)
                {
                    gameObject.SetActive(false);
                }
                break;
            case GamePhase.KICKOFF:
                Destroy(gameObject);
                break;
            default:
                break;
        }
    }

    public void Initialize(Vector3 _Direction)
    {
        // Initialize caches the rigidbody, so it must run before Reset.
        m_Rigidbody = GetComponentInChildren<Rigidbody>();
        // Example: direction (1, 0, 0) gives an impulse of (2000, 2000, 0), throwing the body up
        // and along the direction equally.
        m_Rigidbody.AddForce((Vector3.up + _Direction.normalized) * 2000f, ForceMode.Impulse);
        // Invoke looks SelfDestroy up by this name string, so renaming that method requires
        // changing the string too.
        Invoke("SelfDestroy", 2.5f);
    }

    public void SelfDestroy()
    {
        // The object is only deactivated here; it is destroyed at the next kickoff.
        gameObject.SetActive(false);
    }

    public void Reset()
    {
        // Only the child rigidbody's local position is reset; its velocity is left unchanged.
        m_Rigidbody.transform.localPosition = Vector3.zero;
    }

    public Material Material
    {
        set { m_SkinController.Material = value; }
    }

    public PlayerSkinController SkinController { get => m_SkinController; set => m_SkinController = value; }
}
