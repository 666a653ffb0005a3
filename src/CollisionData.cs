using UnityEngine;

/// <summary>
/// One contact between two players, seen from ThisPlayer (built by Physic.CreateCollisionData).
/// </summary>
public class CollisionData
{
    public PlayerDataBuffer ThisPlayer { get; set; }
    public PlayerDataBuffer CollidedPlayer { get; set; }
    public Vector3 CollisionPoint { get; set; }
    public Vector3 VelocityPostCollision { get; set; }
    public bool IsAllyCollision { get; set; }
    public bool IsHumanCollision { get; set; }
}
