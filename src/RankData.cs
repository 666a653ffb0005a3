using System;
using UnityEngine;

/// <summary>
/// The rank table: each entry's XP cost is spent in turn; past the last entry its cost repeats as
/// Champion levels.
/// </summary>
[CreateAssetMenu(menuName = "Data/Ranks", fileName = "RankData")]
public class RankData : ScriptableObject
{
	[Serializable]
	public class RankEntry
	{
		public string m_RankName;
		public Color m_RankColor;
		public Sprite m_RankVisual;
		/// <summary>
		/// XP cost of this rank.
		/// </summary>
		public int m_XP;
	}

	public RankEntry[] m_Ranks;
}
