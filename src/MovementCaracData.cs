using UnityEngine;

/// <summary>
/// One row (min, max, average or step) of the movement trait table read by PlayerGenerator.
/// </summary>
[CreateAssetMenu(menuName = "Data/MovementCarac", fileName = "MovementCaracData")]
public class MovementCaracData : ScriptableObject
{
    public float m_MaxSpeed;
    public float m_AngularSpeedMin;
    public float m_AngularSpeedMax;
    public float m_Acceleration;
    public float m_MaxSpeedWithBall;
    public float m_AngularSpeedWithBall;
    public float m_AccelerationWithBall;
}
