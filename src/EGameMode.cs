/// <summary>
/// Three game modes, told apart by these named values.
/// </summary>
public enum EGameMode
{
    TIME_BREAK,
    BEST_OF_SERIE,
    TOUCHDOWN_STREAK
}
