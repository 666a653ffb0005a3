/*
 * Shows or hides a panel through its required CanvasGroup by setting alpha, raycast blocking and
 * interactivity together. A hidden panel stays active but is invisible and can't be clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasGroup))]
public class SubView : MonoBehaviour {
	private CanvasGroup m_Canvas;

	protected virtual void Awake() {
		//Get its canvas
		m_Canvas = GetComponent<CanvasGroup>();
	}
	public virtual void Show() {
		m_Canvas.alpha = 1f;
		m_Canvas.blocksRaycasts = true;
		m_Canvas.interactable = true;
	}
	public virtual void Hide() {
		m_Canvas.alpha = 0f;
		m_Canvas.blocksRaycasts = false;
		m_Canvas.interactable = false;
	}

	public void SetVisible(bool _Visible) {
		if (_Visible) {
			Show();
		} else {
			Hide();
		}
	}
}
