using UnityEngine;

/// <summary>
/// The reaction times of the four AI behaviours.
/// </summary>
[CreateAssetMenu(menuName = "Data/BehaviourCaracs", fileName = "BehaviourCaracsData")]
public class BehaviourCaracsData : ScriptableObject
{
    public BehaviourCarac m_DefendTouchDown = new BehaviourCarac();
    public BehaviourCarac m_DodgeNearestToSelf = new BehaviourCarac();
    public BehaviourCarac m_BumpNearestToBall = new BehaviourCarac();
    public BehaviourCarac m_StraightToBall = new BehaviourCarac();
}
