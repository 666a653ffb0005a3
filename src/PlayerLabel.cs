using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Name tag above a player: a flag and the player's name.
/// </summary>
public class PlayerLabel : MonoBehaviour
{
	[SerializeField] private Image m_Flag;
	[SerializeField] private TextMeshProUGUI m_Name;

	public void SetLabel(Sprite _Flag, string _Name)
	{
		m_Flag.sprite = _Flag;
		m_Name.text = _Name;
	}
}
