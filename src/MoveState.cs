/// <summary>
/// Player movement state; PhysicBody skips its updates and contacts while Ragdoll, and ends Bumped
/// with BallHolder or Run.
/// </summary>
public enum MoveState
{
    Run,
    Sprint,
    BallHolder,
    Bumped,
    Ragdoll
}
