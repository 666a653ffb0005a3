using UnityEngine;

/// <summary>
/// A team's AI style, handed to IAController.Initialize; the asset's name tells it.
/// </summary>
[CreateAssetMenu(menuName = "Data/Behaviour", fileName = "BehaviourData")]
public class BehaviourData : ScriptableObject
{
}
