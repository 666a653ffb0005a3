using UnityEngine;

/// <summary>
/// Base of the input components (TapController, TouchDirectionController): the camera and the
/// coordinate space of the positions they hand on.
/// </summary>
public abstract class InputController : MonoBehaviour
{
    #region Fields
    public enum PositionType
    {
        SCREEN,
        SCREEN_PERCENT,
        WORLD
    }

    [SerializeField] protected PositionType m_PosType;
    /// <summary>
    /// Distance from the camera of the plane a WORLD position lands on.
    /// </summary>
    [SerializeField] private float m_Depth = 10f;

    protected Camera m_Camera;
    #endregion

    #region Monobehaviour methods
    protected virtual void Awake()
    {
        m_Camera = Camera.main;
    }
    #endregion

    #region Protected methods
    protected float GetDepth()
    {
        return m_Depth;
    }
    #endregion
}
