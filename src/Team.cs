/// <summary>
/// Player's side; Player.AttackDirection sends A toward +z and any other value, None included,
/// toward -z.
/// </summary>
public enum Team
{
    A,
    B,
    None
}
