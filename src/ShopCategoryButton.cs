using UnityEngine;

/// <summary>
/// A shop tab: highlighted while its category is shown, with a badge when the category holds new
/// items. A click switches the shop to its category.
/// </summary>
public class ShopCategoryButton : MonoBehaviour
{
	public ShopView.EShopCategory m_Category;

	[SerializeField] private GameObject m_Highlight;
	[SerializeField] private GameObject m_NoveltyBadge;

	/// <summary>
	/// Highlights the tab; the button itself stays active.
	/// </summary>
	public void SetActive(bool _Selected)
	{
		m_Highlight.SetActive(_Selected);
	}

	public void SetNovelty(bool _HasNovelty)
	{
		m_NoveltyBadge.SetActive(_HasNovelty);
	}

	/// <summary>
	/// The UI button's handler.
	/// </summary>
	public void Click()
	{
		SingletonMB<ShopView>.Instance.ChangeCategory(m_Category);
	}
}
