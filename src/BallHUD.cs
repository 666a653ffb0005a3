/*
 * Shows where the ball is relative to the local player's view: a ground marker under a loose ball
 * when it is in view, or a HUD icon at the screen edge when the line from player to ball leaves
 * the camera's ground footprint. Each Update rebuilds four near-plane corner points, projects them
 * onto the ground plane y = 0, and tests the flattened player-to-ball segment against the
 * footprint's edges. Singleton events set the icon colour from the ball holder's team, refresh the
 * team colours, and enable the HUD only during kickoff. m_Player is hidden from the Inspector but
 * is read every frame, so it must be assigned from outside before Update runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallHUD : MonoBehaviour
{
    [HideInInspector]
    public Player m_Player;
    /// <summary>
    /// Icon colour used while nobody holds the ball.
    /// </summary>
    [SerializeField] private Color m_NeutralColor = default;
    [SerializeField] private Color m_TeamAColor = default;
    [SerializeField] private Color m_TeamBColor = default;
    [SerializeField] private Transform m_GroundSignTransform = default;
    [SerializeField] private Image m_HUDSignVisual = default;

    /// <summary>
    /// Subtracted from the icon's screen position; IsBallOutOfSight sets it so the icon moves one
    /// HUD size inward from the crossed edge (the bottom edge stores down, so subtracting it moves
    /// the icon up).
    /// </summary>
    private Vector2 m_ScreenSideOffset;

    private MeshRenderer m_GroundSignVisual;
    private Ball m_Ball;
    private FSMManager m_FsmManager;
    private Camera m_Camera;

    /// <summary>
    /// Near-plane corners in world space, in the order bottom-right, bottom-left, top-right,
    /// top-left.
    /// </summary>
    private Vector3[] m_CameraClipPoints;
    /// <summary>
    /// The same four corners projected onto the ground plane, in the same order; edges are built
    /// from pairs of these indices.
    /// </summary>
    private Vector3[] m_FloorClipPoints;

    /// <summary>
    /// Icon side length in pixels and also the inward offset; for a 1080 px wide screen it is 1080
    /// / 11 ≈ 98.2.
    /// </summary>
    private float m_HudSize = 0f;

    private InventoryManager m_InventoryManager;
    private PlayerManager m_PlayerManager;
    /// <summary>
    /// Raises the two bottom near-plane corners by this many near-plane units, which moves the
    /// bottom edge of the ground footprint forward.
    /// </summary>
    [SerializeField] private float m_offsetBot = 0f;
    private void Awake()
    {
        m_GroundSignVisual = GetComponentInChildren<MeshRenderer>();
        m_Camera = Camera.main;

        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
        m_Ball = SingletonMB<Ball>.Instance;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        m_HudSize = Screen.width / 11f;
        m_HUDSignVisual.rectTransform.sizeDelta = Vector2.one * m_HudSize;
    }
    /// <summary>
    /// Only Team A's colour is replaced, with the dark variant; the icon shows it from the next
    /// holder change.
    /// </summary>
    void OnTeamColorChanged(TeamColorData _Newcolor)
    {
        SetColor(Team.A, _Newcolor.m_TeamDarkColor);
    }
    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        // Deactivating the object outside KICKOFF also stops Update, so neither marker is
        // positioned in other phases.
        gameObject.SetActive(_Gamephase == GamePhase.KICKOFF);

        if (_Gamephase == GamePhase.KICKOFF)
        {
            // Team B's colour is reloaded from PlayerManager's material at each kickoff.
            SetColor(Team.B, m_PlayerManager.m_TeamBMaterial.m_TeamDarkColor);
        }
    }
    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        if (!_Holder)
        {
            m_HUDSignVisual.color = m_NeutralColor;
            return;
        }

        // A holder on any other team leaves the previous colour on the icon.
        if (_Holder.Team == Team.A)
            m_HUDSignVisual.color = m_TeamAColor;
        else if (_Holder.Team == Team.B)
            m_HUDSignVisual.color = m_TeamBColor;
    }
    void Update()
    {
        // Three outcomes: ball out of sight shows the screen icon, ball in sight and loose shows
        // the ground sign at the flattened ball position, ball in sight and held hides both.
        bool _IsInSight;
        var _newBallPos = GroundPositionInSight(out _IsInSight);
        if (!_IsInSight)
        {
            m_GroundSignTransform.gameObject.SetActive(false);
            m_HUDSignVisual.gameObject.SetActive(true);

            // Projects the footprint edge crossing, not the ball itself; the depth component is
            // dropped by the Vector2 conversion.
            Vector2 _ScreenSigns = m_Camera.WorldToScreenPoint(_newBallPos);
            m_HUDSignVisual.transform.position = _ScreenSigns - m_ScreenSideOffset;
        }
        else if (m_Ball.Holder == null)
        {
            m_GroundSignTransform.gameObject.SetActive(true);
            m_HUDSignVisual.gameObject.SetActive(false);
            m_GroundSignTransform.position = _newBallPos;
        }
        else
        {
            m_GroundSignTransform.gameObject.SetActive(false);
            m_HUDSignVisual.gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// Returns the footprint edge crossing when the ball is out of sight, otherwise the flattened
    /// ball position; while the player is Ragdoll or Bumped the ball is reported as in sight even
    /// if the segment crosses an edge.
    /// </summary>
    private Vector3 GroundPositionInSight(out bool _IsInSight)
    {
        Vector3 _CamPosition = m_Camera.transform.position;
        Vector3 _Intersection = Vector3.zero;

        // Camera corners must be rebuilt first, because UpdateGroundClipPoints reads
        // m_CameraClipPoints.
        UpdateCameraClipPoints(_CamPosition, m_Camera.transform.rotation, ref m_CameraClipPoints);
        UpdateGroundClipPoints(_CamPosition, ref m_FloorClipPoints);

        Vector3 _BallPosition;
        if (IsBallOutOfSight(ref _Intersection) && m_Player.State != MoveState.Ragdoll && m_Player.State != MoveState.Bumped)
        {
            _IsInSight = false;
            _BallPosition = _Intersection;
        }
        else
        {
            _IsInSight = true;
            _BallPosition = m_Ball.transform.position.Flat();
        }
        return _BallPosition;
    }
    /// <summary>
    /// Edges are tested in the order bottom, right, left, and the first crossing sets the offset
    /// and wins; the top edge (corners 2 and 3) is not tested.
    /// </summary>
    private bool IsBallOutOfSight(ref Vector3 _Intersection)
    {
        float _HUDOffset = m_HudSize;
        // Reset on every call so the offset from an earlier frame does not add up.
        m_ScreenSideOffset = Vector2.zero;

        _Intersection = GetCameraGroundEdgeIntersection(m_FloorClipPoints[0], m_FloorClipPoints[1], Color.red);
        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.down * _HUDOffset;
            return true;
        }

        _Intersection = GetCameraGroundEdgeIntersection(m_FloorClipPoints[0], m_FloorClipPoints[2], Color.blue);
        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.right * _HUDOffset;
            return true;
        }

        _Intersection = GetCameraGroundEdgeIntersection(m_FloorClipPoints[1], m_FloorClipPoints[3], Color.cyan);
        if (_Intersection != Vector3.zero)
        {
            m_ScreenSideOffset += Vector2.left * _HUDOffset;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Intersects the edge with the segment from player to ball, both flattened; the boolean result
    /// is not read, and callers treat a Vector3.zero intersection as no crossing.
    /// </summary>
    private Vector3 GetCameraGroundEdgeIntersection(Vector3 _EdgePoint1, Vector3 _EdgePoint2, Color _SegmentColor)
    {
        Vector3 _Intersection = Vector3.zero;

        Vector3 _BallPosition = m_Ball.transform.position.Flat();
        Vector3 _PlayerPosition = m_Player.transform.position.Flat();
        DalmevanMaths.Geometry.AreLineSegmentsCrossing(_EdgePoint1, _EdgePoint2, _PlayerPosition, _BallPosition, out _Intersection);

        return _Intersection;
    }
    private void UpdateGroundClipPoints(Vector3 _CamPos, ref Vector3[] _IntoArray)
    {
        _IntoArray = new Vector3[4];

        for (int i = 0; i < m_CameraClipPoints.Length; i++)
        {
            // Builds a ray from the camera through each near-plane corner and intersects it with
            // the plane through the origin whose normal is up.
            Vector3 _Direction = (m_CameraClipPoints[i] - _CamPos).normalized;
            Vector3 _WorldPos;

            DalmevanMaths.Geometry.LinePlaneIntersection(out _WorldPos, _CamPos, _Direction, Vector3.up, Vector3.zero);
            // A zero result is treated as a miss, and the opposite ray direction is tried so the
            // point still lands on the ground plane.
            if (_WorldPos == Vector3.zero)
            {
                DalmevanMaths.Geometry.LinePlaneIntersection(out _WorldPos, _CamPos, -_Direction, Vector3.up, Vector3.zero);
            }

            _IntoArray[i] = _WorldPos;
        }
    }
    private void UpdateCameraClipPoints(Vector3 _CamPosition, Quaternion _CamRotation, ref Vector3[] _IntoArray)
    {
        // With no camera the array is left as it was.
        if (!m_Camera)
            return;

        _IntoArray = new Vector3[4];

        // Example: field of view 60 and near plane 0.3 give halfHeight = tan(30°) × 0.3 ≈ 0.173,
        // and with aspect 0.5625, halfWidth ≈ 0.097.
        float halfFOV = (m_Camera.fieldOfView * 0.5f) * Mathf.Deg2Rad;
        float halfWidth;
        float clipDistance = m_Camera.nearClipPlane;
        float halfHeight = Mathf.Tan(halfFOV) * clipDistance;
        halfWidth = halfHeight * m_Camera.aspect;
        // Corners are built in camera-local space, then rotated by the camera rotation and moved
        // to its position.
        _IntoArray[0] = _CamRotation * new Vector3(halfWidth, -halfHeight + m_offsetBot, clipDistance) + _CamPosition;
        _IntoArray[1] = _CamRotation * new Vector3(-halfWidth, -halfHeight + m_offsetBot, clipDistance) + _CamPosition;
        _IntoArray[2] = _CamRotation * new Vector3(halfWidth, halfHeight, clipDistance) + _CamPosition;
        _IntoArray[3] = _CamRotation * new Vector3(-halfWidth, halfHeight, clipDistance) + _CamPosition;

    }

    /// <summary>
    /// Only stores the colour; the icon is not recoloured until the next OnBallHolderChange, and
    /// other team values are ignored.
    /// </summary>
    private void SetColor(Team _Team, Color _Color)
    {
        switch (_Team)
        {
            case Team.A:
                m_TeamAColor = _Color;
                break;
            case Team.B:
                m_TeamBColor = _Color;
                break;
        }
    }

}
