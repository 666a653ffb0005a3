/*
 * Holds the current game phase and broadcasts every change. Along the way it toggles
 * cross-promotion and fires game-start and match-result reporting. Start enters MAIN_MENU, and
 * entering GAME chains directly into KICKOFF.
 */
using UnityEngine;

public class FSMManager : SingletonMB<FSMManager> {

    public delegate void OnGamePhaseChanged(GamePhase _GamePhase);
    public event OnGamePhaseChanged onGamePhaseChanged;

    private GamePhase m_CurrentPhase;
    public GamePhase currentPhase { get { return m_CurrentPhase; } }

    void Awake() {
        Application.targetFrameRate = 60;
    }

    void Start() {
        ChangePhase(GamePhase.MAIN_MENU);
    }

    public void ChangePhase(GamePhase _GamePhase) {
   
        // Cross-promotion is shown only in MAIN_MENU and hidden on every other phase change.
        if (_GamePhase == GamePhase.MAIN_MENU)
            DalmevanSauce.ShowCrossPromo();
        else
            DalmevanSauce.HideCrossPromo();

        switch (_GamePhase) {
			case GamePhase.GAME:
				DalmevanSauce.OnGameStarted();
				break;
	        case GamePhase.TOUCHDOWN:
		        break;
	        case GamePhase.OVERTIME:
		        break;
	        case GamePhase.SUCCESS:
				DalmevanSauce.OnGameFinished(true, SingletonMB<Managers.GameManager>.Instance.ScoreTeamA);
				SingletonMB<TrackingManager>.Instance.TrackMatchResult("MatchWon");
		        break;
	        case GamePhase.FAILURE:
				DalmevanSauce.OnGameFinished(false, SingletonMB<Managers.GameManager>.Instance.ScoreTeamA);
		        SingletonMB<TrackingManager>.Instance.TrackMatchResult("MatchLost");
		        break;
		}

        // The phase is stored before the event fires, so listeners that read currentPhase see the
        // new phase.
        m_CurrentPhase = _GamePhase;

        if (onGamePhaseChanged != null) {
            onGamePhaseChanged.Invoke(_GamePhase);
        }

        // This recursive call means listeners receive GAME and then KICKOFF within one call, and
        // currentPhase ends as KICKOFF.
        if (m_CurrentPhase == GamePhase.GAME)
            ChangePhase(GamePhase.KICKOFF);
    }
}
