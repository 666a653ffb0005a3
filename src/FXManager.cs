/*
 * Singleton that controls game speed and spawns shock-wave effects. Each game phase change stops
 * any running slow-motion coroutine and sets Time.timeScale for that phase, keeping
 * Time.fixedDeltaTime at 0.02 × scale in slowed phases so physics steps follow the slowed time.
 * ShockWave instantiates the effect prefab and, for human players, starts a short ramp from slow
 * motion back to normal speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXManager : SingletonMB<FXManager>
{
    [Header("FX Prefabs")]
    [SerializeField] private GameObject m_FxShockWavePrefab = default;

    private Ball m_Ball;
    private FSMManager m_FsmManager;

    private void Awake()
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }
    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        // Stops a running SlowTimeFlow so it cannot later overwrite the scale chosen for the new
        // phase.
        StopAllCoroutines();
        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                Time.timeScale = 1f;
                Time.fixedDeltaTime = 0.02f;
                break;

            case GamePhase.KICKOFF:
                Time.timeScale = 1f;
                Time.fixedDeltaTime = 0.02f;
                break;

            case GamePhase.TOUCHDOWN:
                // A scale of 0.07 gives fixedDeltaTime = 0.02 × 0.07 = 0.0014.
                Time.timeScale = 0.07f;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                break;

            case GamePhase.OVERTIME:
            case GamePhase.GAME_MODE_BREAK:
            case GamePhase.ENDTIME:
                Time.timeScale = 0.07f;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                break;

            case GamePhase.EXTRATIME:
                // At scale zero the game is paused, and fixedDeltaTime stays at its normal 0.02.
                Time.timeScale = 0f;
                Time.fixedDeltaTime = 0.02f;
                break;

            case GamePhase.SUCCESS:
                Time.timeScale = 0f;
                Time.fixedDeltaTime = 0.02f;
                break;

            case GamePhase.FAILURE:
                Time.timeScale = 0f;
                Time.fixedDeltaTime = 0.02f;
                break;

            default:
                break;
        }

    }
    public void ShockWave(Transform _Target, float _Radius, PlayerType _PlayerType)
    {
        Instantiate(m_FxShockWavePrefab, _Target.transform.position, Quaternion.identity);

        if (_PlayerType == PlayerType.Human)
            SlowTime(0.2f);


    }
    public void SlowTime(float _Duration)
    {
        // Restarts the ramp, so a new shock wave cuts off any ramp already running.
        StopAllCoroutines();
        StartCoroutine(SlowTimeFlow(_Duration));
    }

    public IEnumerator SlowTimeFlow(float _Duration)
    {
        Time.timeScale = 0.07f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // The scale rises 0.07, 0.17, …, 0.97, 1.07, which is ten steps each followed by a
        // real-time wait of _Duration / 10; for 0.2 s that is ten 0.02 s waits, unaffected by the
        // slowed scale.
        while (Time.timeScale < 1f)
        {
            Time.timeScale += 0.1f;
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            yield return new WaitForSecondsRealtime(_Duration / 10f);

        }

        // Sets the 1.07 overshoot back to exactly 1.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        yield return null;
    }
}
