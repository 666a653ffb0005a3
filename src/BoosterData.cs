using UnityEngine;

/// <summary>
/// A boost effect a character may have (bump or dodge); its cohort decides whether it plays.
/// </summary>
[CreateAssetMenu(menuName = "Data/Booster", fileName = "BoosterData")]
public class BoosterData : ScriptableObject
{
    public bool m_IsBoostActive;
}
