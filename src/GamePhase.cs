/// <summary>
/// Phases of the game, driven by FSMManager.ChangePhase.
/// </summary>
public enum GamePhase
{
    MAIN_MENU,
    SHOP,
    GAME,
    KICKOFF,
    TOUCHDOWN,
    OVERTIME,
    ENDTIME,
    EXTRATIME,
    GAME_MODE_BREAK,
    SUCCESS,
    FAILURE
}
