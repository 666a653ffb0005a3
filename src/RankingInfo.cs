using UnityEngine;

/// <summary>
/// A rank read from the total XP by RankingManager.Rank. Xp is the progress inside the current rank
/// (a field, since Rank passes it by ref).
/// </summary>
public class RankingInfo
{
	public int Xp;
	public int Rank;
	public int XpToReach;
	public int ChampionLevel;
	public string RankName;
	public Sprite SpriteRank;
	public Color RankColor;

	/// <summary>
	/// 0 to 1 inside the current rank, e.g. 5 of 20 XP gives 0.25.
	/// </summary>
	public float Progress
	{
		get { return Xp / (float)XpToReach; }
	}
}
