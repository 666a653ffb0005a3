using UnityEngine;

/// <summary>
/// Tells when the body runs faster than its maximum speed.
/// </summary>
public class AnimatorController : MonoBehaviour
{
    #region Events
    public delegate void OnOverSpeedEvent(bool _IsOverSpeed);
    public event OnOverSpeedEvent OnOverSpeed;
    #endregion

    #region Fields
    // Speed lerps toward the maximum from above without quite reaching it, hence a small margin.
    private const float c_OverSpeedMargin = 1f;

    private PhysicBody m_PhysicBody;
    private bool m_IsOverSpeed;
    #endregion

    #region Monobehaviour methods
    private void Awake()
    {
        m_PhysicBody = GetComponent<PhysicBody>();
    }

    private void Update()
    {
        // Over speed: faster than the CharacterData's maximum in use (with or without the ball).
        bool _IsOverSpeed = m_PhysicBody.Speed > m_PhysicBody.MaxSpeed + c_OverSpeedMargin;
        if (_IsOverSpeed == m_IsOverSpeed)
            return;

        m_IsOverSpeed = _IsOverSpeed;
        if (OnOverSpeed != null)
            OnOverSpeed.Invoke(m_IsOverSpeed);
    }
    #endregion
}
