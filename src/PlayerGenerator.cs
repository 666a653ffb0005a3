/*
 * Builds stat ranges for generated players at Awake from four inspector-assigned asset pairs
 * holding minimum, maximum, average and step values. Each Carac reads the same field from all four
 * assets. The results are grouped into a defence set of five and an attack set of seven and
 * wrapped in a CaracManager. The strength flag decides whether higher difficulty pushes each stat
 * toward its maximum or its minimum.
 */
using UnityEngine;

public class PlayerGenerator : MonoBehaviour {

    #region Timer
    /// <summary>
    /// Each header group supplies one of the four Carac constructor arguments. Every field named in
    /// Awake must be filled on all eight assets, or Awake throws on a null reference.
    /// </summary>
    [Header("Step")]
    [SerializeField]
    private MovementCaracData m_StepMove;
    [SerializeField]
    private BehaviourCaracsData m_StepBehaviour;

    [Header("Min")]
    [SerializeField]
    private MovementCaracData m_MinMove;
    [SerializeField]
    private BehaviourCaracsData m_MinBehaviour;

    [Header("Average")]
    [SerializeField]
    private MovementCaracData m_AverageMove;
    [SerializeField]
    private BehaviourCaracsData m_AverageBehaviour;

    [Header("Max")]
    [SerializeField]
    private MovementCaracData m_MaxMove;
    [SerializeField]
    private BehaviourCaracsData m_MaxBehaviour;
    #endregion

    /// <summary>
    /// Built once in Awake and holds both arrays in their construction order.
    /// </summary>
    private CaracManager m_CaracManager;

    #region Awake()
    void Awake () {
        // Defence entries, in order: max speed, the two angular speed bounds, acceleration and the
        // defend-touchdown reaction time. All are flagged true, so Value rises toward the maximum
        // as difficulty rises.
        Carac[] _DefCaracs = {
            new Carac(
                    m_MinMove.m_MaxSpeed,
                    m_MaxMove.m_MaxSpeed,
                    m_AverageMove.m_MaxSpeed,
                    m_StepMove.m_MaxSpeed,
                    true
                ),
            new Carac(
                    m_MinMove.m_AngularSpeedMin,
                    m_MaxMove.m_AngularSpeedMin,
                    m_AverageMove.m_AngularSpeedMin,
                    m_StepMove.m_AngularSpeedMin,
                    true
                ),
            new Carac(
                    m_MinMove.m_AngularSpeedMax,
                    m_MaxMove.m_AngularSpeedMax,
                    m_AverageMove.m_AngularSpeedMax,
                    m_StepMove.m_AngularSpeedMax,
                    true
                ),
            new Carac(
                    m_MinMove.m_Acceleration,
                    m_MaxMove.m_Acceleration,
                    m_AverageMove.m_Acceleration,
                    m_StepMove.m_Acceleration,
                    true
                ),
            new Carac(
                    m_MinBehaviour.m_DefendTouchDown.m_ReactionTime,
                    m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime,
                    m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime,
                    m_StepBehaviour.m_DefendTouchDown.m_ReactionTime,
                    true
                )
        };

        // Attack entries: with-ball speed, angular speed and acceleration are flagged true, and
        // four reaction times are flagged false. With min 0.2, max 1.0 and difficulty 0.75, a
        // false entry yields 0.8 * 0.25 + 0.2 = 0.4. The defend-touchdown reaction time appears in
        // both sets with opposite flags.
        Carac[] _AtkCaracs = {
            new Carac(
                    m_MinMove.m_MaxSpeedWithBall,
                    m_MaxMove.m_MaxSpeedWithBall,
                    m_AverageMove.m_MaxSpeedWithBall,
                    m_StepMove.m_MaxSpeedWithBall,
                    true
                ),
            new Carac(
                    m_MinMove.m_AngularSpeedWithBall,
                    m_MaxMove.m_AngularSpeedWithBall,
                    m_AverageMove.m_AngularSpeedWithBall,
                    m_StepMove.m_AngularSpeedWithBall,
                    true
                ),
            new Carac(
                    m_MinMove.m_AccelerationWithBall,
                    m_MaxMove.m_AccelerationWithBall,
                    m_AverageMove.m_AccelerationWithBall,
                    m_StepMove.m_AccelerationWithBall,
                    true
                ),
            new Carac(
                    m_MinBehaviour.m_DodgeNearestToSelf.m_ReactionTime,
                    m_MaxBehaviour.m_DodgeNearestToSelf.m_ReactionTime,
                    m_AverageBehaviour.m_DodgeNearestToSelf.m_ReactionTime,
                    m_StepBehaviour.m_DodgeNearestToSelf.m_ReactionTime,
                    false
                ),
            new Carac(
                    m_MinBehaviour.m_BumpNearestToBall.m_ReactionTime,
                    m_MaxBehaviour.m_BumpNearestToBall.m_ReactionTime,
                    m_AverageBehaviour.m_BumpNearestToBall.m_ReactionTime,
                    m_StepBehaviour.m_BumpNearestToBall.m_ReactionTime,
                    false
                ),
            new Carac(
                    m_MinBehaviour.m_DefendTouchDown.m_ReactionTime,
                    m_MaxBehaviour.m_DefendTouchDown.m_ReactionTime,
                    m_AverageBehaviour.m_DefendTouchDown.m_ReactionTime,
                    m_StepBehaviour.m_DefendTouchDown.m_ReactionTime,
                    false
                ),
            new Carac(
                    m_MinBehaviour.m_StraightToBall.m_ReactionTime,
                    m_MaxBehaviour.m_StraightToBall.m_ReactionTime,
                    m_AverageBehaviour.m_StraightToBall.m_ReactionTime,
                    m_StepBehaviour.m_StraightToBall.m_ReactionTime,
                    false
                )
        };

        // The arrays are passed by reference, and entries are identified only by their position.
        m_CaracManager = new CaracManager(_DefCaracs, _AtkCaracs);
        
    }

    #endregion
}
