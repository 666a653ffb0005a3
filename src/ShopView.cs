/*
 * Shop screen that lists the items of one category at a time. Entering the SHOP phase shows it
 * forced onto COLOR with the equipped item selected, and MAIN_MENU hides it and resets the current
 * category's preview. Clicking an item button makes that item current, previews it through
 * InventoryManager, clears its novelty flag and equips it at once if it is unlocked. Refresh then
 * redraws the category highlights, novelty marks, selection and tooltip. Locked items sold for
 * currency are paid for from UserInfo, and the IAP view opens when funds are short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public class ShopView : Dalmevan.LevelViews.View<ShopView> {
	public enum EShopCategory {
		COLOR,
		CELEBRATION,
		BALL,
		TERRAIN,
		SKIN,
	}
	/// <summary>
	/// ChangeCategory raises this with the new category first and the previous one second, before
	/// any state changes.
	/// </summary>
	public delegate void OnShopCategoryChangeEvent(EShopCategory _NewCategory, EShopCategory _OldCategory);

	//Buttons
	public List<ShopCategoryButton> m_CategoryButtons;
	public List<ShopItemButton> m_ItemButtons;

	public ShopItemButton m_ShopItemButtonPrefab;
	/// <summary>
	/// Number of item buttons cloned from the prefab in Awake, with IDs 0 to m_Buttons - 1. The
	/// clones are appended to m_ItemButtons.
	/// </summary>
	public int m_Buttons;
	public Transform m_ButtonsParent;

	public GameObject m_ComingSoonLabel;

	//Tooltip
	public GameObject m_EquippedLabel;
	public GameObject m_NonEquippedLabel;
	[Header("Tooltip")]
	public GameObject m_LockedTooltip;
	public GameObject m_UnlockedTooltip;
	public Image m_ProgressFillBar;
	public TextMeshProUGUI m_ProgressBarText;
	public TextMeshProUGUI m_ProgressDescription;
	[Header("CTA Tooltip")]
	public GameObject m_LockedCTATooltip;
	public Image m_CTAProgressFillBar;
	public TextMeshProUGUI m_CTAProgressBarText;
	public TextMeshProUGUI m_CTAProgressDescription;
	public TextMeshProUGUI m_CTACost;
	public RectTransform m_CTACostLayout;

	public OnShopCategoryChangeEvent OnShopCategoryChange;

	InventoryManager m_Inventory;
	UserInfo m_UserInfo;
	IAPView m_IAPView;

	EShopCategory m_CurrentCategory;
	int m_CurrentItem;
	UnlockableData[] m_CurrentDataArray;
	public UnlockableData CurrentData {
		// Null only when the category has no data array. Otherwise it assumes m_CurrentItem is a
		// valid index into that array.
		get{ return m_CurrentDataArray == null? null: m_CurrentDataArray[m_CurrentItem]; }
	}

	protected override void Awake() {
		base.Awake();
		m_Inventory = SingletonMB<InventoryManager>.Instance;
		m_UserInfo = SingletonMB<UserInfo>.Instance;
		m_IAPView = SingletonMB<IAPView>.Instance;

		//Create item buttons
		for (int i = 0; i < m_Buttons; ++i) {
			ShopItemButton itemButton = Instantiate(m_ShopItemButtonPrefab, m_ButtonsParent, false);
			itemButton.m_ID = i;
			itemButton.OnClick += OnClick;
			m_ItemButtons.Add(itemButton);
		}
	}

	/// <summary>
	/// Re-running OnClick on the current item redraws the buttons and tooltip after the balance
	/// changes. This handler is subscribed only between Show and Hide.
	/// </summary>
	void OnCurrencyChange(int _Value) {
		//Refresh item buttons titles
		OnClick(m_CurrentItem);
	}

	protected override void OnGamePhaseChanged(GamePhase _Gamephase) {
		base.OnGamePhaseChanged(_Gamephase);

		switch (_Gamephase) {
			case GamePhase.SHOP :
				Show();
				break;
			case GamePhase.MAIN_MENU :
				Hide();
				break;
		}
	}

	public override void Show() {
		// Forced so that COLOR reloads even when it is already the current category.
		ChangeCategory(EShopCategory.COLOR, true);

		m_UserInfo.OnCurrencyChange += OnCurrencyChange;

		base.Show();
	}
	public override void Hide() {
		ResetPreview(m_CurrentCategory);

		m_UserInfo.OnCurrencyChange -= OnCurrencyChange;

		base.Hide();
	}

	public void Refresh() {
		//Update category buttons
		for (int i = 0; i < m_CategoryButtons.Count; ++i) {
			m_CategoryButtons[i].SetActive(m_CategoryButtons[i].m_Category == m_CurrentCategory);
			m_CategoryButtons[i].SetNovelty(ContainsNovelty(m_CategoryButtons[i].m_Category));
		}
		//Update item buttons
		for (int i = 0; i < m_ItemButtons.Count; ++i) {
			m_ItemButtons[i].SetSelected(i == m_CurrentItem);
			m_ItemButtons[i].Refresh();
		}

		LoadTooltip();
	}

	public bool ContainsNovelty(EShopCategory _Category) {
		UnlockableData[] datumArray = m_Inventory.GetCategoryData(_Category);
		if (datumArray == null) {
			return false;
		}
		for (int i = 0; i < datumArray.Length; ++i) {
			if (datumArray[i].Novelty) {
				return true;
			}
		}
		return false;
	}

	//
	//Actions and Callbacks
	//

	public void OnUnlockButton() {
		UnlockableData datum = CurrentData;
		if (datum != null && !datum.Unlocked && datum.m_UnlockingMethod == UnlockableData.EUnlockingMethod.CURRENCY) {
			if (m_UserInfo.Currency >= datum.m_UnlockingGoal) {
				// The goal is truncated to int and floored at 0. With 200 currency and a goal of
				// 150, 50 remain.
				m_UserInfo.Currency -= Mathf.Max(0, (int)datum.m_UnlockingGoal);
				datum.Buy();
				LoadButtons();
				Refresh();
				// Clicking the item again previews it and, because it is now unlocked, equips it.
				OnClick(m_CurrentItem);
			} else {
				m_IAPView.Show();
			}
		}
	}

	public void LoadTooltip() {
		#region Tooltip activation
		bool isLocked = false, isCTALocked = false, isUnlocked = false;
		// With no data there is no tooltip, and only the coming-soon label shows.
		bool tooltipsAreHidden = m_CurrentDataArray == null || (m_CurrentDataArray.Length == 0);
		UnlockableData datum = null;
		if (!tooltipsAreHidden) {
			datum = m_CurrentDataArray[m_CurrentItem];
			isUnlocked = datum.Unlocked;
			isLocked = !isUnlocked;
			// Items locked behind currency use the CTA tooltip, which shows a price, instead of
			// the plain locked tooltip.
			if (isLocked && datum.m_UnlockingMethod == UnlockableData.EUnlockingMethod.CURRENCY) {
				isLocked = false;
				isCTALocked = true;
			}
		}
		m_ComingSoonLabel.SetActive(tooltipsAreHidden);
		m_LockedTooltip.SetActive(isLocked);
		m_LockedCTATooltip.SetActive(isCTALocked);
		m_UnlockedTooltip.SetActive(isUnlocked);
		#endregion
		#region Tooltip content
		if (isUnlocked) {
			bool isEquipped = (m_Inventory.GetEquippedID(m_CurrentCategory) == m_CurrentItem);
			m_EquippedLabel.SetActive(isEquipped);
			m_NonEquippedLabel.SetActive(!isEquipped);
		} else if (!tooltipsAreHidden) {//Locked
			// Progress is divided by the goal floored at 1, then clamped to 0..1. Progress 30 of
			// 120 gives a fill of 0.25, and a goal of 0 divides by 1.
			float fill = Mathf.Clamp01(datum.Progress / Mathf.Max(datum.m_UnlockingGoal, 1f));
			Vector2 fillAnchor = m_ProgressFillBar.rectTransform.anchorMax;
			fillAnchor.x = fill;
			if (isLocked) {
				m_ProgressFillBar.rectTransform.anchorMax = fillAnchor;
				m_ProgressBarText.text = datum.Progress.ToString("0") + "/" + datum.m_UnlockingGoal.ToString("0");
				m_ProgressDescription.text = datum.m_UnlockDescription;
			} else if (isCTALocked) {
				m_CTAProgressFillBar.rectTransform.anchorMax = fillAnchor;
				m_CTAProgressBarText.text = datum.Progress.ToString("0") + "/" + datum.m_UnlockingGoal.ToString("0");
				m_CTAProgressDescription.text = datum.m_UnlockDescription;
				m_CTACost.text = datum.m_UnlockingGoal.ToString("0");
				// Rebuilds the cost layout now, so it fits the new price text in this frame.
				LayoutRebuilder.ForceRebuildLayoutImmediate(m_CTACostLayout);
			}
		}
		#endregion
	}

	public void ResetPreview(EShopCategory _Category) {
		m_Inventory.ResetPreview(_Category);
	}

	public void ChangeCategory(EShopCategory _Category, bool _Force = false) {
		// Switching to the same category is skipped unless forced.
		if (_Category == m_CurrentCategory && !_Force) {
			return;
		}
		if (OnShopCategoryChange != null) {
			OnShopCategoryChange.Invoke(_Category, m_CurrentCategory);
		}
		// The old category's preview is reset before m_CurrentCategory changes.
		ResetPreview(m_CurrentCategory);

		m_CurrentCategory = _Category;
		m_CurrentDataArray = m_Inventory.GetCategoryData(m_CurrentCategory);
		
		ResetSelection();
		LoadButtons();
		Refresh();
	}
	void LoadButtons() {
		int dataCount = m_CurrentDataArray != null? m_CurrentDataArray.Length: 0;
		for (int i = 0; i < m_ItemButtons.Count; ++i) {
			if (i < dataCount) {
				m_ItemButtons[i].Load(m_CurrentDataArray[i]);
			} else {
				// Buttons past the data count are unloaded, so a short category leaves the
				// trailing buttons empty.
				m_ItemButtons[i].Unload();
			}
		}
		m_ComingSoonLabel.SetActive(dataCount == 0);
	}
	void ResetSelection() {
		//Reset selection to the currently equipped item
		m_CurrentItem = m_Inventory.GetEquippedID(m_CurrentCategory);
	}
	
	void OnClick(int _ID) {
		m_CurrentItem = _ID;

		m_Inventory.Preview(m_CurrentCategory, _ID);

		if (CurrentData != null && CurrentData.Novelty) {
			CurrentData.Novelty = false;
		}
		Refresh();
		if (CurrentData != null && CurrentData.Unlocked) {
			OnEquip();
		}
	}
	public void OnEquip() {
		// Equips only when the index lies inside the current data; Refresh runs either way.
		if (m_CurrentDataArray != null && m_CurrentDataArray.Length > m_CurrentItem) {
			m_Inventory.Equip(m_CurrentCategory, m_CurrentItem);
		}
		Refresh();
	}

	public void OnBackButton() {
		m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
	}
	public void OnPlayButton() {
		// Passes through MAIN_MENU before GAME, and the game-start event is invoked between the
		// two phase changes.
		m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
		SingletonMB<Managers.GameManager>.Instance.OnGameStart.Invoke();
		m_FsmManager.ChangePhase(GamePhase.GAME);
	}
}
