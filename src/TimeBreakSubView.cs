/*
 * When shown, turns on a single label. It shows half-time when ModeValue is 2; otherwise it shows
 * the quarter label at the game mode's current step, so step 1 shows m_Quarter[1]. A step outside
 * the array shows no quarter label.
 */
using UnityEngine;

public class TimeBreakSubView : SubView {
	public GameObject m_HalfTime;
	public GameObject[] m_Quarter;

	GameModeManager m_GameModeManager;

	protected override void Awake() {
		base.Awake();
		m_GameModeManager = SingletonMB<GameModeManager>.Instance;
	}

	public override void Show() {
		bool isMiddle = false;

		int stepIndex = 0;
		if (m_GameModeManager.ModeValue == 2) {
			isMiddle = true;
		} else {
			stepIndex = m_GameModeManager.GameMode.GetCurrentStep();
		}

		for (int i = 0; i < m_Quarter.Length; ++i) {
			m_Quarter[i].SetActive(stepIndex == i && !isMiddle);
		}
		m_HalfTime.SetActive(isMiddle);

		base.Show();
	}
}
