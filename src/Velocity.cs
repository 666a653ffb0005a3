using UnityEngine;

/// <summary>
/// A body's own motion and its bump at the moment of a contact.
/// </summary>
public class Velocity
{
    public float Speed { get; private set; }
    public float BumpSpeed { get; private set; }
    public Vector3 Direction { get; private set; }
    public Vector3 BumpDirection { get; private set; }

    public Velocity(float _Speed, float _BumpSpeed, Vector3 _Direction, Vector3 _BumpDirection)
    {
        Speed = _Speed;
        BumpSpeed = _BumpSpeed;
        Direction = _Direction;
        BumpDirection = _BumpDirection;
    }
}
