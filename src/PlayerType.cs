/// <summary>
/// Kind of player, passed to MoveSystem.Initialize and stored on Player.PlayerType.
/// </summary>
public enum PlayerType
{
    Human,
    IA,
    Boss
}
