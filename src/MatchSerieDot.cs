using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One match of a series in the game mode break screen: its number, its result colour, and markers
/// for the final match and the match just played.
/// </summary>
public class MatchSerieDot : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI m_Number;
	[SerializeField] private Image m_Result;
	[SerializeField] private GameObject m_FinalMarker;
	[SerializeField] private GameObject m_LastMarker;

	[Header("Result colours")]
	[SerializeField] private Color m_SuccessColor = Color.green;
	[SerializeField] private Color m_DefeatColor = Color.red;
	[SerializeField] private Color m_DrawColor = Color.white;

	public void Show(int _Number, MatchResult _Result, bool _IsFinal, bool _IsLast)
	{
		m_Number.text = _Number.ToString();
		switch (_Result)
		{
			case MatchResult.Success:
				m_Result.color = m_SuccessColor;
				break;
			case MatchResult.Defeat:
				m_Result.color = m_DefeatColor;
				break;
			default:
				m_Result.color = m_DrawColor;
				break;
		}
		m_FinalMarker.SetActive(_IsFinal);
		m_LastMarker.SetActive(_IsLast);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
