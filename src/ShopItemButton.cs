using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item slot of the shop: the item's icon with its lock, novelty and selection markers.
/// A click raises OnClick with m_ID, the item's index in the current category.
/// </summary>
public class ShopItemButton : MonoBehaviour
{
	#region Fields
	public int m_ID;

	public event Action<int> OnClick;

	[SerializeField] private Image m_Icon;
	[SerializeField] private GameObject m_Lock;
	[SerializeField] private GameObject m_Novelty;
	[SerializeField] private GameObject m_Selected;

	/// <summary>
	/// Null while no item is loaded.
	/// </summary>
	private UnlockableData m_Data;
	#endregion

	#region Public methods
	/// <summary>
	/// The UI button's handler.
	/// </summary>
	public void Click()
	{
		if (OnClick != null)
			OnClick(m_ID);
	}

	public void Load(UnlockableData _Data)
	{
		m_Data = _Data;
		gameObject.SetActive(true);
		_Data.Show(m_Icon);
		Refresh();
	}

	public void Unload()
	{
		m_Data = null;
		gameObject.SetActive(false);
	}

	public void SetSelected(bool _Selected)
	{
		m_Selected.SetActive(_Selected);
	}

	/// <summary>
	/// Re-reads the lock and novelty state of the loaded item.
	/// </summary>
	public void Refresh()
	{
		if (m_Data == null)
			return;

		m_Lock.SetActive(!m_Data.Unlocked);
		m_Novelty.SetActive(m_Data.Novelty);
	}
	#endregion
}
