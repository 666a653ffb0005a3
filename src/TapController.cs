/*
 * Sends each left-button press to a sibling ITapController as a screen position, a screen fraction
 * or a world point, depending on the position type set on the InputController base.
 */
using UnityEngine;

public sealed class TapController : InputController
{
    #region Fields
    private ITapController m_TapController;

    /// <summary>
    /// Reused for each tap; Set overwrites all three components before each OnTap call.
    /// </summary>
    private Vector3 m_PosBuffer;
    #endregion

    #region Monobehaviour methods
    protected override void Awake()
    {
        base.Awake();

        m_TapController = GetComponent<ITapController>();
        m_PosBuffer = Vector3.zero;
    }

    private void Update()
    {
        // Only the frame the button goes down counts; holding or releasing sends nothing.
        if (Input.GetMouseButtonDown(0))
        {
            switch (m_PosType)
            {
                case PositionType.SCREEN:

                    m_PosBuffer.Set(Input.mousePosition.x,
                                    Input.mousePosition.y,
                                    0);

                    m_TapController.OnTap(m_PosBuffer);
                    break;

                case PositionType.SCREEN_PERCENT:

                    // E.g. x 540 on a 1080-pixel-wide screen gives 0.5; the z value is left at 0.
                    m_PosBuffer.Set(Input.mousePosition.x / Screen.width,
                                    Input.mousePosition.y / Screen.height,
                                    0);

                    m_TapController.OnTap(m_PosBuffer);
                    break;

                case PositionType.WORLD:

                    // ScreenToWorldPoint treats z as the distance from the camera, so GetDepth
                    // sets how far from the camera the tapped world point lies.
                    m_PosBuffer.Set(Input.mousePosition.x,
                                    Input.mousePosition.y,
                                    GetDepth());

                    m_TapController.OnTap(m_Camera.ScreenToWorldPoint(m_PosBuffer));
                    break;
            }
        }
    }
    #endregion
}
