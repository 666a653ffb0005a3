/*
 * Writes one StatsInfo's touchdowns, tackles, yards and dodges into four Text fields. Yards are
 * rounded to a whole number, so 12.6 shows as 13.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDisplayer : MonoBehaviour {
	[SerializeField] Text m_Touchdowns;
	[SerializeField] Text m_Tackles;
	[SerializeField] Text m_Yards;
	[SerializeField] Text m_Dodges;

	public void DisplayStats(StatsInfo _Stats) {
		m_Touchdowns.text = _Stats.m_TouchDown.ToString();
		m_Tackles.text = _Stats.m_Tackle.ToString();
		m_Yards.text = Mathf.RoundToInt(_Stats.m_Yards).ToString();
		m_Dodges.text = _Stats.m_Dodge.ToString();
	}
}
