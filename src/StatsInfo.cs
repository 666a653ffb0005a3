using System;

/// <summary>
/// The user's stats for one match, filled by StatsRecorder and shown by StatsDisplayer.
/// </summary>
[Serializable]
public class StatsInfo
{
	public int m_TouchDown;
	public int m_Tackle;
	public int m_Dodge;
	public float m_Yards;
}
