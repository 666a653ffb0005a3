/// <summary>
/// Outcome of one match; MatchSerieDot.Show colours Success and Defeat, and gives any other value
/// the draw colour.
/// </summary>
public enum MatchResult
{
    Success,
    Defeat,
    Draw
}
