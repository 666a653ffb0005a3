/*
 * Sizes five child box colliders into walls around a pitch of fixed 622 × 100 × 1300 extents, with
 * two side walls on X, two end walls on Z and a ceiling. Any Player entering a wall is moved back
 * and set to Bumped. It needs at least five BoxCollider children, and their order decides which
 * wall each one becomes.
 */
using UnityEngine;

public class PitchLimit : MonoBehaviour
{
    private Vector3 m_PitchLimits;
    private BoxCollider[] m_Colliders;
    [SerializeField] private bool m_DisplayDebug = false;

    private void Awake()
    {
        m_Colliders = GetComponentsInChildren<BoxCollider>();

        m_PitchLimits = new Vector3(622f, 100f, 1300f);
        Initialize(m_PitchLimits.x, m_PitchLimits.y, m_PitchLimits.z);
    }
    public void Initialize(float _X, float _Y, float _Z)
    {
        // X LIMITS
        m_Colliders[0].center = Vector3.right * _X / 2f;
        // Example: _X = 622 puts the side walls at x = ±311, each 1 unit thick, _Y high and _Z
        // long.
        m_Colliders[0].size = new Vector3(1f, _Y, _Z);
        m_Colliders[1].center = Vector3.left * _X / 2f;
        m_Colliders[1].size = new Vector3(1f, _Y, _Z);

        // Z LIMITS
        m_Colliders[2].center = Vector3.forward * _Z / 2f;
        m_Colliders[2].size = new Vector3(_X, _Y, 1f);
        m_Colliders[3].center = Vector3.back * _Z / 2f;
        m_Colliders[3].size = new Vector3(_X, _Y, 1f);

        // The ceiling sits at y = _Y / 2 = 50; no floor collider is made.
        m_Colliders[4].center = Vector3.up * _Y / 2f;
        m_Colliders[4].size = new Vector3(_X, 1f, _Z);
    }
    private void OnDrawGizmos()
    {
        if (!m_DisplayDebug)
            return;
        Gizmos.color = Color.red;
        // The gizmo is drawn at the world origin, not at this object's position.
        Gizmos.DrawWireCube(Vector3.zero, m_PitchLimits);
    }

    private void OnTriggerEnter(Collider _Other)
    {
        Player _Player = _Other.gameObject.GetComponent<Player>();
        if (_Player)
        {
            Vector3 _Position = _Player.transform.position;
            // Moves the player 10 units away from the wall it hit, the one nearest to it. The player
            // is then bumped opposite to its own direction.
            Vector3 _Gap = m_PitchLimits / 2f - new Vector3(Mathf.Abs(_Position.x), _Position.y, Mathf.Abs(_Position.z));
            // Example: a player at (305, 0, 200) gives gap = (311 − 305, 50 − 0, 650 − 200) = (6,
            // 50, 450), so x is smallest and moves to 295.
            if (_Gap.x <= _Gap.z && _Gap.x <= _Gap.y)
                _Position.x += (_Position.x > 0) ? -10f : 10f;
            else if (_Gap.z <= _Gap.y)
                _Position.z += (_Position.z > 0) ? -10f : 10f;
            else
                _Position.y -= 10f;
            _Player.transform.position = _Position;
            // The player gets speed 30 and bump speed 100, with the bump direction set opposite to
            // its current direction.
            _Player.m_MoveSystem.m_PhysicBody.Speed = 30f;
            _Player.m_MoveSystem.m_PhysicBody.BumpDirection = -_Player.m_MoveSystem.m_PhysicBody.Direction;
            _Player.m_MoveSystem.m_PhysicBody.BumpSpeed = 100f;
            _Player.State = MoveState.Bumped;
        }

    }
}
