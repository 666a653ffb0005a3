using UnityEngine;

/// <summary>
/// A player's body as it was at the moment of a contact.
/// </summary>
public class PlayerDataBuffer
{
    public Vector3 Position { get; set; }
    public MoveState State { get; set; }
    public Velocity Velocity { get; set; }
    /// <summary>
    /// True when the contact is in front of the player (not from behind).
    /// </summary>
    public bool IsPlayerAttacking { get; set; }
    public bool IsBallHolder { get; set; }
}
