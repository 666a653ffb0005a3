/*
 * Each frame, sends the sibling ITouchDirectionController the unit direction from a stored start
 * point to the current pointer position.
 */
using UnityEngine;

public class TouchDirectionController : InputController
{
    #region Fields
    private ITouchDirectionController m_Controller;

    private Vector2 m_StartPosition;

    #endregion

    #region Monobehaviour methods
    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<ITouchDirectionController>();
    }

    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            m_StartPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Resetting the start on release makes that frame's direction zero.
            m_StartPosition = Input.mousePosition;
        }

        // Unity normalizes a near-zero vector to zero, so a pointer that has not moved yields no
        // direction.
        Vector2 direction = ((Vector2)Input.mousePosition - m_StartPosition).normalized;

        m_Controller.OnMove(direction);
    }
    #endregion
}
