using UnityEngine;

/// <summary>
/// Keeps one player's running yards, touchdowns, tackles and dodges by listening to its own move system and
/// to the shared ball.
/// </summary>
public class StatsRecorder : MonoBehaviour {

	private MoveSystem m_MoveSystem;
    private Player m_Player;
    private Ball m_Ball;

    public StatsInfo m_Stats;
    private float m_pickUpBallAt;

	// Use this for initialization
	void Awake () {
        m_Player = GetComponent<Player>();
        m_MoveSystem = GetComponent<MoveSystem>();
        m_Ball = SingletonMB<Ball>.Instance;

        // Subscribes in Awake, so the Player, MoveSystem and Ball must already exist when this
        // component wakes.
        m_MoveSystem.OnTackleOpponent += OnTackle;
        GetComponent<DodgeDetector>().OnDodge += OnDodge;
        m_Ball.OnTouchDown += OnTouchDown;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
    }

    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition) {
        // If Player get the ball
        if (m_Player == _Holder) {
            // Remembers the yard line where this player took the ball, so the gain can be worked
            // out when it is lost.
            m_pickUpBallAt = _YardPosition;
        }
        // If Player loose the ball
        if (m_Player == _LastHolder) {
            // A carry from yard 20 lost at yard 35 adds 15; a backward carry adds 0, and no single
            // carry adds more than 100.
            float _YardsTraveled = _YardPosition - m_pickUpBallAt;
            m_Stats.m_Yards += Mathf.Clamp(_YardsTraveled, 0, 100);
            // Reset so a later loss without a matching pickup measures from zero.
            m_pickUpBallAt = 0f;
        }


    }

    private void OnTouchDown(Team _Team, Player _Scorer) {
        if (m_Player == _Scorer) {
            m_Stats.m_TouchDown += 1;
        }
    }

    private void OnTackle() {
        m_Stats.m_Tackle += 1;
    }

    private void OnDodge(Player _Dodger) {
        m_Stats.m_Dodge += 1;
    }
}
