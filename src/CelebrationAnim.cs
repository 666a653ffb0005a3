/// <summary>
/// Saved in CelebrationData assets by value, so members must not be renumbered.
/// </summary>
public enum CelebrationAnim
{
    Sad,
    Idle,
    Victory,
    Chicken,
    HipHop,
    Robot,
    Thriller,
    Wave,
    Jump
}
