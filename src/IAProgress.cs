/// <summary>
/// How the next opponent team moves in the difficulty list after a kickoff.
/// </summary>
public enum IAProgress
{
    Harder,
    Easier,
    Same
}
