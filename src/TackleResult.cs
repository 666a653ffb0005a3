/// <summary>
/// Result passed with PhysicBody's OnTackleResult event, which Tackle raises with Success.
/// </summary>
public enum TackleResult
{
    Success
}
