using UnityEngine;

/// <summary>
/// A player's movement values (units per second; acceleration, deceleration and angular speed are
/// lerp rates per second) and its two boosters.
/// </summary>
[CreateAssetMenu(menuName = "Data/Character", fileName = "CharacterData")]
public class CharacterData : ScriptableObject
{
    [Header("Without ball")]
    public float m_MaxSpeed = 200f;
    public float m_Acceleration = 3f;
    public float m_Deceleration = 5f;
    public float m_AngularSpeed = 8f;

    [Header("With ball")]
    public float m_MaxSpeedWithBall = 180f;
    public float m_AccelerationWithBall = 3f;
    public float m_AngularSpeedWithBall = 6f;

    [Header("Boosters")]
    public BoosterData m_BumpBooster;
    public BoosterData m_DodgeBooster;
}
