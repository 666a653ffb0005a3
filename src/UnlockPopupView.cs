/*
 * Stays shown from Awake and fires the popup's "Unlock" animator trigger whenever any
 * UnlockableData reports an unlock. It unsubscribes on destroy because the event is static.
 */
using UnityEngine;

using Dalmevan.Sauce;
using Dalmevan.LevelViews;
using UnityEngine.UI;

public class UnlockPopupView : View<UnlockPopupView> {

	[Header("Unlock Item Popup")]
	public Animator m_UnlockItemPopup;

	protected override void Awake() {
		Show();
		UnlockableData.OnDataUnlocked += OnDataUnlocked;
	}
	void OnDestroy() {
		UnlockableData.OnDataUnlocked -= OnDataUnlocked;
	}
	void OnDataUnlocked(UnlockableData _Data) {
		m_UnlockItemPopup.SetTrigger("Unlock");
	}

}
